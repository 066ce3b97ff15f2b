/*
 * Switches the menu UI among a main menu, a settings panel and a credits panel, showing at most
 * one at a time. Start hooks each assigned button to its action, then picks the opening state from
 * the active scene's name: the main menu in the scene named MainMenu, no panel elsewhere. Every
 * panel change goes through ShowOnly, and settings remembers the panel it was opened from so Back
 * can return there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CanvasManager : MonoBehaviour
{
    [Header("Main Menu")]
    public GameObject mainMenuPanel;
    public Button startGameBtn;
    public Button settingFromMainMenuBtn;
    public Button creditsBtn;
    public Button quitGameBtn;

    [Header("Settings Menu")]
    public GameObject settingsPanel;
    public Button backFromSettingsBtn;

    [Header("Credits Menu")]
    public GameObject creditsPanel;
    public Button backFromCreditsBtn;

    /// <summary>
    /// Panel that CloseSettings returns to; only OpenSettings sets it, so it stays null until
    /// settings has been opened once.
    /// </summary>
    private GameObject previousPanel;

    private bool inGame => SceneManager.GetActiveScene().name != "MainMenu";

    void Start()
    {
        if (startGameBtn) startGameBtn.onClick.AddListener(StartGame);
        // A lambda is needed here so the main menu can be passed as the panel to return to.
        if (settingFromMainMenuBtn) settingFromMainMenuBtn.onClick.AddListener(() => OpenSettings(mainMenuPanel));
        if (creditsBtn) creditsBtn.onClick.AddListener(OpenCredits);
        if (quitGameBtn) quitGameBtn.onClick.AddListener(QuitGame);

        if (backFromSettingsBtn) backFromSettingsBtn.onClick.AddListener(CloseSettings);
        if (backFromCreditsBtn) backFromCreditsBtn.onClick.AddListener(CloseCredits);

        if (!inGame)
            ShowOnly(mainMenuPanel);
        else
            ShowOnly(null);
    }

    // ------------ MAIN MENU ACTIONS ------------

    private void StartGame()
    {
        SceneManager.LoadScene("Level 1");
    }

    private void QuitGame()
    {
        Application.Quit();
    }

    // ------------ SETTINGS ------------

    private void OpenSettings(GameObject fromPanel)
    {
        previousPanel = fromPanel;
        ShowOnly(settingsPanel);
    }

    private void CloseSettings()
    {
        ShowOnly(previousPanel);
    }

    // ------------ CREDITS ------------

    private void OpenCredits()
    {
        ShowOnly(creditsPanel);
    }

    private void CloseCredits()
    {
        ShowOnly(mainMenuPanel);
    }

    // ------------ PANEL MANAGMENT ------------

    private void ShowOnly(GameObject panelToShow)
    {
        // Each panel is active only if it is the requested one, so passing null or any other
        // object hides all three.
        mainMenuPanel?.SetActive(panelToShow == mainMenuPanel);
        settingsPanel?.SetActive(panelToShow == settingsPanel);
        creditsPanel?.SetActive(panelToShow == creditsPanel);
    }
}

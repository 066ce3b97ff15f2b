/*
 * Pauses play with Escape by stopping game time and showing the pause menu, and lets the player
 * resume, open settings or leave for the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour
{
    public GameObject pauseMenuCanvas;
    public Button resumeButton;
    public Button pauseMenuSettingsBtn;
    public Button mainMenuBtn;
    public GameObject settingsPanel;
    public Button backFromSettingsBtn;

    void Start()
    {
        if (resumeButton) resumeButton.onClick.AddListener(ResumeGame);
        if (pauseMenuSettingsBtn) pauseMenuSettingsBtn.onClick.AddListener(OpenSettings);
        if (mainMenuBtn) mainMenuBtn.onClick.AddListener(ReturnToMainMenu);
        if(backFromSettingsBtn) backFromSettingsBtn.onClick.AddListener(BackToPause);

        pauseMenuCanvas?.SetActive(false);
    }

    void Update()
    {
        // Escape is ignored while settings is open or time is already stopped, so it never pauses
        // twice or opens over settings.
        if (Input.GetKeyDown(KeyCode.Escape) && !settingsPanel.activeSelf && Time.timeScale != 0f)
            ShowPauseMenu();
    }

    public void ShowPauseMenu()
    {
        Time.timeScale = 0f;
        pauseMenuCanvas?.SetActive(true);
    }

    public void ResumeGame()
    {
        Time.timeScale = 1f;
        pauseMenuCanvas.SetActive(false);
    }

    private void ReturnToMainMenu()
    {
        // Time.timeScale is global and survives scene loads, so it is restored before leaving.
        Time.timeScale = 1f;
        if(GameManager.Instance != null)
            Destroy(GameManager.Instance.gameObject);
        SceneManager.LoadScene("MainMenu");
    }

    private void BackToPause()
    {
        settingsPanel.SetActive(false);
        pauseMenuCanvas.SetActive(true);
    }

    private void OpenSettings()
    {
        // Time stays stopped while settings takes the pause menu's place.
        settingsPanel.SetActive(true);
        pauseMenuCanvas.SetActive(false);
    }
}

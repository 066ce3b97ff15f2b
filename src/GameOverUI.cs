/*
 * Fills the game-over screen with the wave reached and the score from GameManager, and wires two
 * buttons that each destroy the GameManager object before loading either the main menu or the
 * first level.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour
{
    [Header("UI References")]
    public TextMeshProUGUI waveTxt;
    public TextMeshProUGUI scoreTxt;
    public Button mainMenuBtn;
    public Button tryAgainBtn;

    private void Start()
    {
        // Without a GameManager the two texts keep whatever the scene gave them.
        if (GameManager.Instance != null)
        {
            waveTxt.text = string.Format("You Survived Until Wave {0}", GameManager.Instance.waveCount);
            scoreTxt.text = string.Format("Score: {0}", GameManager.Instance.Score);
        }

        mainMenuBtn.onClick.AddListener(MainMenu);
        tryAgainBtn.onClick.AddListener(TryAgain);
    }

    private void MainMenu()
    {
        if (GameManager.Instance != null)
            Destroy(GameManager.Instance.gameObject);
        SceneManager.LoadScene("MainMenu");
    }

    private void TryAgain()
    {
        if (GameManager.Instance != null)
            Destroy(GameManager.Instance.gameObject);
        SceneManager.LoadScene("Level 1");
    }
}

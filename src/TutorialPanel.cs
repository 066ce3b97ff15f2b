using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialPanel : MonoBehaviour
{
    [Header("Tutorial")]
    public GameObject tutorialPanel;  // assign in Inspector
    public Button startGameBtn;
    // Start is called before the first frame update
    void Start()
    {
        if (startGameBtn)
        {
            startGameBtn.onClick.AddListener(StartGame);
        }
        // show tutorial at start
        tutorialPanel.SetActive(true);
        // Time stays stopped until the button is clicked. With no button assigned, nothing here
        // resumes it.
        Time.timeScale = 0f;
    }

    void StartGame()
    {
        Time.timeScale = 1f;
        tutorialPanel.SetActive(false);
    }
}

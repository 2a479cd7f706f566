/*
 * Drives the pause overlay and the menu buttons. On scenes where mainMenu is false, the "Pause"
 * button toggles paused, and Update shows or hides the overlay and sets Time.timeScale to 0 or 1
 * to match. The button methods load scenes by build index, and MainMenu first resets all match
 * state in Stats.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject PauseUI;
    public bool mainMenu;
    private bool paused;
    
    void Start()
    {
        if(mainMenu != true)
        {
            paused = false;
            PauseUI.SetActive(false);
        }
    }

    void Update()
    {
        if(mainMenu != true)
        {
            if (Input.GetButtonDown("Pause"))
            {
                paused = !paused;
            }

            if(paused)
            {
                PauseUI.SetActive(true);
                // Update still runs at time scale 0, so the Pause button can still unpause.
                Time.timeScale = 0;
            }

            if(!paused)
            {
                PauseUI.SetActive(false);
                Time.timeScale = 1;
            }
        }
    }

    //Pause Menu
    public void Resume()
    {
        paused = false;
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Level()
    {
        SceneManager.LoadScene(2);
    }

    public void CharacterSelection()
    {
        SceneManager.LoadScene(1);
    }

    public void MainMenu()
    {
        // These values match the initial values in Stats, so a new session starts with two melee
        // players and zero scores.
        Stats.PCount = 2;
        Stats.CurMatch = 0;
        Stats.Player1Score = 0;
        Stats.Player2Score = 0;
        Stats.Player3Score = 0;
        Stats.Player4Score = 0;
        Stats.Player1 = "melee";
        Stats.Player2 = "melee";
        Stats.Player3 = "notAssigned";
        Stats.Player4 = "notAssigned";

        SceneManager.LoadScene(0);
    }
    
    public void Quit()
    {
        Application.Quit();
    }
}

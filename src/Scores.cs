/*
 * Shows each player's score as a bar filled toward maxScore and reveals the panels for players 3
 * and 4 when they are playing. As soon as any score reaches maxScore, it loads build index 4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scores : MonoBehaviour
{
    public GameObject Player3UI;
    public GameObject Player4UI;

    public Image Player1Score;
    public Image Player2Score;
    public Image Player3Score;
    public Image Player4Score;

    public int maxScore = 5;
    void Start()
    {
        Player3UI.SetActive(false);
        Player4UI.SetActive(false);

        // A score of 2 with maxScore 5 fills 0.4 of the bar.
        Player1Score.fillAmount = (float)Stats.Player1Score / (float)maxScore;
        Player2Score.fillAmount = (float)Stats.Player2Score / (float)maxScore;
        Player3Score.fillAmount = (float)Stats.Player3Score / (float)maxScore;
        Player4Score.fillAmount = (float)Stats.Player4Score / (float)maxScore;

        if(Stats.PCount >= 3)
        {
            Player3UI.SetActive(true);
        }
        if(Stats.PCount == 4)
        {
            Player4UI.SetActive(true);
        }

        // The check uses equality, so Winner's maxScore must match this one for a winner to be
        // shown.
        if(Stats.Player1Score == maxScore ||
        Stats.Player2Score == maxScore ||
        Stats.Player3Score == maxScore ||
        Stats.Player4Score == maxScore)
        {
            SceneManager.LoadScene(4);
        }
    }
}

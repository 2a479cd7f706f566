/*
 * Shows the number of the player whose score equals maxScore. If several scores match, the highest
 * player number is shown, because later checks overwrite the text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Winner : MonoBehaviour
{
    public Text playerNum;

    public int maxScore = 5;

    void Start()
    {
        if(Stats.Player1Score == maxScore)
        {
            playerNum.text = "1";
        }
        if(Stats.Player2Score == maxScore)
        {
            playerNum.text = "2";
        }
        if(Stats.Player3Score == maxScore)
        {
            playerNum.text = "3";
        }
        if(Stats.Player4Score == maxScore)
        {
            playerNum.text = "4";
        }
    }
}

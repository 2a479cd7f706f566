/*
 * Handles the button callbacks of the character selection screen. Each class button stores a
 * player's class in the static Stats as "melee" or "ranged" and shows it on that player's label.
 * Players 3 and 4 are added or removed by toggling their panels and add buttons and updating
 * Stats.PCount. Player 4's add button only appears once player 3 has been added.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelector : MonoBehaviour
{
    public GameObject Player3UI;
    public GameObject Player3AddUI;
    public GameObject Player4UI;
    public GameObject Player4AddUI;

    public Text Player1Text;
    public Text Player2Text;
    public Text Player3Text;
    public Text Player4Text;

    void Start()
    {
        // Only player 3's add button starts visible; player 4's appears after Player3Add.
        Player3UI.SetActive(false);
        Player3AddUI.SetActive(true);
        Player4UI.SetActive(false);
        Player4AddUI.SetActive(false);

        Player1Text.text = "melee";
        Player2Text.text = "melee";
    }

    //Player 1 Functions
    public void Player1Melee()
    {
        Stats.Player1 = "melee";
        Player1Text.text = "melee";
    }

    public void Player1Ranged()
    {
        Stats.Player1 = "ranged";
        Player1Text.text = "ranged";
    }

    //Player 2 Functions
    public void Player2Melee()
    {
        Stats.Player2 = "melee";
        Player2Text.text = "melee";
    }

    public void Player2Ranged()
    {
        Stats.Player2 = "ranged";
        Player2Text.text = "ranged";
    }

    //Player 3 Functions
    public void Player3Melee()
    {
        Stats.Player3 = "melee";
        Player3Text.text = "melee";
    }

    public void Player3Ranged()
    {
        Stats.Player3 = "ranged";
        Player3Text.text = "ranged";
    }

    /// <summary>
    /// Cancelling player 3 also drops player 4 and sets the count back to 2.
    /// </summary>
    public void Player3Cancel()
    {
        Stats.Player3 = "notAssigned";
        Stats.Player4 = "notAssigned";

        Player3UI.SetActive(false);
        Player3AddUI.SetActive(true);
        Player4UI.SetActive(false);
        Player4AddUI.SetActive(false);

        Player3Text.text = string.Empty;
        Player4Text.text = string.Empty;

        Stats.PCount = 2;
    }

    public void Player3Add()
    {
        Player3UI.SetActive(true);
        Player3AddUI.SetActive(false);
        // Showing player 4's add button here is what makes a fourth player possible.
        Player4AddUI.SetActive(true);

        // A newly added player defaults to melee, matching the label.
        Stats.Player3 = "melee";
        Player3Text.text = "melee";
        Stats.PCount = 3;
    }

    //Player 4 Functions
    public void Player4Melee()
    {
        Stats.Player4 = "melee";
        Player4Text.text = "melee";
    }

    public void Player4Ranged()
    {
        Stats.Player4 = "ranged";
        Player4Text.text = "ranged";
    }

    /// <summary>
    /// Only player 4 is removed, so the count returns to 3.
    /// </summary>
    public void Player4Cancel()
    {
        Stats.Player4 = "notAssigned";

        Player4UI.SetActive(false);
        Player4AddUI.SetActive(true);

        Player4Text.text = string.Empty;
        Stats.PCount = 3;
    }

    public void Player4Add()
    {
        Player4UI.SetActive(true);
        Player4AddUI.SetActive(false);

        Player4Text.text = "melee";
        Stats.Player4 = "melee";
        Stats.PCount = 4;
    }
}

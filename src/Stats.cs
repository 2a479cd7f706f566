/*
 * Static match state that persists across scene loads for the whole run. It holds the player
 * count, the index of the current pairing in GameManager, each player's score, and each player's
 * class as "melee", "ranged" or "notAssigned". CharacterSelector writes it, GameManager and Scores
 * read and update it, and Menu.MainMenu resets it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Stats
{
    static int playerCount = 2;
    public static int PCount
    {
        get {return playerCount;}
        set {playerCount = value;}
    }

    /// <summary>
    /// Starts at 0, the first pairing; GameManager wraps it back to 0 after the last one.
    /// </summary>
    static int currentMatch;
    public static int CurMatch
    {
        get {return currentMatch;}
        set {currentMatch = value;}
    }

    static int p1Score;
    static int p2Score;
    static int p3Score;
    static int p4Score;

    public static int Player1Score
    {
        get {return p1Score;}
        set {p1Score = value;}
    }
    public static int Player2Score
    {
        get {return p2Score;}
        set {p2Score = value;}
    }
    public static int Player3Score
    {
        get {return p3Score;}
        set {p3Score = value;}
    }
    public static int Player4Score
    {
        get {return p4Score;}
        set {p4Score = value;}
    }

    static string player1 = "melee";
    static string player2 = "melee";
    /// <summary>
    /// Players 3 and 4 start unassigned; "notAssigned" matches no spawn branch in GameManager.
    /// </summary>
    static string player3 = "notAssigned";
    static string player4 = "notAssigned";
    
    public static string Player1
    {
        get {return player1;}
        set {player1 = value;}
    }
    public static string Player2
    {
        get {return player2;}
        set {player2 = value;}
    }
    public static string Player3
    {
        get {return player3;}
        set {player3 = value;}
    }
    public static string Player4
    {
        get {return player4;}
        set {player4 = value;}
    }
}

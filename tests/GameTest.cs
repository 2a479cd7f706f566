using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in statics (Stats, Time.timeScale), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test the way the example starts the game, then clicks Main Menu so that Stats hold
/// their defaults.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Game.Start();
        Game.Do("click MainMenu");
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Do(command);
        }
    }

    protected static void Level(string player1, string player2)
    {
        Do("click CharacterSelection", "click Player1" + player1, "click Player2" + player2, "click Level");
    }

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Do("frames 1");
    }

    protected static Player Fighter(int number)
    {
        return Engine.objects.Select(gameObject => gameObject.GetComponent<Player>()).Single(player => player != null && player.pNumber == number);
    }

    protected static Rigidbody2D Body(Player player) => player.GetComponent<Rigidbody2D>();

    protected static GameObject Named(string name) => Engine.objects.FirstOrDefault(gameObject => gameObject.name == name);
}

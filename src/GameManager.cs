/*
 * Sets up each match in the arena and records its result. Start builds the list of pairings from
 * Stats.PCount, picks the pairing at Stats.CurMatch and spawns the two chosen characters. Player
 * calls RoundOver when one of them reaches zero health. RoundOver credits the other player with a
 * point, loads the next scene and advances CurMatch, wrapping to 0 after the last pairing. Because
 * Stats is static, the match index and the scores carry over across scene loads. This object must
 * also carry a CameraController, which receives the spawned players.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour
{
        //Characters
        bool isPlayer1;
        /// <summary>
        /// Spawn points: index 0 for the left fighter and index 1 for the right.
        /// </summary>
        Vector3[] positionArray = 
        {
            new Vector3(-12,2,0),
            new Vector3(12,2,0)
        };

        //Player GameObjects 
        public GameObject player1Melee;
        public GameObject player1Ranged;
        public GameObject player2Melee;
        public GameObject player2Ranged;

        //Matchup Tracking
        string[] matches;

        void Start()
        {
            isPlayer1 = true;

            // Pairings are "AvB" strings, where A spawns on the left and B on the right. With 4
            // players, each of the six pairings appears once, so every player meets every other.
            switch (Stats.PCount)
            {
                case 2:
                    matches = new string[]{"1v2"};
                    break;
                case 3:
                    matches = new string[]{"1v2", "1v3", "2v3"};
                    break;
                case 4:
                    matches = new string[]{"1v2", "3v4", "1v3", "2v4", "2v3", "1v4"};
                    break;
            }

            // For example, PCount 3 and CurMatch 2 select "2v3", which spawns player 2 on the left
            // and player 3 on the right.
            switch(matches[Stats.CurMatch])
            {
                case "1v2":
                    GameStart(1, 2);
                    break;
                case "1v3":
                    GameStart(1, 3);
                    break;
                case "2v3":
                    GameStart(2, 3);
                    break;
                case "3v4":
                    GameStart(3, 4);
                    break;
                case "2v4":
                    GameStart(2, 4);
                    break;
                case "1v4":
                    GameStart(1, 4);
                    break;
            }
        }

        //End Round, Load new Scene
        public void RoundOver(int loserNum)
        {
            // loserNum is the pNumber of the defeated Player. Each case tests only against the
            // first-named player: if that player lost, the second one scores, and any other
            // loserNum credits the first.
            switch (matches[Stats.CurMatch])
            {
                case "1v2":
                // For "1v2" with loserNum 2, this test fails and Player1Score goes up by one.
                if (loserNum == 1)
                {
                    Stats.Player2Score += 1;
                    NewRound();
                }
                else
                {
                    Stats.Player1Score += 1;
                    NewRound();
                }
                    break;
                case "1v3":
                if (loserNum == 1)
                {
                    Stats.Player3Score += 1;
                    NewRound();
                }
                else
                {
                    Stats.Player1Score += 1;
                    NewRound();
                }
                    break;
                case "2v3":
                if (loserNum == 2)
                {
                    Stats.Player3Score += 1;
                    NewRound();
                }
                else
                {
                    Stats.Player2Score += 1;
                    NewRound();
                }
                    break;
                case "3v4":
                if (loserNum == 3)
                {
                    Stats.Player4Score += 1;
                    NewRound();
                }
                else
                {
                    Stats.Player3Score += 1;
                    NewRound();
                }
                    break;
                case "2v4":
                if (loserNum == 2)
                {
                    Stats.Player4Score += 1;
                    NewRound();
                }
                else
                {
                    Stats.Player2Score += 1;
                    NewRound();
                }
                    break;
                case "1v4":
                if (loserNum == 1)
                {
                    Stats.Player4Score += 1;
                    NewRound();
                }
                else
                {
                    Stats.Player1Score += 1;
                    NewRound();
                }
                    break;
            }
        }

        void NewRound()
        {
            // LoadScene completes on a later frame, so the index update below still runs before
            // this scene unloads.
            SceneManager.LoadScene(3);
            
            // With three pairings, CurMatch 2 becomes 3, which passes the last index 2 and wraps
            // to 0.
            Stats.CurMatch++;
            if (Stats.CurMatch > matches.Length-1)
            {
                Stats.CurMatch = 0;
            }
        }

        /// <summary>
        /// Spawns the fighter for leftPlayer at the left spawn point and the fighter for
        /// rightPlayer at the right. The melee or ranged prefab is chosen from that player's Stats
        /// entry, and each spawned Player gets its pNumber. Left fighters use the player1 prefabs
        /// and right fighters the player2 prefabs, whatever their number. A player whose entry is
        /// neither "melee" nor "ranged" gets no object.
        /// </summary>
        void GameStart(int leftPlayer, int rightPlayer)
        {
            //Left Character
            if(leftPlayer == 1)
            {
                if(Stats.Player1 == "melee")
                {
                    GameObject p1GO = Instantiate(player1Melee, positionArray[0], Quaternion.Euler(0, 0, 0));
                    // The camera tracks the left fighter through its player1 field.
                    GetComponent<CameraController>().player1 = p1GO;
                    Player p1Start = p1GO.GetComponent<Player>();
                    // pNumber sets the health indicator color in Player and is the loserNum that
                    // Player reports to RoundOver.
                    p1Start.pNumber = 1;
                    isPlayer1 = false; 
                }
                if(Stats.Player1 == "ranged")
                {
                    GameObject p1GO = Instantiate(player1Ranged, positionArray[0], Quaternion.Euler(0, 0, 0));
                    GetComponent<CameraController>().player1 = p1GO;
                    Player p1Start = p1GO.GetComponent<Player>();
                    p1Start.pNumber = 1;
                    isPlayer1 = false; 
                }
            }
            // Player 2 is on the left only in "2v3" and "2v4".
            if(leftPlayer == 2)
            {
                if(Stats.Player2 == "melee")
                {
                    GameObject p1GO = Instantiate(player1Melee, positionArray[0], Quaternion.Euler(0, 0, 0));
                    GetComponent<CameraController>().player1 = p1GO;
                    Player p1Start = p1GO.GetComponent<Player>();
                    p1Start.pNumber = 2;
                    isPlayer1 = false; 
                }
                if(Stats.Player2 == "ranged")
                {
                    GameObject p1GO = Instantiate(player1Ranged, positionArray[0], Quaternion.Euler(0, 0, 0));
                    GetComponent<CameraController>().player1 = p1GO;
                    Player p1Start = p1GO.GetComponent<Player>();
                    p1Start.pNumber = 2;
                    isPlayer1 = false; 
                }
            }

            //Right Character
            if(rightPlayer == 2)
            {
                // Player 2 is on the right only in "1v2".
                if(Stats.Player2 == "melee")
                {
                    GameObject p2GO = Instantiate(player2Melee, positionArray[1], Quaternion.Euler(0, 0, 0));
                    GetComponent<CameraController>().player2 = p2GO;
                    Player p2Start = p2GO.GetComponent<Player>();
                    p2Start.pNumber = 2;
                }
                if(Stats.Player2 == "ranged")
                {
                    GameObject p2GO = Instantiate(player2Ranged, positionArray[1], Quaternion.Euler(0, 0, 0));
                    GetComponent<CameraController>().player2 = p2GO;
                    Player p2Start = p2GO.GetComponent<Player>();
                    p2Start.pNumber = 2;
                }
            }
            // This branch spawns player 3 on the left, at index 0, for the "3v4" pairing.
            if(leftPlayer == 3)
            {
                if(Stats.Player3 == "melee")
                {
                    GameObject p1GO = Instantiate(player1Melee, positionArray[0], Quaternion.Euler(0, 0, 0));
                    GetComponent<CameraController>().player1 = p1GO;
                    Player p1Start = p1GO.GetComponent<Player>();
                    p1Start.pNumber = 3;
                    isPlayer1 = false; 
                }
                if(Stats.Player3 == "ranged")
                {
                    GameObject p1GO = Instantiate(player1Ranged, positionArray[0], Quaternion.Euler(0, 0, 0));
                    GetComponent<CameraController>().player1 = p1GO;
                    Player p1Start = p1GO.GetComponent<Player>();
                    p1Start.pNumber = 3;
                    isPlayer1 = false; 
                }
            }

            //Right Character
            if(rightPlayer == 3)
            {
                // Player 3 is on the right in "1v3" and "2v3".
                if(Stats.Player3 == "melee")
                {
                    GameObject p2GO = Instantiate(player2Melee, positionArray[1], Quaternion.Euler(0, 0, 0));
                    GetComponent<CameraController>().player2 = p2GO;
                    Player p2Start = p2GO.GetComponent<Player>();
                    p2Start.pNumber = 3;
                }
                if(Stats.Player3 == "ranged")
                {
                    GameObject p2GO = Instantiate(player2Ranged, positionArray[1], Quaternion.Euler(0, 0, 0));
                    GetComponent<CameraController>().player2 = p2GO;
                    Player p2Start = p2GO.GetComponent<Player>();
                    p2Start.pNumber = 3;
                }
            }
            // Player 4 is always the right fighter.
            if(rightPlayer == 4)
            {
                if(Stats.Player4 == "melee")
                {
                    GameObject p2GO = Instantiate(player2Melee, positionArray[1], Quaternion.Euler(0, 0, 0));
                    GetComponent<CameraController>().player2 = p2GO;
                    Player p2Start = p2GO.GetComponent<Player>();
                    p2Start.pNumber = 4;
                }
                if(Stats.Player4 == "ranged")
                {
                    GameObject p2GO = Instantiate(player2Ranged, positionArray[1], Quaternion.Euler(0, 0, 0));
                    GetComponent<CameraController>().player2 = p2GO;
                    Player p2Start = p2GO.GetComponent<Player>();
                    p2Start.pNumber = 4;
                }
            }
        }
}

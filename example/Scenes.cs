/*
 * Builds each scene's objects in code once the engine has loaded it, setting the fields that the
 * scripts read, so no scene files or art are needed. Build resets the panel list, makes the
 * scene's own scripts and UI parts, then adds a Menu. The level gets a camera that carries the
 * GameManager and the follow script, four fighter prefabs, a floor and a health pack. Part places
 * objects relative to a parent, and Panel records each panel for Game.Show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code when the engine's stand-in loads it: 0 main menu,
/// 1 character selection, 2 level, 3 scores, 4 winner. No art is needed.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The UI panels of the scene that the scripts show and hide.
    /// </summary>
    public static readonly List<GameObject> panels = new List<GameObject>();

    public static void Build(int scene)
    {
        // Build runs after Engine has cleared the old scene, so the panel list is reset to match;
        // otherwise Show would list panels that no longer exist.
        panels.Clear();
        switch (scene)
        {
            case 1:
                CharacterSelector selector = new GameObject("CharacterSelector").AddComponent<CharacterSelector>();
                selector.Player3UI = Panel("Player3UI");
                selector.Player3AddUI = Panel("Player3AddUI");
                selector.Player4UI = Panel("Player4UI");
                selector.Player4AddUI = Panel("Player4AddUI");
                selector.Player1Text = Part("Player1Text", null).AddComponent<Text>();
                selector.Player2Text = Part("Player2Text", null).AddComponent<Text>();
                // The texts of players 1 and 2 sit at the root and always show; those of players 3
                // and 4 are children of their panels, so hiding a panel hides its text too.
                selector.Player3Text = Part("Player3Text", selector.Player3UI).AddComponent<Text>();
                selector.Player4Text = Part("Player4Text", selector.Player4UI).AddComponent<Text>();
                break;
            case 2:
                Level();
                break;
            case 3:
                Scores scores = new GameObject("Scores").AddComponent<Scores>();
                scores.Player3UI = Panel("Player3UI");
                scores.Player4UI = Panel("Player4UI");
                scores.Player1Score = Part("Player1Score", null).AddComponent<Image>();
                scores.Player2Score = Part("Player2Score", null).AddComponent<Image>();
                scores.Player3Score = Part("Player3Score", scores.Player3UI).AddComponent<Image>();
                scores.Player4Score = Part("Player4Score", scores.Player4UI).AddComponent<Image>();
                break;
            case 4:
                new GameObject("Winner").AddComponent<Winner>().playerNum = Part("PlayerNum", null).AddComponent<Text>();
                break;
        }
        // Every scene, including 0 and any unlisted index, gets a Menu; only the level's Menu is
        // not a main menu and has a pause panel.
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        menu.mainMenu = scene != 2;
        if (scene == 2)
        {
            menu.PauseUI = Panel("PauseUI");
        }
    }

    static void Level()
    {
        GameObject camera = Part("Main Camera", null, 0, 0, -10);
        // Camera.main looks for this tag, so Show prints this camera's position.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameManager manager = camera.AddComponent<GameManager>();
        CameraController follow = camera.AddComponent<CameraController>();
        follow.smoothTimeX = 0.3f;
        follow.smoothTimeY = 0.3f;
        follow.bounds = true;
        follow.minCameraPos = new Vector3(-6, 0, -10);
        follow.maxCameraPos = new Vector3(6, 4, -10);

        manager.player1Melee = Fighter("Player1", true);
        manager.player1Ranged = Fighter("Player1", false);
        manager.player2Melee = Fighter("Player2", true);
        manager.player2Ranged = Fighter("Player2", false);

        // The floor's top is at y 1, under the feet of fighters spawned at y 2 from x -12 to 12.
        GameObject floor = Part("Floor", null, 0, 0.5f);
        floor.tag = "Ground";
        floor.AddComponent<Collider2D>().size = new Vector2(40, 1);

        GameObject pack = Part("HealthPack", null, 0, 6);
        pack.AddComponent<HealthPack>();
        pack.AddComponent<Collider2D>();
    }

    /// <summary>
    /// A fighter prefab, 1 by 2 centred on its position; the left slot's are tagged Player1 and
    /// read the Player1 inputs, the right slot's Player2.
    /// </summary>
    static GameObject Fighter(string tag, bool melee)
    {
        GameObject fighter = Part(tag + (melee ? "Melee" : "Ranged"), null);
        fighter.tag = tag;
        Player player = fighter.AddComponent<Player>();
        fighter.AddComponent<Rigidbody2D>();
        fighter.AddComponent<SpriteRenderer>();
        fighter.AddComponent<Collider2D>().size = new Vector2(1, 2);

        Animations animations = fighter.AddComponent<Animations>();
        animations.hands = Part("Hands", fighter);
        animations.body = Part("Body", fighter);
        foreach (GameObject part in new[] { animations.hands, animations.body })
        {
            part.AddComponent<Animator>();
            part.AddComponent<SpriteRenderer>();
        }

        // Worked example: a fighter at y 2 puts this 0.8 by 0.2 box at y 1, and the floor box
        // centred at 0.5 with height 1 overlaps it, since |1 - 0.5| * 2 = 1 is less than 1 + 0.2.
        GameObject feet = Part("GroundCheck", fighter, 0, -1);
        feet.AddComponent<GroundCheck>();
        feet.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.2f);

        player.hpIndicator = Part("HpIndicator", fighter, 0, 1.5f).AddComponent<Image>();
        player.healthbar = Part("Healthbar", fighter, 0, 1.5f).AddComponent<Image>();
        // Input names such as Player1Horizontal and Player1Jump are the names that an axis or
        // press command must use.
        player.hozMovement = tag + "Horizontal";
        player.jump = tag + "Jump";
        player.buttonShield = tag + "AltAttack";

        // Ranged is a travelling shot, melee a short, fast one whose lifetime Player sets.
        GameObject shot = Engine.KeepOut(Part(tag + (melee ? "Swing" : "Shot"), null));
        shot.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        Bullet bullet = shot.AddComponent<Bullet>();
        bullet.owner = tag;
        bullet.speed = melee ? 30 : 20;
        bullet.dmg = 2;
        if (melee)
        {
            player.buttonMelee = tag + "Attack";
            player.melee = shot;
        }
        else
        {
            player.buttonRanged = tag + "Attack";
            player.ranged = shot;
        }
        // KeepOut recurses through the children that Part registered, so Hands, Body, GroundCheck
        // and both bars leave the scene with the fighter.
        return Engine.KeepOut(fighter);
    }

    static GameObject Panel(string name)
    {
        GameObject panel = new GameObject(name);
        panels.Add(panel);
        return panel;
    }

    static GameObject Part(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject part = new GameObject(name);
        part.transform.parent = parent?.transform;
        part.transform.localPosition = new Vector3(x, y, z);
        return part;
    }
}

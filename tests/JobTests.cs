/*
 * xUnit tests that drive the game through the GameTest helpers, feeding it text commands (click a
 * button, press or set an input axis, advance a number of frames) and then reading the engine's
 * objects and the static Stats. Each class covers one feature, and many tests write Stats directly
 * before clicking Level or loading a scene, so a single case is checked without playing up to it.
 * The scene numbers asserted here are 0 after Main Menu, 1 for character selection, 2 for a level,
 * 3 for the score screen and 4 for the winner screen. Object lookups go by name, including the
 * "(Clone)" suffix of spawned copies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void ButtonsLoadTheirScenesAndMainMenuResetsStats()
    {
        Do("click CharacterSelection");
        Assert.Equal(1, Scene);
        Do("click Level");
        Assert.Equal(2, Scene);
        // Fighter(2) is looked up again after Restart, so the check at 102 reads a freshly built
        // fighter at full hp 6, not the one set to 1 here.
        Fighter(2).curHp = 1;
        Do("click Restart");
        Assert.Equal(2, Scene);
        Assert.Equal(6, Fighter(2).curHp);

        // Every field is set away from its default so the comparison below shows that Main Menu
        // restores each one: 2 players, match 0, zero scores, "melee" for players 1 and 2,
        // "notAssigned" for 3 and 4.
        Stats.PCount = 4;
        Stats.CurMatch = 3;
        Stats.Player1Score = Stats.Player2Score = Stats.Player3Score = Stats.Player4Score = 2;
        Stats.Player1 = Stats.Player2 = Stats.Player3 = Stats.Player4 = "ranged";
        Do("click MainMenu");
        Assert.Equal(0, Scene);
        Assert.Equal(new object[] { 2, 0, 0, 0, 0, 0, "melee", "melee", "notAssigned", "notAssigned" },
            new object[] { Stats.PCount, Stats.CurMatch, Stats.Player1Score, Stats.Player2Score, Stats.Player3Score,
                Stats.Player4Score, Stats.Player1, Stats.Player2, Stats.Player3, Stats.Player4 });

        Do("click Quit");
        Assert.True(Application.hasQuit);
    }
}

public class PauseTests : GameTest
{
    [Fact]
    public void PauseStopsGameTimeUntilPressedAgainOrResumed()
    {
        Level("Ranged", "Ranged");
        GameObject pauseUI = Named("PauseUI");
        // A shot is fired a frame before pausing so there is a moving object whose x must stay
        // fixed while Time.timeScale is 0.
        Do("press Player1Attack", "frames 1", "press Pause", "frames 1");
        Transform shot = Named("Player1Shot(Clone)").transform;
        float x = shot.position.x;
        Do("frames 10");
        Assert.True(pauseUI.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(x, shot.position.x);

        Do("press Pause", "frames 1");
        Assert.False(pauseUI.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(shot.position.x > x);

        // Pausing again and clicking Resume must undo the pause just as a second Pause press does.
        Do("press Pause", "frames 1", "click Resume");
        Assert.False(pauseUI.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseDoesNothingWithMainMenuOn()
    {
        Menu menu = Named("Menu").GetComponent<Menu>();
        // A fresh object takes the place of the pause screen; in the main menu scene Pause must
        // leave it active and keep time running.
        menu.PauseUI = new GameObject("PauseUI");
        Do("press Pause", "frames 1");
        Assert.True(menu.PauseUI.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }
}

public class CharacterSelectionTests : GameTest
{
    /// <summary>
    /// Returns eight strings, the four Stats choices followed by the four label texts, so one
    /// Repeat(..., 8) checks both at once.
    /// </summary>
    static string[] Choices()
    {
        return new[] { Stats.Player1, Stats.Player2, Stats.Player3, Stats.Player4 }
            .Concat(Enumerable.Range(1, 4).Select(number => Named("Player" + number + "Text").GetComponent<Text>().text)).ToArray();
    }

    [Fact]
    public void ChoicesReachStatsAndLabelsAndCancellingPlayer3DropsPlayer4()
    {
        Do("click CharacterSelection", "click Player3Add", "click Player4Add");
        Assert.Equal(4, Stats.PCount);
        Assert.Equal(Enumerable.Repeat("melee", 8), Choices());
        Do("click Player1Ranged", "click Player2Ranged", "click Player3Ranged", "click Player4Ranged");
        Assert.Equal(Enumerable.Repeat("ranged", 8), Choices());
        Do("click Player1Melee", "click Player2Melee", "click Player3Melee", "click Player4Melee");
        Assert.Equal(Enumerable.Repeat("melee", 8), Choices());

        // Cancelling player 3 drops player 4 too: the count falls from 4 to 2, both choices go
        // back to "notAssigned", and only Player3's add button shows again.
        Do("click Player3Cancel");
        Assert.Equal(2, Stats.PCount);
        Assert.Equal(new[] { "notAssigned", "notAssigned" }, new[] { Stats.Player3, Stats.Player4 });
        Assert.Equal(new[] { false, true, false, false },
            new[] { "Player3UI", "Player3AddUI", "Player4UI", "Player4AddUI" }.Select(name => Named(name).activeSelf));
    }

    [Fact]
    public void CancellingPlayer4KeepsPlayer3()
    {
        // Cancelling player 4 only drops the last slot, so the count is 3 and player 3 keeps its
        // row and choice.
        Do("click CharacterSelection", "click Player3Add", "click Player4Add", "click Player4Cancel");
        Assert.Equal(3, Stats.PCount);
        Assert.Equal("melee", Stats.Player3);
        Assert.Equal("notAssigned", Stats.Player4);
        Assert.True(Named("Player3UI").activeSelf);
        Assert.True(Named("Player4AddUI").activeSelf);
        Assert.False(Named("Player4UI").activeSelf);
    }
}

public class SpawnTests : GameTest
{
    /// <summary>
    /// Expected health indicator colour for each player slot, indexed by player number minus one.
    /// </summary>
    static readonly Color[] colours =
    {
        new Color32(40, 0, 255, 255), new Color32(255, 0, 30, 255), new Color32(0, 255, 10, 255), new Color32(255, 255, 0, 255)
    };

    /// <summary>
    /// The left fighter stands at (-12, 2) and the right at (12, 2); the prefab name goes with the
    /// side, not with the player number.
    /// </summary>
    static void AssertSlot(int number, float x, string prefab)
    {
        Player player = Fighter(number);
        Assert.Equal(new Vector3(x, 2, 0), player.transform.position);
        Assert.Equal(prefab + "(Clone)", player.gameObject.name);
        Assert.Equal(colours[number - 1], player.hpIndicator.color);
    }

    [Fact]
    public void TwoPlayersSpawnAsChosenInTheirSlots()
    {
        Level("Ranged", "Melee");
        AssertSlot(1, -12, "Player1Ranged");
        AssertSlot(2, 12, "Player2Melee");
    }

    /// <summary>
    /// Each row gives the pair a match index picks, e.g. 4 players at match 5 puts player 1 on the
    /// left and player 4 on the right.
    /// </summary>
    [Theory]
    [InlineData(3, 1, 1, 3, "Melee")]
    [InlineData(3, 2, 2, 3, "Ranged")]
    [InlineData(4, 1, 3, 4, "Ranged")]
    [InlineData(4, 3, 2, 4, "Melee")]
    [InlineData(4, 5, 1, 4, "Ranged")]
    public void TheMatchAtTheIndexSpawnsItsPair(int players, int match, int left, int right, string fighter)
    {
        Stats.PCount = players;
        Stats.CurMatch = match;
        // Stats keeps choices in lower case while button and prefab names use "Melee" and
        // "Ranged".
        Stats.Player1 = Stats.Player2 = Stats.Player3 = Stats.Player4 = fighter.ToLower();
        Do("click Level");
        // Only the two fighters of the pairing may spawn, even with three or four players chosen.
        Assert.Equal(2, Engine.objects.Count(gameObject => gameObject.GetComponent<Player>() != null));
        AssertSlot(left, -12, "Player1" + fighter);
        AssertSlot(right, 12, "Player2" + fighter);
    }
}

public class RoundTests : GameTest
{
    [Fact]
    public void ShotsThatEmptyHpScoreThePointAndTheNextRoundStarts()
    {
        Level("Ranged", "Ranged");
        // Each ranged hit takes 2 hp (see AttackTests), so three shots 70 frames apart empty
        // player 2's 6 hp and end the round.
        Do("press Player1Attack", "frames 70", "press Player1Attack", "frames 70", "press Player1Attack", "frames 70");
        Assert.Equal(3, Scene);
        Assert.Equal(1, Stats.Player1Score);
        // A score of 1 fills 0.2 of the bar, the same ratio ScoreTests checks for scores 2 and 4.
        Assert.Equal(0.2f, Named("Player1Score").GetComponent<Image>().fillAmount);
        // With 2 players there is 2 * 1 / 2 = 1 pairing, so the index wraps from 0 back to 0.
        Assert.Equal(0, Stats.CurMatch);
        Do("click Level");
        Assert.Equal(2, Scene);
        Assert.Equal(6, Fighter(2).curHp);
    }

    /// <summary>
    /// Each pairing appears in both orders, so whichever of the two fighters loses, the other one
    /// is the one that scores.
    /// </summary>
    [Theory]
    [InlineData(2, 0, 1, 2)]
    [InlineData(2, 0, 2, 1)]
    [InlineData(3, 1, 1, 3)]
    [InlineData(3, 1, 3, 1)]
    [InlineData(3, 2, 2, 3)]
    [InlineData(3, 2, 3, 2)]
    [InlineData(4, 1, 3, 4)]
    [InlineData(4, 1, 4, 3)]
    [InlineData(4, 3, 2, 4)]
    [InlineData(4, 3, 4, 2)]
    [InlineData(4, 5, 1, 4)]
    [InlineData(4, 5, 4, 1)]
    public void TheOtherFighterOfThePairingScoresAndTheMatchIndexWraps(int players, int match, int loser, int winner)
    {
        Stats.PCount = players;
        Stats.CurMatch = match;
        // Main Menu leaves players 3 and 4 "notAssigned", so they get a fighter here before any
        // pairing that includes them spawns.
        Stats.Player3 = Stats.Player4 = "melee";
        Do("click Level");
        // Damage(6) empties the full 6 hp at once; the frame after it lets the scene load take
        // effect.
        Fighter(loser).Damage(6);
        Do("frames 1");
        Assert.Equal(3, Scene);
        int[] scores = { Stats.Player1Score, Stats.Player2Score, Stats.Player3Score, Stats.Player4Score };
        Assert.Equal(Enumerable.Range(1, 4).Select(number => number == winner ? 1 : 0), scores);
        // The match count is players * (players - 1) / 2, e.g. 4 players give 6 matches, so match
        // 5 wraps to (5 + 1) % 6 = 0; 3 players give 3, so match 1 moves to 2.
        Assert.Equal((match + 1) % (players * (players - 1) / 2), Stats.CurMatch);
    }
}

public class MovementTests : GameTest
{
    public MovementTests()
    {
        Level("Melee", "Melee");
    }

    [Fact]
    public void FacingFollowsTheAxisPastItsDeadZoneAndSpeedIsCappedBothWays()
    {
        Player player = Fighter(1);
        Do("axis Player1Horizontal -1", "frames 5");
        Assert.Equal(-1, player.dir);
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        // After 5 frames of full left input the velocity is held at exactly -maxSpeed, not beyond
        // it.
        Assert.Equal(-player.maxSpeed, Body(player).velocity.x);
        // An axis value of 0.05 falls inside the dead zone, so the fighter keeps facing left.
        Do("axis Player1Horizontal 0.05", "frames 1");
        Assert.Equal(-1, player.dir);
        Do("axis Player1Horizontal 1", "frames 5");
        Assert.Equal(1, player.dir);
        Assert.False(player.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(player.maxSpeed, Body(player).velocity.x);
    }

    [Fact]
    public void TheGroundSlowsTheFighterAndTheAirDoesNot()
    {
        Player player = Fighter(1);
        // On the ground a speed of 4 falls to 2.8 in one frame, that is 0.7 of it, checked to 4
        // decimal places.
        Body(player).velocity = new Vector2(4, 0);
        Do("frames 1");
        Assert.Equal(2.8f, Body(player).velocity.x, 4);
        // Raised to y 10, the fighter is off the ground, and its horizontal speed must then stay
        // the same from one frame to the next.
        player.transform.position = new Vector3(-12, 10, 0);
        Do("frames 1");
        Assert.False(player.grounded);
        float speed = Body(player).velocity.x;
        Do("frames 1");
        Assert.Equal(speed, Body(player).velocity.x);
    }

    [Fact]
    public void JumpOnlyFromTheGroundThenOnceInTheAir()
    {
        Player player = Fighter(1);
        Do("press Player1Jump", "frames 1");
        Assert.Equal(16, Body(player).velocity.y, 4);

        // In the air, then standing on the other fighter, which is no ground.
        player.transform.position = new Vector3(-12, 10, 0);
        Do("frames 1");
        // Player 2 is put right under player 1, so the test checks that standing on a fighter does
        // not count as being grounded.
        Fighter(2).transform.position = new Vector3(-12, 8, 0);
        Do("frames 2");
        Assert.False(player.grounded);
        Body(player).velocity = new Vector2(0, -5);
        // The first jump in the air resets the falling speed of -5 to 16; the second leaves -5
        // untouched.
        Do("press Player1Jump", "frames 1");
        Assert.Equal(16, Body(player).velocity.y, 4);
        Body(player).velocity = new Vector2(0, -5);
        Do("press Player1Jump", "frames 1");
        Assert.Equal(-5, Body(player).velocity.y);

        // y 2 is where fighters spawn, so putting the fighter back there makes it grounded again.
        player.transform.position = new Vector3(-12, 2, 0);
        Do("frames 1");
        Assert.True(player.grounded);
    }
}

public class AttackTests : GameTest
{
    [Fact]
    public void ARangedShotLeavesForwardPassesItsOwnerAndDamagesTheOtherFighter()
    {
        Level("Ranged", "Ranged");
        Do("press Player1Attack", "frames 2");
        GameObject shot = Named("Player1Shot(Clone)");
        // The shot leaves from player 1 at x -12 and must already be to its right, the way player
        // 1 faces after spawning.
        Assert.True(shot.transform.position.x > -12);
        Do("frames 60");
        // Over 60 frames the shot passes through its owner without harm, takes 2 hp from player 2
        // and is removed.
        Assert.Equal(4, Fighter(2).curHp);
        Assert.Equal(6, Fighter(1).curHp);
        Assert.DoesNotContain(shot, Engine.objects);
    }

    [Fact]
    public void ShotsFollowTheFacingAndWaitOutTheCooldown()
    {
        Level("Ranged", "Ranged");
        // Player 2 turns left first; the second press, two frames after the first, falls inside
        // the cooldown and fires nothing.
        Do("axis Player2Horizontal -1", "frames 1", "press Player2Attack", "frames 2", "press Player2Attack", "frames 1");
        GameObject[] shots = Engine.objects.Where(gameObject => gameObject.name == "Player2Shot(Clone)").ToArray();
        Assert.Single(shots);
        Assert.True(shots[0].transform.position.x < 12);
        // About 50 frames later the cooldown has run out and a second shot appears.
        Do("frames 50", "press Player2Attack", "frames 1");
        Assert.Equal(2, Engine.objects.Count(gameObject => gameObject.name == "Player2Shot(Clone)"));
    }

    [Fact]
    public void AMeleeSwingGainsTheFightersSpeedAndExpiresAfterItsLifetime()
    {
        Level("Melee", "Melee");
        Do("axis Player1Horizontal 1", "frames 3", "press Player1Attack", "frames 1");
        GameObject swing = Named("Player1Swing(Clone)");
        // The swing's speed is checked after 3 frames of running right, since the test expects the
        // swing to take on the fighter's speed.
        Assert.Equal(36, swing.GetComponent<Bullet>().speed);
        Do("frames 1");
        Assert.Contains(swing, Engine.objects);
        // The swing still exists one frame after spawning and is gone five frames later.
        Do("frames 5");
        Assert.DoesNotContain(swing, Engine.objects);
    }
}

public class DamageTests : GameTest
{
    [Fact]
    public void TheHealthBarFallsWithHpAndAHitGivesHalfOfInvincibleFrames()
    {
        Level("Melee", "Melee");
        Player player = Fighter(2);
        player.Damage(2);
        Assert.Equal(4, player.curHp);
        // 4 of 6 hp leaves the bar at 0.6667, compared to 4 decimal places.
        Assert.Equal(4f / 6, player.healthbar.fillAmount, 4);
        // A hit leaves horizontal speed at 0 and sets vertical speed to 8.
        Assert.Equal(0, Body(player).velocity.x);
        Assert.Equal(8, Body(player).velocity.y, 4);
        // A hit 45 frames later is still ignored, while one 51 frames after the first lands, so
        // invincibility ends in between.
        Do("frames 45");
        player.Damage(2);
        Assert.Equal(4, player.curHp);
        Do("frames 6");
        player.Damage(2);
        Assert.Equal(2, player.curHp);
    }
}

public class ShieldTests : GameTest
{
    [Fact]
    public void TheShieldBlocksDamageAndMeleeAtHalfSpeedThenCoolsDown()
    {
        Level("Melee", "Melee");
        Player player = Fighter(1);
        Do("press Player1AltAttack", "frames 1");
        Assert.True(player.isShielding);
        // Raising the shield halves maxSpeed from 6 to 3, and while it is up it blocks damage and
        // melee attacks.
        Assert.Equal(3, player.maxSpeed);
        player.Damage(2);
        Assert.Equal(6, player.curHp);
        Do("press Player1Attack", "frames 1");
        Assert.Null(Named("Player1Swing(Clone)"));

        // After 150 frames the shield is down and full speed is back.
        Do("frames 150");
        Assert.False(player.isShielding);
        Assert.Equal(6, player.maxSpeed);
        // With Attack and AltAttack pressed in the same frame the swing wins and the shield stays
        // down.
        Do("press Player1Attack", "press Player1AltAttack", "frames 1");
        Assert.NotNull(Named("Player1Swing(Clone)"));
        Assert.False(player.isShielding);
        // The shield can only be raised again after a cooldown; 500 frames is enough.
        Do("frames 500", "press Player1AltAttack", "frames 1");
        Assert.True(player.isShielding);
    }

    [Fact]
    public void NeitherAnAttackNorTheEndOfAHitsInvincibilityLowersTheShieldOrTheInvincibility()
    {
        Level("Ranged", "Ranged");
        Player player = Fighter(1);
        player.Damage(2);
        // An attack made 30 frames into the hit's invincibility must not end it, so a hit at frame
        // 45 still does nothing.
        Do("frames 30", "press Player1Attack", "frames 15");
        player.Damage(2);
        Assert.Equal(4, player.curHp);

        // The shield goes up while the hit's invincibility may still run, and neither the end of
        // that invincibility nor a later attack may lower the shield.
        Do("press Player1AltAttack", "frames 20");
        player.Damage(2);
        Assert.Equal(4, player.curHp);
        Do("frames 40", "press Player1Attack", "frames 15");
        player.Damage(2);
        Assert.Equal(4, player.curHp);
    }
}

public class HealthPackTests : GameTest
{
    [Fact]
    public void TouchingAPackHealsAndIsClampedToMaxHp()
    {
        Level("Melee", "Melee");
        Player player = Fighter(1);
        GameObject pack = Named("HealthPack");
        // The second pack is copied before the first is used, since touching the first removes it
        // from the scene.
        GameObject second = Object.Instantiate(pack, pack.transform.position, Quaternion.identity);
        player.curHp = 1;
        pack.transform.position = player.transform.position;
        Do("frames 1");
        // A pack heals 3: hp goes from 1 to 4 and the bar to 4/6.
        Assert.Equal(4, player.curHp);
        Assert.Equal(4f / 6, player.healthbar.fillAmount, 4);
        Assert.DoesNotContain(pack, Engine.objects);

        // 5 + 3 would be 8, so the result must be clamped to the maximum of 6.
        player.curHp = 5;
        second.transform.position = player.transform.position;
        Do("frames 1");
        Assert.Equal(6, player.curHp);
    }
}

public class AnimationTests : GameTest
{
    [Fact]
    public void AnimatorsFollowTheFighterAndSpritesFlipWithItsFacing()
    {
        Level("Ranged", "Ranged");
        Player player = Fighter(1);
        Animations animations = player.GetComponent<Animations>();
        Animator body = animations.body.GetComponent<Animator>();
        Animator hands = animations.hands.GetComponent<Animator>();
        // Five frames of running left, then Attack and AltAttack in the same frame, set the
        // grounded, shield and ranged flags together; a ranged fighter never sets the melee flag.
        Do("axis Player1Horizontal -1", "frames 5", "press Player1Attack", "press Player1AltAttack", "frames 1");
        Assert.Equal(new[] { true, true, true, true, false },
            new[] { body.GetBool("Grounded"), hands.GetBool("Grounded"), hands.GetBool("Shield"), hands.GetBool("RangedAttack"), hands.GetBool("MeleeAttack") });
        Assert.Equal(Mathf.Abs(Body(player).velocity.x), body.GetFloat("Speed"));
        Assert.Equal(body.GetFloat("Speed"), hands.GetFloat("Speed"));
        Assert.True(animations.body.GetComponent<SpriteRenderer>().flipX);
        Assert.True(animations.hands.GetComponent<SpriteRenderer>().flipX);
        // Sixteen frames later the ranged attack flag is cleared again.
        Do("frames 16");
        Assert.False(hands.GetBool("RangedAttack"));
    }
}

public class CameraTests : GameTest
{
    [Fact]
    public void TheCameraEasesToTheFightersMidpointAndStopsAtItsBounds()
    {
        Level("Melee", "Melee");
        Transform camera = Camera.main.transform;
        // Right after loading, the camera's y lies strictly between 0 and 2, so it is easing
        // rather than jumping to its target.
        Assert.InRange(camera.position.y, 0.001f, 1.999f);
        // With fighters at (-12, 2) and (20, 2) the midpoint is (4, 2), which the camera reaches
        // to 2 decimal places after 200 frames.
        Fighter(2).transform.position = new Vector3(20, 2, 0);
        Do("frames 200");
        Assert.Equal(4, camera.position.x, 2);
        Assert.Equal(2, camera.position.y, 2);
        // The midpoint of (-12, 2) and (30, 9) is (9, 5.5), but the camera stops at its bound of
        // (6, 4) while keeping z at -10.
        Fighter(2).transform.position = new Vector3(30, 9, 0);
        Do("frames 200");
        Assert.Equal(new Vector3(6, 4, -10), camera.position);
    }
}

public class ScoreTests : GameTest
{
    [Fact]
    public void FillsAreScoreOverMaxScoreAndRowThreeShowsForThreePlayers()
    {
        // Scores 1, 2 and 4 must fill 0.2, 0.4 and 0.8, i.e. score divided by 5; an unused player
        // 4 fills 0.
        Stats.PCount = 3;
        Stats.Player1Score = 1;
        Stats.Player2Score = 2;
        Stats.Player3Score = 4;
        Load(3);
        Assert.Equal(new[] { 0.2f, 0.4f, 0.8f, 0f },
            Enumerable.Range(1, 4).Select(number => Named("Player" + number + "Score").GetComponent<Image>().fillAmount));
        Assert.True(Named("Player3UI").activeSelf);
        Assert.False(Named("Player4UI").activeSelf);
    }

    [Fact]
    public void RowFourShowsForFourPlayersAndMaxScoreGoesToTheWinner()
    {
        Stats.PCount = 4;
        Load(3);
        Assert.True(Named("Player4UI").activeSelf);
        // Once one score equals the maximum, Restart on the score screen must go to the winner
        // screen, scene 4, rather than to a level.
        Stats.Player2Score = 5;
        Do("click Restart");
        Assert.Equal(4, Scene);
    }
}

public class WinnerTests : GameTest
{
    [Fact]
    public void TheWinnerScreenShowsThePlayerWhoseScoreIsMaxScore()
    {
        // Player 1 has 4, one short of the maximum, so only player 3 with 5 counts as the winner
        // shown.
        Stats.Player1Score = 4;
        Stats.Player3Score = 5;
        Load(4);
        Assert.Equal("3", Named("PlayerNum").GetComponent<Text>().text);
    }
}

/*
 * Tests drive the Example scene with the same text commands a player would type, then check the
 * printed screen, Global's fields and the clip each AudioSource last started. Global, Engine's
 * object list and Input are static, so each test gets a fresh copy of both: the constructor writes
 * back Global's first values and builds a new Example, which resets the engine. The helpers run
 * several commands and keep only the last screen. StartGame leaves the player in level 1 with the
 * menu gone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Global and the scene are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A test for each thing the game does, through the example's scene and commands, then its rules.
public class GameTests
{
    /// <summary>
    /// A snapshot of Global's field values taken when GameTests is first initialized, before any
    /// test has run a command.
    /// </summary>
    private static readonly Dictionary<FieldInfo, object> start = typeof(Global).GetFields().ToDictionary(f => f, f => f.GetValue(null));
    private readonly Example game;

    public GameTests()
    {
        // xUnit makes a new instance for each test, so each test starts from the snapshot's
        // values.
        foreach (var field in start) field.Key.SetValue(null, field.Value);
        game = new Example();
    }

    /// <summary>
    /// Runs the commands in order and returns only the last output, which may be an error line; no
    /// commands give "".
    /// </summary>
    private string Run(params string[] commands)
    {
        string screen = "";
        foreach (var command in commands) screen = game.Run(command);
        return screen;
    }

    private AudioSource Source(string name) => game.Find(name).GetComponent<AudioSource>();
    private string Plays(string name) => Source(name).playing?.name;
    private Vector3 PlayerAt => game.Find("Player").transform.position;
    private int Blasts => Engine.objects.Count(o => o.name == "Blast(Clone)");
    /// <summary>
    /// Four seconds after the click are 80 frames, past the point where the game shows (2.2 seconds
    /// after the click in StartGameFadesToBlackThenShowsLevelOne).
    /// </summary>
    private void StartGame() => Run("click Menu startGame", "wait 4");

    [Fact]
    public void MenuPointShowsOnePageWithItsSound()
    {
        var screen = Run("click Menu setToMenuPoint 2");
        Assert.Contains("Instructions:", screen);
        Assert.DoesNotContain("MainMenu:", screen);
        Assert.Equal("clickButtonBehaviourAudioClip", Plays("Menu"));
        Assert.DoesNotContain("Instructions:", Run("click Menu setToMenuPoint 0"));
        Assert.Equal("clickBackAudioClip", Plays("Menu"));
    }

    [Fact]
    public void StartGameFadesToBlackThenShowsLevelOne()
    {
        // The score set before the click shows that starting a new game zeroes it.
        Run("wait 2.5", "set score 5", "click Menu startGame");
        Assert.Equal("clickButtonBehaviourAudioClip", Plays("Menu"));
        Assert.Equal(0, Global.score);
        Assert.Equal(1, Global.currentLevel);
        Assert.DoesNotContain("Player:", Run("wait 1"));
        // 2.2 seconds after the click the menu is gone and the Player prints.
        var screen = Run("wait 1.2");
        Assert.False(Global.inMenu);
        Assert.Contains("Player:", screen);
        Assert.DoesNotContain("MainMenu:", screen);
    }

    [Fact]
    public void DarkenerFadesInFromBlackInSteps()
    {
        var alpha = Run("wait 0.5").Split('\n')[0];
        // Either step is accepted; the line itself is the failure message.
        Assert.True(alpha == "Darkener: blank alpha 0.75" || alpha == "Darkener: blank alpha 0.7", alpha);
        // After 2.1 seconds in all, the alpha prints 0.
        Assert.StartsWith("Darkener: blank alpha 0\n", Run("wait 1.6"));
    }

    [Fact]
    public void ScreenFadesToBlackFourSecondsAfterDefeat()
    {
        StartGame();
        // At 3.9 seconds after defeat the screen is still clear; at 6.6 the alpha is 1 or more, so
        // no alpha prints.
        Assert.StartsWith("Darkener: blank alpha 0\n", Run("set health 0", "wait 3.9"));
        Assert.StartsWith("Darkener: blank\n", Run("wait 2.7"));
    }

    [Fact]
    public void PointsBuyLivesAndReload()
    {
        StartGame();
        // With inGame false the between-levels UI shows; two points pay for one upgrade each.
        var screen = Run("set inGame False", "set experiencePointsToSpend 2", "click Develop upgradeLives", "click Develop upgradeReload");
        Assert.Equal(4, Global.maxHealth);
        Assert.Equal(1, Global.reloadAdd);
        Assert.Equal("developClip", Plays("Develop"));
        // Heart3 is the fourth heart, for maxHealth 4; Bow0 is the first bow, for reloadAdd 1.
        Assert.Contains("Heart3: heart", screen);
        Assert.Contains("Bow0: bow", screen);
        Assert.Contains("\"Points to spend: 0\"", screen);
    }

    [Fact]
    public void UpgradeIsRefusedWithoutPointsOrAtTen()
    {
        StartGame();
        Run("set inGame False", "click Develop upgradeLives");
        Assert.Equal(3, Global.maxHealth);
        Assert.Equal("cantDevelopClip", Plays("Develop"));
        // Cleared so the next check proves the refusal clip was started again.
        Source("Develop").playing = null;
        // At 10 both upgrades are refused and the point is kept.
        Run("set experiencePointsToSpend 1", "set reloadAdd 10", "set maxHealth 10", "click Develop upgradeReload", "click Develop upgradeLives");
        Assert.Equal(10, Global.reloadAdd);
        Assert.Equal(10, Global.maxHealth);
        Assert.Equal(1, Global.experiencePointsToSpend);
        Assert.Equal("cantDevelopClip", Plays("Develop"));
    }

    [Fact]
    public void NextLevelShowsGameUiAndRefillsHealth()
    {
        StartGame();
        var between = Run("set inGame False", "set health 1", "set maxHealth 4");
        Assert.DoesNotContain("ScoreText:", between);
        var screen = Run("click UI goIngame", "wait 0.05");
        Assert.Equal(2, Global.currentLevel);
        Assert.Equal(4, Global.health);
        // Life3 is the fourth heart, red because health was refilled to 4.
        Assert.Contains("Life3: redSprite", screen);
        Assert.DoesNotContain("Points:", screen);
    }

    [Fact]
    public void ElementKeysPickTheShownElement()
    {
        StartGame();
        var screen = Run("press E");
        Assert.Equal("changeClip", Plays("Elements"));
        // After Element2 come no Element3 or Element4 lines, and Sphere2 is missing between
        // Sphere1 and Sphere3.
        Assert.Contains("Element2: element2\nSphere1: sphere1\nSphere3", screen);
        Run("press Alpha4");
        Assert.Equal(3, Global.selectedElement);
    }

    [Fact]
    public void ElementCycleWrapsAndNumberKeyWins()
    {
        StartGame();
        // RightControl moves the choice on from the last element, 3, back to 0.
        Run("set selectedElement 3", "press RightControl");
        Assert.Equal(0, Global.selectedElement);
        // Zero seconds run no held frame, so both keys are seen only in the release frame; the
        // result 0 shows Alpha1 decides over the LeftControl cycle.
        Run("hold LeftControl Alpha1 0");
        Assert.Equal(0, Global.selectedElement);
    }

    [Fact]
    public void MusicFollowsTheGameState()
    {
        Run("wait 0.05");
        Assert.Equal("betweenLevelMusic", Plays("Music"));
        StartGame();
        Assert.Equal("level1Music", Plays("Music"));
        Run("set currentLevel 4");
        Assert.Equal("level4Music", Plays("Music"));
        Run("set GameOver True");
        Assert.Null(Plays("Music"));
        Run("set Victory True");
        Assert.Equal("victoryMusic", Plays("Music"));
    }

    [Fact]
    public void UnchangedMusicIsNotRestarted()
    {
        StartGame();
        // Cleared so a restart would show; going from level 1 to 5 leaves the clip at level1Music
        // and starts nothing.
        Source("Music").playing = null;
        Run("wait 0.5", "set currentLevel 5");
        Assert.Null(Plays("Music"));
        Assert.Equal("level1Music", Source("Music").clip.name);
    }

    [Fact]
    public void GameOverTextAfterThreeSecondsAndVictoryText()
    {
        StartGame();
        // Not shown at 2.9 seconds after defeat, shown by 3.1.
        Assert.DoesNotContain("GameOverText:", Run("set health 0", "wait 2.9"));
        Assert.Contains("GameOverText: \"GAME OVER\"", Run("wait 0.2"));
        Assert.DoesNotContain("VictoryText:", Run("wait 0.1"));
        Assert.Contains("VictoryText: \"VICTORY\"", Run("set Victory True"));
    }

    [Fact]
    public void HeartsShowHealthAndLostHealth()
    {
        StartGame();
        var screen = Run("set maxHealth 4", "set health 2");
        // Hearts Life0 and Life1 are red, Life2 and Life3 white, and Life4 to Life9 print nothing,
        // so Element1 comes next.
        Assert.Contains("Life1: redSprite\nLife2: whiteSprite\nLife3: whiteSprite\nElement1", screen);
    }

    [Fact]
    public void ScoreAndPointsShow()
    {
        StartGame();
        Assert.Contains("\"SCORE: 120\"\nStarText: \"XP: 3\"", Run("set score 120", "set experiencePointsToSpend 3"));
    }

    [Fact]
    public void PlayerWalksFourUnitsASecond()
    {
        StartGame();
        // Set directly, so A stays down for all 10 frames: 4 units a second for 0.5 seconds is z =
        // -2.
        Input.SetKey(KeyCode.A, true);
        var screen = Run("wait 0.5");
        Assert.Contains("at (0.00, 0.00, -2.00) facing left", screen);
        Assert.Contains("Walk: walk", screen);
        Input.SetKey(KeyCode.A, false);
        Assert.Contains("Idle: idle", Run("wait 0.05"));
    }

    [Fact]
    public void UpAndDownWinOverLeftAndRight()
    {
        StartGame();
        // The release frame adds no movement, so x = -2 after 10 frames of up.
        Assert.Contains("at (-2.00, 0.00, 0.00) facing up", Run("hold D UpArrow 0.5"));
        Assert.Contains("facing down", Run("hold LeftArrow S 0.5"));
        // Down for the same time brings x back, and z never moved.
        Assert.Equal(0f, PlayerAt.x + PlayerAt.z, 3);
    }

    [Fact]
    public void SpaceFiresABlastTheWayThePlayerFaces()
    {
        StartGame();
        var screen = Run("set selectedElement 2", "press Space");
        Assert.Contains("Blast(Clone): at (-0.25, 0.00, 0.50) flying (0.00, 0.00, 10.00) element 2", screen);
        Assert.Contains("PushButton: pushButton", screen);
        Assert.Equal("shootClip", Plays("Player"));
        // From z 0.5 to 5.5 in 0.5 seconds is 10 units a second, the blast's direction.
        Assert.Contains("Blast(Clone): at (-0.25, 0.00, 5.50)", Run("wait 0.5"));
    }

    [Fact]
    public void ReloadBlocksASecondShotUnlessShortened()
    {
        StartGame();
        Run("press Space", "wait 0.15", "press Space");
        // The second shot, about 0.25 seconds after the first, is refused.
        Assert.Equal(1, Blasts);
        Run("wait 0.5", "set reloadAdd 5", "press Space", "wait 0.15", "press Space");
        // With reloadAdd 5 the same spacing lets both shots fire, making three in all.
        Assert.Equal(3, Blasts);
    }

    [Fact]
    public void ShotPoseFreezesWalking()
    {
        StartGame();
        Run("press Space", "hold D 0.15");
        // For 0.15 seconds after a shot, D does not move the player.
        Assert.Equal(0f, PlayerAt.z);
        Run("hold D 0.3");
        Assert.True(PlayerAt.z > 0);
    }

    [Fact]
    public void EnemyTouchCostsOneHealthAndBlinks()
    {
        StartGame();
        // Idle is hidden in the frame after the hit.
        Assert.DoesNotContain("Idle:", Run("hit Enemy"));
        Assert.Equal(2, Global.health);
        Assert.Equal("hitClip", Plays("Player"));
        Assert.Equal(0.15f, Global.cameraShake);
        Assert.Contains("Idle:", Run("wait 0.5"));
    }

    [Fact]
    public void HitsInsideTheBlinkAreIgnoredAndEnemyBlastsAreSpent()
    {
        StartGame();
        // The second hit falls inside the blink and costs nothing.
        Run("hit Enemy", "hit Enemy");
        Assert.Equal(2, Global.health);
        Run("wait 0.5", "hit EnemyBlast");
        Assert.Equal(1, Global.health);
        // The EnemyBlast object is destroyed on contact; the Enemy stays.
        Assert.Null(game.Find("EnemyBlast"));
        Assert.NotNull(game.Find("Enemy"));
    }

    [Fact]
    public void LastHitDefeatsThePlayer()
    {
        StartGame();
        var screen = Run("set health 1", "hit Enemy");
        Assert.True(Global.GameOverTime > 0);
        Assert.Equal("defeatClip", Plays("Player"));
        Assert.Equal(3.75f, Global.cameraShake);
        Assert.False(game.Find("Player").GetComponent<Collider>().enabled);
        Assert.Contains("Defeated: defeatedSprite", screen);
        Assert.DoesNotContain("Idle:", screen);
    }

    [Fact]
    public void DefeatSoundPlaysOnce()
    {
        StartGame();
        Run("set health 0");
        Source("Player").playing = null;
        // cameraShake stays 0 for a second after being cleared, so defeat sets the shake only
        // once, as it does the sound.
        Run("set cameraShake 0", "wait 1");
        Assert.Null(Plays("Player"));
        Assert.Equal(0f, Global.cameraShake);
    }
}

/*
 * Plays the game through Program.Boot and Program.Run, as the host does, and checks the menu, HUD,
 * movement, firing, enemy spawning, kills and game over. Engine.objects, Time.time and
 * MainMenuController's score fields are static. Each test boots again, and the score tests set the
 * fields they depend on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Each scene holds exactly one Text: BestScore in the menu and Score in the game.
    /// </summary>
    static string Label => Object.FindObjectOfType<Text>().text;
    /// <summary>
    /// Prefabs are cleared out of Engine.objects, so these are only the spawned enemies.
    /// </summary>
    static GameObject[] Enemies => Engine.objects.Where(o => o.layer == 8).ToArray();

    static PlayerController StartGame()
    {
        Program.Boot();
        // This click runs one frame, which swaps to Game, and the empty line then runs the game's
        // first frame.
        Program.Run("StartGame");
        Program.Run("");
        return Object.FindObjectOfType<PlayerController>();
    }

    [Fact]
    public void MenuShowsBestScoreStartsAndQuits()
    {
        MainMenuController.highScore = 7;
        Program.Boot();
        Assert.Equal("7", Label);
        Program.Run("ExitGame");
        Assert.True(Application.hasQuit);
        Program.Run("StartGame");
        Assert.Equal("Game", Engine.scene);
    }

    [Fact]
    public void HudFollowsScoreAndExits()
    {
        StartGame();
        MainMenuController.score = 42;
        Program.Run("");
        Assert.Equal("42", Label);
        Program.Run("ExitToMenu");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void PlayerMovesAndFiresWithCooldown()
    {
        var player = StartGame();
        Program.Run("10 RightArrow UpArrow");
        // Ten frames of 1/60 s that move the player 0.5 from (0, -4) mean 3 units a second on each
        // axis.
        Assert.Equal(0.5, player.transform.position.x, 3);
        Assert.Equal(-3.5, player.transform.position.y, 3);
        var warmth = player.warmth;
        Program.Run("2 Space");
        // Single works because the prefab is outside Engine.objects and the clone keeps the name
        // "Laser".
        Assert.Equal(-3.2, Engine.objects.Single(o => o.name == "Laser").transform.position.y, 3);
        // Two frames held on Space add only one shot's 0.03.
        Assert.Equal(warmth + 0.03f, player.warmth);
        player.warmth = 0.15f;
        Program.Run("5");
        Assert.Equal(0.09, player.warmth, 3);
    }

    [Fact]
    public void EnemiesDropFasterAndScoreWhenPast()
    {
        StartGame();
        Assert.Equal(6, Enemies.Single().transform.position.y);
        Program.Run("60");
        Assert.Equal(0.4f * 0.985f * 0.985f * 0.985f, Object.FindObjectOfType<EnemyEmitterController>().delayBetweenEnemies, 4);
        var enemy = Enemies[0];
        // At x 9 the enemy is far from the player at x 0, so only passing the bottom counts.
        enemy.transform.position = new Vector3(9, -5.5f);
        MainMenuController.score = 0;
        Program.Run("");
        Assert.Equal(1, MainMenuController.score);
        Assert.DoesNotContain(enemy, Engine.objects);
    }

    [Fact]
    public void LaserKillsEnemyOnceAndItGoesASecondLater()
    {
        var player = StartGame();
        var enemy = Enemies.Single();
        // Two lasers are placed on one enemy, and a score of 5 checks that the kill counts once.
        // The 62 frames cover just over one second.
        Object.Instantiate(player.laser, enemy.transform.position);
        Object.Instantiate(player.laser, enemy.transform.position);
        Program.Run("62");
        Assert.Equal(5, MainMenuController.score);
        Assert.DoesNotContain(enemy, Engine.objects);
    }

    [Fact]
    public void EnemyOnPlayerEndsGameWithBestScore()
    {
        var player = StartGame();
        // A distance of 0 is below the touch diameter of 1, so the next frame records a hit.
        Enemies.Single().transform.position = player.transform.position;
        MainMenuController.score = 12;
        MainMenuController.highScore = 0;
        Program.Run("");
        // Thirty frames of holding Space must give no laser after the hit.
        Program.Run("30 Space");
        Assert.DoesNotContain(Engine.objects, o => o.name == "Laser");
        // After the final 40 frames the menu's label shows the score, because the best was 0.
        Program.Run("40");
        Assert.Equal("MainMenu", Engine.scene);
        Assert.Equal(MainMenuController.score.ToString(), Label);
    }
}

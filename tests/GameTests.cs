/*
 * Plays the game through Host's text commands and checks scene changes, the player's clamped
 * movement, enemy spawning, scoring, lives and game over, restart and the looping background. Each
 * test starts with Host.Open and a click on Play. Open clears the engine's objects and timed
 * calls, but it resets neither Input.mousePosition, Time.timeScale nor Application.quit, and these
 * statics are shared by every test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    static GameManager Play()
    {
        Host.Open();
        Run("click Play", "mouse 30 27"); // clear of the borders and of the enemies' rows
        return GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    /// <summary>
    /// Each reply is discarded, because the tests read engine state directly.
    /// </summary>
    static void Run(params string[] commands) { foreach (var command in commands) Host.Run(command); }

    static int Count(string name) => Engine.objects.Count(g => g.name == name);

    [Fact]
    public void PlayOpensTheGameAndQuitEndsTheProgram()
    {
        Play();
        Assert.Equal("Fly Away", SceneManager.loaded);
        Host.Open();
        Host.Run("click Quit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void ThePlayerFollowsTheMouseWithXHeldTo10To50()
    {
        Play();
        var player = GameObject.Find("Player").transform;
        Run("mouse 100 12", "wait 0.02");
        // The expected z of -10 is the stub camera's fixed value. One frame is enough for the x
        // values 100 and -5 to be held to 50 and 10.
        Assert.Equal(new Vector3(50, 12, -10), player.position);
        Run("mouse -5 -7", "wait 0.02");
        Assert.Equal(new Vector3(10, -7, -10), player.position);
    }

    [Fact]
    public void EnemiesSpawnEveryThreeSecondsAtTheLeft()
    {
        Play();
        // 2.98 seconds is 149 frames, one short of the first spawn at 3 seconds. The next 0.02
        // seconds is frame 150, where the 1e-4 margin in Engine.Frame absorbs the float drift.
        Host.Run("wait 2.98");
        Assert.Equal(0, Count("Enemy"));
        Host.Run("wait 0.02");
        var enemy = GameObject.Find("Enemy").transform.position;
        // x must be exactly -100, and y must be a whole number in [-25, 24].
        Assert.Equal(new Vector3(-100, (int)enemy.y, -10), enemy);
        Assert.InRange(enemy.y, -25, 24);
        Host.Run("wait 3");
        Assert.Equal(2, Count("Enemy"));
    }

    [Fact]
    public void AnEnemyPastX75IsGoneAndScores5()
    {
        var manager = Play();
        Host.Run("wait 3");
        var enemy = GameObject.Find("Enemy");
        Host.Run("wait 8.7");
        Assert.DoesNotContain(enemy, Engine.objects);
        Assert.Equal("Score: 5", manager.scoreText.text);
    }

    [Fact]
    public void TouchingAnEnemyOrABorderCostsALifeUntilTheGameIsOver()
    {
        var manager = Play();
        Host.Run("wait 3");
        Run($"mouse 10 {GameObject.Find("Enemy").transform.position.y}", "wait 6");
        Assert.Equal((2, 2), (manager.lives, Count("Life")));
        // At y 29 the player's half height of 1 reaches the top border's lower edge at 29, since
        // |29 - 30| × 2 = 2 < 2 + 2. At y 27, as in Play, 6 < 4 fails, so the player does not
        // touch.
        Run("mouse 30 29", "wait 0.1");
        Assert.Equal((1, 1), (manager.lives, Count("Life")));
        Run("mouse 30 -29", "wait 0.02");
        Assert.Equal((0, 0, 0f), (manager.lives, Count("Life"), Time.timeScale));
        Assert.NotNull(GameObject.Find("GameOverText"));
        var enemies = Count("Enemy");
        // With timeScale at 0, deltaTime is 0, so the repeating spawn never comes due and the
        // enemy count stays unchanged.
        Host.Run("wait 6");
        manager.UpdateScore(5);
        Assert.Equal((enemies, 0f), (Count("Enemy"), manager.score));
    }

    [Fact]
    public void RestartOpensAFreshGameAndMenuTheMenu()
    {
        Play().LivesCount(-3);
        // The new scene's components get Awake and Start only in the next frame, which this wait
        // supplies.
        Run("click Restart", "wait 0.02");
        var manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Assert.Equal(("Score: 0", 3, 3, 1f), (manager.scoreText.text, manager.lives, Count("Life"), Time.timeScale));
        Host.Run("click Menu");
        Assert.Equal("Game Menu", SceneManager.loaded);
    }

    [Fact]
    public void TheBackgroundMovesRightAndIsBackAtItsStartPastX25()
    {
        Play();
        var background = GameObject.Find("Background").transform;
        float last;
        // The loop steps until x stops growing, which is the frame it jumps back. last then holds
        // the x from just before the jump.
        do { last = background.position.x; Engine.Frame(); } while (background.position.x > last);
        Assert.InRange(last, -25.5f, -25);
        Assert.Equal(-75, background.position.x);
    }
}

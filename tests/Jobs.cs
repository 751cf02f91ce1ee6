/*
 * Drives the example program through Program's Start, Step and Screen and checks the menu, the
 * save file, movement, hits, pickups, death, the sprite cycle and the Singleton base. Each test
 * restarts the engine with Begin, which writes the save JSON first. Most tests then call Fly to
 * reach a movable player and Drop to place a Generator prefab for one frame, so its contact is
 * handled.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;
using static UnityEngine.Object;

// One class: the tests share the stand-in's statics.
public class Jobs
{
    /// <summary>
    /// xUnit makes one instance per test, so each test gets its own temporary folder and save file.
    /// </summary>
    string _save = Path.Combine(Directory.CreateTempSubdirectory().FullName, "save.json");

    void Begin(string save = "{}")
    {
        File.WriteAllText(_save, save);
        Start(Path.GetDirectoryName(_save));
    }

    // Plays until the player can move, at the left edge, out of the lanes.
    Player Fly(string save = "{}")
    {
        Begin(save);
        Step("Play");
        // 260 frames of Left: movement starts after about 100 frames, and the player rests at x =
        // -8.
        Step("Left 260");
        return FindObjectOfType<Player>();
    }

    // Puts a prefab of the Generator on the player, or elsewhere, for a frame.
    static GameObject Drop(int prefab, Vector3? at = null)
    {
        // Prefab indices follow Program.Game: 0 is the obstacle, and 1 to 3 are pickups.
        var o = Instantiate(FindObjectOfType<Generator>().Obstacles[prefab], at ?? FindObjectOfType<Player>().transform.position, Quaternion.identity);
        Step("1");
        return o;
    }

    [Fact]
    public void MainMenuShowsHighScorePlaysAndQuits()
    {
        Begin("{\"HighScore\": 1234}");
        // Scores print as nine digits, so 1234 shows as 000001234.
        Assert.Contains("HighScore: 000001234", Screen());
        Step("Play");
        Assert.Equal("Game", Engine.scene);
        Begin();
        Step("Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SaveIsReadOnAwakeAndWrittenBack()
    {
        Begin("{\"Coins\": 5, \"UnlockedPlayerSkins\": [0, 2], \"HighScore\": 7}");
        var manager = FindObjectOfType<GameManager>();
        manager.Save.Coins++;
        manager.Save.HighScore++;
        manager.SaveGame();
        // Restarting builds a new GameManager that reads back what SaveGame wrote: 5 + 1 = 6 coins
        // and 7 + 1 = 8 for the high score.
        Start(Path.GetDirectoryName(_save));
        var save = FindObjectOfType<GameManager>().Save;
        Assert.Equal((6, 8L), (save.Coins, save.HighScore));
        Assert.Equal(new[] { PlayerSkins.Default, PlayerSkins.Dova }, save.UnlockedPlayerSkins);
    }

    [Fact]
    public void PlayerRisesThenMovesBobsScoresAndChangesSkin()
    {
        Begin();
        Step("Play");
        var player = FindObjectOfType<Player>();
        Array.Resize(ref player.skins[3].sprites, 1);
        Step("Alpha4 Left 100");
        Assert.Equal((0f, false), (player.transform.position.x, player.canMove));
        Step("Left 160");
        Assert.Equal((-8f, true), (player.transform.position.x, player.canMove));
        // Ten frames add ten to the score, as the assertion below checks.
        Step("Alpha1 10");
        var (y, score) = (player.transform.position.y, player.score);
        Step("Alpha4 10");
        Assert.NotEqual(y, player.transform.position.y);
        Assert.Equal("Score: " + (score + 10).ToString("000000000"), player.scoreText.text);
        Assert.StartsWith("Mimic", player.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void ObstaclesSpawnRiseAndHitOnceEachInvulnerability()
    {
        var player = Fly();
        // The prefabs are inactive, so only the player's collider is found.
        Assert.Single(FindObjectsOfType<Collider2D>());
        Drop(0);
        // One hit takes lives from 3 to 2, hides the third heart and halves the player's alpha.
        Assert.Equal((2, false, 0.5f), (player.lives, player.Hearts[2].enabled, player.GetComponent<SpriteRenderer>().color.a));
        Drop(0);
        Assert.Equal(2, player.lives);
        // 181 frames at 1/60 s is just over three seconds; the next hit shows that invulnerability
        // has ended by then.
        Step("181");
        Drop(0);
        Assert.Equal(1, player.lives);
        Assert.Contains(FindObjectsOfType<Collider2D>()[1].transform.position.x, FindObjectOfType<Generator>().lanes);
        // Placed well away from the player, so it only moves: after 10 frames it has risen above
        // 9.5, and after 20 it is destroyed.
        var far = Drop(0, new Vector3(20, 9));
        Step("10");
        Assert.True(far.transform.position.y > 9.5f && far.GetComponent<SpriteRenderer>().sprite);
        Step("10");
        Assert.False(far);
    }

    [Fact]
    public void PickupsAddCoinsAndLivesAndTheBombClearsObstacles()
    {
        var player = Fly();
        Drop(1);
        Drop(2);
        // One coin, and the life pickup leaves lives at 3.
        Assert.Equal((1, 3), (FindObjectOfType<GameManager>().Save.Coins, player.lives));
        Drop(0);
        Drop(2);
        Assert.Equal(3, player.lives);
        var far = Drop(0, new Vector3(20, 0));
        // Space without a bomb leaves the far obstacle in place.
        Step("Space");
        Assert.True(far);
        Drop(3);
        Assert.True(player.BombImage.gameObject.activeSelf);
        Step("Space");
        Assert.Equal((false, false), (player.hasBomb, (bool)far));
    }

    /// <summary>
    /// 0 and 999999999, the largest nine-digit score, make either the new score or the saved one
    /// the best.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(999999999)]
    public void DeathKeepsTheBestScoreSavesAndGoesBackToTheMenu(long highScore)
    {
        var player = Fly("{\"HighScore\": " + highScore + "}");
        // Three hits, each after 181 frames so that it counts, take all three lives.
        for (int i = 0; i < 3; i++)
        {
            Step("181");
            Drop(0);
        }
        var manager = FindObjectOfType<GameManager>();
        var (best, score) = (Math.Max(highScore, player.score), player.score);
        Assert.Equal((false, true, false, true), (player.GetComponent<SpriteRenderer>().enabled, manager.ded.activeSelf, manager.mainMusic.isPlaying, manager.losingMusic.isPlaying));
        Assert.Equal(best, JsonConvert.DeserializeObject<GameSave>(File.ReadAllText(_save)).HighScore);
        // 170 frames later the scene is still Game and the score has stopped; 20 more frames bring
        // back the menu.
        Step("170");
        Assert.Equal(("Game", score), (Engine.scene, player.score));
        Step("20");
        Assert.Contains("HighScore: " + best.ToString("000000000"), Screen());
    }

    [Fact]
    public void UISpriteCyclesEveryFifthFrame()
    {
        var image = Fly().BombImage;
        Drop(3);
        var last = image.sprite;
        for (int i = 0; i < 10; i++)
        {
            Step("1");
            // Time.frameCount is shared by all tests, so the check uses its value rather than
            // counting from zero.
            Assert.Equal(Time.frameCount % 5 == 0, image.sprite != last);
            last = image.sprite;
        }
    }

    class Solo : Singleton<Solo> { }

    /// <summary>
    /// The scene change happens at the end of the first of these frames.
    /// </summary>
    void Load(string scene, string frames = "1")
    {
        SceneManager.LoadSceneAsync(scene);
        Step(frames);
    }

    [Fact]
    public void SingletonFindsOrMakesOneKeepsItAndRefusesASecond()
    {
        Begin();
        Engine.scenes["Solo"] = () => new GameObject("Solo").AddComponent<Solo>();
        Load("Solo");
        var found = Solo.instance;
        Assert.Same(FindObjectOfType<Solo>(), found);
        // Loading the menu destroys the Solo object, which was not kept, so Solo.instance makes a
        // new one.
        Load("MainMenu");
        var made = Solo.instance;
        Assert.True(made && made != found);
        var error = new StringWriter();
        Console.SetError(error);
        // The Solo scene's own copy is refused with an "already exists" error, and only the kept
        // instance remains.
        Load("Solo", "2");
        Assert.Equal(new[] { made }, FindObjectsOfType<Solo>());
        Assert.Contains("already exists", error.ToString());
        Application.Quit();
        // After quitting and destroying the kept object, one frame is enough for Solo.instance to
        // read as false.
        Destroy(made.gameObject);
        Engine.Frame();
        Assert.False(Solo.instance);
    }
}

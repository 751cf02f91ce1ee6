// The start: the host's part, on the UnityEngine stand-in: builds the scenes, runs frames, reads moves.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Takes the save folder from the first argument, else local application data. The first pass
    /// uses an empty line, so one frame runs and the screen prints before any input is read; the
    /// loop stops at end of input or once Engine.quit is set.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
        for (var line = ""; line != null && !Engine.quit; line = Console.ReadLine())
        {
            Step(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// Clearing the quit flag lets tests call this again to restart. The queued menu is built at
    /// the end of this one frame, after every object not marked kept has been destroyed.
    /// </summary>
    public static void Start(string saveFolder)
    {
        Application.persistentDataPath = saveFolder;
        Engine.quit = false;
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Game"] = Game;
        SceneManager.LoadSceneAsync("MainMenu");
        Engine.Frame();
    }

    public static void Step(string line)
    {
        // The menu is looked up once, before any word acts, so Play and Quit do something only
        // while a MainMenuScript exists.
        var menu = FindObjectOfType<MainMenuScript>();
        int frames = 1;
        // The axis is reset on every call, so Left or Right holds only for this call's frames.
        Input.horizontal = 0;
        // Numbers are tried before key names, so "3" sets the frame count instead of a key. For
        // example, "Alpha4 Left 100" holds the axis at -1 for 100 frames, but Alpha4 is seen only
        // in the first frame, because Engine.Frame clears the pressed set. An empty line matches
        // nothing and runs one frame.
        foreach (var word in line.Split())
        {
            if (word == "Play" && menu)
                menu.Play();
            else if (word == "Quit" && menu)
                menu.Quit();
            else if (word == "Left" || word == "Right")
                Input.horizontal = word == "Left" ? -1 : 1;
            else if (int.TryParse(word, out var count))
                frames = count;
            else if (Enum.TryParse<KeyCode>(word, out var key))
                Input.pressed.Add(key);
        }
        for (int i = 0; i < frames && !Engine.quit; i++)
            Engine.Frame();
    }

    public static string Screen()
    {
        // Walks the components of active objects in creation order, and components that show
        // nothing map to null and are dropped. A renderer prints its position to one decimal, such
        // as "Player -8.0 0.0", then its sprite name, then its alpha when below 1.
        var lines = FindObjectsOfType<Component>().Select(c => c switch
        {
            Text text => text.text,
            Image image when image.enabled => $"{c.gameObject.name} {image.sprite.name}",
            SpriteRenderer sr when sr.enabled => $"{c.gameObject.name} {c.transform.position.x:0.0} {c.transform.position.y:0.0} {sr.sprite?.name}"
                + (sr.color.a < 1 ? $" alpha {sr.color.a}" : ""),
            AudioSource audio when audio.isPlaying => c.gameObject.name,
            _ => null
        });
        return string.Join("\n", lines.Where(l => l != null).Prepend(Engine.scene));
    }

    static void MainMenu()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("MainMenu").AddComponent<MainMenuScript>().hsText = new GameObject("HighScore").AddComponent<Text>();
    }

    static void Game()
    {
        // Builds the game scene; only the main music starts here.
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.mainMusic = new GameObject("MainMusic").AddComponent<AudioSource>();
        manager.mainMusic.Play();
        manager.losingMusic = new GameObject("LosingMusic").AddComponent<AudioSource>();
        manager.ded = new GameObject("ded");
        manager.ded.AddComponent<Text>().text = "You died";

        var script = Body(new GameObject("Player")).AddComponent<Player>();
        // Engine.Frame tests only pairs where one side has a Rigidbody2D, and in this scene only
        // the player has one, so only pairs that include the player can touch.
        script.gameObject.AddComponent<Rigidbody2D>();
        script.scoreText = new GameObject("Score").AddComponent<Text>();
        script.Hearts = new[] { Icon("Life"), Icon("Life"), Icon("Life") };
        script.BombImage = Icon("BombIcon");
        script.BombImage.gameObject.AddComponent<UISprite>().Sprites = Sprites("BombIcon");
        script.skins = Enum.GetValues<PlayerSkins>().Select(s => new PlayerSkin { skin = s, sprites = Sprites(s.ToString()) }).ToArray();

        var obstacle = Body(new GameObject("Obstacle")).AddComponent<Obstacle>();
        obstacle.Sprites = Sprites("Obstacle");
        // Index 0 is the obstacle, then one pickup for each PickupType, in the order
        // Enum.GetValues gives them; the tests pick prefabs by these indices.
        var prefabs = new List<GameObject> { obstacle.gameObject };
        foreach (var type in Enum.GetValues<PickupType>())
        {
            var pickup = Body(new GameObject(type.ToString())).AddComponent<Pickup>();
            pickup.PickupType = type;
            pickup.Sprites = Sprites(type.ToString());
            prefabs.Add(pickup.gameObject);
        }
        // Prefabs: inactive, so that only their copies run.
        prefabs.ForEach(prefab => prefab.SetActive(false));
        new GameObject("Generator").AddComponent<Generator>().Obstacles = prefabs.ToArray();
    }

    static Image Icon(string name)
    {
        var image = new GameObject(name).AddComponent<Image>();
        image.sprite = new Sprite { name = name };
        return image;
    }

    /// <summary>
    /// Sprites("Obstacle") gives Obstacle0 through Obstacle3.
    /// </summary>
    static Sprite[] Sprites(string name) => Enumerable.Range(0, 4).Select(i => new Sprite { name = name + i }).ToArray();

    /// <summary>
    /// The renderer makes the object show in Screen, and the collider makes Engine.Frame test it
    /// for contacts.
    /// </summary>
    static GameObject Body(GameObject body)
    {
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<BoxCollider2D>();
        return body;
    }
}

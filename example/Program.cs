// The start: does the host's part for the scripts on the UnityEngine stand-in: builds the scenes, runs frames, reads moves.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0] : Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Step(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Start()
    {
        Engine.quit = false;
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Game"] = Game;
        SceneManager.LoadSceneAsync("MainMenu");
        Engine.Frame();
    }

    public static void Step(string line)
    {
        var menu = Object.FindObjectOfType<MainMenuScript>();
        int frames = 1;
        Input.horizontal = 0;
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (word == "Play" && menu)
            {
                menu.Play();
            }
            else if (word == "Quit" && menu)
            {
                menu.Quit();
            }
            else if (word == "Left" || word == "Right")
            {
                Input.horizontal = word == "Left" ? -1 : 1;
            }
            else if (int.TryParse(word, out var count))
            {
                frames = count;
            }
            else if (Enum.TryParse<KeyCode>(word, out var key))
            {
                Input.pressed.Add(key);
            }
        }
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Frame();
        }
    }

    public static string Screen()
    {
        var lines = new List<string> { Engine.scene };
        foreach (var c in Object.FindObjectsOfType<Component>())
        {
            if (c is Text text)
            {
                lines.Add(text.text);
            }
            if (c is Image image && image.enabled)
            {
                lines.Add($"{c.gameObject.name} {image.sprite.name}");
            }
            if (c is SpriteRenderer sr && sr.enabled)
            {
                var p = c.transform.position;
                lines.Add($"{c.gameObject.name} {p.x:0.0} {p.y:0.0} {sr.sprite?.name}" + (sr.color.a < 1 ? $" alpha {sr.color.a}" : ""));
            }
            if (c is AudioSource audio && audio.isPlaying)
            {
                lines.Add(c.gameObject.name);
            }
        }
        return string.Join(Environment.NewLine, lines);
    }

    static void MainMenu()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("MainMenu").AddComponent<MainMenuScript>().hsText = new GameObject("HighScore").AddComponent<Text>();
    }

    static void Game()
    {
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.mainMusic = new GameObject("MainMusic").AddComponent<AudioSource>();
        manager.mainMusic.Play();
        manager.losingMusic = new GameObject("LosingMusic").AddComponent<AudioSource>();
        manager.ded = new GameObject("ded");
        manager.ded.AddComponent<Text>().text = "You died";
        manager.ded.SetActive(false);

        var player = new GameObject("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<BoxCollider2D>();
        var script = player.AddComponent<Player>();
        script.scoreText = new GameObject("Score").AddComponent<Text>();
        script.Hearts = new[] { Icon("Life"), Icon("Life"), Icon("Life") };
        script.BombImage = Icon("BombIcon");
        script.BombImage.gameObject.AddComponent<UISprite>().Sprites = Sprites("BombIcon");
        script.skins = Enum.GetValues<PlayerSkins>().Select(s => new PlayerSkin { skin = s, sprites = Sprites(s.ToString()) }).ToArray();

        var obstacle = Prefab("Obstacle").AddComponent<Obstacle>();
        obstacle.Sprites = Sprites("Obstacle");
        var prefabs = new List<GameObject> { obstacle.gameObject };
        foreach (var type in Enum.GetValues<PickupType>())
        {
            var pickup = Prefab(type.ToString()).AddComponent<Pickup>();
            pickup.PickupType = type;
            pickup.Sprites = Sprites(type.ToString());
            prefabs.Add(pickup.gameObject);
        }
        new GameObject("Generator").AddComponent<Generator>().Obstacles = prefabs.ToArray();
    }

    static Image Icon(string name)
    {
        var image = new GameObject(name).AddComponent<Image>();
        image.sprite = new Sprite { name = name };
        return image;
    }

    static Sprite[] Sprites(string name) => Enumerable.Range(0, 4).Select(i => new Sprite { name = name + i }).ToArray();

    static GameObject Prefab(string name)
    {
        var prefab = Engine.Prefab(name);
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<BoxCollider2D>();
        return prefab;
    }
}

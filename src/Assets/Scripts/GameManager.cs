/*
 * Keeps the persistent save (coins, unlocked skins, high score) as JSON in the app's persistent
 * data folder. It loads the save in Awake and writes it on death. Player changes the shared Save
 * during play and calls PlayerDead, which shows the death object, swaps the music, saves, and
 * loads the main menu three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class GameSave
{
    public int Coins;
    public List<PlayerSkins> UnlockedPlayerSkins;
    public long HighScore;

    public GameSave()
    {
        UnlockedPlayerSkins = new List<PlayerSkins>();
        UnlockedPlayerSkins.Add(PlayerSkins.Default);
    }
}

public class GameManager : MonoBehaviour
{
    public AudioSource mainMusic;
    public AudioSource losingMusic;
    public GameSave Save = new GameSave();
    public GameObject ded;
    string path;

    void Awake()
    {
        if (ded)
        {
            ded.SetActive(false);
        }
        path = System.IO.Path.Combine(Application.persistentDataPath, "save.json");

        if (System.IO.File.Exists(path))
        {
            // Replace makes the deserializer build a new list instead of adding to the one the
            // constructor filled, so a saved [Default] does not become [Default, Default].
            Save = JsonConvert.DeserializeObject<GameSave>(System.IO.File.ReadAllText(path), new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }
    }

    public void SaveGame()
    {
        System.IO.File.WriteAllText(path, JsonConvert.SerializeObject(Save, Formatting.Indented));
    }

    public void PlayerDead()
    {
        ded.SetActive(true);
        mainMusic.Stop();
        losingMusic.Play();
        SaveGame();
        StartCoroutine(MainMenu());
    }

    IEnumerator MainMenu()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadSceneAsync("MainMenu");
    }
}

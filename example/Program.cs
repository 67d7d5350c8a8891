// The host's part, done here in place of the engine: the scene that the editor would hold, the
// frames that the engine would play, and the triggers that physics and a UI button would send.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        BuildScene();
        Console.WriteLine("Record at start: " + DataManager.instance.data.recordPoints);
        Door door = Door.instance;
        // Samples the game at the odd seconds 1, 3 and so on up to 15, eight samples in all; each
        // Play runs from the current time to the next sample, so the times are absolute rather
        // than stacked waits.
        for (int second = 1; second <= 15; second += 2)
        {
            Play(second - Time.time);
            GameObject[] fences = { door.fence0, door.fence1, door.fence2, door.fence3 };
            Console.WriteLine($"t={second}s door y: {door.transform.position.y}, active fences: {string.Join(",", fences.Where(f => f.activeSelf).Select(f => f.name))}, enemies: {Enemies().Length}");
        }
        Console.WriteLine("Clip playing: " + DataManager.instance.audio.clip.name);
        // Enemies() is read afresh for each hit because it lists only what is still in the scene,
        // so an enemy removed by an earlier hit is not hit again.
        Hit(Enemies()[0], new GameObject("Rocket") { tag = "Rocket" });
        Hit(Enemies()[0], new GameObject("Magnet") { tag = "Magnet" });
        AdsManager.instance.ShowRewardedAd();
        Hit(Enemies()[0], Submarine.instance.gameObject);
        Console.WriteLine("inGame: " + GameManager.instance.inGame + ", enemies: " + Enemies().Length);
        Play(3f);
        Console.WriteLine("3 s later, enemies: " + Enemies().Length + ", the highest at y " + Enemies().Max(e => e.transform.position.y));
        Console.WriteLine("data.dat: " + File.ReadAllText(Application.persistentDataPath + "/" + DataManager.instance.filename));
    }

    public static void Play(float seconds)
    {
        // The 0.001 s slack absorbs float error: fifty frames of 0.02 summed in float can land
        // just under 1, and Play(1f) would then run a fifty-first frame.
        for (float end = Time.time + seconds - 0.001f; Time.time < end;)
        {
            Engine.PlayFrame(0.02f);
        }
    }

    /// <summary>
    /// Instantiate adds a (Clone) suffix to copies, so the inactive Enemy prefabs are left out even
    /// though they are in the scene.
    /// </summary>
    public static GameObject[] Enemies() => Engine.scene.Where(o => o.name == "Enemy(Clone)").ToArray();

    public static void Hit(GameObject enemy, GameObject other)
    {
        // The enemy receives the other object's Collider2D; one is added first if there is none,
        // so the bare Rocket and Magnet objects need no setup.
        enemy.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>() ?? other.AddComponent<Collider2D>());
        Console.WriteLine($"{other.name} hits an enemy: points {DataManager.instance.data.finalPoints}, record {DataManager.instance.data.recordPoints}, enemy gone: {!Engine.scene.Contains(enemy)}, {other.name} gone: {!Engine.scene.Contains(other)}");
    }

    /// <summary>
    /// The scene as the inspector sets it. DataManager is filled in before it wakes and loads.
    /// </summary>
    public static void BuildScene()
    {
        GameObject manager = new GameObject("DataManager");
        // Kept inactive while data, audio data and the AudioSource are set, so Awake runs on
        // SetActive(true) below with all of them in place.
        manager.SetActive(false);
        manager.AddComponent<AudioSource>();
        DataManager dataManager = manager.AddComponent<DataManager>();
        dataManager.data = new Data { volum = 1f };
        dataManager.audioData = new AudioData();
        // Each public AudioData field gets its own clip, named after the field; that name is what
        // Main prints for the playing clip.
        foreach (var field in typeof(AudioData).GetFields())
        {
            field.SetValue(dataManager.audioData, new AudioClip { name = field.Name });
        }
        manager.SetActive(true);
        // GameManager's Start reaches the spawners and the door through their instances, but it
        // runs only on the first played frame, so building them after it is enough.
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject submarine = new GameObject("Submarine") { tag = "Player" };
        submarine.AddComponent<Submarine>();
        submarine.AddComponent<Collider2D>();
        new GameObject("Door").AddComponent<Door>();
        for (int i = 0; i < 4; i++)
        {
            new GameObject("Fence" + i);
        }
        EnemySpawn1 spawn1 = new GameObject("EnemySpawn1").AddComponent<EnemySpawn1>();
        spawn1.enemies = new[] { EnemyPrefab() };
        spawn1.spawnPoints = new[] { SpawnPoint(-2.5f), SpawnPoint(-0.5f) };
        EnemySpawn2 spawn2 = new GameObject("EnemySpawn2").AddComponent<EnemySpawn2>();
        spawn2.enemies = new[] { EnemyPrefab() };
        spawn2.spawnPoints = new[] { SpawnPoint(0.5f), SpawnPoint(2.5f) };
        new GameObject("AdsManager").AddComponent<AdsManager>();
    }

    /// <summary>
    /// The prefab stays inactive, so it neither wakes nor gets Start or Update; Instantiate resets
    /// those flags on each clone and activates it.
    /// </summary>
    static GameObject EnemyPrefab()
    {
        GameObject prefab = new GameObject("Enemy");
        prefab.SetActive(false);
        prefab.AddComponent<Enemy>().speed = 2f;
        prefab.AddComponent<Rigidbody2D>();
        return prefab;
    }

    /// <summary>
    /// Spawn points are bare Transforms rather than GameObjects, so they never enter the scene; all
    /// of them sit at y 6.
    /// </summary>
    static Transform SpawnPoint(float x) => new Transform { position = new Vector3(x, 6f, 0f) };
}

/*
 * Runs xUnit tests that build the scene through Program and drive it with Play and Hit. Each test
 * class derives from SceneTest, whose constructor captures console output, points saves at a new
 * temporary directory and rebuilds the scene, so every test starts at time zero with fresh
 * singletons. Parallel runs are turned off because all tests share the static scene, clock,
 * console writer, singletons and Advertisement settings. Tests advance time, then check positions,
 * scene membership, points, the save file or the logged text.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(log);
        // A fresh directory per test keeps one test's save from being loaded by the next scene's
        // DataManager.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Rebuild();
    }

    protected static void Rebuild()
    {
        Engine.Clear();
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            // Each type's static instance is cleared, because Awake, as in GameManager and
            // Submarine, sets it only when it is null and would otherwise keep an object from the
            // previous scene.
            type.GetField("instance")?.SetValue(null, null);
        }
        BuildScene();
    }
}

public class DataManagerTests : SceneTest
{
    [Fact]
    public void StartPlaysTheBackgroundMusic()
    {
        Play(0.02f);
        AudioSource audio = DataManager.instance.GetComponent<AudioSource>();
        Assert.Same(DataManager.instance.audioData.backGround, audio.clip);
        Assert.True(audio.isPlaying);
    }

    [Fact]
    public void SavedValuesLoadInASecondManagerThatDestroysItself()
    {
        DataManager.instance.data = new Data { finalPoints = 3, recordPoints = 7 };
        DataManager.instance.Save();
        DataManager second = new GameObject("DataManager").AddComponent<DataManager>();
        // The second manager is expected to be out of the scene at once and still hold the saved
        // values.
        Assert.DoesNotContain(second.gameObject, Engine.scene);
        Assert.Equal((3, 7), (second.data.finalPoints, second.data.recordPoints));
    }

    [Fact]
    public void UnreadableSaveKeepsTheInspectorValues()
    {
        // Written before the rebuild so the rebuilt DataManager finds it; volum should keep the 1
        // that BuildScene sets.
        File.WriteAllText(Application.persistentDataPath + "/data.dat", "not json");
        Rebuild();
        Assert.Contains("Save file could not be read", log.ToString());
        Assert.Equal(1f, DataManager.instance.data.volum);
    }
}

public class PlayTests : SceneTest
{
    [Fact]
    public void StartResetsPointsAndStartsSpawnersAndDoor()
    {
        DataManager.instance.data.finalPoints = 5;
        Play(0.02f);
        Assert.True(GameManager.instance.inGame);
        Assert.Equal(0, DataManager.instance.data.finalPoints);
        Assert.Equal(-1f, Door.instance.transform.position.y);
        Assert.Contains(Enemies(), e => e.transform.position.x < 0);
        Assert.Contains(Enemies(), e => e.transform.position.x > 0);
    }

    [Fact]
    public void RecordRisesOnlyWhenPassed()
    {
        Data data = DataManager.instance.data;
        data.recordPoints = 2;
        GameManager.instance.IncreasePoints(1);
        Assert.Equal((1, 2), (data.finalPoints, data.recordPoints));
        GameManager.instance.IncreasePoints(2);
        Assert.Equal((3, 3), (data.finalPoints, data.recordPoints));
    }

    [Fact]
    public void TakeDamageEndsPlayAndSaves()
    {
        Play(0.02f);
        GameManager.instance.IncreasePoints(4);
        Submarine.instance.TakeDamage();
        Assert.False(GameManager.instance.inGame);
        Data saved = JsonUtility.FromJson<Data>(File.ReadAllText(Application.persistentDataPath + "/data.dat"));
        Assert.Equal((4, 4), (saved.finalPoints, saved.recordPoints));
    }
}

public class SpawnTests : SceneTest
{
    [Fact]
    public void EnemiesAppearAtTheSpawnPoints()
    {
        Play(3f);
        Assert.True(Enemies().Length > 4);
        Assert.All(Enemies(), e => Assert.Contains(e.transform.position.x, new[] { -2.5f, -0.5f, 0.5f, 2.5f }));
    }

    [Fact]
    public void NothingSpawnsWhilePaused()
    {
        // Paused is set before the first frame, the one on which GameManager.Start starts the
        // spawners.
        GameManager.instance.Paused = true;
        Play(2f);
        Assert.Empty(Enemies());
        GameManager.instance.Paused = false;
        Play(0.02f);
        Assert.NotEmpty(Enemies());
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void SpawningStopsWhenPlayEndsOrPauses(bool inGame, bool paused)
    {
        Play(1f);
        GameManager.instance.inGame = inGame;
        GameManager.instance.Paused = paused;
        Play(1.02f);
        int count = Enemies().Length;
        Play(2f);
        Assert.Equal(count, Enemies().Length);
    }
}

public class EnemyTests : SceneTest
{
    static GameObject HitFirstEnemy(GameObject other)
    {
        Play(0.02f);
        GameObject enemy = Enemies()[0];
        Hit(enemy, other);
        Assert.DoesNotContain(enemy, Engine.scene);
        return other;
    }

    [Fact]
    public void FallsBySpeedAndLeavesBelowSevenWithoutPoints()
    {
        Play(0.02f);
        GameObject enemy = Enemies()[0];
        float y = enemy.transform.position.y;
        Play(0.5f);
        // Speed 2 over 0.5 s is a drop of 1, checked to three decimals because summed frames carry
        // float error.
        Assert.Equal(y - enemy.GetComponent<Enemy>().speed * 0.5f, enemy.transform.position.y, 3);
        // At speed 2, one 0.02 s frame moves the enemy 0.04 down, from -6.99 to -7.03, past the -7
        // that the test name gives.
        enemy.transform.position = new Vector3(0f, -6.99f, 0f);
        Play(0.02f);
        Assert.DoesNotContain(enemy, Engine.scene);
        Assert.Equal(0, DataManager.instance.data.finalPoints);
    }

    [Theory]
    [InlineData("Rocket", false)]
    [InlineData("Magnet", true)]
    public void HitScores(string tag, bool otherStays)
    {
        GameObject other = HitFirstEnemy(new GameObject(tag) { tag = tag });
        Assert.Equal(otherStays, Engine.scene.Contains(other));
        Assert.Equal(1, DataManager.instance.data.finalPoints);
    }

    [Fact]
    public void PlayerHitDamagesWithoutPoints()
    {
        HitFirstEnemy(Submarine.instance.gameObject);
        Assert.False(GameManager.instance.inGame);
        Assert.Equal(0, DataManager.instance.data.finalPoints);
    }
}

public class DoorTests : SceneTest
{
    [Fact]
    public void CyclesOverFourteenSeconds()
    {
        Door door = Door.instance;
        // Each tuple holds a time, the door's y at that time and how many fences are active; the
        // times are absolute, reached by playing the gap from the current time.
        foreach ((float time, float y, int fences) in new[] { (7.9f, -1f, 4), (9f, -3.35f, 1), (11f, -3.35f, 2), (13f, -3.35f, 3), (15f, -1f, 4) })
        {
            Play(time - Time.time);
            Assert.Equal(y, door.transform.position.y);
            Assert.Equal(fences, new[] { door.fence0, door.fence1, door.fence2, door.fence3 }.Count(f => f.activeSelf));
        }
    }
}

public class AdsTests : SceneTest
{
    [Theory]
    [InlineData(ShowResult.Failed, "The video failed")]
    [InlineData(ShowResult.Skipped, "You skipped the ad")]
    [InlineData(ShowResult.Finished, "You finished the ad")]
    public void ReadyAdLogsItsOutcome(ShowResult result, string message)
    {
        // Advertisement's static settings survive Rebuild, so each test sets them itself.
        Advertisement.ready = true;
        Advertisement.result = result;
        AdsManager.instance.ShowRewardedAd();
        Assert.Contains(message, log.ToString());
    }

    [Fact]
    public void NothingFollowsWhenNoAdIsReady()
    {
        Advertisement.ready = false;
        AdsManager.instance.ShowRewardedAd();
        // With no ad ready, the log must end at the Showing Rewarded Ad line, with no outcome
        // message after it.
        Assert.EndsWith("Showing Rewarded Ad" + Environment.NewLine, log.ToString());
    }
}

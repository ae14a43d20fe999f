/*
 * Exercises the wave game end to end through xunit facts that load a level or scene with seeded
 * saved values, advance frames through the Host helper and assert on saved values, scene objects
 * and UI text. Each fact starts its own level or scene, so no state is carried between facts
 * except what a fact seeds itself. Frame counts set how much game time passes before each
 * assertion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WaveTests
{
    /// <summary>
    /// Enemy lookup is by the "Enemy" tag, so only tagged spawned objects count.
    /// </summary>
    static GameObject[] Enemies() => GameObject.FindGameObjectsWithTag("Enemy");

    [Fact]
    public void MainSavesReadsBackAndResets()
    {
        Play.Level(("Vlna", 3));
        Main m = Play.Get<Main>("Loader");
        m.save("Score", 250);
        m.save("Kanonpocetstrel", 2, "Kanonkoupeno");
        m.save2("KanonFrekvence", 0.25f);
        m.SaveString("Lastgun", "Kanon");
        // Saving the count 2 with "Kanonkoupeno" as the third argument also makes LoadGun on that
        // key return 1.
        Assert.Equal(new object[] { 250, 1, 0.25f, "Kanon" }, new object[] { m.LoadInt("Score"), m.LoadGun("Kanonkoupeno"), m.LoadFloat("KanonFrekvence"), m.LoadString("Lastgun") });
        // Reset clears the saved values at once, but a fresh Main appears only after the two
        // frames that follow, and it starts again at wave 1.
        m.Reset();
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Host.Frames(2);
        Assert.NotSame(m, Play.Get<Main>("Loader"));
        Assert.Equal(1, Play.Get<Main>("Loader").getVlna());
    }

    [Fact]
    public void MenuShowsSavedValuesAndStartsTheLevel()
    {
        Play.Scene("Menu", ("Score", 12345), ("Vlna", 4));
        // The score 12345 is shown grouped as "12,345".
        Assert.Equal("12,345", Play.Get<Text>("Coins").text);
        Assert.Equal("Current wave: 4", Play.Get<Text>("Waves").text);
        Play.Get<MenuInfo>("MenuInfo").StartGame();
        // The "Loading" object is checked before the frame step, because the active scene becomes
        // "Level1_NEW" only after one more frame.
        Assert.NotNull(GameObject.Find("Loading"));
        Host.Frame();
        Assert.Equal("Level1_NEW", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WavesRestoreAdvanceAndCompleteTheLevel()
    {
        Play.Level(("Vlna", 2), ("Score", 70));
        Main m = Play.Get<Main>("Loader");
        Assert.Equal((2, 3f, 1.5f, 25f, 2), (m.vlna, m.rychlost, m.frekvence, m.waveTime, m.currentWave.Poradi));
        Assert.Equal(2, PlayerPrefs.GetInt("Vlna"));
        // At wave 2 the loader's audio pitch is about 0.646, and "Leto" is present rather than
        // "Zima".
        Assert.Equal(0.646f, m.GetComponent<AudioSource>().pitch, 3);
        Assert.True(GameObject.Find("Leto") && !GameObject.Find("Zima"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Next wave"));
        // Shortening waveTime to 0.05 lets five frames end the wave. Wave 2 then moves to 3 and
        // VlnaMax records 3.
        m.waveTime = 0.05f;
        Host.Frames(5);
        Assert.Equal((3, 3), (m.vlna, PlayerPrefs.GetInt("VlnaMax")));
        Assert.Single(GameObject.FindGameObjectsWithTag("Next wave"));
        m.PreviousWave();
        m.PreviousWave();
        m.waveTime = 0.05f;
        Host.Frames(5);
        // Two PreviousWave calls from 3 give wave 1, and expiry moves it to 2. VlnaMax stays 3, so
        // it is never lowered.
        Assert.Equal((2, 3), (m.vlna, PlayerPrefs.GetInt("VlnaMax")));
        // Expiry of wave 6 completes the level: NextLevelWindow appears, timeScale is 0, Score
        // stays 70 and Boss is set to 1.
        m.vlna = 6;
        m.waveTime = 0.05f;
        Host.Frames(5);
        Assert.True(GameObject.Find("NextLevelWindow") != null);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal((70, 1), (PlayerPrefs.GetInt("Score"), PlayerPrefs.GetInt("Boss")));
    }

    [Fact]
    public void WaveButtonsStayWithinReachedWavesWithoutAds()
    {
        Play.Level(("VlnaMax", 2));
        Main m = Play.Get<Main>("Loader");
        int ads = Advertisement.Shown;
        m.NextWave();
        m.NextWave();
        // With VlnaMax 2, the second NextWave leaves wave 2. JsemBuh lifts that cap, and four
        // calls reach 6.
        Assert.Equal(2, m.vlna);
        m.JsemBuh = true;
        for (int i = 0; i < 4; i++) m.NextWave();
        Assert.Equal(6, m.vlna);
        m.PreviousWave();
        Assert.Equal(5, m.vlna);
        Assert.Equal(ads, Advertisement.Shown);
    }

    [Fact]
    public void SpawnPlacesWaveEnemiesUntilMainHasNone()
    {
        Play.Level();
        Host.Frames(100);
        GameObject e = Assert.Single(Enemies());
        Assert.StartsWith("Lod1", e.name);
        Assert.NotNull(e.GetComponent<Pohyb>());
        Assert.Equal(10, e.transform.position.y, 3);
        // With waveTime at 0, 300 more frames add no second enemy.
        Play.Get<Main>("Loader").waveTime = 0;
        Host.Frames(300);
        Assert.Single(Enemies());
    }

    [Fact]
    public void SpawnHeightsFollowPohybliveAndPozemni()
    {
        Play.Level();
        Spawn s = Play.Get<Spawn>("Spawn");
        s.pohyblive = true;
        Host.Frames(800);
        Assert.True(Enemies().Length > 3);
        Assert.All(Enemies(), e => Assert.InRange(e.transform.position.y, 3, 17));
        // With pohyblive set, spawn heights stay within 3 to 17 and are not all the same.
        Assert.True(Enemies().Select(e => e.transform.position.y).Distinct().Count() > 1);
        Play.Level();
        Play.Get<Spawn>("Spawn").pozemni = true;
        Host.Frames(300);
        Assert.Empty(Enemies());
    }

    [Fact]
    public void EnemiesMoveLeftAndDodge()
    {
        Play.Level(("Vlna", 3));
        Host.Frames(76);
        GameObject e = Assert.Single(Enemies());
        Vector3 p = e.transform.position;
        Host.Frames(10);
        // Over 10 frames the enemy moves 0.8 left and 0.6 down.
        Assert.Equal(-4 * 0.2f, e.transform.position.x - p.x, 3);
        Assert.Equal(-3 * 0.2f, e.transform.position.y - p.y, 3);
        Host.Frames(150);
        Assert.True(e.transform.position.y > 3);
        Assert.InRange(e.transform.position.y, 2.9f, 17.1f);
    }

    [Fact]
    public void HudShowsCoinsWaveLivesProgressAndExit()
    {
        Play.Level();
        Play.Get<Texty>("GUI").setBody(12345);
        Host.Frames(50);
        Assert.Equal(("12,345", "Wave: 1 / 6", "10"), (Play.Get<Text>("Score").text, Play.Get<Text>("Info").text, Play.Get<Text>("Lives").text));
        Main m = Play.Get<Main>("Loader");
        // The bar's right offset is -(230 * CurrWaveTime / 20 + 6). For example, CurrWaveTime 10
        // gives -121.
        Assert.Equal(-(230 * m.CurrWaveTime / 20 + 6), Play.Get<RectTransform>("WaveBar").offsetMax.x, 2);
        Host.Key(KeyCode.Escape, true);
        Host.Frame();
        Assert.NotNull(GameObject.Find("ExitWindow"));
        // Escape is released before the second press so that the press toggles ExitWindow closed.
        Host.Key(KeyCode.Escape, false);
        Host.Key(KeyCode.Escape, true);
        Host.Frame();
        Assert.Null(GameObject.Find("ExitWindow"));
    }

    [Fact]
    public void BossWandersAndReleasesBursts()
    {
        Play.Scene("Boss", ("tuto1", 1));
        GameObject boss = GameObject.Find("Boss");
        Vector3 start = boss.transform.position;
        int Released() => Enemies().Count(e => e.name.StartsWith("BossLod") && e.GetComponent<Pohyb>());
        Host.Frames(150);
        // The boss releases three ships by frame 150. It releases none more until frame 350 and a
        // fourth by frame 400, while staying inside the bounds checked below.
        Assert.Equal(3, Released());
        Assert.NotEqual(start, boss.transform.position);
        Host.Frames(200);
        Assert.Equal(3, Released());
        Host.Frames(50);
        Assert.Equal(4, Released());
        Assert.InRange(boss.transform.position.x, -5, 40);
        Assert.InRange(boss.transform.position.y, -5, 32);
    }
}

/*
 * Exercises Texty's shop, gun equipping, level windows and tutorial pages, and AdManager, on
 * Level1_NEW. Score and other PlayerPrefs are seeded through Play.Level or Play.Scene. Shop
 * methods are called directly once PauseBtn has opened the shop. Checks read the Shot fields, the
 * coin count, the saved PlayerPrefs and the labels, so each purchase must update all of them
 * together.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static string Text(string name) => Play.Get<Text>(name).text;

    [Fact]
    public void ShopPausesAndUpgradesTheEquippedGun()
    {
        Play.Level(("Score", 2000));
        Texty t = Play.Get<Texty>("GUI");
        Shot s = Play.Get<Shot>("Kulomet");
        // PauseBtn toggles: the first call stops time and opens the shop, the second resumes and
        // removes Shop.
        t.PauseBtn();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(("rate: 0.30 / 0.1 s", "20/50 cm", "1 / 3 bullets ", "100 ", "20"), (Text("Rate"), Text("Scale"), Text("Number"), Text("MagazineCount"), Text("RateBtn")));
        // From 2000 coins, the five purchases leave 840, a total cost of 1160. They raise the
        // magazine from 100 to 200, lives from 10 to 20, bullets from 1 to 2 and scale from 0.2 to
        // 0.3, and lower the rate from 0.30 to 0.28.
        t.BuyMagazine();
        t.UpgradeLives();
        t.UprageFireRate();
        t.UprageMoberBullets();
        t.UprageScale();
        Assert.Equal((200, 20, 0.28f, 2, 0.3f, 840), (s.magazine, t.getLives(), s.frekvence_stelby, s.pocetStrel, s.bulletScale, t.getBody()));
        // Two bullets show the second barrel but not the third.
        Assert.True(s.Kanon2.activeSelf && !s.Kanon3.activeSelf);
        // Each upgrade price rises to 40 after one purchase.
        Assert.Equal((40, 40, 40), (s.CenaZaFrekvenci, s.CenaZaPocet, s.CenaZaVelikost));
        Assert.Equal((840, 200, 0.28f, 2, 0.3f, 40), (PlayerPrefs.GetInt("Score"), PlayerPrefs.GetInt("KanonMagazine"), PlayerPrefs.GetFloat("KanonFrekvence"), PlayerPrefs.GetInt("Kanonpocetstrel"), PlayerPrefs.GetFloat("KanonBullet"), PlayerPrefs.GetInt("KanonCenaZaBullet")));
        Assert.Equal(("rate: 0.28 / 0.1 s", "30/50 cm", "2 / 3 bullets ", "20"), (Text("Rate"), Text("Scale"), Text("Number"), Text("LivesCount")));
        t.PauseBtn();
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Shop"));
    }

    [Fact]
    public void ShopRefusesWithoutCoinsAndStopsAtLimits()
    {
        // With 10 coins, every purchase is refused and nothing changes.
        Play.Level(("Score", 10));
        Texty t = Play.Get<Texty>("GUI");
        Shot s = Play.Get<Shot>("Kulomet");
        t.PauseBtn();
        t.UprageScale();
        t.BuyMagazine();
        t.UpgradeLives();
        Assert.Equal((0.2f, 100, 10, 10), (s.bulletScale, s.magazine, t.getLives(), t.getBody()));
        // Fifteen rounds of each upgrade with 100000 coins stop at scale 0.5, three bullets and a
        // rate between 0.07 and 0.1, and each button reads MAX.
        t.setBody(100000);
        for (int i = 0; i < 15; i++) { t.UprageScale(); t.UprageMoberBullets(); t.UprageFireRate(); }
        Assert.Equal((0.5f, 3), (s.bulletScale, s.pocetStrel), (a, b) => Math.Abs(a.Item1 - b.Item1) < 1e-4 && a.Item2 == b.Item2);
        Assert.InRange(s.frekvence_stelby, 0.07f, 0.1001f);
        Assert.Equal(("MAX", "MAX", "MAX"), (Text("ScaleBtn"), Text("NumberBtn"), Text("RateBtn")));
        int coins = t.getBody();
        // With scale 0.3 and a negative VelikostKrok, an upgrade call leaves scale and coins
        // unchanged and still shows MAX.
        s.bulletScale = 0.3f;
        s.VelikostKrok = -0.1f;
        t.UprageScale();
        Assert.Equal((0.3f, coins, "MAX"), (s.bulletScale, t.getBody(), Text("ScaleBtn")));
        // A magazine of -1 shows Infinity after the shop is closed and reopened, and the magazine
        // panel is hidden.
        s.magazine = -1;
        t.PauseBtn();
        t.PauseBtn();
        Assert.Equal(("Infinity", "Infinity"), (Text("MagazineFooter"), t.txtMagazineCount.text));
        Assert.False(t.MagazinePanel.activeSelf);
    }

    [Fact]
    public void GunsAreBoughtEquippedAndRemembered()
    {
        Play.Level(("Score", 300));
        Texty t = Play.Get<Texty>("GUI");
        t.PauseBtn();
        Host.Frame();
        // The laser costs 500, so with 300 coins equipping it fails and Kulomet stays.
        Assert.Equal(("Equiped", "500 C"), (Text("EquipKulomet"), Text("EquipLaser")));
        t.EquipGun("Laser");
        Assert.True(GameObject.Find("Kulomet") && !GameObject.Find("KulometRay"));
        // With 600 coins, buying the laser leaves 100 and saves Laserkoupeno 1 and Lastgun
        // "Laser".
        t.setBody(600);
        t.EquipGun("Laser");
        Assert.True(!GameObject.Find("Kulomet") && GameObject.Find("KulometRay"));
        Assert.Equal((100, 1, "Laser"), (t.getBody(), PlayerPrefs.GetInt("Laserkoupeno"), PlayerPrefs.GetString("Lastgun")));
        Play.Get<EquipButton>("EquipKulomet").CheckEquip();
        Play.Get<EquipButton>("EquipLaser").CheckEquip();
        Assert.Equal(("Equip", "Equiped"), (Text("EquipKulomet"), Text("EquipLaser")));
        // Reloading the level brings back the saved laser.
        Host.Load("Level1_NEW");
        Host.Frame();
        Assert.True(!GameObject.Find("Kulomet") && GameObject.Find("KulometRay"));
    }

    [Fact]
    public void LevelWindowsRestartLoadNextAndQuit()
    {
        Play.Level();
        Texty t = Play.Get<Texty>("GUI");
        // The coins set by MONEY survive RestartLevel, which creates a new Texty holding 10000.
        t.MONEY();
        t.RestartLevel();
        Host.Frames(2);
        Assert.NotSame(t, Play.Get<Texty>("GUI"));
        Assert.Equal(10000, Play.Get<Texty>("GUI").getBody());
        Play.Get<Texty>("GUI").LoadNextLevel();
        Host.Frame();
        Assert.Equal("Boss", SceneManager.GetActiveScene().name);
        Play.Get<Texty>("GUI").ExitAplication();
        Assert.True(Host.Quit);
    }

    [Fact]
    public void TutorialPagesShowOnceAndPauseUntilClosed()
    {
        // Play.Scene is used without the tuto keys that Play.Level adds, so the pages are shown.
        Play.Scene("Level1_NEW");
        Texty t = Play.Get<Texty>("GUI");
        WarningWindow Page(string n) => Play.Get<WarningWindow>(n);
        // Tuto1 pauses time as the level loads, and closing it resumes time.
        Assert.Equal(0, Time.timeScale);
        Page("Tuto1").CloseWindow();
        Assert.Equal(1, Time.timeScale);
        Host.Frame();
        Assert.Null(GameObject.Find("Tuto1"));
        // Reaching 250 coins opens Tuto2 and pauses again.
        t.setBody(250);
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
        Page("Tuto2").CloseWindow();
        Main m = Play.Get<Main>("Loader");
        // JsemBuh then NextWave opens Tuto3.
        m.JsemBuh = true;
        m.NextWave();
        Host.Frame();
        Page("Tuto3").CloseWindow();
        // After all three pages are closed, a reload shows none and time runs; OpenWindow still
        // shows a page on demand.
        Host.Load("Level1_NEW");
        Host.Frames(2);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Tuto1"));
        Play.Get<Tutorial>("Loader").Tuto2.GetComponent<WarningWindow>().OpenWindow();
        Assert.NotNull(GameObject.Find("Tuto2"));
    }

    [Fact]
    public void AdsWaitTenMinutesAndComeOnEvenWaves()
    {
        Play.Level();
        AdManager a = Play.Get<AdManager>("Loader");
        int shown = Advertisement.Shown;
        // The first ShowAdd shows an ad and stores lastAd; an immediate second call is refused.
        a.ShowAdd();
        Assert.NotEqual("", PlayerPrefs.GetString("lastAd"));
        a.ShowAdd();
        Assert.Equal(shown + 1, Advertisement.Shown);
        // Play.Scene set the invariant culture, so this timestamp string is written in the same
        // format the stored one uses. Eleven minutes back allows another ad.
        PlayerPrefs.SetString("lastAd", DateTime.Now.AddMinutes(-11).ToString());
        a.ShowAdd();
        Assert.Equal(shown + 2, Advertisement.Shown);
        // Wave 5 with a 0.05 wave time reaches wave 6 within five frames, and since 6 is even, an
        // ad is shown.
        Play.Level(("Vlna", 5));
        Play.Get<Main>("Loader").waveTime = 0.05f;
        Host.Frames(5);
        Assert.Equal((6, shown + 3), (Play.Get<Main>("Loader").vlna, Advertisement.Shown));
    }
}

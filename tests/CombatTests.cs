/*
 * Drives Level1_NEW through Host input and frame steps, then checks combat by asserting on scene
 * objects: aiming, bullets and beams, hits on Interakce parts, rockets, ship destruction and
 * scoring, lives lost at the base, camera shake and AudioPlayer's clip cap. Each test starts from
 * Play.Level, which resets the host and seeds PlayerPrefs before the scene loads. Values such as
 * bullet count, magazine size or the equipped gun must therefore be passed to Play.Level rather
 * than set afterwards. Gun and Enemy look up a gun in Kanon's Guns list by name and clone a ship
 * prefab from Main's waves.
 */
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// First throws if no gun in Guns has this name, so a renamed gun fails here rather than at a
    /// later assertion.
    /// </summary>
    static Shot Gun(string name) => Play.Get<Kanon>("Kanon").Guns.First(g => g.name == name).GetComponent<Shot>();

    /// <summary>
    /// Clones the last entry of Lodicky for the wave at index wave of Vlny, placing it at (x, y, 0)
    /// with no rotation.
    /// </summary>
    static GameObject Enemy(int wave, float x, float y) =>
        Object.Instantiate(Play.Get<Main>("Loader").Vlny[wave].Lodicky.Last(), new Vector3(x, y, 0), Quaternion.identity);

    [Fact]
    public void TargetFollowsThePointerAndGunsLookAtIt()
    {
        Play.Level();
        // With the pointer at screen (1500, 700), one frame must put Target within 0.05 of world
        // (21.36, 16.1, 0).
        Host.Mouse(1500, 700);
        Host.Frame();
        Vector3 t = GameObject.Find("Target").transform.position;
        Assert.True(Vector3.Distance(new Vector3(21.36f, 16.1f, 0), t) < 0.05f);
        Transform gun = Gun("Kulomet").transform;
        // The gun's forward axis must match the unit vector from the gun to Target within
        // Play.Near's 0.01.
        Play.Near((t - gun.position).normalized, gun.forward);
        // After the pointer moves to (100, 700), Target must stay exactly where it was.
        Host.Mouse(100, 700);
        Host.Frame();
        Assert.Equal(t, GameObject.Find("Target").transform.position);
    }

    [Fact]
    public void BulletsFireAlongEachBarrelUntilTheMagazineIsEmpty()
    {
        // Three bullets per volley and a four-round magazine are seeded before load, so the gun
        // starts with them.
        Play.Level(("Kanonpocetstrel", 3), ("KanonMagazine", 4));
        Shot s = Gun("Kulomet");
        Host.Mouse(1500, 700, true);
        // Two frames with the button held must produce exactly one volley of three bullets.
        Host.Frames(2);
        Bullet[] b = Object.FindObjectsOfType<Bullet>();
        Assert.Equal(3, b.Length);
        // With no KanonBullet seeded, bullets use the default scale 0.2 seen in the shop tests.
        Assert.Equal(0.2f, b[0].transform.localScale.x);
        // Each bullet moves at 40 units a second along the barrel's forward axis.
        Play.Near(s.Kanon.transform.forward * 40, b[0].GetComponent<Rigidbody>().velocity);
        // Kanon3's animation and the gun's sound each play once per volley, not once per bullet.
        Assert.Equal((1, 1), (s.Kanon3.GetComponent<Animation>().plays, s.GetComponent<AudioSource>().oneShots));
        // One volley takes three rounds from four, so the footer reads 1.
        Assert.Equal("1", Play.Get<Text>("MagazineFooter").text);
        // Thirty more held frames spend the last round, for four bullets in all, and OutOfAmmo
        // appears.
        Host.Frames(30);
        Assert.Equal(0, s.magazine);
        Assert.Equal(4, Object.FindObjectsOfType<Bullet>().Length);
        Assert.NotNull(GameObject.Find("OutOfAmmo"));
        // After 150 more frames, every bullet fired so far is gone.
        Host.Frames(150);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
        // With EndlessMagazine set, the gun fires again while magazine stays at 0.
        s.EndlessMagazine = true;
        Host.Frames(20);
        Assert.NotEmpty(Object.FindObjectsOfType<Bullet>());
        Assert.Equal(0, s.magazine);
    }

    [Fact]
    public void BeamsKillAsManyPartsAsTheirScaleAllows()
    {
        // Laserkoupeno and Lastgun seed the laser as bought and equipped, so KulometRay is active
        // and Kulomet is not.
        Play.Level(("Laserkoupeno", 1), ("Lastgun", "Laser"));
        Shot s = Gun("KulometRay");
        Assert.True(s.gameObject.activeSelf && !Gun("Kulomet").gameObject.activeSelf);
        // Three wave-0 ships on y = 3 at x = 2, 5 and 8.
        for (int i = 0; i < 3; i++) Enemy(0, 2 + 3 * i, 3);
        Host.Frame();
        s.transform.LookAt(new Vector3(20, 3, 0));
        Host.Mouse(10, 10, true);
        Host.Frame();
        Host.Mouse(10, 10, false);
        // After one pressed frame, 4 Interakce remain across the three ships; the test name ties
        // how many parts a beam removes to its scale.
        Assert.Equal(4, Object.FindObjectsOfType<Interakce>().Length);
        LineRenderer line = s.Kanon.GetComponent<LineRenderer>();
        Assert.True(line.enabled && s.GunFire.activeSelf);
        // The beam's second point lies at (2.5, 3, 0), half a unit past the first ship's centre.
        Play.Near(new Vector3(2.5f, 3, 0), line.positions[1]);
        // Thirty frames after release, the line and the GunFire flash are both off.
        Host.Frames(30);
        Assert.False(line.enabled || s.GunFire.activeSelf);
    }

    [Fact]
    public void BulletsHitPartsAndDestroyObjects()
    {
        Play.Level();
        GameObject ship = Enemy(0, 5, 3);
        // The gun is aimed along y = 3, through the ship at (5, 3) and on to x = 20.
        Gun("Kulomet").transform.LookAt(new Vector3(20, 3, 0));
        Host.Mouse(10, 10, true);
        Host.Frame();
        Host.Mouse(10, 10, false);
        Host.Frames(20);
        // A normal bullet leaves one Interakce standing, spawns an explosion and is destroyed on
        // the hit.
        Assert.Single(Object.FindObjectsOfType<Interakce>());
        Assert.NotNull(GameObject.Find("Exploze(Clone)"));
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
        // Setting prurazna on the prefab's Bullet affects later shots: they pass through, remove
        // the last part and keep flying.
        Gun("Kulomet").bullet.GetComponent<Bullet>().prurazna = true;
        Host.Mouse(10, 10, true);
        Host.Frame();
        Host.Mouse(10, 10, false);
        Host.Frames(20);
        Assert.Empty(Object.FindObjectsOfType<Interakce>());
        Assert.NotEmpty(Object.FindObjectsOfType<Bullet>());
        // A collider tagged Destroy at x = 20 on the bullets' path removes the surviving bullets.
        GameObject wall = new GameObject("Wall") { tag = "Destroy" };
        wall.transform.position = new Vector3(20, 3, 0);
        wall.AddComponent<BoxCollider>();
        Host.Frames(20);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
    }

    [Fact]
    public void RocketsExplodeOnceOverTheirRange()
    {
        Play.Level();
        // Two wave-2 ships: one on the rocket's path at y = 3 and one six units above it at y = 9.
        GameObject near = Enemy(2, 5, 3), far = Enemy(2, 5, 9);
        // A kinematic Kostka-tagged box at (4.5, 5) sits beside the path, near enough to feel the
        // blast.
        GameObject rock = new GameObject("Rock") { tag = "Kostka" };
        rock.transform.position = new Vector3(4.5f, 5, 0);
        rock.AddComponent<Rigidbody>().isKinematic = true;
        rock.AddComponent<BoxCollider>();
        Host.Frame();
        // A bullet clone is turned into a rocket with a non-kinematic body and a solid collider,
        // moving right at 20.
        GameObject rocket = Object.Instantiate(Gun("Kulomet").bullet, new Vector3(2, 3, 0), Quaternion.identity);
        rocket.transform.localScale = Vector3.one * 0.3f;
        rocket.GetComponent<Bullet>().rocket = true;
        rocket.GetComponent<Rigidbody>().isKinematic = false;
        rocket.GetComponent<Collider>().isTrigger = false;
        rocket.GetComponent<Rigidbody>().velocity = Vector3.right * 20;
        Host.Frames(8);
        // Leaving out children named Inner, the near ship's parts drop from 2 lives to 1 and the
        // far ship's stay at 2. Each part loses only one life, and the blast does not reach y = 9.
        Assert.Equal(new[] { 1, 1, 2, 2 }, near.GetComponentsInChildren<Interakce>().Concat(far.GetComponentsInChildren<Interakce>()).Where(i => i.name != "Inner").Select(i => i.lives));
        // The blast lifts the rock, the rocket itself is destroyed, and the camera shakes by more
        // than 0.02.
        Assert.True(rock.GetComponent<Rigidbody>().velocity.y > 0);
        Assert.False(rocket);
        Assert.True(Play.Shake(30) > 0.02f);
    }

    [Fact]
    public void PartsDarkenDieWithChildrenAndScoreTheShip()
    {
        Play.Level();
        GameObject ship = Enemy(2, 5, 5);
        Host.Frame();
        Interakce[] parts = ship.GetComponentsInChildren<Interakce>();
        // Every part of a wave-2 ship uses the material named Obarvit and starts with 2 full
        // lives.
        Assert.All(parts, p => Assert.Equal(("Obarvit", 2f), (p.GetComponent<Renderer>().material.name, p.fullLives)));
        // parts[1].Kill(1) removes that part along with its children, leaving only Part0, and
        // launches an Odpad clone with x velocity of at least 2.
        parts[1].Kill(1);
        Host.Frame();
        Assert.Equal(new[] { "Part0" }, ship.GetComponentsInChildren<Interakce>().Select(p => p.name));
        GameObject odpad = GameObject.Find("Odpad(Clone)");
        Assert.True(odpad.GetComponent<Rigidbody>().velocity.x >= 2);
        parts[0].Kill(0);
        // After the first Kill(0), Part0's red channel is 0.5.
        Assert.Equal(0.5f, parts[0].GetComponent<Renderer>().material.color.r);
        // A second Kill(0) removes the last part. The ship is then destroyed, scores 100 shown in
        // a BodyText clone, and plays one AudioManager one-shot.
        parts[0].Kill(0);
        Host.Frame();
        Assert.Equal(100, Play.Get<Texty>("GUI").getBody());
        Assert.Equal("100", GameObject.Find("BodyText(Clone)").GetComponent<TextMesh>().text);
        Assert.Equal(1, Play.Get<AudioSource>("AudioManager").oneShots);
        Assert.False(ship);
    }

    [Fact]
    public void EnemiesAtTheBaseCostLivesUntilGameOver()
    {
        // smrt is seeded at 2, and the test expects it to be reset to 0 at game over.
        Play.Level(("smrt", 2));
        Texty t = Play.Get<Texty>("GUI");
        int ads = Advertisement.Shown;
        // A wave-0 ship given Pohyb at (-9.5, 12) reaches the base within 60 frames.
        Enemy(0, -9.5f, 12).AddComponent<Pohyb>();
        Vector3 cam = Camera.main.transform.position;
        Host.Frames(60);
        // Lives fall from the default 10 to 8, with three one-shots played, the camera shaken and
        // the ship removed.
        Assert.Equal(8, t.getLives());
        Assert.Equal(3, Play.Get<AudioSource>("AudioManager").oneShots);
        Assert.True(Vector3.Distance(cam, Camera.main.transform.position) > 0.05f);
        Assert.Empty(Object.FindObjectsOfType<Interakce>());
        // With one life left, the next ship ends the game: lives reach 0, the window opens, time
        // stops and exactly one ad is shown.
        t.setLives(1);
        Enemy(0, -9.5f, 12).AddComponent<Pohyb>();
        Host.Frames(60);
        Assert.Equal(0, t.getLives());
        Assert.NotNull(GameObject.Find("GameOverWindow"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal((ads + 1, 0), (Advertisement.Shown, PlayerPrefs.GetInt("smrt")));
    }

    [Fact]
    public void CameraShakesOnShiftByDistanceAndByTrigger()
    {
        Play.Level();
        Transform cam = Camera.main.transform;
        Vector3 rest = cam.position;
        // Holding LeftShift shakes the camera by more than 0.05 within 20 frames, and it settles
        // back to rest within 300.
        Host.Key(KeyCode.LeftShift, true);
        Assert.True(Play.Shake(20) > 0.05f);
        Host.Frames(300);
        Play.Near(rest, cam.position);

        // A kinematic Player-tagged body next to ShakeByDistance at the origin shakes the camera.
        // Moving it to x = 20 stops the shake within two frames.
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody>().isKinematic = true;
        player.AddComponent<BoxCollider>();
        new GameObject("Source").AddComponent<ShakeByDistance>().Player = player;
        Assert.True(Play.Shake(20) > 0.05f);
        player.transform.position = new Vector3(20, 0, 0);
        Host.Frames(2);
        Play.Near(rest, cam.position);

        // A trigger zone at x = 50 causes under 0.001 of movement while the player is away.
        var zone = new GameObject("Zone");
        zone.transform.position = new Vector3(50, 0, 0);
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zone.AddComponent<ShakeOnTrigger>();
        Assert.True(Play.Shake(10) < 0.001f);
        // Moving the player into the zone shakes the camera, and leaving lets it settle within 200
        // frames.
        player.transform.position = new Vector3(50, 0, 0);
        Assert.True(Play.Shake(60) > 0.05f);
        player.transform.position = new Vector3(20, 0, 0);
        Host.Frames(200);
        Play.Near(rest, cam.position);
    }

    [Fact]
    public void AudioPlayerDropsClipsPastTwenty()
    {
        Play.Level();
        AudioPlayer a = Play.Get<AudioPlayer>("AudioManager");
        // Twenty-five calls within one frame leave 21 one-shots, so calls past the cap are
        // dropped. Thirty frames later a call plays again, giving 22.
        for (int i = 0; i < 25; i++) a.PlayCurrentClip(0);
        Assert.Equal(21, a.audioSource.oneShots);
        Host.Frames(30);
        a.PlayCurrentClip(1);
        Assert.Equal(22, a.audioSource.oneShots);
    }
}

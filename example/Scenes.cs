// The game's scenes, built in code as the inspector would wire them: just the objects and fields the scripts read.
// Templates whose clones the scripts switch on are inactive objects in the scene; the others stand out of it, as prefabs.
using System;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every builder runs inside Host.Load, which calls World.WakeAll on the root objects only after
/// the builder returns, so all fields set through With are in place before that.
/// </summary>
public static class Scenes
{
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        // Registration order is the build order: Menu 0, Level1_NEW 1, Asteroids 2, Reaction 3 and
        // Boss 4, the indexes that LoadLevel(int) and buildIndex use.
        Host.AddScene("Menu", Menu);
        Host.AddScene("Level1_NEW", () => Level("Level1_NEW", "Boss"));
        Host.AddScene("Asteroids", Asteroids);
        Host.AddScene("Reaction", Reaction);
        Host.AddScene("Boss", Boss);
    }

    /// <summary>
    /// The parent is set before the position, so x and y are local to it: Obj("Part1", 1, 0,
    /// ship.transform) sits one unit right of the ship. Activity is set last.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Adds the component and runs the setter on it at once, then returns it so it can fill another
    /// object's field.
    /// </summary>
    static T With<T>(GameObject g, Action<T> set = null) where T : Component
    {
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static Text Label(string name, Transform parent) => With<Text>(Obj(name, parent: parent));
    /// A window or page that the scripts open: shut at start, with a Text of its title.
    static GameObject Window(string name, Transform parent, string title)
    {
        Text t = Label(name, parent);
        t.text = title;
        t.gameObject.SetActive(false);
        return t.gameObject;
    }
    static Material Mat(string name) => new Material { name = name };
    /// <summary>
    /// 22050 samples at 44100 Hz in one channel make a clip half a second long.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 22050, 1, 44100, false);

    static void Menu()
    {
        Transform canvas = Obj("Canvas").transform;
        With<MenuInfo>(Obj("MenuInfo"), m => { m.coins = Label("Coins", canvas); m.waves = Label("Waves", canvas); m.loading = Window("Loading", canvas, "Loading..."); });
    }

    /// <summary>
    /// An enemy template with Kill.cena set: two parts at x 0 and 1, each with a renderer, a
    /// collider and Interakce; a hard one also gets Obarvit with two lives and Pohyb.
    /// </summary>
    static GameObject Enemy(string name, int cena, bool hard)
    {
        GameObject ship = Obj(name);
        With<Kill>(ship, k => k.cena = cena);
        for (int i = 0; i < 2; i++)
        {
            GameObject part = Obj("Part" + i, i, 0, ship.transform);
            With<MeshRenderer>(part, r => r.material = Mat("Lod"));
            With<BoxCollider>(part);
            With<Interakce>(part);
            // A hard ship's third part, Inner, sits at local (0, 1) under Part1, which puts it at
            // (1, 1) in the ship's frame.
            if (hard && i == 1)
            {
                GameObject inner = Obj("Inner", 0, 1, part.transform);
                With<MeshRenderer>(inner, r => r.material = Mat("Lod"));
                With<BoxCollider>(inner);
                With<Interakce>(inner);
            }
        }
        if (hard)
        {
            With<Obarvit>(ship, o => { o.mat = Mat("Obarvit"); o.lives = 2; });
            With<Pohyb>(ship, p => { p.Uhybny = true; p.zrychleni = 1; });
        }
        // Host.Prefab takes the ship and its children out of the world's object list, so searches
        // miss it and the load does not wake it; scripts reach it only through the fields that
        // hold it.
        return Host.Prefab(ship);
    }

    /// <summary>
    /// One gun under the cannon with its own Bullet, Jiskry and Exploze prefabs and barrels at y 0,
    /// 0.5 and -0.5; set runs after the shared values, so a gun's own settings win.
    /// </summary>
    static GameObject Gun(string name, Transform cannon, GameObject target, GameObject outOfAmmo, Action<Shot> set)
    {
        GameObject gun = Obj(name, parent: cannon);
        With<AudioSource>(gun, a => a.clip = Clip("shot"));
        With<AudioPlayer>(gun);
        GameObject Barrel(string n, float y)
        {
            GameObject b = Obj(n, 0, y, gun.transform);
            With<Animation>(b);
            With<LineRenderer>(b, l => l.enabled = false);
            return b;
        }
        GameObject bullet = Obj("Bullet");
        With<Bullet>(bullet, b => b.exploze = Host.Prefab(Obj("Exploze")));
        With<Rigidbody>(bullet, r => r.isKinematic = true);
        With<BoxCollider>(bullet, c => c.isTrigger = true);
        With<Shot>(gun, s =>
        {
            s.target = target; s.outOffAmmo = outOfAmmo; s.bullet = Host.Prefab(bullet); s.jiskry = Host.Prefab(Obj("Jiskry"));
            // Podvozek and GunFire are named after the gun and hang from the cannon, not the gun,
            // so deactivating the gun leaves them as they are.
            s.podvozek = Obj("Podvozek" + name, parent: cannon); s.GunFire = Obj("GunFire" + name, parent: cannon, active: false);
            s.Kanon = Barrel("Kanon", 0); s.Kanon2 = Barrel("Kanon2", 0.5f); s.Kanon3 = Barrel("Kanon3", -0.5f);
            s.maxvelikost = 0.5f; s.NasobekCenyFrekvence = s.NasobekCenyVelikosti = s.NasobekCenyPoctu = 2;
            s.vylepseni1 = "Fire rate"; s.vylepseni2 = "Bullets"; s.vylepseni3 = "Size";
            set(s);
        });
        return gun;
    }

    /// <summary>
    /// thisLevel and nextLevel are registered scene names: Level1_NEW is followed by Boss, and Boss
    /// by Menu.
    /// </summary>
    static void Level(string thisLevel, string nextLevel)
    {
        GameObject cam = Obj("Main Camera", tag: "MainCamera");
        cam.transform.position = new Vector3(7.5f, 12, -24);
        // CamraAnim.cam is the Camera that its own setter adds to the same object.
        With<CamraAnim>(cam, c => c.cam = With<Camera>(cam));
        With<CameraShaker>(cam);
        With<ShakeOnKeyPress>(cam);

        // Each level builds its own pair of enemy templates: Lod1 plain with cena 50, Lod2 hard
        // with cena 100.
        GameObject lod1 = Enemy("Lod1", 50, false), lod2 = Enemy("Lod2", 100, true);
        GameObject loader = Obj("Loader", tag: "Loader");
        // Each wave is a Vlna on its own child of Loader and stays in the scene: Wave(2, 3, 1.5f,
        // 25, lod1, lod2) gives Vlna2 speed 3, every 1.5, length 25 and both ships.
        Vlna Wave(int i, float speed, float every, float length, params GameObject[] ships) =>
            With<Vlna>(Obj("Vlna" + i, parent: loader.transform), v => { v.rychlostNepratel = speed; v.frekvenceSpawnu = every; v.DelkaVlny = length; v.Lodicky = ships; });
        GameObject banner = Obj("NextWave", tag: "Next wave");
        With<TextMesh>(banner, t => t.text = "Next wave");
        // The banner object becomes a prefab, so only Main's NextWaveText reaches it.
        With<Main>(loader, m => { m.Vlny = new[] { Wave(1, 2, 2, 20, lod1), Wave(2, 3, 1.5f, 25, lod1, lod2), Wave(3, 3, 1.5f, 25, lod2), Wave(4, 4, 1, 30, lod1, lod2), Wave(5, 4, 1, 30, lod2), Wave(6, 5, 1, 30, lod1, lod2) }; m.NextWaveText = Host.Prefab(banner); });
        With<AdManager>(loader);
        With<AudioSource>(loader, a => a.loop = true);
        With<ZmenaProstredi>(loader, z => { z.jaro = Obj("Jaro"); z.leto = Obj("Leto"); z.podzim = Obj("Podzim"); z.zima = Obj("Zima"); });

        GameObject gui = Obj("GUI", tag: "GUI");
        GameObject shop = Obj("Shop", parent: gui.transform, active: false);
        GameObject outOfAmmo = Window("OutOfAmmo", gui.transform, "Out of ammo");
        // Each tutorial page is a shut window whose WarningWindow points at the page itself; the
        // title takes the fifth character of the name, so "Tuto2" reads "Tutorial, page 2 of 3".
        GameObject page(string n) { GameObject p = Window(n, gui.transform, "Tutorial, page " + n[4] + " of 3"); With<WarningWindow>(p, w => w.window = p); return p; }
        With<Tutorial>(loader, t => { t.Tuto1 = page("Tuto1"); t.Tuto2 = page("Tuto2"); t.Tuto3 = page("Tuto3"); });

        // The cannon carries the Target tag; the object named Target, at (5, 10), is the one the
        // guns and Kanon get.
        GameObject cannon = Obj("Kanon", -8, 3, tag: "Target");
        GameObject target = Obj("Target", 5, 10);
        GameObject gun1 = Gun("Kulomet", cannon.transform, target, outOfAmmo, s => { s.NameOfGun = "Kanon"; s.equiped = s.koupeno = true; s.frekvence_stelby = 0.3f; s.maxFrekvence = 0.1f; s.bulletScale = 0.2f; });
        // Only the first gun starts equiped and koupeno; the Laser has PriceOfGun 500, KulometRay
        // instead of Kulomet, and magazine 50.
        GameObject gun2 = Gun("KulometRay", cannon.transform, target, outOfAmmo, s => { s.NameOfGun = "Laser"; s.PriceOfGun = 500; s.Kulomet = false; s.KulometRay = true; s.frekvence_stelby = 0.5f; s.maxFrekvence = 0.2f; s.bulletScale = 0.2f; s.magazine = 50; });
        // The Laser starts inactive, and its Podvozek has to be switched off separately because it
        // hangs from the cannon.
        gun2.SetActive(false);
        gun2.GetComponent<Shot>().podvozek.SetActive(false);
        With<Kanon>(cannon, k => { k.target = target; k.Guns = new[] { gun1, gun2 }; });

        With<Texty>(gui, t =>
        {
            Transform g = gui.transform, s = shop.transform;
            t.score = Label("Score", g); t.Lives = Label("Lives", g); t.info = Label("Info", g); t.txtMagazineCountFooter = Label("MagazineFooter", g);
            t.rateBtnText = Label("RateBtn", s); t.scaleBtnText = Label("ScaleBtn", s); t.numberBtnText = Label("NumberBtn", s);
            t.rateText = Label("Rate", s); t.scaleText = Label("Scale", s); t.numberText = Label("Number", s);
            t.NamerateText = Label("NameRate", s); t.NamescaleText = Label("NameScale", s); t.NamenumberText = Label("NameNumber", s);
            t.MagazinePanel = Obj("MagazinePanel", parent: s);
            t.txtMagazineCount = Label("MagazineCount", t.MagazinePanel.transform); t.txtMagazinePrice = Label("MagazinePrice", t.MagazinePanel.transform);
            t.txtLivesCount = Label("LivesCount", s); t.txtLivesPrice = Label("LivesPrice", s);
            Text equip(string n, GameObject gun) { Text x = Label(n, s); With<EquipButton>(x.gameObject, e => { e.Gun = gun; e.BtnText = x; }); return x; }
            t.EquipText1 = equip("EquipKulomet", gun1); t.EquipText2 = equip("EquipLaser", gun2);
            GameObject bar = Obj("WaveBar", parent: g);
            t.NextWaweInfoBar = With<RectTransform>(bar);
            t.shop = shop; t.ShopGui = shop;
            t.NextLevelWindow = Window("NextLevelWindow", g, "Level complete");
            t.GameOverWindow = Window("GameOverWindow", g, "Game over");
            t.ExitWindow = Window("ExitWindow", g, "Exit the game?");
            t.Thislevel = thisLevel; t.NameNextLevel = nextLevel;
        });

        GameObject audio = Obj("AudioManager", tag: "AudioManager");
        With<AudioSource>(audio);
        With<AudioPlayer>(audio, a => a.Clipy = new[] { Clip("kill"), Clip("base") });

        // StartPos, start and end are root objects on the line x = 33, at y 10, 3 and 17.
        With<Spawn>(Obj("Spawn"), s => { s.startPos = Obj("StartPos", 33, 10); s.start = Obj("start", 33, 3); s.end = Obj("end", 33, 17); });
        GameObject odpad = Obj("Odpad");
        With<Rigidbody>(odpad, r => r.isKinematic = true);
        With<ObjectPooler>(Obj("ObjectPooler"), p => p.pools = new System.Collections.Generic.List<ObjectPooler.Pool> { new ObjectPooler.Pool { tag = "odpad", prefab = Host.Prefab(odpad), size = 10 } });
        // Unlike the prefabs, it stays in the scene, so a search by its tag can reach it.
        GameObject bodytext = Obj("BodyText", 0, -100, tag: "bodytext");
        With<TextMesh>(bodytext);
        With<Animation>(bodytext);

        GameObject baseZone = Obj("Base", -12, 12, tag: "GameController");
        baseZone.transform.localScale = new Vector3(2, 40, 10);
        With<BoxCollider>(baseZone, c => c.isTrigger = true);
        With<Rigidbody>(baseZone, r => r.isKinematic = true);
    }

    static void Boss()
    {
        Level("Boss", "Menu");
        // Five NavBod points: the corners of the box from (5, 5) to (30, 22) and one at (17, 13).
        foreach (var p in new[] { (5f, 5f), (30f, 5f), (30f, 22f), (5f, 22f), (17f, 13f) }) Obj("NavBod", p.Item1, p.Item2, tag: "NavBod");
        With<Boss>(Obj("Boss", 20, 15), b => { b.rychlost = 0.5f; b.frekvenceSpawnu = 1; b.JakCastoSpawnovat = 5; b.pocetKeSpawnu = 3; b.lodicky = new[] { Enemy("BossLod", 50, false) }; });
    }

    /// <summary>
    /// Shared body setup for the Asteroids and Reaction scenes: Pole and Light children, the light
    /// at intensity 0, the z position frozen, and Kolize wired to the player, the debris template
    /// and the body's own parts; set runs last so callers can override those defaults.
    /// </summary>
    static GameObject Body(GameObject body, GameObject ship, GameObject odpad, Action<Kolize> set)
    {
        GameObject pole = Obj("Pole", parent: body.transform);
        GameObject light = Obj("Light", parent: body.transform);
        With<Light>(light, l => l.intensity = 0);
        With<Rigidbody>(body, r => r.constraints = RigidbodyConstraints.FreezePositionZ);
        With<BoxCollider>(body);
        With<ParticleSystem>(body);
        With<AudioSource>(body, a => a.loop = true);
        With<Kolize>(body, k => { k.player = ship; k.odpad = odpad; k.myEmiter = body; k.svetlo = light; k.pole = pole; k.citlivost = 1; set(k); });
        With<Obihej>(body, o => o.gravity = 2);
        With<Asteroid>(body);
        return body;
    }

    /// <summary>
    /// The debris template stays in the scene as an inactive object rather than becoming a prefab.
    /// </summary>
    static GameObject Debris()
    {
        GameObject odpad = Obj("Odpad", active: false);
        With<Rigidbody>(odpad);
        With<BoxCollider>(odpad);
        With<Odpad_deleter>(odpad);
        With<Spoustec>(odpad);
        return odpad;
    }

    static void Asteroids()
    {
        GameObject ship = Obj("ship", tag: "Kostka");
        GameObject odpad = Debris();
        // Asteroid templates are inactive bodies tagged Kostka like the ship; their Pole gets
        // FieldColor with green and red materials, and asteroid_deleter points back at the ship
        // and that Pole.
        GameObject Template(string name)
        {
            GameObject b = Body(Obj(name, tag: "Kostka", active: false), ship, odpad, k => { });
            GameObject pole = b.GetComponent<Kolize>().pole;
            With<MeshRenderer>(pole);
            With<FieldColor>(pole, f => { f.rodic = b; f.green = Mat("green"); f.red = Mat("red"); });
            With<asteroid_deleter>(b, d => { d.lod = ship; d.GravPole = pole; d.nahodne = true; });
            With<Spoustec>(b);
            return b;
        }
        // The ship goes through Body as its own player, so its Kolize.player is itself.
        Body(ship, ship, odpad, k => { });
        With<Ship>(ship);
        With<Asteroid_generator>(ship, g => { g.asteriod = Template("Asteroid"); g.asteriod1 = Template("Asteroid1"); g.doba = 1; g.maxPocet = 10; g.maxRozloha = 100; });
        With<LineSize>(ship);
        With<TrailRenderer>(ship);
        With<GameController>(ship, g => { g.velikost = 3; g.level = 3; });

        GameObject cam = Obj("Main Camera", tag: "MainCamera");
        With<Camera>(cam);
        With<Ship_cam>(cam, c => { c.player = ship; c.cam_pos = Obj("CamPos", parent: ship.transform); });
        With<MyGui>(Obj("MyGui"));
        GameObject edge = Obj("ClearOdpad", 0, -300);
        edge.transform.localScale = new Vector3(1000, 10, 100);
        With<BoxCollider>(edge, c => c.isTrigger = true);
        With<ClearOdpad>(edge);
    }

    static void Reaction()
    {
        With<termo_reakce>(Obj("Heat"), t => { t.tex = new Texture2D(1, 1); t.mat = Mat("Reakce"); t.LevelIndex = 0; });
        GameObject cam = Obj("Main Camera", tag: "MainCamera");
        cam.transform.position = new Vector3(6, 6, -30);
        With<Camera>(cam);
        GameObject ship = Obj("ship", -10, 5, tag: "Kostka");
        // There is no debris template here: odpad is null, and both bodies turn heat on and
        // asteroid off.
        Body(ship, ship, null, k => { k.heat = true; k.asteroid = false; });
        With<Ship>(ship);
        // The particle template is an inactive body with molekula on; Matice gets it with sirka 4,
        // vyska 3 and rozestup 3.
        GameObject castice = Body(Obj("Castice", tag: "Kostka", active: false), ship, null, k => { k.heat = true; k.asteroid = false; k.molekula = true; });
        With<Vybrace>(castice, v => v.rozkmit = 0.05f);
        With<Matice>(Obj("Matice"), m => { m.objekt = castice; m.sirka = 4; m.vyska = 3; m.rozestup = 3; });
        With<MyGui>(Obj("MyGui"));
    }
}

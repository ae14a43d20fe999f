/*
 * Plays the Asteroids and Reaction scenes around the object named ship, using its generator,
 * Obihej, Kolize and Ship components. Calm reloads Asteroids with maxPocet 0, so the only body is
 * one it clones from the generator's asteriod template at (x, 0, 0) with the given scale. Tests
 * then move, scale or push objects and step frames, checking ship motion, camera zoom, attraction,
 * collisions, absorption, cleanup and the reaction heat. They also check the GUI strings that
 * Host.Drawn records and Host.Click presses.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SpaceTests
{
    static GameObject Ship => GameObject.Find("ship");
    static Rigidbody ShipBody => Ship.GetComponent<Rigidbody>();

    /// The asteroids level with the field generator stopped, and one body placed as the generator places them.
    static GameObject Calm(float x = 0, float scale = 1)
    {
        Play.Scene("Asteroids");
        Asteroid_generator g = Ship.GetComponent<Asteroid_generator>();
        // maxPocet 0 keeps the generator from adding bodies, so tests see only the body placed
        // here.
        g.maxPocet = 0;
        GameObject body = Object.Instantiate(g.asteriod);
        // The copy is activated explicitly so it runs even if the template is inactive.
        body.SetActive(true);
        body.transform.position = new Vector3(x, 0, 0);
        body.transform.localScale = Vector3.one * scale;
        return body;
    }

    [Fact]
    public void GeneratorFillsTheFieldFarFromTheShip()
    {
        Play.Scene("Asteroids");
        Asteroid_generator g = Ship.GetComponent<Asteroid_generator>();
        // Only clones tagged Kostka count. Up to 200 frames are allowed for the first to appear,
        // and exactly one must.
        GameObject[] Spawned() => GameObject.FindGameObjectsWithTag("Kostka").Where(b => b.name.Contains("Clone")).ToArray();
        for (int i = 0; i < 200 && Spawned().Length == 0; i++) Host.Frame();
        GameObject body = Assert.Single(Spawned());
        // A spawned body is more than 49 units from the ship, with scale in [0.03, 2].
        Assert.True(Vector3.Distance(Ship.transform.position, body.transform.position) > 49);
        Assert.InRange(body.transform.localScale.x, 0.03f, 2);
        // With maxPocet 3, the list holds 1 to 3 bodies, and the drawn count label matches it.
        g.maxPocet = 3;
        Host.Frames(500);
        Assert.InRange(g.asteroids.Count, 1, 3);
        Assert.Contains("label Object count" + g.asteroids.Count, Host.Drawn);
    }

    [Fact]
    public void ShipAnswersKeysAndPointerWithinItsLimits()
    {
        // The body is placed at x = 60, far enough not to disturb the ship.
        Calm(60);
        // Up arrow gives y speed 6 to 8 after 50 frames, and speed levels off near 20 after 200
        // more.
        Host.Key(KeyCode.UpArrow, true);
        Host.Frames(50);
        Assert.InRange(ShipBody.velocity.y, 6, 8);
        Host.Frames(200);
        Assert.InRange(ShipBody.velocity.magnitude, 19, 20.2f);
        Assert.Contains("label Size 1", Host.Drawn);
        Assert.Contains(Host.Drawn, d => d.StartsWith("label Speed 2"));
        Host.Key(KeyCode.UpArrow, false);
        ShipBody.velocity = Vector3.zero;
        // A press on the right side of the screen pushes the ship toward +x.
        Host.Mouse(1800, 540, true);
        Host.Frames(10);
        Assert.True(ShipBody.velocity.x > 0.5f);
        Host.Mouse(1800, 540, false);
        Host.Frame();
        ShipBody.velocity = Vector3.zero;
        // With kontrola off, neither keys nor pointer move the ship.
        Ship.GetComponent<Ship>().kontrola = false;
        Host.Key(KeyCode.UpArrow, true);
        Host.Mouse(1800, 540, true);
        Host.Frames(10);
        Assert.True(ShipBody.velocity.magnitude < 0.01f);
        // Disabling the ship's collider removes the ship within a frame.
        Ship.GetComponent<Collider>().enabled = false;
        Host.Frame();
        Assert.Null(GameObject.Find("ship"));
    }

    [Fact]
    public void CameraFollowsTheShipAndZoomsInSteps()
    {
        Calm(60);
        Ship.transform.position = new Vector3(4, 5, 0);
        Host.Frame();
        Transform cam = Camera.main.transform;
        // The camera centres on the ship at z = -31.
        Play.Near(new Vector3(4, 5, -31), cam.position);
        // Two scroll-ups bring z to -28, and two scroll-downs from there bring it to -34.
        Host.Scroll(1);
        Host.Frame();
        Host.Scroll(1);
        Host.Frame();
        Assert.Equal(-28, cam.position.z, 3);
        Host.Scroll(-1);
        Host.Frame();
        Host.Scroll(-1);
        Host.Frame();
        Assert.Equal(-34, cam.position.z, 3);
    }

    [Fact]
    public void BodiesPullOrPushWithinRange()
    {
        // A body at x = 8 pulls the unit-mass ship toward +x.
        Calm(8);
        Host.Frames(10);
        Assert.True(ShipBody.velocity.x > 0.01f);
        Assert.Equal(1, ShipBody.mass);
        Calm(8);
        // Povolit_odpuzovani reverses the pull into a push.
        Ship.GetComponent<Obihej>().Povolit_odpuzovani = true;
        Host.Frames(10);
        Assert.True(ShipBody.velocity.x < -0.01f);
        // A body at x = 30 is out of range and leaves the ship still.
        Calm(30);
        Host.Frames(10);
        Assert.True(ShipBody.velocity.magnitude < 1e-4f);
    }

    [Fact]
    public void FastHitsFlashGrowAndThrowDebris()
    {
        GameObject slow = Calm(1.3f, 0.5f);
        Host.Frame();
        // Both expected pitches in these tests equal 1 minus a hundredth of a scale; this body's
        // 0.5 gives 0.995.
        Assert.Equal(0.995f, slow.GetComponent<AudioSource>().pitch, 4);
        // A slow contact at 0.5 leaves the ship's scale at 1.
        slow.GetComponent<Rigidbody>().velocity = Vector3.left * 0.5f;
        Host.Frames(10);
        Assert.Equal(1, Ship.transform.localScale.x);
        slow.transform.position = new Vector3(0, 5, 0);
        // The slow body is moved away and cloned at x = 3 with its 0.5 scale, then sent in at 5.
        // Up to 60 frames are allowed for the hit.
        GameObject fast = Object.Instantiate(slow, new Vector3(3, 0, 0), Quaternion.identity);
        Host.Frame();
        fast.GetComponent<Rigidbody>().velocity = Vector3.left * 5;
        for (int i = 0; i < 60 && Ship.transform.localScale.x == 1; i++) Host.Frame();
        // A fast hit grows the ship by 5% to 1.05, sets Light to 3 and emits 90 particles.
        Assert.Equal(1.05f, Ship.transform.localScale.x, 4);
        Assert.Equal((3f, 90), (GameObject.Find("Light").GetComponent<Light>().intensity, Ship.GetComponent<ParticleSystem>().particleCount));
        // Five debris clones start with collisions off, turn them on within 30 frames and are gone
        // within 100 more.
        GameObject[] debris = GameObject.FindObjectsOfType<Odpad_deleter>().Select(d => d.gameObject).Where(d => d.name.Contains("Clone")).ToArray();
        Assert.Equal(5, debris.Length);
        Assert.All(debris, d => Assert.False(d.GetComponent<Rigidbody>().detectCollisions));
        Host.Frame();
        // The fast body is destroyed one frame after the hit.
        Assert.False(fast);
        Host.Frames(30);
        Assert.All(debris, d => Assert.True(d.GetComponent<Rigidbody>().detectCollisions));
        Host.Frames(100);
        Assert.All(debris, d => Assert.False(d));
    }

    [Fact]
    public void MoleculesTakeInTheSmallerBody()
    {
        GameObject body = Calm(3, 0.5f);
        Kolize k = Ship.GetComponent<Kolize>();
        // Kolize is switched from asteroid mode to molekula mode before the contact.
        k.asteroid = false;
        k.molekula = true;
        Host.Frame();
        body.GetComponent<Rigidbody>().velocity = Vector3.left * 5;
        // Up to 60 frames are allowed for the body to be parented under the ship.
        for (int i = 0; i < 60 && body.transform.parent == null; i++) Host.Frame();
        Assert.Same(Ship.transform, body.transform.parent);
        // Taking in the 0.5-scale body grows the ship to 1.15.
        Assert.Equal(1.15f, Ship.transform.localScale.x, 4);
        // The absorbed body stops colliding and moving, with its pole hidden and Obihej off. Its
        // particles, Spoustec and sound are all stopped.
        Assert.True(body.GetComponent<Collider>().isTrigger && body.GetComponent<Rigidbody>().isKinematic && !body.GetComponent<Rigidbody>().detectCollisions);
        Assert.True(body.GetComponent<Kolize>().srazka && !body.GetComponent<Kolize>().pole.activeSelf && !body.GetComponent<Obihej>().enabled);
        Assert.False(body.GetComponent<ParticleSystem>().enableEmission || body.GetComponent<Spoustec>().enabled || body.GetComponent<AudioSource>().isPlaying);
        Assert.True(Ship.GetComponent<AudioSource>().isPlaying);
        // The ship's own sound plays at 1 minus a hundredth of its new 1.15 scale.
        Assert.Equal(1 - 0.0115f, Ship.GetComponent<AudioSource>().pitch, 4);
    }

    [Fact]
    public void ClearOdpadRemovesWhatEntersAndParksBodies()
    {
        GameObject body = Calm(0, 0.5f);
        // At y = -300, a plain body is destroyed within two frames, while an asteroid body is only
        // deactivated.
        body.transform.position = new Vector3(0, -300, 0);
        GameObject junk = new GameObject("Junk");
        junk.transform.position = new Vector3(5, -300, 0);
        junk.AddComponent<Rigidbody>();
        junk.AddComponent<BoxCollider>();
        Host.Frames(2);
        Assert.False(junk);
        Assert.True(body && !body.activeSelf);
    }

    [Fact]
    public void BodiesDriftWithinSpeedAndDieWhenAbsorbedOrFar()
    {
        GameObject body = Calm(10, 0.5f);
        GameObject pole = body.GetComponent<Kolize>().pole;
        // A new body drifts at a speed above 0.01 and below its maxSpeed.
        Host.Frames(2);
        float speed = body.GetComponent<Rigidbody>().velocity.magnitude;
        Assert.InRange(speed, 0.01f, body.GetComponent<asteroid_deleter>().maxSpeed);
        // The pole is green for the 0.5 body beside the 1.0 ship, and red for a 2.0 body beside a
        // 1.5 ship.
        Assert.Equal("green", pole.GetComponent<MeshRenderer>().material.name);
        body.transform.localScale = Vector3.one * 2;
        Ship.transform.localScale = Vector3.one * 1.5f;
        Host.Frame();
        Assert.Equal("red", pole.GetComponent<MeshRenderer>().material.name);
        // The trail width follows the ship's scale.
        Assert.Equal(1.5f, Ship.GetComponent<TrailRenderer>().startWidth);
        Asteroid_generator g = Ship.GetComponent<Asteroid_generator>();
        Assert.Contains(body, g.asteroids.Cast<GameObject>());
        // A body 200 units away is destroyed and dropped from the generator's list.
        body.transform.position = new Vector3(200, 0, 0);
        Host.Frame();
        Assert.False(body);
        Assert.DoesNotContain(body, g.asteroids.Cast<GameObject>());
        GameObject other = Calm(10, 0.5f);
        Host.Frame();
        // Disabling a body's BoxCollider also destroys it and removes it from the list.
        other.GetComponent<BoxCollider>().enabled = false;
        Host.Frame();
        Assert.False(other);
        Assert.DoesNotContain(other, Ship.GetComponent<Asteroid_generator>().asteroids.Cast<GameObject>());
    }

    [Fact]
    public void ReactionHeatsCoolsAndOpensTheNextLevel()
    {
        Play.Scene("Reaction");
        termo_reakce r = Play.Get<termo_reakce>("Heat");
        // At (3, 3.2), one frame brings heat into [1, 2] and takes away ship control.
        Ship.transform.position = new Vector3(3, 3.2f, 0);
        Host.Frame();
        Assert.InRange(r.heat, 1, 2);
        Assert.False(Ship.GetComponent<Ship>().kontrola);
        // Away from the source, heat cools from 50 to about 34 in 50 frames.
        Ship.transform.position = new Vector3(-30, 5, 0);
        r.heat = 50;
        Host.Frames(50);
        Assert.Equal(34, r.heat, 0);
        // The label shows the heat, and the drawn texture is 30 wide by twice the heat.
        Assert.Contains("label Reakce: " + r.heat, Host.Drawn);
        Assert.Contains("texture 30x" + r.heat * 2, Host.Drawn);
        // At heat 34 the material is fully transparent, while at 150 its alpha is 0.3 and the Next
        // Level button appears.
        Assert.Equal(0, r.mat.color.a);
        r.heat = 150;
        Host.Frames(3);
        Assert.Equal(0.3f, r.mat.color.a, 4);
        Assert.Contains("button Next Level", Host.Drawn);
        // Clicking Next Level loads Menu.
        Host.Click("Next Level");
        Host.Frame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MaticeLaysItsGridAndVybraceShakesInPlace()
    {
        Play.Scene("Reaction");
        // Twelve Castice clones form a 4 × 3 grid spaced 3 apart, with x from 3 to 12 and y from 3
        // to 9.
        GameObject[] grid = GameObject.FindGameObjectsWithTag("Kostka").Where(g => g.name == "Castice(Clone)").ToArray();
        Assert.Equal(12, grid.Length);
        Assert.Equal(new[] { 3f, 6, 9, 12 }, grid.Select(g => (float)System.Math.Round(g.transform.position.x)).Distinct().OrderBy(x => x));
        Assert.Equal(new[] { 3f, 6, 9 }, grid.Select(g => (float)System.Math.Round(g.transform.position.y)).Distinct().OrderBy(y => y));
        Transform t = grid[0].transform;
        // Obihej is disabled and the body made kinematic, so only Vybrace moves it. It shifts 0.05
        // in y one frame and returns the next.
        t.GetComponent<Obihej>().enabled = false;
        t.GetComponent<Rigidbody>().isKinematic = true;
        float y = t.position.y;
        Host.Frame();
        Assert.Equal(0.05f, System.Math.Abs(t.position.y - y), 4);
        Host.Frame();
        Assert.Equal(y, t.position.y, 4);
    }

    [Fact]
    public void WinAndTryAgainLoadLevels()
    {
        Calm(60);
        Host.Frame();
        // The You win button is absent at scale 1 and appears once the ship reaches 3.5.
        Assert.DoesNotContain("button You win", Host.Drawn);
        Ship.transform.localScale = Vector3.one * 3.5f;
        Host.Frame();
        // Clicking You win loads Reaction.
        Host.Click("You win");
        Host.Frame();
        Assert.Equal("Reaction", SceneManager.GetActiveScene().name);
        GameObject heat = GameObject.Find("Heat");
        // Try again reloads Reaction, so Heat is a new object.
        Host.Click("Try again");
        Host.Frames(2);
        Assert.Equal("Reaction", SceneManager.GetActiveScene().name);
        Assert.NotSame(heat, GameObject.Find("Heat"));
    }
}

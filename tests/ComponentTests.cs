/*
 * Tests single components on hand-built GameObjects. Host.Reset clears prior state, and Obj makes
 * an empty object at (x, 0, 0). Each test adds components, steps frames and asserts the physics,
 * particle, light, audio, input or lifetime effects that follow. The camera-pan and pool tests
 * load Level1_NEW through Play.Level instead, because they use the level's camera and
 * ObjectPooler.instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;
using Xunit;

public class ComponentTests
{
    static GameObject Obj(string name, float x = 0)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, 0, 0);
        return g;
    }

    [Fact]
    public void ExplosionPushesNearBodiesOnceAFrameAfterStart()
    {
        Host.Reset();
        GameObject ex = Obj("Explosion");
        // The multiplier and the explosion force are on the same object, and both are added before
        // the bodies exist.
        ex.AddComponent<ParticleSystemMultiplier>().multiplier = 2;
        ex.AddComponent<ExplosionPhysicsForce>();
        Rigidbody Body(float x) { GameObject b = Obj("Body", x); b.AddComponent<BoxCollider>(); return b.AddComponent<Rigidbody>(); }
        // One body at x = 5, inside the push range, and one at x = 30, outside it.
        Rigidbody near = Body(5), far = Body(30);
        // The first frame leaves the near body still; the push lands on the second frame.
        Host.Frame();
        Assert.Equal(0, near.velocity.magnitude);
        Host.Frame();
        Vector3 v = near.velocity;
        // The push points away from the explosion (+x) and upward.
        Assert.True(v.x > 3 && v.y > 0);
        // Three more frames change the velocity by less than 0.01, so the push is applied only
        // once.
        Host.Frames(3);
        Play.Near(v, near.velocity);
        Assert.Equal(0, far.velocity.magnitude);
    }

    [Fact]
    public void ParticleSystemsScaleReplayAndExtinguish()
    {
        Host.Reset();
        GameObject fx = Obj("Fx"), sparks = Obj("Sparks");
        sparks.transform.SetParent(fx.transform);
        ParticleSystem ps = sparks.AddComponent<ParticleSystem>();
        // Ten live particles on a stopped system let the test see both the clear and the replay.
        ps.Emit(10);
        ps.isPlaying = false;
        ParticleSystem.MainModule authored = ps.main;
        // The authored start size 2 times multiplier 3 gives the expected 6.
        authored.startSizeMultiplier = 2;
        fx.AddComponent<ParticleSystemMultiplier>().multiplier = 3;
        var ext = fx.AddComponent<ExtinguishableParticleSystem>();
        Host.Frame();
        // After one frame, the child's particles are cleared to 0 and it is playing again.
        Assert.Equal((6f, 3f, 2f, 0, true), (ps.main.startSizeMultiplier, ps.main.startSpeedMultiplier, ps.main.startLifetimeMultiplier, ps.particleCount, ps.isPlaying));
        // Extinguish must turn emission off on the child system.
        ext.Extinguish();
        Assert.False(ps.emission.enabled);
    }

    [Fact]
    public void FireLightFlickersUntilPutOutAndSmokePlaysASound()
    {
        Host.Reset();
        GameObject fire = Obj("Fire");
        Light light = fire.AddComponent<Light>();
        FireLight f = fire.AddComponent<FireLight>();
        var seen = new HashSet<float>();
        // Across 20 frames, intensity stays in [0, 2] and the light stays within 0.87 of local (0,
        // 1, 0). More than 10 distinct intensities must appear.
        for (int i = 0; i < 20; i++)
        {
            Host.Frame();
            seen.Add(light.intensity);
            Assert.InRange(light.intensity, 0, 2);
            Assert.InRange(Vector3.Distance(Vector3.up, fire.transform.localPosition), 0, 0.87f);
        }
        Assert.True(seen.Count > 10);
        // After Extinguish, the light is disabled and its intensity stays frozen at its last
        // value.
        f.Extinguish();
        float last = light.intensity;
        Host.Frames(5);
        Assert.Equal((false, last), (light.enabled, light.intensity));

        GameObject smoke = Obj("Smoke");
        AudioSource a = smoke.AddComponent<AudioSource>();
        SmokeParticles s = smoke.AddComponent<SmokeParticles>();
        // Two tiny clips are supplied; one frame later the source holds one of them and is
        // playing.
        s.extinguishSounds = new[] { AudioClip.Create("a", 100, 1, 100, false), AudioClip.Create("b", 100, 1, 100, false) };
        Host.Frame();
        Assert.Contains(a.clip, s.extinguishSounds);
        Assert.True(a.isPlaying);
    }

    [Fact]
    public void ArrowMoversAndSpinners()
    {
        Host.Reset();
        GameObject player = Obj("Player"), pokus = Obj("Pokus"), spin = Obj("Spin");
        Rigidbody p = player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerPohyb>();
        pokus.AddComponent<Pokus>();
        Rigidbody s = spin.AddComponent<Rigidbody>();
        spin.AddComponent<SpinRigid>().force = 3;
        // Left arrow gives the player x velocity -5 and angular z 5000.
        Host.Key(KeyCode.LeftArrow, true);
        Host.Frame();
        Assert.Equal((-5f, 5000f), (p.velocity.x, p.angularVelocity.z));
        // Left is never released, so pressing Right and Up as well yields +5 and -5000; Right
        // takes precedence.
        Host.Key(KeyCode.RightArrow, true);
        Host.Key(KeyCode.UpArrow, true);
        Host.Frame();
        Assert.Equal((5f, -5000f), (p.velocity.x, p.angularVelocity.z));
        // Over those two frames, Pokus ends at (-0.5, 0.5, 0).
        Play.Near(new Vector3(-0.5f, 0.5f, 0), pokus.transform.position);
        // SpinRigid with force 3 ends with angular z 3 and velocity (-5, 0) even though the body
        // was set moving up.
        s.velocity = Vector3.up;
        Host.Frame();
        Assert.Equal((-5f, 0f, 3f), (s.velocity.x, s.velocity.y, s.angularVelocity.z));
    }

    [Fact]
    public void PushPlaysItsClipAtANewPitchOnCollision()
    {
        Host.Reset();
        GameObject wall = Obj("Wall", 2);
        wall.AddComponent<BoxCollider>();
        AudioSource a = wall.AddComponent<AudioSource>();
        wall.AddComponent<Push>();
        GameObject ball = Obj("Ball");
        ball.AddComponent<BoxCollider>();
        // The ball starts at the origin moving right at 10 toward the wall at x = 2. One collision
        // gives one one-shot, with pitch in [0.3, 1] and volume in [0.1, 0.5].
        ball.AddComponent<Rigidbody>().velocity = Vector3.right * 10;
        Host.Frames(10);
        Assert.Equal(1, a.oneShots);
        Assert.InRange(a.pitch, 0.3f, 1);
        Assert.InRange(a.volume, 0.1f, 0.5f);
    }

    [Fact]
    public void CameraPansNearTheScreenEdgesWithinItsBounds()
    {
        Play.Level();
        Transform cam = Camera.main.transform;
        // Left alone for 20 frames, the camera sits at x = 7.5.
        Host.Frames(20);
        Assert.Equal(7.5f, cam.position.x, 3);
        // With the pointer at x = 1900, the camera moves about one unit right in 20 frames, then
        // stops near 12.
        Host.Mouse(1900, 540);
        Host.Frames(20);
        Assert.Equal(8.5f, cam.position.x, 2);
        Host.Frames(200);
        Assert.InRange(cam.position.x, 12, 12.06f);
        // At the left edge, the camera returns to about 7 and stays there.
        Host.Mouse(10, 540);
        Host.Frames(300);
        Assert.InRange(cam.position.x, 6.9f, 7.1f);
    }

    [Fact]
    public void ActiveWhenActivFollowsOrKeepsItsFriend()
    {
        Host.Reset();
        GameObject friend = Obj("Friend"), follower = Obj("Follower"), keeper = Obj("Keeper");
        var f = follower.AddComponent<ActiveWhenActiv>();
        f.Friend = friend;
        // With parrent set, the follower copies its friend's inactive state.
        f.parrent = true;
        Host.Frame();
        friend.SetActive(false);
        Host.Frame();
        Assert.False(follower.activeSelf);
        // Without parrent, the keeper turns its friend back on.
        keeper.AddComponent<ActiveWhenActiv>().Friend = friend;
        Host.Frame();
        Assert.True(friend.activeSelf);
    }

    [Fact]
    public void KillEmptyAndDeadTimeRemoveTheirObjects()
    {
        Host.Reset();
        GameObject holder = Obj("Holder"), child = Obj("Child"), timed = Obj("Timed");
        child.transform.SetParent(holder.transform);
        holder.AddComponent<KillEmpty>();
        // Adding to an inactive object lets deadTime be set before the component's Awake and
        // OnEnable run on activation.
        timed.SetActive(false);
        timed.AddComponent<EVTAVAN_DeadTime>().deadTime = 0.5f;
        timed.SetActive(true);
        // Both objects survive five frames while the holder still has a child and the timer runs.
        Host.Frames(5);
        Assert.True(holder && timed);
        // Once its only child is destroyed, the holder is removed within two frames.
        Object.Destroy(child);
        Host.Frames(2);
        Assert.False(holder);
        // The 0.5 second timer removes its object within 20 more frames.
        Host.Frames(20);
        Assert.False(timed);
    }

    [Fact]
    public void HitAnimShowsACopyUnderTheCanvasBriefly()
    {
        Host.Reset();
        GameObject canvas = Obj("Canvas"), hit = Obj("Hit", 4);
        Text text = hit.AddComponent<Text>();
        // The source Text starts disabled, but the copy is expected to be enabled.
        text.enabled = false;
        HitAnim h = hit.AddComponent<HitAnim>();
        h.platno = canvas;
        h.hodnota = 50;
        Host.Frame();
        // Ukaz places one copy under platno showing hodnota as "50" at the source's position; it
        // is gone 20 frames later.
        h.Ukaz();
        Host.Frame();
        Transform copy = canvas.transform.Cast<Transform>().Single();
        Assert.Equal(("50", true), (copy.GetComponent<Text>().text, copy.GetComponent<Text>().enabled));
        Play.Near(hit.transform.position, copy.position);
        Host.Frames(20);
        Assert.Equal(0, canvas.transform.childCount);
    }

    [Fact]
    public void ObjectPoolerServesRoundRobinPerTag()
    {
        Play.Level();
        ObjectPooler pool = ObjectPooler.instance;
        // Eleven spawns are checked. The nine after the first are distinct and differ from the
        // first, and the eleventh returns the first again. This tag's pool therefore holds ten
        // objects, reused in order.
        GameObject first = pool.SpawnFromPool("odpad", Vector3.one, Quaternion.identity);
        Assert.True(first.activeSelf);
        Play.Near(Vector3.one, first.transform.position);
        GameObject[] next = Enumerable.Range(0, 10).Select(i => pool.SpawnFromPool("odpad", Vector3.zero, Quaternion.identity)).ToArray();
        Assert.Equal(9, next.Take(9).Distinct().Count(g => g != first));
        Assert.Same(first, next[9]);
        // An unknown tag gets null and logs "Bad pool tag: nic".
        Assert.Null(pool.SpawnFromPool("nic", Vector3.zero, Quaternion.identity));
        Assert.Contains("Bad pool tag: nic", Host.Log);
    }

    [Fact]
    public void CameraShakeShakesForItsDurationThenReturns()
    {
        Host.Reset();
        GameObject cam = Obj("Cam");
        cam.transform.localPosition = new Vector3(1, 2, 3);
        CameraShake s = cam.AddComponent<CameraShake>();
        Host.Frame();
        // The coroutine's first step runs at once: z stays 3 and x stays within the 0.5 magnitude
        // of 1.
        s.StartCoroutine(s.Shake(0.1f, 0.5f));
        Assert.Equal(3, cam.transform.localPosition.z);
        Assert.InRange(cam.transform.localPosition.x, 0.5f, 1.5f);
        Host.Frames(3);
        Assert.InRange(cam.transform.localPosition.y, 1.5f, 2.5f);
        // Eight frames cover the 0.1 second duration, after which the camera is back at (1, 2, 3).
        Host.Frames(5);
        Play.Near(new Vector3(1, 2, 3), cam.transform.localPosition);
    }
}

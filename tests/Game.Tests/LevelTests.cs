/*
 * Checks level pieces by building each one into a plain stage, running the frame loop for set
 * spans and comparing positions, angles, scales and texture offsets with fixed expected values.
 * Every constructor calls Fresh.Game, so each test starts with reset statics, a new save folder
 * and a seeded random state. The assembly-wide setting in Fresh and the shared Engine collection
 * keep tests from running at once. Pieces are created inside Host.Build callbacks and then
 * observed only through their transforms, materials and the static GameData flags they set.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[Collection("Engine")]
public class PlatformTests
{
    public PlatformTests() => Fresh.Game();

    /// <summary>
    /// Builds a bare object with one component at a fixed spot. The optional callback fills the
    /// component's fields inside the build, and the local carries the component out of the
    /// callback.
    /// </summary>
    static T Part<T>(string name, Vector3 at, System.Action<T> wire = null) where T : MonoBehaviour, new()
    {
        T part = null;
        Host.Build(() => part = Scenes.With(Scenes.Obj(name, null, at), wire));
        return part;
    }

    [Fact]
    public void PlatformsTurnSlideScaleAndBob()
    {
        Scene.Plain();
        Transform merryGoRound = Part<BBHMerryGoRound>("MerryGoRound", new Vector3(50, 0, 0)).transform;
        Transform plank = Part<WFRotatingPlank>("Plank", new Vector3(50, 0, 40)).transform;
        // The orbiter starts 5 units east of its pivot at x 55. Later checks need that radius to
        // stay 5 and the body to keep an identity rotation.
        Transform orbit = Part<BITDWRotatingPlatform>("Orbiter", new Vector3(60, 0, 0), p => p.point = Scenes.Obj("Pivot", null, new Vector3(55, 0, 0)).transform).transform;
        Transform slider = Part<BITDWSlidingPlatform>("Slider", new Vector3(70, 0, 0)).transform;
        Transform big = Part<BITFSBigElevator>("BigElevator", new Vector3(80, 0, 0)).transform;
        // Sets the elevator's starting height scale so the one-second check can show a fixed drop:
        // 0.09302694 falls to 0.08802694, a change of 0.005.
        big.localScale = new Vector3(1, 0.09302694f, 1);
        Transform ship = Part<Ship>("Ship", new Vector3(90, 0, 0)).transform;
        Transform bridge = Part<LLLBridge>("Bridge", new Vector3(100, 0, 0)).transform;
        Host.Run(1f);
        // After one second the merry-go-round has yawed to 50°, the plank to 325° (35° backwards),
        // the orbiter 25° round its pivot, the slider 2 units west to 68, the ship to y −1, and
        // the bridge has tilted 10°.
        Assert.Equal(50f, merryGoRound.eulerAngles.y, 0);
        Assert.Equal(325f, plank.eulerAngles.y, 0);
        Assert.Equal(5f, Vector3.Distance(orbit.position, new Vector3(55, 0, 0)), 3);
        Assert.True(orbit.rotation == Quaternion.identity);
        Assert.Equal(25f, Vector3.Angle(orbit.position - new Vector3(55, 0, 0), Vector3.right), 0);
        Assert.Equal(68f, slider.position.x, 1);
        Assert.Equal(0.08802694f, big.localScale.y, 4);
        Assert.Equal(-1f, ship.position.y, 1);
        Assert.Equal(10f, bridge.eulerAngles.z, 0);
        // Five seconds in all: the slider is back at 70, and the plank at 185° fits 35° a second
        // backwards (5 × 35 = 175, and 360 − 175 = 185).
        Host.Run(4f);
        Assert.Equal(70f, slider.position.x, 1);
        Assert.Equal(185f, plank.eulerAngles.y, 0);
        Assert.InRange(ship.position.y, -1.3f, 1.3f);
        Assert.Equal(40f, bridge.eulerAngles.z, 0);
        // Samples the ship's pitch over 100 frames. DeltaAngle maps the 0–360 Euler value to
        // −180..180, so a nose-down tilt reads as negative, and the pitch must pass 13° both ways.
        float lowest = 0, highest = 0;
        for (int i = 0; i < 100; i++)
        {
            Host.Step();
            float pitch = Mathf.DeltaAngle(0, ship.eulerAngles.x);
            lowest = System.Math.Min(lowest, pitch);
            highest = System.Math.Max(highest, pitch);
        }
        Assert.True(lowest < -13f && highest > 13f);
    }

    [Fact]
    public void ElevatorsAndFallingBlocksAnswerThePlayer()
    {
        Scene.Plain();
        // The lift's centre is at y −18.76909 and its trigger is 40 tall, so the trigger's top is
        // at about 1.23 and a player at y 1 above it is inside.
        BITFSElevator lift = Place.Trigger<BITFSElevator>("FireSeaElevator", new Vector3(10, -18.76909f, 0), new Vector3(2, 40, 2));
        RRFallBlock block = Place.Trigger<RRFallBlock>("FallBlock", new Vector3(20, 0, 0), new Vector3(2, 3, 2));
        WFFallBlock wfBlock = Place.Trigger<WFFallBlock>("WFFallBlock", new Vector3(30, 3, 0), new Vector3(2, 8, 2), b => Scenes.With<Rigidbody>(b.gameObject, r => r.isKinematic = true));
        HMCElevator hmc = Place.Trigger<HMCElevator>("HMCElevator", new Vector3(40, 0, 0), new Vector3(2, 3, 2), e =>
        {
            e.topPos = Scenes.Obj("Top", null, new Vector3(40, 10, 0)).transform;
            e.bottomPos = Scenes.Obj("Bottom", null, new Vector3(40, 0, 0)).transform;
        });
        // The bottom trigger sits 5 units east of the HMC elevator and is wired to it, so touching
        // it sends that elevator down.
        Place.Trigger<HMCElevatorBottomTrigger>("HMCBottom", new Vector3(45, 0, 0), new Vector3(2, 3, 2), t => t.elevator = hmc);
        PathController path = null;
        // The SSL elevator gets a PathController whose two nodes are 20 units apart, straight up.
        // The test later reads its speed and its finished flag.
        Place.Trigger<SSLElevator>("SSLElevator", new Vector3(50, 0, 0), new Vector3(2, 3, 2), e => path = Scenes.With<PathController>(e.gameObject, p =>
            p.nodes = new[] { Scenes.Obj("Node0", null, new Vector3(50, 0, 0)).transform, Scenes.Obj("Node1", null, new Vector3(50, 20, 0)).transform }));
        Host.Step();
        // Moves the player over each piece for one frame per spot, so every trigger is touched in
        // turn before time runs.
        foreach (float x in new[] { 10f, 20f, 30f, 40f, 50f })
        {
            Scene.Player.transform.position = new Vector3(x, 1, 0);
            Host.Step();
        }
        Host.Run(1f);
        // One second on, the lift has risen about 2 units, a brief touch has not dropped the RR
        // block, and the HMC lift is halfway at 5. The path mover, at 3 units a second, is near y
        // 3.
        Assert.InRange(lift.transform.position.y, -16.8f, -16.5f);
        Assert.Equal(0f, block.transform.position.y);
        Assert.True(wfBlock.transform.position.y < 0f);
        Assert.Equal(5f, hmc.transform.position.y, 0);
        Assert.Equal(3f, path.moveSpeed);
        Assert.InRange(path.transform.position.y, 2.5f, 3.5f);
        // Two more seconds take the HMC lift to its top node at 10. Touching the bottom trigger
        // then puts it at the bottom node within one frame and clears goingUp.
        Host.Run(2f);
        Assert.Equal(10f, hmc.transform.position.y);
        Scene.Player.transform.position = new Vector3(45, 1, 0);
        Host.Step();
        Assert.Equal(0f, hmc.transform.position.y);
        Assert.False(hmc.goingUp);

        // Standing on the RR block for 2.5 seconds makes it fall below −1.
        Scene.Player.transform.position = new Vector3(20, 1, 0);
        Host.Run(2.5f);
        Assert.True(block.transform.position.y < -1f);
        // Steps until the lift reaches its top at −1.44. The 500-frame cap makes a lift that never
        // arrives fail the equality check instead of hanging the test.
        for (int i = 0; i < 500 && lift.transform.position.y < -1.44f; i++) Host.Step();
        Assert.Equal(-1.44f, lift.transform.position.y);
        // Nine more seconds bring the lift back to its exact start height, and the path mover has
        // reached its last node.
        Host.Run(9f);
        Assert.Equal(-18.76909f, lift.transform.position.y);
        Assert.True(path.finished);
    }

    [Fact]
    public void TickTockClockPartsMoveUntilTheEntranceHandFreezesThem()
    {
        Scene.Plain();
        Transform bar = Part<TTCBar>("Bar", new Vector3(10, 0, 0)).transform;
        Transform block = Part<TTCBigRotateBlock>("BigRotateBlock", new Vector3(20, 0, 0)).transform;
        Transform hand = Part<TTCClockHand>("ClockHand", new Vector3(30, 0, 0)).transform;
        Transform flipper = Part<TTCFlipper>("Flipper", new Vector3(40, 0, 0)).transform;
        Transform pendulum = Part<TTCPendulum>("Pendulum", new Vector3(50, 0, 0)).transform;
        Transform cog = Part<TTCCog>("Cog", new Vector3(60, 0, 0)).transform;
        // Tilts the cog 30° about z and stores its up axis. The one-second check requires that up
        // axis to stay within 0.1° of where it was, so the cog must spin about its own tilted
        // axis.
        cog.rotation = Quaternion.Euler(0, 0, 30);
        Vector3 cogAxis = cog.up;
        Renderer belt = null;
        // The belt renderer gets three materials because the check reads the offset of index 2.
        Part<TTCConveyerBelt>("Belt", new Vector3(70, 0, 0), b =>
        {
            belt = b.mat = Scenes.With<MeshRenderer>(b.gameObject);
            belt.materials = new[] { new Material(), new Material(), new Material() };
        });
        Host.Run(1f);
        // After one second each part has moved a fixed amount: the bar 5 along z, the hand and the
        // flipper 5°, the pendulum to 320° (−40°) and the belt texture by 1.
        Assert.Equal(5f, bar.position.z, 1);
        Assert.Equal(5f, hand.eulerAngles.y, 1);
        Assert.Equal(5f, flipper.eulerAngles.x, 1);
        Assert.Equal(320f, pendulum.eulerAngles.z, 0);
        Assert.Equal(1f, belt.materials[2].mainTextureOffset.x, 1);
        Assert.True(Vector3.Angle(cogAxis, cog.up) < 0.1f);
        Host.Run(2f);
        // The big block turns slowly: after three seconds in all it lies between 80° and 90°.
        Assert.InRange(block.eulerAngles.z, 80f, 90f);

        // Builds the entrance hand with a trigger that runs 10 units along its local z (centre at
        // 5). It also builds a box tagged TTCFreeze at (5, 50, 6), to the side of that line. The
        // loop below waits up to 400 frames for the two to meet and clear ttcMoving.
        Host.Build(() =>
        {
            GameObject entrance = Scenes.Obj("EntranceHand", null, new Vector3(0, 50, 0));
            Scenes.With<BoxCollider>(entrance, c => { c.isTrigger = true; c.center = new Vector3(0, 0, 5); c.size = new Vector3(1, 1, 10); });
            Scenes.With<Rigidbody>(entrance, r => r.isKinematic = true);
            Scenes.With<TTCEntranceClockHand>(entrance);
            GameObject freeze = Scenes.Obj("Twelve", null, new Vector3(5, 50, 6));
            freeze.tag = "TTCFreeze";
            Scenes.With<BoxCollider>(freeze);
        });
        for (int i = 0; i < 400 && GameData.ttcMoving; i++) Host.Step();
        Assert.False(GameData.ttcMoving);
        // Records each part's pose and then runs half a second. While the clock is frozen the bar,
        // hand, flipper, pendulum and belt must not change, but the cog keeps turning.
        Vector3 barAt = bar.position;
        Quaternion handAt = hand.rotation, flipperAt = flipper.rotation, pendulumAt = pendulum.rotation, cogAt = cog.rotation;
        Vector2 beltAt = belt.materials[2].mainTextureOffset;
        Host.Run(0.5f);
        Assert.Equal(barAt, bar.position);
        Assert.True(handAt == hand.rotation && flipperAt == flipper.rotation && pendulumAt == pendulum.rotation);
        Assert.Equal(beltAt.x, belt.materials[2].mainTextureOffset.x);
        Assert.False(cogAt == cog.rotation);
        // ttcMoving must turn back on by itself within 400 frames, so the freeze does not last.
        for (int i = 0; i < 400 && !GameData.ttcMoving; i++) Host.Step();
        Assert.True(GameData.ttcMoving);
    }
}

[Collection("Engine")]
public class EffectTests
{
    public EffectTests() => Fresh.Game();

    [Fact]
    public void TexturesScrollAndBodiesAreClampedCleanedOrPassThrough()
    {
        Scene.Plain();
        Renderer water = null, sand = null, layers = null;
        GameObject blood = null, crate = null, ghost = null;
        // One build makes all six subjects. The sand mesh is a child of the object that holds
        // SSLScrollingTextures and has 17 materials, because the checks read indices 11 and 16.
        Host.Build(() =>
        {
            GameObject w = Scenes.Obj("Water");
            water = Scenes.With<MeshRenderer>(w);
            Scenes.With<ScrollTex>(w);
            GameObject s = Scenes.Obj("Sand");
            sand = Scenes.With<MeshRenderer>(Scenes.Obj("SandMesh", s.transform));
            sand.materials = new Material[17];
            for (int i = 0; i < 17; i++) sand.materials[i] = new Material();
            Scenes.With<SSLScrollingTextures>(s);
            GameObject l = Scenes.Obj("Layers");
            layers = Scenes.With<MeshRenderer>(l);
            Scenes.With<ScrollingUVs_Layers>(l);
            blood = Scenes.Obj("Blood");
            // The blood particle system lasts 0.5 seconds, and its object must be destroyed by the
            // end of the second one-second run.
            ParticleSystem ps = Scenes.With<ParticleSystem>(blood, p => p.duration = 0.5f);
            Scenes.With<BloodCleanup>(blood, b => b.ps = ps);
            crate = Scenes.Obj("Crate", null, new Vector3(20, 5, 0));
            Scenes.With<BoxCollider>(crate);
            Scenes.With<Rigidbody>(crate, r => r.useGravity = false);
            // Only x is clamped, to −10..10. Gravity is off, so nothing but the clamp moves the
            // crate.
            Scenes.With<ClampRigidbodyRotation>(crate, c => { c.xClamp = true; c.xMin = -10; c.xMax = 10; });
            ghost = Scenes.Obj("Ghost", null, new Vector3(30, 1, 0));
            Scenes.With<BoxCollider>(ghost);
            Scenes.With<Rigidbody>(ghost);
            Scenes.With<IgnoreLevelMesh>(ghost);
        });
        // Starts the crate at 40° on x, outside the clamp, so the check can show it pulled back to
        // the limit of 10.
        crate.transform.rotation = Quaternion.Euler(40, 0, 0);
        Host.Run(1f);
        // The water and sand offsets grow by 0.3 for each second of Time.time. Sand material 11
        // scrolls on y only, and material 16 on x.
        Assert.Equal(Time.time * 0.3f, water.material.mainTextureOffset.x, 3);
        Assert.Equal(new Vector2(0, Time.time * 0.3f), sand.materials[11].GetTextureOffset("_MainTex"));
        Assert.Equal(Time.time * 0.3f, sand.materials[16].GetTextureOffset("_MainTex").x, 3);
        Assert.Equal(1f, layers.sharedMaterial.GetTextureOffset("_MainTex").x, 1);
        // Once its renderer is disabled, the layer's shared material offset must stay at 1 through
        // the next second.
        layers.enabled = false;
        Host.Run(1f);
        Assert.Equal(1f, layers.sharedMaterial.GetTextureOffset("_MainTex").x, 1);
        Assert.True(blood == null);
        Assert.Equal(10f, crate.transform.eulerAngles.x, 2);
        crate.transform.rotation = Quaternion.Euler(-5, 0, 0);
        Host.Step();
        // A −5° rotation is inside the clamp and is kept. eulerAngles reports it as 355 because it
        // returns angles in the 0–360 range.
        Assert.Equal(355f, crate.transform.eulerAngles.x, 2);
        // The ghost body must fall through the floor at 0 to below −5.
        Assert.True(ghost.transform.position.y < -5f);
    }

    [Fact]
    public void FollowAIChasesThePlayerWhileGIsHeld()
    {
        Scene.Plain();
        NavMeshAgent agent = null;
        Host.Build(() =>
        {
            GameObject follower = Scenes.Obj("Follower", null, new Vector3(0, 1, 20));
            agent = Scenes.With<NavMeshAgent>(follower);
            Scenes.With<TestFollowAI>(follower, f => { f.agent = agent; f.playerTransform = GameObject.FindGameObjectWithTag("Player").transform; });
        });
        // Without G held, the follower stays at z 20.
        Host.Run(1f);
        Assert.Equal(20f, agent.transform.position.z);
        // Holding G for one second moves it about 3.4 units toward the player, to z 16.57.
        Input.SetKey(KeyCode.G, true);
        Host.Run(1f);
        Input.SetKey(KeyCode.G, false);
        Assert.Equal(16.57f, agent.transform.position.z, 1);
        // The player moves to z 40 after G is released, yet the follower keeps going the same way
        // to about z 13 instead of turning toward the new spot.
        Scene.Player.transform.position = new Vector3(0, 1, 40);
        Host.Run(1f);
        Assert.InRange(agent.transform.position.z, 12.9f, 13.1f);
    }
}

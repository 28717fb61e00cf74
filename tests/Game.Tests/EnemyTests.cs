/*
 * Checks enemy behaviour by building small scenes and then driving time. Each test class calls
 * Fresh.Game from its constructor. A test loads a scene, wires enemy components by hand inside
 * Host.Build, then advances time, either one frame with Host.Step or for a span of seconds with
 * Host.Run. The asserts look at state enums, animator triggers, agent speeds, player health,
 * sounds and counts of spawned objects. Player health starts at 100, so a final 85, 80, 75 or 70
 * means a single hit of 15, 20, 25 or 30. Hits are delivered synchronously through SendMessage
 * with "HitByRay" or "HitByMine", and GameData.inventory is set first where the weapon matters.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>
/// xUnit never runs tests in the same named collection in parallel. Every class here joins "Engine"
/// so that scenes and the static GameData are never touched by two tests at once.
/// </summary>
[Collection("Engine")]
public class BullyTests
{
    /// <summary>
    /// xUnit creates a new instance of the class for each [Fact], so Fresh.Game runs before every
    /// test in the class.
    /// </summary>
    public BullyTests() => Fresh.Game();

    [Fact]
    public void BigBullyKnockedIntoLavaBurnsAndTheLavaStays()
    {
        // Loads scene index 2 instead of the plain scene used by most other tests.
        Scene.Load(2);
        GameObject bully = null;
        // The lava is placed before Host.Build, so it already exists when the bully is created.
        Lava lava = Place.Trigger<Lava>("Lava", new Vector3(20, 0, 20), new Vector3(4, 1, 4));
        Host.Build(() =>
        {
            // Starts the bully at z 17, short of the lava centred at z 20, so the first step
            // should leave it alive.
            bully = Scenes.Obj("BigBully", null, new Vector3(20, 0.8f, 17));
            bully.tag = "BigBully";
            Scenes.With<BoxCollider>(bully);
            Scenes.With<Rigidbody>(bully, r => r.isKinematic = true);
            Scenes.With<NavMeshAgent>(bully);
            Scenes.With<BigBully>(bully, b => b.dustPrefab = Place.Tagged("Dust"));
        });
        Host.Step();
        // Moves the bully from z 17 to z 19, into the lava, to stand in for being knocked there.
        bully.transform.position = new Vector3(20, 0.8f, 19);
        Host.Step();
        // Unity overloads == so that a destroyed object compares equal to null even though the C#
        // reference is still set. That is why the test uses Assert.True(x == null) rather than
        // Assert.Null. The lava must survive while the bully is destroyed.
        Assert.True(bully == null);
        Assert.True(lava != null);
        GameObject dust = GameObject.FindGameObjectWithTag("Dust");
        // The dust must appear exactly where the bully was destroyed, which is the spot it was
        // moved to.
        Assert.Equal(new Vector3(20, 0.8f, 19), dust.transform.position);
    }
}

[Collection("Engine")]
public class KleptoTests
{
    public KleptoTests() => Fresh.Game();

    [Fact]
    public void SniperHitReleasesTheStarOnce()
    {
        Scene.Load(2);
        GameObject klepto = null;
        Host.Build(() =>
        {
            klepto = Scenes.Obj("Klepto", null, new Vector3(0, 10, 20));
            klepto.tag = "Enemy";
            GameObject held = Scenes.Obj("HeldStar", klepto.transform);
            // The held star is a child of the Klepto, and the Klepto's own transform serves as the
            // star spawn point.
            Scenes.With<Klepto>(klepto, k => { k.star = held; k.starSpawnPos = klepto.transform; });
        });
        // Retags the manager's star prefab so that spawned clones, which copy the prefab's tag,
        // can be counted apart from the held star.
        Scene.Get<StarManager>("StarManager").starPrefab.tag = "SpawnedStar";
        // Puts the sniper in slot 0 so the ray hits below count as sniper shots.
        GameData.inventory[0] = Weapon.SNIPER;
        Host.Step();
        klepto.SendMessage("HitByRay");
        // The second hit comes 4.5 seconds after the first. Exactly one spawned star must exist at
        // the end, so a repeat hit must not release another star.
        Host.Run(4.5f);
        klepto.SendMessage("HitByRay");
        Host.Step();
        Assert.Equal(1, Place.Count("SpawnedStar"));
    }
}

[Collection("Engine")]
public class GoombaTests
{
    public GoombaTests() => Fresh.Game();

    [Fact]
    public void GoombaSpotsChasesHurtsAndDropsTwoCoins()
    {
        Scene.Plain();
        Goomba goomba = null;
        Host.Build(() => goomba = Scenes.Goomba(new Vector3(0, 1, -10), 4f));
        Host.Step();
        // The speed must not be 3 while the player is far away, and must become 3 one step after
        // the player is placed 3 units away (z -7 against the goomba's z -10).
        Assert.NotEqual(3f, goomba.agent.speed);
        Scene.Player.transform.position = new Vector3(0, 1, -7);
        Host.Step();
        Assert.Equal(3f, goomba.agent.speed);
        // Each wait loop is capped at 200 steps, so a state machine that never reaches CHASE fails
        // the assert below instead of hanging the test.
        for (int i = 0; i < 200 && goomba.state != GoombaState.CHASE; i++) Host.Step();
        Assert.Equal(GoombaState.CHASE, goomba.state);
        Assert.Contains("run", goomba.animator.triggers);
        for (int i = 0; i < 200 && Scene.Player.health == 100f; i++) Host.Step();
        // Full health of 100 dropping to 85 means the goomba's contact hit deals 15 damage,
        // together with the MarioPain sound.
        Assert.Equal(85f, Scene.Player.health);
        Assert.True(Place.Sound("MarioPain").isPlaying);
        Host.Step();
        // One frame after the hit, the goomba must switch to RETREAT.
        Assert.Equal(GoombaState.RETREAT, goomba.state);

        goomba.gameObject.SendMessage("HitByMine");
        Host.Step();
        Assert.True(goomba == null);
        // Finds the two dropped coins by their clone name among untagged objects, because no tag
        // is given to the coin prefab.
        Assert.Equal(2, System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Coin(Clone)").Length);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
    }

    [Fact]
    public void ShotGoombaTurnsAndChasesAPlayerEastOrSouthOfIt()
    {
        // Runs the same scenario with the player 8 units east and 8 units south of the goomba.
        // Each pass calls Fresh.Game and loads the plain scene itself, because the constructor
        // reset only covers the first pass.
        foreach (Vector3 side in new[] { new Vector3(8, 0, 0), new Vector3(0, 0, -8) })
        {
            Fresh.Game();
            Scene.Plain();
            Goomba goomba = null;
            Host.Build(() => goomba = Scenes.Goomba(new Vector3(0, 1, 20), 1f));
            Host.Step();
            // The player is placed relative to the goomba's position after one step, not relative
            // to its spawn point.
            Scene.Player.transform.position = goomba.transform.position + side;
            // Writes the pistol into whichever slot is current, so the ray hit counts as a pistol
            // shot whatever GameData.currentWeaponIndex holds.
            GameData.inventory[GameData.currentWeaponIndex] = Weapon.PISTOL;
            goomba.gameObject.SendMessage("HitByRay");
            for (int i = 0; i < 100 && goomba.state != GoombaState.CHASE; i++) Host.Step();
            Assert.Equal(GoombaState.CHASE, goomba.state);
            Host.Run(1f);
            // After one second of chasing, the goomba must have closed the 8-unit gap to under 6
            // units.
            Assert.True(Vector3.Distance(goomba.transform.position, Scene.Player.transform.position) < 6f);
        }
    }

    [Fact]
    public void GoombaWalksToTheWanderPointItTurnedTo()
    {
        Scene.Plain();
        Goomba goomba = null;
        Host.Build(() => goomba = Scenes.Goomba(new Vector3(0, 1, 30), 4f));
        // Waits up to 1000 frames for the goomba to enter WANDER, then records where it stood at
        // that moment.
        for (int i = 0; i < 1000 && goomba.state != GoombaState.WANDER; i++) Host.Step();
        Vector3 turnedAt = goomba.transform.position;
        Host.Run(0.1f);
        Assert.Equal(GoombaState.WANDER, goomba.state);
        // 0.1 seconds later it must still be wandering and must have moved off that spot.
        Assert.NotEqual(turnedAt, goomba.transform.position);
    }

    [Fact]
    public void GoombaWeaponTable()
    {
        Scene.Plain();
        // Each pair names a weapon and the hit count that Place.HitsToKill checks against a fresh
        // goomba from the factory. A new goomba is built for each weapon.
        Place.HitsToKill(() => Scenes.Goomba(new Vector3(0, 1, 30), 1f).gameObject,
            (Weapon.PISTOL, 5), (Weapon.SHOTGUN, 2), (Weapon.SNIPER, 3), (Weapon.M16, 3), (Weapon.ROCKETLAUNCHER, 1), (Weapon.POLTERGUST, 0));
    }
}

[Collection("Engine")]
public class BobOmbTests
{
    public BobOmbTests() => Fresh.Game();

    /// <summary>
    /// Builds a Bob-omb with a 4-unit trigger sphere and a fuse particle system that does not play
    /// on awake. Its fields are wired to the body's own agent, animator and audio source and to the
    /// player's transform. The object tagged "Player" must already exist when this runs.
    /// </summary>
    static BobOmb BobOmb(Vector3 at)
    {
        GameObject body = Place.Body("BobOmb", at, null, true);
        Scenes.With<SphereCollider>(body, c => { c.isTrigger = true; c.radius = 4f; });
        ParticleSystem fuse = Scenes.With<ParticleSystem>(body, p => p.playOnAwake = false);
        // Scenes.With returns the added component, so this helper hands back the BobOmb itself
        // rather than its GameObject.
        return Scenes.With<BobOmb>(body, b =>
        {
            b.agent = body.GetComponent<NavMeshAgent>(); b.animator = body.GetComponent<Animator>(); b.source = body.GetComponent<AudioSource>();
            b.ps = fuse; b.radius = body.transform; b.bloodPS = Place.Tagged("Blood");
            b.playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        });
    }

    [Fact]
    public void BobOmbChasesForFiveSecondsThenExplodesOnThePlayer()
    {
        Scene.Plain();
        BobOmb bob = null;
        Host.Build(() => bob = BobOmb(new Vector3(0, 1, 20)));
        Host.Step();
        // On the first frame, with no player close, the Bob-omb must fire its patrol trigger.
        Assert.Contains("patrol", bob.animator.triggers);
        Scene.Player.transform.position = new Vector3(0, 1, 30);
        Host.Run(0.5f);
        // With the player at z 30, moving the Bob-omb to z 27 puts the player 3 units away, inside
        // the 4-unit trigger sphere.
        bob.transform.position = new Vector3(0, 1, 27);
        Host.Step();
        Assert.True(bob.animator.GetBool("seen"));
        Assert.True(bob.source.isPlaying);
        // Once it has seen the player, the Bob-omb must set its seen flag, start its sound and run
        // at speed 9.
        Assert.Equal(9f, bob.agent.speed);
        // 5.1 seconds later the Bob-omb must be gone, with the player down 20 health (100 to 80)
        // and exactly one blood effect spawned.
        Host.Run(5.1f);
        Assert.True(bob == null);
        Assert.Equal(80f, Scene.Player.health);
        Assert.Equal(1, Place.Count("Blood"));
    }

    [Fact]
    public void ShotOrMinedBobOmbExplodesAtOnceAndHurtsNoOneOutOfRange()
    {
        Scene.Plain();
        // Both messages go through the same sequence on a new Bob-omb, without a reset in between.
        // Blood counts therefore add up across the two passes, giving 2 at the end.
        foreach (string message in new[] { "HitByRay", "HitByMine" })
        {
            BobOmb bob = null;
            Host.Build(() => bob = BobOmb(new Vector3(0, 1, 20)));
            Host.Step();
            bob.gameObject.SendMessage(message);
            Host.Step();
            Assert.True(bob == null);
        }
        // The player was never moved near either Bob-omb, so health must stay at full 100.
        Assert.Equal(100f, Scene.Player.health);
        Assert.Equal(2, Place.Count("Blood"));
    }
}

[Collection("Engine")]
public class BooTests
{
    public BooTests() => Fresh.Game();

    /// <summary>
    /// Builds a Boo as a child of a 10×6×10 trigger area tagged "Enemy". The area's transform
    /// doubles as the star spawn point. The optional wire callback runs last inside the Boo's
    /// configuration, so it can override the defaults set before it. BooRoamingArea is added to the
    /// area only after the Boo exists.
    /// </summary>
    static Boo Boo(Vector3 at, System.Action<Boo> wire)
    {
        GameObject area = Scenes.Obj("BooArea", null, at);
        Scenes.With<BoxCollider>(area, c => { c.isTrigger = true; c.size = new Vector3(10, 6, 10); });
        GameObject body = Scenes.Obj("Boo", area.transform, Vector3.zero);
        body.tag = "Enemy";
        Scenes.With<SphereCollider>(body, c => { c.isTrigger = true; c.radius = 0.8f; });
        Boo boo = Scenes.With<Boo>(body, b =>
        {
            b.dustPrefab = Place.Tagged("Dust");
            b.starSpawnPos = area.transform;
            wire?.Invoke(b);
        });
        Scenes.With<BooRoamingArea>(area);
        return boo;
    }

    [Fact]
    public void BooHuntsThePlayerHurtsAndFallsOnlyToThePoltergust()
    {
        Scene.Plain();
        Boo boo = null;
        // Turns the Boo 180 degrees about Y before the first frame.
        Host.Build(() => boo = Boo(new Vector3(0, 1, 12), b => b.transform.rotation = Quaternion.Euler(0, 180, 0)));
        Host.Step();
        Assert.Equal(BooState.ROAM, boo.state);
        Scene.Player.transform.position = new Vector3(0, 1, 9);
        // Feeds a mouse-look value for exactly one frame and then clears it, so only that single
        // step sees the input.
        Input.SetAxis("Mouse X", 90f);
        Host.Step();
        Input.SetAxis("Mouse X", 0f);
        Assert.Equal(BooState.PLAYERNEAR, boo.state);
        // Waits up to 600 frames for the first hit. It must cost 20 health, and the Boo must then
        // retreat.
        for (int i = 0; i < 600 && Scene.Player.health == 100f; i++) Host.Step();
        Assert.Equal(80f, Scene.Player.health);
        Assert.Equal(BooState.RETREAT, boo.state);

        GameData.inventory[0] = Weapon.SHOTGUN;
        boo.gameObject.SendMessage("HitByRay");
        Host.Step();
        // A shotgun ray hit must leave the Boo alive. The same hit with the poltergust must
        // destroy it and leave one dust effect.
        Assert.True(boo != null);
        GameData.inventory[0] = Weapon.POLTERGUST;
        boo.gameObject.SendMessage("HitByRay");
        Host.Step();
        Assert.True(boo == null);
        Assert.Equal(1, Place.Count("Dust"));
    }

    [Fact]
    public void BooHuntMerryGoRoundAndKingBooCountToTheirStars()
    {
        // Set once before the loop. No Fresh.Game runs between cases, so the poltergust stays
        // equipped for all three cases.
        GameData.inventory[0] = Weapon.POLTERGUST;
        (System.Action<Boo> kind, int boos, int hits, int starId)[] cases =
        {
            (b => b.booHunt = true, 5, 1, 0), (b => b.merryGoRoundBoo = true, 8, 1, 1), (b => b.kingBoo = true, 1, 15, 4),
        };
        foreach ((System.Action<Boo> kind, int boos, int hits, int starId) in cases)
        {
            Scene.Plain();
            Boo[] all = new Boo[boos];
            // The Boos sit 20 units apart on x, so their 10-unit-wide areas do not overlap.
            Host.Build(() => { for (int i = 0; i < boos; i++) all[i] = Boo(new Vector3(20 * i, 30, 40), kind); });
            Host.Step();
            for (int i = 0; i < boos; i++)
                for (int h = 0; h < hits; h++)
                {
                    // The star is checked to be absent before every hit, so it may only appear
                    // after the very last hit on the last Boo.
                    Assert.Null(GameObject.Find("Star(Clone)"));
                    all[i].gameObject.SendMessage("HitByRay");
                    Host.Step();
                }
            Assert.True(all[boos - 1] == null);
            Assert.Equal(starId, GameObject.Find("Star(Clone)").GetComponent<Star>().id);
        }
    }
}

[Collection("Engine")]
public class MoreBullyTests
{
    public MoreBullyTests() => Fresh.Game();

    [Fact]
    public void BullyChasesOnAggroPushesThePlayerAndFlinchesWhenShot()
    {
        Scene.Plain();
        Bully bully = null;
        Host.Build(() =>
        {
            GameObject area = Scenes.Obj("BullyArea", null, new Vector3(0, 1, 20));
            // The roam area is a 10×1×10 trigger centred on the bully's start. The aggro sphere,
            // radius 8, shares the same centre.
            BoxCollider roam = Scenes.With<BoxCollider>(area, c => { c.isTrigger = true; c.size = new Vector3(10, 1, 10); });
            GameObject body = Place.Body("Bully", new Vector3(0, 1, 20), null, true);
            bully = Scenes.With<Bully>(body, b => b.roamArea = roam);
            GameObject aggro = Place.Radius("BullyAggro", new Vector3(0, 1, 20), 8f);
            Scenes.With<BullyAggroRadius>(aggro, a => a.bully = bully);
        });
        Host.Step();
        Assert.Equal(BullyState.WANDER, bully.state);
        // Placing the player at z 13 puts them 7 units from the centre at z 20, inside the 8-unit
        // aggro radius. The bully must chase at Bully.runSpeed.
        Scene.Player.transform.position = new Vector3(0, 1, 13);
        Host.Step();
        Assert.Equal(BullyState.CHASE, bully.state);
        Assert.Equal(Bully.runSpeed, bully.agent.speed);
        // Reaching HITPLAYER must lock the player's controls and stop the bully's agent.
        for (int i = 0; i < 200 && bully.state != BullyState.HITPLAYER; i++) Host.Step();
        Assert.True(Scene.Player.lockControls);
        Assert.True(bully.agent.isStopped);
        // A ray hit during the push must resume the agent within two frames. After 1.1 seconds the
        // controls must be unlocked and the bully back in CHASE.
        bully.gameObject.SendMessage("HitByRay");
        Host.Step();
        Host.Step();
        Assert.False(bully.agent.isStopped);
        Host.Run(1.1f);
        Assert.False(Scene.Player.lockControls);
        Assert.Equal(BullyState.CHASE, bully.state);

        // A second hit while chasing must only play its sound, without leaving CHASE.
        bully.gameObject.SendMessage("HitByRay");
        Host.Step();
        Assert.True(bully.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(BullyState.CHASE, bully.state);
        // Moving the player to z -20, 40 units from the aggro centre, must drop the bully back to
        // WANDER at walk speed.
        Scene.Player.transform.position = new Vector3(0, 1, -20);
        Host.Step();
        Assert.Equal(BullyState.WANDER, bully.state);
        Assert.Equal(Bully.walkSpeed, bully.agent.speed);
    }

    [Fact]
    public void BigBullyIsKnockedBackByAShot()
    {
        Scene.Plain();
        GameObject big = null;
        Host.Build(() =>
        {
            big = Place.Body("BigBully", new Vector3(0, 1, 10), null, true);
            big.tag = "BigBully";
            // Starts kinematic without gravity, so any velocity read below must come from the
            // shot's handling.
            Scenes.With<Rigidbody>(big, r => { r.isKinematic = true; r.useGravity = false; });
            Scenes.With<BigBully>(big);
            Scenes.With<BullyBoss>(big);
        });
        Host.Step();
        // SendMessage runs its handlers synchronously. The asserts therefore need no Host.Step to
        // see the agent disabled, the body made non-kinematic, and a velocity of more than 1 along
        // +z with almost no sideways part.
        big.SendMessage("HitByRay");
        Assert.False(big.GetComponent<NavMeshAgent>().enabled);
        Assert.False(big.GetComponent<Rigidbody>().isKinematic);
        Vector3 away = big.GetComponent<Rigidbody>().velocity;
        Assert.True(away.z > 1f && Mathf.Abs(away.x) < 0.01f);
    }
}

[Collection("Engine")]
public class WalkerTests
{
    public WalkerTests() => Fresh.Game();

    /// <summary>
    /// Shorthand for the scene's test player, used by every test in this class.
    /// </summary>
    static TestFPS Player => Scene.Player;

    /// <summary>
    /// Moves the player and advances one frame, so trigger and state changes from the move can be
    /// asserted straight after.
    /// </summary>
    static void Enter(Vector3 at)
    {
        Player.transform.position = at;
        Host.Step();
    }

    [Fact]
    public void ChuckyaChasesGrabsForThreeHitsAndLetsGo()
    {
        Scene.Plain();
        Chuckya chuckya = null;
        Host.Build(() =>
        {
            GameObject radius = Place.Radius("ChuckyaRadius", new Vector3(0, 1, 15), 6f);
            Scenes.With<ChuckyaRadius>(radius);
            // The Chuckya's body is a child of the 6-unit radius at z 15. Entering at z 10 puts
            // the player 5 units from the radius centre.
            chuckya = Scenes.With<Chuckya>(Place.Body("Chuckya", Vector3.zero, radius.transform, true));
        });
        Host.Step();
        Enter(new Vector3(0, 1, 10));
        Assert.Equal(ChuckyaState.GOTOPLAYER, chuckya.state);
        Assert.Equal(chuckya.runSpeed, chuckya.agent.speed);
        // Reaching ATTACK must lock the player, stop the agent and fire the pickup trigger.
        for (int i = 0; i < 200 && chuckya.state != ChuckyaState.ATTACK; i++) Host.Step();
        Assert.True(Player.lockControls);
        Assert.True(chuckya.agent.isStopped);
        Assert.Contains("pickup", chuckya.GetComponent<Animator>().triggers);
        // Over the next 3.3 seconds the grab must play MarioPain three times and then release the
        // controls. One more second brings the Chuckya back to chasing with its agent running.
        Host.Run(3.3f);
        Assert.Equal(3, Place.Sound("MarioPain").plays);
        Assert.False(Player.lockControls);
        Host.Run(1f);
        Assert.Equal(ChuckyaState.GOTOPLAYER, chuckya.state);
        Assert.False(chuckya.agent.isStopped);
    }

    [Fact]
    public void CheepChompChasesInItsAreaAndSwallowsThePlayer()
    {
        // Sets the stage id before the scene is built. The test later expects scene 5 to be
        // active.
        GameData.currentStageID = 21;
        Scene.Plain();
        CheepChomp chomp = null;
        Host.Build(() =>
        {
            GameObject area = Scenes.Obj("CheepChompArea", null, new Vector3(0, 1, 20));
            // The area box is 12 units deep centred at z 20, so it spans z 14 to 26. The fish
            // starts at z 24 and the player enters at z 17, both inside.
            BoxCollider box = Scenes.With<BoxCollider>(area, c => { c.isTrigger = true; c.size = new Vector3(12, 4, 12); });
            GameObject body = Place.Body("CheepChomp", new Vector3(0, 1, 24));
            chomp = Scenes.With<CheepChomp>(body, c => { c.area = box; c.moveSpeed = 4f; });
            Scenes.With<CheepChompArea>(area, a => a.cheepChomp = chomp);
        });
        Host.Run(0.2f);
        Assert.Equal(CheepChompState.WANDER, chomp.state);
        Enter(new Vector3(0, 1, 17));
        Assert.Equal(CheepChompState.CHASE, chomp.state);
        // Waits until the swallow locks the player's controls. By then the mouth must be open, the
        // burn sound playing, the music stopped and the crushed panel shown.
        for (int i = 0; i < 200 && !Player.lockControls; i++) Host.Step();
        Assert.Contains("openMouth", chomp.animator.triggers);
        Assert.True(Place.Sound("MarioBurned").isPlaying);
        Assert.False(Scene.Get<AudioSource>("Music").isPlaying);
        Assert.True(Player.crushedPanel.activeSelf);
        Host.Run(4f);
        Assert.Equal(5, Scene.Active);
    }

    [Fact]
    public void BulletBillSpawnerFiresBillsThatHomeAndBlowUp()
    {
        Scene.Plain();
        Host.Build(() =>
        {
            // The bullet bill prefab gets its trigger collider and behaviour here and is handed to
            // the spawner. The spawner's 40×4×40 trigger is meant to cover the player.
            GameObject bill = Place.Tagged("BulletBill");
            Scenes.With<SphereCollider>(bill, c => { c.isTrigger = true; c.radius = 0.5f; });
            Scenes.With<BulletBill>(bill);
            GameObject spawner = Scenes.Obj("BulletBillSpawner", null, new Vector3(0, 1, 15));
            Scenes.With<BoxCollider>(spawner, c => { c.isTrigger = true; c.size = new Vector3(40, 4, 40); });
            Scenes.With<BulletBillSpawner>(spawner, s => s.bulletBillPrefab = bill);
            GameObject chaser = Scenes.Obj("Chaser", null, new Vector3(30, 1, 0));
            // The chaser starts 30 units out on x with speed 10. After 4.9 seconds it must be
            // within 1 unit of x 0.
            Scenes.With<GoToPlayer>(chaser, g => g.speed = 10f);
        });
        // No bill may exist at 4.9 seconds and one must exist by 5.1 seconds, which puts the first
        // firing between those two times.
        Host.Run(4.9f);
        Assert.Equal(0, Place.Count("BulletBill"));
        Assert.True(GameObject.Find("Chaser").transform.position.x < 1f);
        Host.Run(0.2f);
        Assert.Equal(1, Place.Count("BulletBill"));
        // Within 3 more seconds the bill must reach the player, cost 30 health (100 to 70),
        // destroy itself and play the explosion sound.
        Host.Run(3f);
        Assert.Equal(70f, Player.health);
        Assert.Equal(0, Place.Count("BulletBill"));
        Assert.True(Place.Sound("Explosion").isPlaying);

        // Two seconds later another bill must be out. A ray hit must remove it within a frame.
        Host.Run(2f);
        Assert.Equal(1, Place.Count("BulletBill"));
        GameObject.FindGameObjectWithTag("BulletBill").SendMessage("HitByRay");
        Host.Step();
        Assert.Equal(0, Place.Count("BulletBill"));
    }

    [Fact]
    public void HeaveHoFollowsOnceThePlayerComesNearAndHurtsOnContact()
    {
        Scene.Plain();
        HeaveHo heaveHo = null;
        Host.Build(() =>
        {
            GameObject body = Place.Body("HeaveHo", new Vector3(0, 1, 15), null, true);
            heaveHo = Scenes.With<HeaveHo>(body);
            // The 5-unit radius is parented to the Heave-Ho's body. Entering 4.5 units in front of
            // it is inside that radius.
            Scenes.With<HeaveHoRadius>(Place.Radius("HeaveHoRadius", Vector3.zero, 5f, body.transform));
        });
        Host.Step();
        Assert.Equal(HeaveHoState.WANDER, heaveHo.state);
        Enter(heaveHo.transform.position + new Vector3(0, 0, -4.5f));
        Assert.Equal(HeaveHoState.FOLLOW, heaveHo.state);
        // The wait loop ends on the first health loss, which must be exactly 20.
        for (int i = 0; i < 200 && Player.health == 100f; i++) Host.Step();
        Assert.Equal(80f, Player.health);
    }

    [Fact]
    public void PokeyTracksThePlayerInItsRadiusAndAMineFinishesItOnceWeakened()
    {
        Scene.Plain();
        Pokey pokey = null;
        Host.Build(() =>
        {
            GameObject body = Place.Body("Pokey", new Vector3(0, 1, 15), null, true);
            // Pokey drops are given distinct tags so the final coin count picks out coins only.
            pokey = Scenes.With<Pokey>(body, p => { p.bloodPrefab = Place.Tagged("Blood"); p.coinPrefab = Place.Tagged("EnemyCoin"); });
            Scenes.With<PokeyRadius>(Place.Radius("PokeyRadius", Vector3.zero, 5f, body.transform));
        });
        Host.Step();
        Enter(pokey.transform.position + new Vector3(0, 0, -4.5f));
        Assert.Equal(PokeyState.TRACKPLAYER, pokey.state);
        for (int i = 0; i < 200 && Player.health == 100f; i++) Host.Step();
        // Pokey's contact hit is 30 damage (100 to 70). Leaving to z -40 must end the tracking
        // state.
        Assert.Equal(70f, Player.health);
        Enter(new Vector3(0, 1, -40));
        Assert.NotEqual(PokeyState.TRACKPLAYER, pokey.state);

        // A mine alone must not kill a full-strength Pokey.
        pokey.gameObject.SendMessage("HitByMine");
        Host.Step();
        Assert.True(pokey != null);
        GameData.inventory[0] = Weapon.PISTOL;
        // Three pistol hits are fewer than the seven the weapon table needs for a kill, so the
        // Pokey must survive them. A mine afterwards must finish it and leave 5 coins.
        for (int i = 0; i < 3; i++) { pokey.gameObject.SendMessage("HitByRay"); Host.Step(); }
        Assert.True(pokey != null);
        pokey.gameObject.SendMessage("HitByMine");
        Host.Step();
        Assert.True(pokey == null);
        Assert.Equal(5, Place.Count("EnemyCoin"));
    }

    [Fact]
    public void ScuttleBugAndSpindriftChaseInTheirRadiusAndHurt()
    {
        Scene.Plain();
        ScuttleBug bug = null;
        Spindrift drift = null;
        Host.Build(() =>
        {
            // The Scuttlebug and Spindrift radii sit 40 units apart on x, so entering one never
            // touches the other.
            GameObject radius = Place.Radius("ScuttleBugRadius", new Vector3(0, 1, 15), 5f);
            Scenes.With<ScuttleBugRadius>(radius);
            bug = Scenes.With<ScuttleBug>(Place.Body("ScuttleBug", Vector3.zero, radius.transform, true));
            GameObject area = Place.Radius("SpindriftRadius", new Vector3(40, 1, 15), 5f);
            Scenes.With<SpindriftRadius>(area);
            GameObject body = Place.Body("Spindrift", Vector3.zero, area.transform, true);
            drift = Scenes.With<Spindrift>(body, s => { s.top = Scenes.Obj("Top", body.transform).transform; s.radius = area.GetComponent<SphereCollider>(); });
        });
        Host.Step();
        // z 10.5 is 4.5 units from the radius centre at z 15, inside the 5-unit radius. This must
        // switch the Scuttlebug to its run speed and run trigger.
        Enter(new Vector3(0, 1, 10.5f));
        Assert.Equal(ScuttleBugState.ATTACKPLAYER, bug.state);
        Assert.Equal(bug.runSpeed, bug.agent.speed);
        Assert.Contains("run", bug.animator.triggers);
        for (int i = 0; i < 300 && Player.health == 100f; i++) Host.Step();
        Assert.Equal(80f, Player.health);
        // Leaving the radius must put the Scuttlebug back to walk speed with the walk trigger.
        Enter(new Vector3(0, 1, -40));
        Assert.NotEqual(ScuttleBugState.ATTACKPLAYER, bug.state);
        Assert.Equal(bug.walkSpeed, bug.agent.speed);
        Assert.Contains("walk", bug.animator.triggers);

        // Health is restored so the next wait loop, which runs while health is 100, can detect the
        // Spindrift's hit.
        Player.health = 100f;
        Enter(new Vector3(40, 1, 10.5f));
        Assert.Equal(SpindriftState.GOTOPLAYER, drift.state);
        for (int i = 0; i < 300 && Player.health == 100f; i++) Host.Step();
        Assert.Equal(80f, Player.health);
        // The pain sound count is checked 2.1 seconds after the Spindrift's first hit, with the
        // player left standing in place.
        Host.Run(2.1f);
        Assert.Equal(3, Place.Sound("MarioPain").plays);
    }

    [Fact]
    public void SkeeterWandersAroundItsAreaAndHurtsOnContact()
    {
        Scene.Plain();
        GameObject skeeter = null;
        Host.Build(() =>
        {
            GameObject area = Place.Radius("SkeeterArea", new Vector3(0, 1, 20), 5f);
            skeeter = Place.Body("Skeeter", Vector3.zero, area.transform, true);
            Scenes.With<Skeeter>(skeeter);
        });
        Host.Run(2f);
        // After 2 seconds the Skeeter must have left its start but stayed within the 5-unit area,
        // strictly more than 0.01 away from the centre.
        Assert.NotEqual(new Vector3(0, 1, 20), skeeter.transform.position);
        Assert.InRange(Vector3.Distance(skeeter.transform.position, new Vector3(0, 1, 20)), 0.01f, 5f);
        // Stepping onto the Skeeter's position must cost 20 health.
        Enter(skeeter.transform.position);
        Assert.Equal(80f, Player.health);
    }

    [Fact]
    public void WeaponTables()
    {
        Scene.Plain();
        (Weapon, int)[] common = { (Weapon.PISTOL, 5), (Weapon.SHOTGUN, 2), (Weapon.SNIPER, 2), (Weapon.M16, 3), (Weapon.ROCKETLAUNCHER, 1), (Weapon.POLTERGUST, 0) };
        Place.HitsToKill(() =>
        {
            GameObject radius = Place.Radius("ScuttleBugRadius", new Vector3(0, 1, 30), 2f);
            // One "Drop" object is given to both the coin and the blood fields. Drops of both
            // kinds therefore carry the same tag and are counted together below.
            return Scenes.With<ScuttleBug>(Place.Body("ScuttleBug", Vector3.zero, radius.transform, true), b => b.coinPrefab = b.bloodPS = Place.Tagged("Drop")).gameObject;
        }, common);
        Assert.Equal(30, Place.Count("Drop"));
        Place.HitsToKill(() =>
        {
            GameObject area = Place.Radius("SkeeterArea", new Vector3(0, 1, 30), 2f);
            return Scenes.With<Skeeter>(Place.Body("Skeeter", Vector3.zero, area.transform, true), k => k.coinPrefab = k.bloodPrefab = Place.Tagged("Drop")).gameObject;
        }, common);
        Place.HitsToKill(() => Scenes.With<Snowman>(Place.Body("Snowman", new Vector3(0, 1, 30)), s => s.coinPrefab = s.dustPrefab = Place.Tagged("Snow")).gameObject,
            (Weapon.PISTOL, 5), (Weapon.SHOTGUN, 2), (Weapon.SNIPER, 2), (Weapon.M16, 3), (Weapon.ROCKETLAUNCHER, 1), (Weapon.LANDMINE, 0));
        Assert.Equal(30, Place.Count("Snow"));
        Place.HitsToKill(() => Scenes.With<PirahnaPlant>(Place.Body("PirahnaPlant", new Vector3(0, 1, 30)), p => p.blueCoinPrefab = p.bloodPrefab = Place.Tagged("Drop")).gameObject,
            (Weapon.PISTOL, 5), (Weapon.SHOTGUN, 2), (Weapon.SNIPER, 2), (Weapon.M16, 4), (Weapon.ROCKETLAUNCHER, 1), (Weapon.POLTERGUST, 0));
        Place.HitsToKill(() => Scenes.With<Pokey>(Place.Body("Pokey", new Vector3(0, 1, 30), null, true), p => p.coinPrefab = p.bloodPrefab = Place.Tagged("Drop")).gameObject,
            (Weapon.PISTOL, 7), (Weapon.SHOTGUN, 2), (Weapon.SNIPER, 2), (Weapon.M16, 4), (Weapon.ROCKETLAUNCHER, 1), (Weapon.POLTERGUST, 0));
        Place.HitsToKill(() =>
        {
            GameObject area = Place.Radius("SpindriftRadius", new Vector3(0, 1, 30), 2f);
            GameObject body = Place.Body("Spindrift", Vector3.zero, area.transform, true);
            Scenes.With<Spindrift>(body, s => { s.top = body.transform; s.radius = area.GetComponent<SphereCollider>(); s.coinPrefab = s.bloodPS = Place.Tagged("Drop"); });
            return body;
        }, (Weapon.PISTOL, 5), (Weapon.SHOTGUN, 2), (Weapon.SNIPER, 3), (Weapon.M16, 4), (Weapon.ROCKETLAUNCHER, 1), (Weapon.POLTERGUST, 0));
        Place.HitsToKill(() => Scenes.With<MontyMole>(Place.Body("MontyMole", new Vector3(0, 1, 30)), m => m.coinPrefab = m.bloodPrefab = Place.Tagged("Drop")).gameObject,
            (Weapon.PISTOL, 3), (Weapon.SHOTGUN, 2), (Weapon.SNIPER, 2), (Weapon.M16, 3), (Weapon.ROCKETLAUNCHER, 1), (Weapon.POLTERGUST, 0));
        Place.HitsToKill(() => Scenes.With<MrI>(Place.Body("MrI", new Vector3(0, 1, 30)), m => m.blueCoinPrefab = m.bloodPrefab = Place.Tagged("Drop")).gameObject, common);
        Place.HitsToKill(() => Scenes.With<MrI>(Place.Body("MrI", new Vector3(0, 1, 30)), m => { m.isBoss = true; m.bloodPrefab = Place.Tagged("Drop"); }).gameObject, (Weapon.PISTOL, 15));
        Assert.Equal(5, GameObject.Find("Star(Clone)").GetComponent<Star>().id);
        // The Whomp has a gold coin prefab only. It is checked for shotgun, sniper and rocket
        // launcher, and must leave 5 gold coins.
        Place.HitsToKill(() => Scenes.With<Whomp>(Place.Body("Whomp", new Vector3(0, 1, 30)), w => w.goldCoinPrefab = Place.Tagged("WhompCoin")).gameObject,
            (Weapon.SHOTGUN, 0), (Weapon.SNIPER, 0), (Weapon.ROCKETLAUNCHER, 1));
        Assert.Equal(5, Place.Count("WhompCoin"));
        Place.HitsToKill(() => Scenes.With<KillerPiano>(Place.Body("KillerPiano", new Vector3(0, 1, 30), null, true)).gameObject,
            (Weapon.M16, 0), (Weapon.ROCKETLAUNCHER, 1));
    }
}

[Collection("Engine")]
public class ShooterTests
{
    public ShooterTests() => Fresh.Game();

    /// <summary>
    /// Builds a projectile prefab tagged with the given name, with a 0.3-unit trigger sphere, a
    /// kinematic body and a dust prefab tagged name plus "Dust", for example "RockDust". T must be
    /// HarmProjectile or derive from it. Otherwise the as cast yields null and setting its fields
    /// throws.
    /// </summary>
    static GameObject Projectile<T>(string tag, float speed) where T : MonoBehaviour, new()
    {
        GameObject shot = Place.Tagged(tag);
        Scenes.With<SphereCollider>(shot, c => { c.isTrigger = true; c.radius = 0.3f; });
        Scenes.With<Rigidbody>(shot, r => { r.isKinematic = true; });
        GameObject dust = Place.Tagged(tag + "Dust");
        Scenes.With(shot, (T p) =>
        {
            HarmProjectile h = p as HarmProjectile;
            // Each projectile lives 3 seconds and applies -20 to health, which is why a hit leaves
            // the player at 80.
            h.speed = speed; h.time = 3f; h.damage = -20f; h.dustPrefab = dust;
        });
        return shot;
    }

    [Fact]
    public void MontyMoleThrowsRocksAtWhereThePlayerWas()
    {
        Scene.Plain();
        Host.Build(() =>
        {
            GameObject mole = Place.Body("MontyMole", new Vector3(0, 1, 15));
            Scenes.With<MontyMole>(mole, m => { m.rockPrefab = Projectile<DirectionalProjectile>("Rock", 10f); m.coinPrefab = m.bloodPrefab = Place.Tagged("Drop"); });
            // The throw trigger, radius 10, is a child of the mole at z 15. A player at z 7 is 8
            // units away.
            Scenes.With<MontyMoleAttackTrigger>(Place.Radius("MoleRange", Vector3.zero, 10f, mole.transform));
        });
        Host.Step();
        Scene.Player.transform.position = new Vector3(0, 1, 7);
        Host.Step();
        Assert.True(GameObject.Find("MontyMole").GetComponent<MontyMole>().inRange);
        Assert.Contains("throw", GameObject.Find("MontyMole").GetComponent<Animator>().triggers);
        // The rock must not exist at 1.2 seconds after entry and must exist by 1.3 seconds. A
        // second later it must have hit the player and turned into dust.
        Host.Run(1.2f);
        Assert.Equal(0, Place.Count("Rock"));
        Host.Run(0.1f);
        Assert.Equal(1, Place.Count("Rock"));
        Host.Run(1f);
        Assert.Equal(80f, Scene.Player.health);
        Assert.Equal(1, Place.Count("RockDust"));

        // After the player steps 30 units aside, the next rock must still be thrown and end as
        // dust. MarioPain stays at one play, so it missed.
        Scene.Player.transform.position = new Vector3(30, 1, 7);
        Host.Run(4f);
        Assert.Equal(2, Place.Count("RockDust"));
        Assert.Equal(1, Place.Sound("MarioPain").plays);
    }

    [Fact]
    public void MrBlizzardThrowsSnowballsThreeSecondsAfterEntry()
    {
        Scene.Plain();
        Host.Build(() =>
        {
            GameObject snowman = Place.Body("Snowman", new Vector3(0, 1, 15));
            Scenes.With<Snowman>(snowman);
            // The snowball prefab goes on the radius rather than on the Snowman.
            Scenes.With<MrBlizzardRadius>(Place.Radius("BlizzardRange", Vector3.zero, 10f, snowman.transform), r => r.snowballPrefab = Projectile<DirectionalProjectile>("Snowball", 10f));
        });
        Host.Step();
        Scene.Player.transform.position = new Vector3(0, 1, 7);
        // The throw trigger must fire by 3.1 seconds, the snowball must exist by 4.4 seconds, and
        // a 20-point hit must land by 5.4 seconds.
        Host.Run(3.1f);
        Assert.Contains("throw", GameObject.Find("Snowman").GetComponent<Animator>().triggers);
        Host.Run(1.3f);
        Assert.Equal(1, Place.Count("Snowball"));
        Host.Run(1f);
        Assert.Equal(80f, Scene.Player.health);
    }

    [Fact]
    public void MrITracksThePlayerAndFiresHomingShots()
    {
        Scene.Plain();
        MrI eye = null;
        Host.Build(() =>
        {
            GameObject radius = Place.Radius("MrIRadius", new Vector3(0, 1, 15), 10f);
            Scenes.With<MrIRadius>(radius);
            eye = Scenes.With<MrI>(Place.Body("MrI", Vector3.zero, radius.transform), m => { m.projectilePrefab = Projectile<HarmProjectile>("EyeShot", 5f); m.blueCoinPrefab = m.bloodPrefab = Place.Tagged("Drop"); });
        });
        Host.Step();
        // The player at (3, 1, 7) is √73 ≈ 8.5 units from the radius centre at (0, 1, 15), inside
        // the 10-unit radius.
        Scene.Player.transform.position = new Vector3(3, 1, 7);
        Host.Step();
        Assert.Equal(MrIState.TRACKINGPLAYER, eye.state);
        // The first eye shot must not exist at 3.4 seconds after tracking starts and must exist by
        // 3.6 seconds. Within 2.5 more seconds it must hit once and leave one dust.
        Host.Run(3.4f);
        Assert.Equal(0, Place.Count("EyeShot"));
        Host.Run(0.2f);
        Assert.Equal(1, Place.Count("EyeShot"));
        Host.Run(2.5f);
        Assert.Equal(1, Place.Count("EyeShotDust"));
        Assert.Equal(1, Place.Sound("MarioPain").plays);
        Scene.Player.transform.position = new Vector3(50, 1, 0);
        Host.Step();
        Assert.Equal(MrIState.RETREAT, eye.state);
        Host.Run(3f);
        Assert.Equal(MrIState.ROTATING, eye.state);
    }

    [Fact]
    public void PiranhaPlantWakesAndSleepsWithThePlayerNearAndBites()
    {
        Scene.Plain();
        PirahnaPlant plant = null;
        Host.Build(() =>
        {
            GameObject radius = Place.Radius("PlantRadius", new Vector3(0, 1, 15), 6f);
            Scenes.With<PirahnaPlantRadius>(radius);
            plant = Scenes.With<PirahnaPlant>(Place.Body("PirahnaPlant", Vector3.zero, radius.transform));
        });
        Host.Step();
        // z 10 is 5 units from the radius centre at z 15, inside 6. z 30 is 15 units away,
        // outside.
        Scene.Player.transform.position = new Vector3(0, 1, 10);
        Host.Step();
        Assert.Equal(PirahnaPlantState.WAKE, plant.state);
        Scene.Player.transform.position = new Vector3(0, 1, 30);
        Host.Step();
        Assert.Equal(PirahnaPlantState.SLEEP, plant.state);
        // The animator must have received exactly wake then sleep, in that order, and nothing
        // else.
        Assert.Equal(new[] { "wake", "sleep" }, plant.GetComponent<Animator>().triggers);
        // Standing on the plant itself must cost 25 health (100 to 75).
        Scene.Player.transform.position = new Vector3(0, 1, 15);
        Host.Step();
        Assert.Equal(75f, Scene.Player.health);
    }
}

[Collection("Engine")]
public class CrusherTests
{
    public CrusherTests() => Fresh.Game();

    [Fact]
    public void WhompPatrolsSlamsThePlayerInFrontAndGetsUp()
    {
        // Sets the stage id before the scene is built. After the crush, the test expects scene 3
        // to be active.
        GameData.currentStageID = 8;
        Scene.Plain();
        Whomp whomp = null;
        Host.Build(() =>
        {
            GameObject body = Scenes.Obj("Whomp", null, new Vector3(0, 1, 12));
            Scenes.With<BoxCollider>(body, c => { c.isTrigger = true; c.center = new Vector3(0, 3, 0); c.size = new Vector3(3, 6, 1); });
            Scenes.With<Animator>(body);
            Scenes.With<AudioSource>(body);
            whomp = Scenes.With<Whomp>(body, w =>
            {
                // Point1 is the Whomp's start at z 12 and point2 is one unit further at z 13.
                // After 2.2 seconds it must stand exactly on point2 and be turning back toward
                // point1.
                w.point1 = Scenes.Obj("Point1", null, new Vector3(0, 1, 12)).transform;
                w.point2 = Scenes.Obj("Point2", null, new Vector3(0, 1, 13)).transform;
            });
            // The attack check box sits 2.5 units along the Whomp's local forward axis. After the
            // 180-degree turn, that side faces lower z, where the player is placed.
            GameObject check = Scenes.Obj("AttackCheck", body.transform, new Vector3(0, 0, 2.5f));
            Scenes.With<BoxCollider>(check, c => { c.isTrigger = true; c.size = new Vector3(3, 3, 2); });
            Scenes.With<WhompAttackCheck>(check);
        });
        Host.Run(2.2f);
        Assert.Equal(new Vector3(0, 1, 13), whomp.transform.position);
        Assert.Equal(WhompState.ROTATEPOINT1, whomp.state);
        for (int i = 0; i < 600 && whomp.state != WhompState.POINT1; i++) Host.Step();
        Assert.True(whomp.transform.rotation == Quaternion.Euler(0, 180, 0));

        Scene.Player.transform.position = new Vector3(0, 1, 9.2f);
        Host.Step();
        Assert.Equal(WhompState.ATTACK, whomp.state);
        // The Whomp must remember POINT1 as the state it attacked from. After the slam and
        // recovery, it returns to that state.
        Assert.Equal(WhompState.POINT1, whomp.prevState);
        Assert.True(whomp.GetComponent<AudioSource>().isPlaying);
        // Moves the player to z 10 before the slam lands. Within 0.7 seconds the player must be
        // crushed and locked, and the Whomp must fire recover.
        Scene.Player.transform.position = new Vector3(0, 1, 10f);
        Host.Run(0.7f);
        Assert.True(Scene.Player.crushedPanel.activeSelf);
        Assert.True(Scene.Player.lockControls);
        Assert.Contains("recover", whomp.GetComponent<Animator>().triggers);
        Host.Run(1f);
        Assert.Equal(WhompState.POINT1, whomp.state);
        Host.Run(2.5f);
        Assert.Equal(3, Scene.Active);
    }

    [Fact]
    public void ThwompRisesWaitsAndSlamsDown()
    {
        Scene.Plain();
        Thwomp thwomp = null;
        Host.Build(() => thwomp = Scenes.With<Thwomp>(Place.Body("Thwomp", new Vector3(0, 1, 20))));
        Host.Run(1.7f);
        Assert.Equal(ThwompState.WAITUP, thwomp.state);
        // xUnit's precision argument compares after rounding to 3 decimals. The Thwomp must rest
        // at height 5 while waiting up and at height 1 after landing.
        Assert.Equal(5f, thwomp.transform.position.y, 3);
        // The slam sound must be playing within 2.1 more seconds, and by 0.2 seconds after that
        // the Thwomp must be resting down.
        Host.Run(2.1f);
        Assert.True(thwomp.GetComponent<AudioSource>().isPlaying);
        Host.Run(0.2f);
        Assert.Equal(ThwompState.WAITDOWN, thwomp.state);
        Assert.Equal(1f, thwomp.transform.position.y, 3);
        // The player is placed right where the Thwomp stands after it has landed. One frame later
        // the crush panel must show and the music must stop.
        Scene.Player.transform.position = new Vector3(0, 1, 20);
        Host.Step();
        Assert.True(Scene.Player.crushedPanel.activeSelf);
        Assert.False(Scene.Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void KillerPianoChasesWhileThePlayerIsNear()
    {
        Scene.Plain();
        KillerPiano piano = null;
        Host.Build(() =>
        {
            GameObject body = Place.Body("KillerPiano", new Vector3(0, 1, 20), null, true);
            // The piano's own 8-unit trigger sphere is its detection range. z 13 is 7 units from
            // its start at z 20.
            Scenes.With<SphereCollider>(body, c => { c.isTrigger = true; c.radius = 8f; });
            piano = Scenes.With<KillerPiano>(body);
        });
        Host.Step();
        Scene.Player.transform.position = new Vector3(0, 1, 13);
        Host.Run(0.5f);
        Assert.Contains("attack", piano.animator.triggers);
        Assert.True(piano.GetComponent<AudioSource>().isPlaying);
        // In 0.5 seconds the piano must have started moving toward the player, getting closer than
        // z 19.
        Assert.True(piano.transform.position.z < 19f);
        // With the player 50 units away, the agent must stop and the idle trigger must fire within
        // one frame.
        Scene.Player.transform.position = new Vector3(0, 1, -30);
        Host.Step();
        Assert.True(piano.agent.isStopped);
        Assert.Contains("idle", piano.animator.triggers);
    }

    [Fact]
    public void UnagiSwimsItsPathOnceThePlayerComesAndBites()
    {
        Scene.Plain();
        Unagi unagi = null;
        Host.Build(() =>
        {
            GameObject body = Place.Body("Unagi", new Vector3(0, 1, 20));
            unagi = Scenes.With<Unagi>(body, u => u.path = new[]
            {
                Scenes.Obj("Path0", null, new Vector3(0, 1, 24)).transform, Scenes.Obj("Path1", null, new Vector3(8, 1, 24)).transform,
            });
            // The trigger sits 6 units behind the eel along local -z. Its 4-unit box takes in the
            // player at z 14.
            GameObject trigger = Scenes.Obj("UnagiTrigger", body.transform, new Vector3(0, 0, -6));
            Scenes.With<BoxCollider>(trigger, c => { c.isTrigger = true; c.size = new Vector3(4, 4, 4); });
            Scenes.With<UnagiTrigger>(trigger);
        });
        Host.Step();
        Scene.Player.transform.position = new Vector3(0, 1, 14);
        Host.Step();
        Assert.Equal(UnagiState.SWIMTOPATH, unagi.state);
        Assert.Contains("swim", unagi.GetComponent<Animator>().triggers);
        // After 1.1 seconds of swimming to the path, the eel must be following it.
        Host.Run(1.1f);
        Assert.Equal(UnagiState.SWIMPATH, unagi.state);
        // The nodes must be reached in this order: Path1 first, then Path0. Unity's Vector3 == and
        // != compare within a small tolerance, so exact arrival is judged up to float error.
        foreach (Vector3 node in new[] { new Vector3(8, 1, 24), new Vector3(0, 1, 24) })
        {
            // Each node gets at most 150 frames, so an eel that never arrives fails the assert
            // instead of looping forever.
            for (int i = 0; i < 150 && unagi.transform.position != node; i++) Host.Step();
            Assert.True(node == unagi.transform.position);
        }
        // Standing on Path0, where the eel ended, must cost 30 health.
        Scene.Player.transform.position = new Vector3(0, 1, 24);
        Host.Step();
        Assert.Equal(70f, Scene.Player.health);
    }
}

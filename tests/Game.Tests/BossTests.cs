/*
 * Scripted play tests for the boss fights and the star-giving characters. Each test builds its
 * objects inside Host.Build, moves time with Host.Step or Host.Run, and asserts on states, health,
 * music and spawned objects. Every class is in the "Engine" xUnit collection and calls Fresh.Game
 * in its constructor. The engine and GameData are shared statics, and xUnit runs a collection's
 * tests one at a time with a new class instance per test, so each test starts from reset state.
 * Dialogue is advanced with Scene.CloseDialogue, and many state changes are only expected after
 * it.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[Collection("Engine")]
public class KingBobOmbTests
{
    public KingBobOmbTests() => Fresh.Game();

    /// <summary>The king with his notice radius, and one spawn point for bullet bills and his star.</summary>
    static KingBomb KingBomb(Vector3 at, float reach)
    {
        // king is assigned inside the Build callback, so it stays null until Host.Build has run
        // the callback. One Host.Step follows so the king has been stepped once before the caller
        // uses him.
        KingBomb king = null;
        Host.Build(() =>
        {
            GameObject go = Scenes.Obj("KingBobOmb", null, at);
            // Trigger sphere of radius reach. The intro test passes 12, so the player at z 14 is
            // 11 units from the king at z 25 and inside it. The shoot test passes only 2.
            Scenes.With<SphereCollider>(go, c => { c.isTrigger = true; c.radius = reach; });
            Scenes.With<NavMeshAgent>(go);
            Scenes.With<Animator>(go);
            // A single child at local (0,1,1) is both the bullet bill spawn and the star spawn.
            GameObject spawn = Scenes.Obj("BulletBillSpawn", go.transform, new Vector3(0, 1, 1));
            king = Scenes.With<KingBomb>(go, k =>
            {
                k.bossMusic = Scenes.Source(Scenes.Obj("BossMusic"), "Boss");
                k.bossMusicIntro = Scenes.Source(Scenes.Obj("BossIntro"), "BossIntro");
                // The prefab comes from Place.Tagged, so its copies can later be counted with
                // Place.Count under the same tag.
                k.bulletBillPrefab = Place.Tagged("BulletBill");
                k.spawnPos = spawn.transform;
                k.starSpawnPos = spawn.transform;
            });
        });
        Host.Step();
        return king;
    }

    [Fact]
    public void ShootingFiresOneVolleyOfThree()
    {
        Scene.Load(2);
        KingBomb king = KingBomb(new Vector3(0, 1, 30), 2f);
        king.GetComponent<Animator>().Play("Shoot");
        king.state = KingBombState.FOLLOW;
        // Steps at most 50 times until the king enters SHOOT. Any switch to STOMP is pushed back
        // to FOLLOW, so the loop keeps waiting for a shot rather than a stomp.
        for (int i = 0; i < 50 && king.state != KingBombState.SHOOT; i++)
        {
            if (king.state == KingBombState.STOMP) king.state = KingBombState.FOLLOW;
            Host.Step();
        }
        // Two seconds are then run and exactly three bullet bills are expected, so one shot state
        // fires one volley of three and not one per step.
        Host.Run(2f);
        Assert.Equal(3, Place.Count("BulletBill"));
    }

    [Fact]
    public void IntroFightThreeMinesAndTheStar()
    {
        Scene.Plain();
        BattleTrigger arena = Place.Trigger<BattleTrigger>("Arena", new Vector3(0, 1, 20), new Vector3(20, 4, 20));
        // Entering the arena and the king's 12-unit sphere in one step must start the talk and the
        // intro track, and stop the overworld Music.
        KingBomb king = KingBomb(new Vector3(0, 1, 25), 12f);
        Scene.Player.transform.position = new Vector3(0, 1, 14);
        Host.Step();
        Assert.True(arena.playerInTrigger);
        Assert.Equal(KingBombState.TALK, king.state);
        Assert.True(king.bossMusicIntro.isPlaying);
        Assert.False(Scene.Get<AudioSource>("Music").isPlaying);

        // Closing the dialogue moves the king to STOMP and swaps intro music for the fight music.
        // The Walk animation then lets the next step put him in FOLLOW.
        Scene.CloseDialogue();
        Assert.Equal(KingBombState.STOMP, king.state);
        Assert.True(king.bossMusic.isPlaying);
        Assert.False(king.bossMusicIntro.isPlaying);
        king.GetComponent<Animator>().Play("Walk");
        Host.Step();
        Assert.Equal(KingBombState.FOLLOW, king.state);

        // Uses the mushroomMinePrefab held by the player's TestFPS component, so the mine is the
        // player's own.
        GameObject mine = GameObject.FindGameObjectWithTag("Player").GetComponent<TestFPS>().mushroomMinePrefab;
        // Three hits, each a mine spawned on the king while Hit plays. Each takes one health, 3 to
        // 2 to 1 to 0, matching 2 - hit. The next step expects the mine clone gone. Between hits
        // the king must close more than 0.5 units on the player in half a second.
        for (int hit = 0; hit < 3; hit++)
        {
            king.GetComponent<Animator>().Play("Hit");
            UnityEngine.Object.Instantiate(mine, king.transform.position, Quaternion.identity);
            Host.Step();
            Assert.Equal(2 - hit, king.health);
            Host.Step();
            Assert.Null(GameObject.Find("MushroomMine(Clone)"));
            king.GetComponent<Animator>().Play("Walk");
            Host.Step();
            // After the third hit the chase check is skipped, since the king is expected to be
            // KILLED.
            if (hit == 2) break;
            float before = Vector3.Distance(king.transform.position, Scene.Player.transform.position);
            Host.Run(0.5f);
            Assert.True(Vector3.Distance(king.transform.position, Scene.Player.transform.position) < before - 0.5f);
        }
        Assert.Equal(KingBombState.KILLED, king.state);
        // One more mine after the kill, two steps and a closed dialogue remove the king, leaving
        // star id 0. Unity's overloaded == makes a destroyed component compare equal to null.
        UnityEngine.Object.Instantiate(mine, king.transform.position, Quaternion.identity);
        Host.Step();
        Host.Step();
        Scene.CloseDialogue();
        Assert.True(king == null);
        Assert.Equal(0, GameObject.Find("Star(Clone)").GetComponent<Star>().id);

        Scene.Player.transform.position = new Vector3(0, 1, -20);
        Host.Step();
        Assert.False(arena.playerInTrigger);
    }
}

[Collection("Engine")]
public class WhompKingTests
{
    public WhompKingTests() => Fresh.Game();

    [Fact]
    public void ThreeGroundPoundsOnItsBackDefeatTheWhompKing()
    {
        Scene.Plain();
        WhompKing king = null;
        Transform back = null;
        Host.Build(() =>
        {
            // The radius object at z -20 with radius 12 parents the body and is also the star
            // spawn.
            GameObject radius = Place.Radius("WhompKingRadius", new Vector3(0, 0, -20), 12f);
            Scenes.With<WhompKingRadius>(radius);
            GameObject body = Scenes.Obj("WhompKing", radius.transform);
            Scenes.With<BoxCollider>(body, c => { c.center = new Vector3(0, 2, 0); c.size = new Vector3(3, 4, 1); });
            Scenes.With<NavMeshAgent>(body);
            Scenes.With<Animator>(body);
            Scenes.With<AudioSource>(body);
            king = Scenes.With<WhompKing>(body, k =>
            {
                k.bossMusic = Scenes.Source(Scenes.Obj("BossMusic"), "Boss");
                k.bossMusicIntro = Scenes.Source(Scenes.Obj("BossIntro"), "BossIntro");
                k.dustPoof = Place.Tagged("Dust");
                k.starSpawnPos = radius.transform;
            });
            // The attack check sits in front of the body, at local z 2.
            GameObject attack = Scenes.Obj("AttackCheck", body.transform, new Vector3(0, 1.5f, 2f));
            Scenes.With<BoxCollider>(attack, c => { c.isTrigger = true; c.size = new Vector3(3, 3, 2); });
            Scenes.With<WhompKingAttackCheck>(attack);
            // The pound check covers the king's back, which faces up once the king lies flat.
            GameObject pound = Scenes.Obj("GroundPoundCheck", body.transform, new Vector3(0, 2, -0.5f));
            Scenes.With<BoxCollider>(pound, c => { c.isTrigger = true; c.size = new Vector3(3, 4, 0.1f); });
            Scenes.With<WhompKingGroundPoundCheck>(pound);
            back = pound.transform;
        });
        Host.Step();
        // The player at (0,1,-9) is about 11 units from the radius centre, inside its 12. The next
        // step must start the talk and the intro music.
        Scene.Player.transform.position = new Vector3(0, 1, -9);
        Host.Step();
        Assert.Equal(WhompKingState.TALKTOPLAYER, king.state);
        Assert.True(king.bossMusicIntro.isPlaying);
        Scene.CloseDialogue();
        Assert.Equal(WhompKingState.GOTOPLAYER, king.state);
        Assert.True(king.bossMusic.isPlaying);

        // In each round the test waits up to 300 steps for WAIT. The king must then lie flat, with
        // its agent off and its up axis about 90 degrees from world up. The player is placed 3
        // units above the back check and pounds with LeftControl.
        for (int round = 0; round < 3; round++)
        {
            for (int i = 0; i < 300 && king.state != WhompKingState.WAIT; i++) Host.Step();
            Assert.Equal(WhompKingState.WAIT, king.state);
            Assert.False(king.agent.enabled);
            Assert.InRange(Vector3.Angle(king.transform.up, Vector3.up), 88f, 92f);
            Scene.Player.transform.position = back.position + new Vector3(0, 3, 0);
            Host.Step();
            Scene.Press(KeyCode.LeftControl);
            // Steps until the pound ends or health leaves 3 - round. Health must then be 2 -
            // round, and the player must end between y 1.45 and 1.75.
            for (int i = 0; i < 100 && Scene.Player.groundPounding && king.health == 3 - round; i++) Host.Step();
            Assert.Equal(2 - round, king.health);
            Assert.InRange(Scene.Player.transform.position.y, 1.45f, 1.75f);
            if (round < 2)
            {
                // In the first two rounds the king must return to GOTOPLAYER with its agent back
                // on. The player is then set 8 units in front of him and one unit up.
                for (int i = 0; i < 100 && king.state != WhompKingState.GOTOPLAYER; i++) Host.Step();
                Assert.True(king.agent.enabled);
                Scene.Player.transform.position = king.transform.position + king.transform.forward * 8f + Vector3.up;
            }
        }
        // After the third pound the king is DEFEATED. The closed dialogue destroys him, leaves one
        // dust puff and star id 0, and restarts the overworld Music.
        Assert.Equal(WhompKingState.DEFEATED, king.state);
        Scene.CloseDialogue();
        Assert.True(king == null);
        Assert.Equal(1, Place.Count("Dust"));
        Assert.Equal(0, GameObject.Find("Star(Clone)").GetComponent<Star>().id);
        Assert.True(Scene.Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void WhompKingCrushesAPlayerUnderItWhileAttacking()
    {
        GameData.currentStageID = 8;
        Scene.Plain();
        WhompKing king = null;
        Host.Build(() =>
        {
            GameObject body = Scenes.Obj("WhompKing", null, new Vector3(0, 1, 20));
            Scenes.With<BoxCollider>(body, c => { c.isTrigger = true; c.size = new Vector3(4, 4, 4); });
            Scenes.With<NavMeshAgent>(body);
            king = Scenes.With<WhompKing>(body, k => k.bossMusic = Scenes.Source(Scenes.Obj("BossMusic"), "Boss"));
        });
        // ATTACK is forced with attackRot (90,0,0) instead of being reached through the fight. The
        // player at z 19 lies within the 4-unit trigger box around z 20. The crushed panel is
        // expected at once, and scene 3 is active after 3.9 seconds.
        king.state = WhompKingState.ATTACK;
        king.attackRot = new Vector3(90, 0, 0);
        Host.Step();
        Scene.Player.transform.position = new Vector3(0, 1, 19);
        Host.Step();
        Assert.True(Scene.Player.crushedPanel.activeSelf);
        Host.Run(3.9f);
        Assert.Equal(3, Scene.Active);
    }
}

[Collection("Engine")]
public class BowserTests
{
    public BowserTests() => Fresh.Game();

    /// <summary>
    /// Builds a Bowser of the given type with a health bar, slash hitbox, effect and key prefabs
    /// and a CreditsStar prefab. The 0.3 seconds run before returning are enough for his opening
    /// dialogue to be active.
    /// </summary>
    static GigaBowser Bowser(BowserType type)
    {
        GigaBowser bowser = null;
        Host.Build(() =>
        {
            // The credits sources are made by name so LastBowserLeavesTheCreditsStar can find them
            // with Scene.Get.
            Scenes.Source(Scenes.Obj("CreditsMusic"), "Credits");
            Scenes.Source(Scenes.Obj("ThankYouSoMuch"), "ThankYou");
            GameObject go = Scenes.Obj("Bowser", null, new Vector3(0, 1, 20));
            Scenes.With<SphereCollider>(go, c => { c.isTrigger = true; c.radius = 1.5f; });
            Scenes.With<NavMeshAgent>(go);
            Scenes.With<Animator>(go);
            GameObject bar = Scenes.Obj("HealthBar");
            GameObject star = Place.Tagged("CreditsStar");
            Scenes.With<SphereCollider>(star, c => { c.isTrigger = true; c.radius = 1f; });
            Scenes.With<CreditsPowerStar>(star);
            bowser = Scenes.With<GigaBowser>(go, b =>
            {
                b.bowserType = type;
                b.renderers = new[] { Scenes.With<SkinnedMeshRenderer>(Scenes.Obj("BowserMesh", go.transform)) };
                b.healthBar = bar;
                b.healthBarImage = Scenes.With<UnityEngine.UI.Image>(bar);
                b.slider = Scenes.With<UnityEngine.UI.Slider>(bar);
                b.gradient = new Gradient { colors = new[] { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1) } };
                // The slash hitbox starts inactive. The fire test treats its becoming active
                // during SLASH as the slash having happened.
                b.slashHitbox = Scenes.Inactive(Scenes.Obj("Slash", go.transform, new Vector3(0, 0, 2)));
                b.firePrefab = Place.Tagged("Fire");
                b.largeBloodPrefab = Place.Tagged("Blood");
                b.downstairsKeyPrefab = Place.Tagged("DownstairsKey");
                b.upstairsKeyPrefab = Place.Tagged("UpstairsKey");
                b.creditsStarPrefab = star;
            });
        });
        Host.Run(0.3f);
        return bowser;
    }

    [Fact]
    public void BowserTalksFightsAndDropsTheDownstairsKey()
    {
        Scene.Plain();
        GigaBowser bowser = Bowser(BowserType.DARKWORLD);
        TextManager tm = Scene.Get<TextManager>("TextManager");
        Assert.True(tm.textActive);
        // A DARKWORLD Bowser's bar holds 300. The FIRESEA one in the next test holds 600.
        Assert.Equal(300f, bowser.slider.maxValue);
        Scene.CloseDialogue();
        Assert.Equal(BowserState.FOLLOW, bowser.state);
        Assert.Contains("walk", bowser.animator.triggers);
        // Waits up to 300 steps for the first hit on the player. That hit must take health from
        // 100 to 30 and leave Bowser in WAIT, and he follows again within 2.1 seconds.
        for (int i = 0; i < 300 && Scene.Player.health == 100f; i++) Host.Step();
        Assert.Equal(30f, Scene.Player.health);
        Assert.Equal(BowserState.WAIT, bowser.state);
        Host.Run(2.1f);
        Assert.Equal(BowserState.FOLLOW, bowser.state);

        // With the rocket launcher in slot 0, a ray hit takes the slider from 300 to 292. Twenty
        // mine hits then reach KILLED, which hides the bar, mesh and collider and drops one blood
        // effect.
        GameData.inventory[0] = Weapon.ROCKETLAUNCHER;
        bowser.gameObject.SendMessage("HitByRay");
        Assert.Equal(292f, bowser.slider.value);
        for (int i = 0; i < 20; i++) bowser.gameObject.SendMessage("HitByMine");
        Assert.Equal(BowserState.KILLED, bowser.state);
        Assert.False(bowser.healthBar.activeSelf);
        Assert.False(bowser.renderers[0].enabled);
        Assert.False(bowser.GetComponent<SphereCollider>().enabled);
        Assert.Equal(1, Place.Count("Blood"));
        // The downstairs key only appears once the death dialogue is closed.
        Scene.CloseDialogue();
        Assert.True(bowser == null);
        Assert.Equal(1, Place.Count("DownstairsKey"));
    }

    [Fact]
    public void FollowEndsInFireOrASlashUntilTheAnimatorIsIdle()
    {
        Scene.Plain();
        GigaBowser bowser = Bowser(BowserType.FIRESEA);
        // The player is pinned at z -40 every step while the loop waits up to 3000 steps to see
        // both a fire breath and a slash.
        Scene.Player.transform.position = new Vector3(0, 1, -40);
        Scene.CloseDialogue();
        bool fire = false, slash = false;
        int fires = 0;
        for (int i = 0; i < 3000 && !(fire && slash); i++)
        {
            Host.Step();
            // Fires must come in multiples of three. Playing BowserIdle must end BREATHFIRE back
            // into FOLLOW, or switch the slash hitbox off, before Walk is replayed.
            if (bowser.state == BowserState.BREATHFIRE && Place.Count("Fire") > fires)
            {
                fires = Place.Count("Fire");
                Assert.Equal(0, fires % 3);
                fire = true;
                bowser.animator.Play("BowserIdle");
                Host.Step();
                Assert.Equal(BowserState.FOLLOW, bowser.state);
                bowser.animator.Play("Walk");
            }
            if (bowser.state == BowserState.SLASH && bowser.slashHitbox.activeSelf)
            {
                slash = true;
                bowser.animator.Play("BowserIdle");
                Host.Step();
                Assert.False(bowser.slashHitbox.activeSelf);
                bowser.animator.Play("Walk");
            }
            Scene.Player.transform.position = new Vector3(0, 1, -40);
        }
        Assert.True(fire && slash);
        Assert.Equal(600f, bowser.slider.maxValue);

        // SLASH is forced while the player is 10 units off. One step after the player moves onto
        // Bowser, he must be in WAIT with the hitbox off. Forcing BREATHFIRE then adds exactly
        // three fires in one step.
        Scene.Player.transform.position = bowser.transform.position + new Vector3(0, 0, 10);
        bowser.state = BowserState.SLASH;
        Host.Step();
        Scene.Player.transform.position = bowser.transform.position;
        Host.Step();
        Assert.Equal(BowserState.WAIT, bowser.state);
        Assert.False(bowser.slashHitbox.activeSelf);
        fires = Place.Count("Fire");
        bowser.state = BowserState.BREATHFIRE;
        Host.Step();
        Assert.Equal(fires + 3, Place.Count("Fire"));
    }

    [Fact]
    public void LastBowserLeavesTheCreditsStar()
    {
        Scene.Plain();
        // For SKY, 67 mine hits and a closed dialogue leave the credits star. Touching it starts
        // both credits tracks, and the star is gone one step later.
        GigaBowser bowser = Bowser(BowserType.SKY);
        TextManager tm = Scene.Get<TextManager>("TextManager");
        Scene.CloseDialogue();
        for (int i = 0; i < 67; i++) bowser.gameObject.SendMessage("HitByMine");
        Scene.CloseDialogue();
        GameObject star = GameObject.FindGameObjectWithTag("CreditsStar");
        Scene.Player.transform.position = star.transform.position;
        Host.Step();
        Assert.True(Scene.Get<AudioSource>("CreditsMusic").isPlaying);
        Assert.True(Scene.Get<AudioSource>("ThankYouSoMuch").isPlaying);
        Host.Step();
        Assert.Equal(0, Place.Count("CreditsStar"));
    }
}

[Collection("Engine")]
public class CharacterTests
{
    public CharacterTests() => Fresh.Game();

    /// <summary>
    /// The TextManager is fetched afresh on each use, since every test loads its own scene.
    /// </summary>
    static TextManager Tm => Scene.Get<TextManager>("TextManager");

    /// <summary>
    /// Koopa starts at z 2 with speed 5. His run position and the KTQLose trigger both sit 4 units
    /// past the flag along z.
    /// </summary>
    static KoopaTheQuick Koopa(Vector3 flagAt)
    {
        KoopaTheQuick koopa = null;
        Host.Build(() =>
        {
            GameObject go = Scenes.Obj("KoopaTheQuick", null, new Vector3(0, 1, 2));
            go.tag = "KoopaTheQuick";
            Scenes.With<BoxCollider>(go, c => { c.isTrigger = true; c.size = new Vector3(4, 3, 4); });
            Scenes.With<Rigidbody>(go, r => r.isKinematic = true);
            Scenes.With<NavMeshAgent>(go, a => a.speed = 5f);
            Scenes.With<Animator>(go);
            // LookAtRadius starts disabled. The race test expects it enabled once the race is
            // over.
            Scenes.With<LookAtRadius>(go, l => l.enabled = false);
            koopa = Scenes.With<KoopaTheQuick>(go, k =>
            {
                k.runPosition = Scenes.Obj("RunPosition", null, flagAt + new Vector3(0, 0, 4)).transform;
                k.starSpawnPos = Scenes.Obj("KoopaStarSpawn", null, new Vector3(0, 2, 0)).transform;
            });
        });
        Place.Trigger<KoopaTheQuickFlag>("Flag", flagAt, new Vector3(2, 3, 2));
        Place.Trigger<KTQLose>("KTQLose", flagAt + new Vector3(0, 0, 4), new Vector3(2, 3, 2));
        Host.Step();
        return koopa;
    }

    [Fact]
    public void KoopaTheQuickRacesAndGivesHisStarWhenBeaten()
    {
        Scene.Plain();
        KoopaTheQuick koopa = Koopa(new Vector3(0, 1, 60));
        // E beside Koopa opens his dialogue. Closing it sets the run trigger, and he must pass z 5
        // within a second.
        Scene.Press(KeyCode.E);
        Assert.True(Tm.textActive);
        Scene.CloseDialogue();
        Assert.Contains("run", koopa.GetComponent<Animator>().triggers);
        Host.Run(1f);
        Assert.True(koopa.transform.position.z > 5f);

        // Teleporting the player onto the flag at z 60 beats Koopa, so the race must end with
        // koopaWin false, and Koopa goes idle one step later.
        Scene.Player.transform.position = new Vector3(0, 1, 60);
        Host.Step();
        Assert.True(GameObject.Find("Flag").GetComponent<KoopaTheQuickFlag>().playerTouch);
        for (int i = 0; i < 800 && !koopa.raceFinished; i++) Host.Step();
        Assert.True(koopa.raceFinished);
        Assert.False(GameObject.Find("Flag").GetComponent<KoopaTheQuickFlag>().koopaWin);
        Assert.True(koopa.GetComponent<LookAtRadius>().enabled);
        Host.Step();
        Assert.Contains("idle", koopa.GetComponent<Animator>().triggers);

        // A second later the player stands on Koopa and talks. Closing that dialogue gives star 1,
        // and a talk 4.1 seconds later shows his after-race line.
        Host.Run(1f);
        Scene.Player.transform.position = koopa.transform.position;
        Host.Step();
        Scene.Press(KeyCode.E);
        Scene.CloseDialogue();
        Assert.True(koopa.starGiven);
        Assert.Equal(1, GameObject.Find("Star(Clone)").GetComponent<Star>().id);
        Host.Run(4.1f);
        Scene.Press(KeyCode.E);
        Assert.Equal("Still can't believe it.", Tm.activeTextStrings[0]);
    }

    [Fact]
    public void KoopaReachingTheFlagFirstWins()
    {
        Scene.Plain();
        // With the flag only 18 units from Koopa's start and the player left where they are, Koopa
        // reaches it first within 400 steps.
        KoopaTheQuick koopa = Koopa(new Vector3(0, 1, 20));
        Scene.Press(KeyCode.E);
        Scene.CloseDialogue();
        for (int i = 0; i < 400 && !koopa.raceFinished; i++) Host.Step();
        Assert.True(GameObject.Find("Flag").GetComponent<KoopaTheQuickFlag>().koopaWin);
    }

    [Fact]
    public void MotherPenguinGivesHerStarForHerBaby()
    {
        Scene.Plain();
        GameObject baby = null;
        // The mother's trigger is centred on the origin and her star spawns at her own transform.
        // The baby stands 8 units away along z.
        Place.Trigger<MotherPenguin>("MotherPenguin", new Vector3(0, 1, 0), new Vector3(4, 3, 4), m => m.starSpawnPos = m.transform);
        Host.Build(() =>
        {
            baby = Scenes.Obj("BabyPenguin", null, new Vector3(0, 2f, 8));
            baby.tag = "Breakable";
            Scenes.With<BoxCollider>(baby, c => c.size = new Vector3(1, 4, 1));
            Scenes.With<Rigidbody>(baby);
            Scenes.With<BabyPenguin>(baby);
        });
        Host.Step();
        Scene.Press(KeyCode.E);
        Assert.StartsWith("My oh my, I've lost", Tm.activeTextStrings[0]);
        Scene.CloseDialogue();

        // The player moves to z 12, turns with a one-step Mouse X of 90 and fires the pistol. The
        // mother's found-daughter line is expected within 200 steps.
        Scene.Player.transform.position = new Vector3(0, 1, 12);
        Input.SetAxis("Mouse X", 90f);
        Host.Step();
        Input.SetAxis("Mouse X", 0f);
        GameData.inventory[0] = Weapon.PISTOL;
        Host.Run(0.5f);
        Scene.Click("Fire1");
        for (int i = 0; i < 200 && !Tm.textActive; i++) Host.Step();
        Assert.StartsWith("Oh... you found my daughter.", Tm.activeTextStrings[0]);
        Scene.CloseDialogue();
        Assert.Equal(1, GameObject.Find("Star(Clone)").GetComponent<Star>().id);
    }

    [Fact]
    public void UkikiTalksThenGivesStarOne()
    {
        Scene.Plain();
        // Ukiki's trigger sits at z 10. Walking into it opens the talk without E, closing it gives
        // star 1, and a talk 4.1 seconds later shows his after line.
        Place.Trigger<Ukiki>("Ukiki", new Vector3(0, 1, 10), new Vector3(2, 3, 2), u => u.starSpawnPos = u.transform);
        Host.Step();
        Scene.Player.transform.position = new Vector3(0, 1, 10);
        Host.Step();
        Assert.True(Tm.textActive);
        Scene.CloseDialogue();
        Assert.Equal(1, GameObject.Find("Star(Clone)").GetComponent<Star>().id);
        Host.Run(4.1f);
        Scene.Press(KeyCode.E);
        Assert.Equal("Make sure to love your pets. They have emotions too.", Tm.activeTextStrings[0]);
    }
}

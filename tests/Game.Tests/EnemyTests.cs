using UnityEngine;
using UnityEngine.AI;
using Xunit;

[Collection("Engine")]
public class BullyTests
{
    public BullyTests() => Fresh.Game();

    [Fact]
    public void BigBullyKnockedIntoLavaBurnsAndTheLavaStays()
    {
        Scene.Load(2);
        GameObject bully = null;
        Lava lava = Place.Trigger<Lava>("Lava", new Vector3(20, 0, 20), new Vector3(4, 1, 4));
        Host.Build(() =>
        {
            bully = Scenes.Obj("BigBully", null, new Vector3(20, 0.8f, 17));
            bully.tag = "BigBully";
            Scenes.With<BoxCollider>(bully);
            Scenes.With<Rigidbody>(bully, r => r.isKinematic = true);
            Scenes.With<NavMeshAgent>(bully);
            Scenes.With<BigBully>(bully, b => b.dustPrefab = Place.Tagged("Dust"));
        });
        Host.Step();
        bully.transform.position = new Vector3(20, 0.8f, 19);
        Host.Step();
        Assert.True(bully == null);
        Assert.True(lava != null);
        GameObject dust = GameObject.FindGameObjectWithTag("Dust");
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
            Scenes.With<Klepto>(klepto, k => { k.star = held; k.starSpawnPos = klepto.transform; });
        });
        Scene.Get<StarManager>("StarManager").starPrefab.tag = "SpawnedStar";
        GameData.inventory[0] = Weapon.SNIPER;
        Host.Step();
        klepto.SendMessage("HitByRay");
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
        Assert.NotEqual(3f, goomba.agent.speed);
        Scene.Player.transform.position = new Vector3(0, 1, -7);
        Host.Step();
        Assert.Equal(3f, goomba.agent.speed);
        for (int i = 0; i < 200 && goomba.state != GoombaState.CHASE; i++) Host.Step();
        Assert.Equal(GoombaState.CHASE, goomba.state);
        Assert.Contains("run", goomba.animator.triggers);
        for (int i = 0; i < 200 && Scene.Player.health == 100f; i++) Host.Step();
        Assert.Equal(85f, Scene.Player.health);
        Assert.True(Place.Sound("MarioPain").isPlaying);
        Host.Step();
        Assert.Equal(GoombaState.RETREAT, goomba.state);

        goomba.gameObject.SendMessage("HitByMine");
        Host.Step();
        Assert.True(goomba == null);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Length - CountUntaggedBesidesCoins());
    }

    static int CountUntaggedBesidesCoins()
    {
        int n = 0;
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged")) if (go.name != "Coin(Clone)") n++;
        return n;
    }

    [Fact]
    public void GoombaWeaponTable()
    {
        Scene.Plain();
        Place.HitsToKill(() => Scenes.Goomba(new Vector3(0, 1, 30), 1f).gameObject,
            (Weapon.PISTOL, 5), (Weapon.SHOTGUN, 2), (Weapon.SNIPER, 3), (Weapon.M16, 3), (Weapon.ROCKETLAUNCHER, 1), (Weapon.POLTERGUST, 0));
    }
}

[Collection("Engine")]
public class BobOmbTests
{
    public BobOmbTests() => Fresh.Game();

    static BobOmb BobOmb(Vector3 at)
    {
        GameObject body = Place.Body("BobOmb", at, null, true);
        Scenes.With<SphereCollider>(body, c => { c.isTrigger = true; c.radius = 4f; });
        ParticleSystem fuse = Scenes.With<ParticleSystem>(body, p => p.playOnAwake = false);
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
        Assert.Contains("patrol", bob.animator.triggers);
        Scene.Player.transform.position = new Vector3(0, 1, 30);
        Host.Run(0.5f);
        bob.transform.position = new Vector3(0, 1, 27);
        Host.Step();
        Assert.True(bob.animator.GetBool("seen"));
        Assert.True(bob.source.isPlaying);
        Assert.Equal(9f, bob.agent.speed);
        Host.Run(5.1f);
        Assert.True(bob == null);
        Assert.Equal(80f, Scene.Player.health);
        Assert.Equal(1, Place.Count("Blood"));
    }

    [Fact]
    public void ShotOrMinedBobOmbExplodesAtOnceAndHurtsNoOneOutOfRange()
    {
        Scene.Plain();
        foreach (string message in new[] { "HitByRay", "HitByMine" })
        {
            BobOmb bob = null;
            Host.Build(() => bob = BobOmb(new Vector3(0, 1, 20)));
            Host.Step();
            bob.gameObject.SendMessage(message);
            Host.Step();
            Assert.True(bob == null);
        }
        Assert.Equal(100f, Scene.Player.health);
        Assert.Equal(2, Place.Count("Blood"));
    }
}

[Collection("Engine")]
public class BooTests
{
    public BooTests() => Fresh.Game();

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
        Host.Build(() => boo = Boo(new Vector3(0, 1, 12), b => b.transform.rotation = Quaternion.Euler(0, 180, 0)));
        Host.Step();
        Assert.Equal(BooState.ROAM, boo.state);
        Scene.Player.transform.position = new Vector3(0, 1, 9);
        Input.SetAxis("Mouse X", 90f);
        Host.Step();
        Input.SetAxis("Mouse X", 0f);
        Assert.Equal(BooState.PLAYERNEAR, boo.state);
        for (int i = 0; i < 600 && Scene.Player.health == 100f; i++) Host.Step();
        Assert.Equal(80f, Scene.Player.health);
        Assert.Equal(BooState.RETREAT, boo.state);

        GameData.inventory[0] = Weapon.SHOTGUN;
        boo.gameObject.SendMessage("HitByRay");
        Host.Step();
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
        GameData.inventory[0] = Weapon.POLTERGUST;
        (System.Action<Boo> kind, int boos, int hits, int starId)[] cases =
        {
            (b => b.booHunt = true, 5, 1, 0), (b => b.merryGoRoundBoo = true, 8, 1, 1), (b => b.kingBoo = true, 1, 15, 4),
        };
        foreach ((System.Action<Boo> kind, int boos, int hits, int starId) in cases)
        {
            Scene.Plain();
            Boo[] all = new Boo[boos];
            Host.Build(() => { for (int i = 0; i < boos; i++) all[i] = Boo(new Vector3(20 * i, 30, 40), kind); });
            Host.Step();
            for (int i = 0; i < boos; i++)
                for (int h = 0; h < hits; h++)
                {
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
            BoxCollider roam = Scenes.With<BoxCollider>(area, c => { c.isTrigger = true; c.size = new Vector3(10, 1, 10); });
            GameObject body = Place.Body("Bully", new Vector3(0, 1, 20), null, true);
            bully = Scenes.With<Bully>(body, b => b.roamArea = roam);
            GameObject aggro = Place.Radius("BullyAggro", new Vector3(0, 1, 20), 8f);
            Scenes.With<BullyAggroRadius>(aggro, a => a.bully = bully);
        });
        Host.Step();
        Assert.Equal(BullyState.WANDER, bully.state);
        Scene.Player.transform.position = new Vector3(0, 1, 13);
        Host.Step();
        Assert.Equal(BullyState.CHASE, bully.state);
        Assert.Equal(Bully.runSpeed, bully.agent.speed);
        for (int i = 0; i < 200 && bully.state != BullyState.HITPLAYER; i++) Host.Step();
        Assert.True(Scene.Player.lockControls);
        Assert.True(bully.agent.isStopped);
        Host.Run(1.1f);
        Assert.False(Scene.Player.lockControls);
        Assert.Equal(BullyState.CHASE, bully.state);

        bully.gameObject.SendMessage("HitByRay");
        Host.Step();
        Assert.True(bully.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(BullyState.CHASE, bully.state);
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
            Scenes.With<Rigidbody>(big, r => { r.isKinematic = true; r.useGravity = false; });
            Scenes.With<BigBully>(big);
            Scenes.With<BullyBoss>(big);
        });
        Host.Step();
        big.SendMessage("HitByRay");
        Assert.False(big.GetComponent<NavMeshAgent>().enabled);
        Assert.False(big.GetComponent<Rigidbody>().isKinematic);
        Assert.NotEqual(Vector3.zero, big.GetComponent<Rigidbody>().velocity);
    }
}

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

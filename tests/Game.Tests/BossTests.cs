using UnityEngine;
using UnityEngine.AI;
using Xunit;

[Collection("Engine")]
public class KingBobOmbTests
{
    public KingBobOmbTests() => Fresh.Game();

    static KingBomb KingBomb()
    {
        KingBomb king = null;
        Host.Build(() =>
        {
            GameObject go = Scenes.Obj("KingBobOmb", null, new Vector3(0, 1, 30));
            Scenes.With<SphereCollider>(go, c => { c.isTrigger = true; c.radius = 2f; });
            Scenes.With<NavMeshAgent>(go);
            Scenes.With<Animator>(go);
            GameObject spawn = Scenes.Obj("BulletBillSpawn", go.transform, new Vector3(0, 1, 1));
            king = Scenes.With<KingBomb>(go, k =>
            {
                k.bossMusic = Scenes.Source(Scenes.Obj("BossMusic"), "Boss");
                k.bossMusicIntro = Scenes.Source(Scenes.Obj("BossIntro"), "BossIntro");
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
        KingBomb king = KingBomb();
        king.GetComponent<Animator>().Play("Shoot");
        king.state = KingBombState.FOLLOW;
        for (int i = 0; i < 50 && king.state != KingBombState.SHOOT; i++)
        {
            if (king.state == KingBombState.STOMP) king.state = KingBombState.FOLLOW;
            Host.Step();
        }
        Host.Run(2f);
        Assert.Equal(3, Place.Count("BulletBill"));
    }
}

using TMPro;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ShopTests
{
    public ShopTests() => Fresh.Game();

    static PurchaseTrigger Shop(Weapon item, float price, bool multiple = false, int amount = 1)
    {
        GameObject panel = null;
        PurchaseTrigger shop = Place.Trigger<PurchaseTrigger>("Shop", new Vector3(0, 1, 0), new Vector3(3, 3, 3), p =>
        {
            panel = Scenes.Inactive(Scenes.Obj("PurchasePanel"));
            p.item = item; p.amount = amount; p.price = price; p.canPurchaseMultipleTimes = multiple;
            p.text = "Want one?"; p.notEnoughText = "Not enough coins"; p.purchasedText = "Sold out";
            p.panel = panel; p.purchaseTextStr = "Buy"; p.itemTextStr = item.ToString();
            p.purchaseText = Scenes.Label("PurchaseText", panel.transform);
            p.itemText = Scenes.Label("ItemText", panel.transform);
        });
        Host.Step();
        return shop;
    }

    static void Engage()
    {
        Scene.Press(KeyCode.E);
        Scene.Press(KeyCode.Space);
        Host.Step();
    }

    [Fact]
    public void PurchaseSavesTheBoughtWeaponWithTheCoinsAndUnlock()
    {
        GameData.file = 'A';
        GameData.coins = 100;
        Scene.Load(2);
        PurchaseTrigger shop = Shop(Weapon.SHOTGUN, 30);
        Engage();
        Assert.True(shop.panel.activeSelf);
        shop.Purchase();

        Fresh.Statics();
        SaveData.LoadDataFromFile();
        Assert.Equal(70, SaveData.aCoins);
        Assert.True(SaveData.aWeaponsUnlocked[0]);
        Assert.Equal((int)Weapon.SHOTGUN, SaveData.aInventory[1]);
        Assert.Equal(1, SaveData.aInventoryCounts[1]);
    }
}

[Collection("Engine")]
public class SwitchTests
{
    public SwitchTests() => Fresh.Game();

    [Fact]
    public void TrickyTrianglesShowForTwelveSecondsAndCanBeShownAgain()
    {
        Scene.Load(3);
        Transform triangles = null;
        TrickyTrianglesSwitch button = Place.Trigger<TrickyTrianglesSwitch>("TrickyTrianglesSwitch", new Vector3(0, 31, 10), Vector3.one, s =>
        {
            triangles = Scenes.Obj("TrickyTriangles", null, new Vector3(0, 31, 30)).transform;
            triangles.localScale = new Vector3(0.2f, 0f, 0.2f);
            s.trickyTriangles = triangles;
            Scenes.With<Animator>(s.gameObject);
            Scenes.With<AudioSource>(s.gameObject);
        });
        Scene.Player.transform.position = new Vector3(0, 31, 10);
        Host.Step();
        Assert.Equal(0.1070638f, triangles.localScale.y, 5);
        Scene.Player.transform.position = new Vector3(0, 31, 0);
        Host.Run(12.1f);
        Assert.Equal(new Vector3(0.2f, 0f, 0.2f), triangles.localScale);

        Scene.Player.transform.position = new Vector3(0, 31, 10);
        Host.Step();
        Assert.Equal(new Vector3(0.2f, 0.1070638f, 0.2f), triangles.localScale);
    }

    [Fact]
    public void TrapDoorTurnsOnceThePlayerStandsOnIt()
    {
        Scene.Load(3);
        Transform door = null;
        Host.Build(() =>
        {
            GameObject go = Scenes.Obj("TrapDoor", null, new Vector3(0, 29.78f, 0));
            Scenes.With<BoxCollider>(go, c => c.size = new Vector3(4, 0.2f, 4));
            Scenes.With<Rigidbody>(go, r => r.isKinematic = true);
            Scenes.With<BitDWTrapDoor>(go);
            door = go.transform;
        });
        Host.Run(1f);
        Assert.InRange(door.eulerAngles.z, 8f, 11f);
    }
}

[Collection("Engine")]
public class StarDoorTests
{
    public StarDoorTests() => Fresh.Game();

    static StarDoor Door(int stars, out Transform left, out Transform right)
    {
        Transform l = null, r = null;
        StarDoor door = Place.Trigger<StarDoor>("StarDoor", new Vector3(0, 31, 2), new Vector3(4, 3, 4), d =>
        {
            l = Scenes.Obj("LeftDoor", d.transform, new Vector3(-0.7f, 0, 0)).transform;
            r = Scenes.Obj("RightDoor", d.transform, new Vector3(0.7f, 0, 0)).transform;
            d.numStars = stars; d.leftDoor = l; d.rightDoor = r;
        });
        left = l;
        right = r;
        return door;
    }

    [Fact]
    public void EnoughStarsOpenBothDoorsToTheirOwnOpenPositions()
    {
        GameData.stars = 3;
        Scene.Load(3);
        Door(1, out Transform left, out Transform right);
        Host.Step();
        Scene.Press(KeyCode.E);
        Host.Run(2f);
        Assert.True(new Vector3(0.6f, 0, 0) == left.localPosition, left.localPosition.ToString());
        Assert.True(new Vector3(-0.6f, 0, 0) == right.localPosition, right.localPosition.ToString());
    }
}

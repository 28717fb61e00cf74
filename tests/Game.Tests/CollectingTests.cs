/*
 * Play tests for collectables and world objects: coins and the stars they spawn, stars and their
 * saving, Bowser keys and cannons, the weapon shop, breakable and switch objects, and star doors.
 * Every class shares the "Engine" collection and resets with Fresh.Game per test. Objects are made
 * in Host.Build, and time moves with Host.Step or Host.Run. Tests that check saving call
 * Fresh.Statics and then SaveData.LoadDataFromFile, so the values asserted must come back from the
 * save file and not from statics left in memory.
 */
using TMPro;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class CoinTests
{
    public CoinTests() => Fresh.Game();

    /// <summary>
    /// Teleports the player onto a point and steps once. Each pickup assert relies on that single
    /// step being enough.
    /// </summary>
    static void Collect(Vector3 at)
    {
        Scene.Player.transform.position = at;
        Host.Step();
    }

    [Fact]
    public void CoinsAddTheirValueAndDisappear()
    {
        Scene.Plain();
        Host.Build(() =>
        {
            Scenes.Coin(Scenes.Obj("Gold", null, new Vector3(10, 1, 0)), CoinType.GOLD_COIN);
            Scenes.Coin(Scenes.Obj("Red", null, new Vector3(20, 1, 0)), CoinType.RED_COIN);
            Scenes.Coin(Scenes.Obj("Blue", null, new Vector3(30, 1, 0)), CoinType.BLUE_COIN);
        });
        Host.Step();
        // Gold adds 1 (0 to 1). Red adds 2 and counts one red coin (1 to 3). Blue adds 5 (3 to 8).
        // accumulatedCoins matches because it starts at 0.
        Collect(new Vector3(10, 1, 0));
        Assert.Equal(1, GameData.coins);
        Assert.True(GameObject.Find("Gold") == null);
        Collect(new Vector3(20, 1, 0));
        Assert.Equal(3, GameData.coins);
        Assert.Equal(1, GameData.redCoins);
        Collect(new Vector3(30, 1, 0));
        Assert.Equal(8, GameData.coins);
        Assert.Equal(8, GameData.accumulatedCoins);
        Assert.True(GameObject.Find("Blue") == null);
    }

    [Fact]
    public void EighthRedCoinSpawnsTheStagesRedCoinStarAtTheMarker()
    {
        // The stage ID is set before the scene loads. On stage 7 the red coin star is expected to
        // be id 4.
        GameData.currentStageID = 7;
        Scene.Plain();
        Host.Build(() =>
        {
            Scenes.With<RedCoinStarMarker>(Scenes.Obj("RedCoinStarMarker", null, new Vector3(0, 0, 40)));
            // Eight red coins at x = 10 + 3i: 10, 13, and so on up to 31.
            for (int i = 0; i < 8; i++) Scenes.Coin(Scenes.Obj("Red" + i, null, new Vector3(10 + 3 * i, 1, 0)), CoinType.RED_COIN);
        });
        Host.Step();
        // The first seven, x 10 to 28, leave no star. The eighth at x 31 plays RedCoin8 and spawns
        // the star 2 units above the marker, so (0,0,40) becomes (0,2,40).
        for (int i = 0; i < 7; i++) Collect(new Vector3(10 + 3 * i, 1, 0));
        Assert.Null(GameObject.Find("Star(Clone)"));
        Collect(new Vector3(31, 1, 0));
        Assert.True(System.Array.Find(AudioManager.Instance.sounds, s => s.name == "RedCoin8").source.isPlaying);
        Star star = GameObject.Find("Star(Clone)").GetComponent<Star>();
        Assert.Equal(4, star.id);
        Assert.Equal(new Vector3(0, 2, 40), star.transform.position);
    }

    [Fact]
    public void RedCoinsOfOneVisitDontCountInTheNext()
    {
        // Loading scene 7 again after one red coin must reset redCoins from 1 to 0.
        Scene.Load(7);
        Host.Build(() => Scenes.Coin(Scenes.Obj("Red", null, new Vector3(20, 1, 0)), CoinType.RED_COIN));
        Host.Step();
        Collect(new Vector3(20, 1, 0));
        Assert.Equal(1, GameData.redCoins);
        Scene.Load(7);
        Assert.Equal(0, GameData.redCoins);
    }

    [Fact]
    public void HundredCoinsSpawnStarSixAboveTheLastCoin()
    {
        // From 99, one gold coin makes 100 and spawns star 6 three units above the coin, so
        // (10,1,0) becomes (10,4,0).
        GameData.accumulatedCoins = 99;
        Scene.Plain();
        Host.Build(() => Scenes.Coin(Scenes.Obj("Gold", null, new Vector3(10, 1, 0)), CoinType.GOLD_COIN));
        Host.Step();
        Collect(new Vector3(10, 1, 0));
        Star star = GameObject.Find("Star(Clone)").GetComponent<Star>();
        Assert.Equal(6, star.id);
        Assert.Equal(new Vector3(10, 4, 0), star.transform.position);
    }

    [Fact]
    public void BlueCoinPastOneHundredSpawnsTheStarOnce()
    {
        // 98 plus a blue coin's 5 gives 103. That jumps past 100 without equalling it, and the
        // star must still spawn. Once that star is destroyed, the gold coin taking the total to
        // 104 must not spawn another.
        GameData.accumulatedCoins = 98;
        Scene.Plain();
        Host.Build(() =>
        {
            Scenes.Coin(Scenes.Obj("Blue", null, new Vector3(10, 1, 0)), CoinType.BLUE_COIN);
            Scenes.Coin(Scenes.Obj("Gold", null, new Vector3(20, 1, 0)), CoinType.GOLD_COIN);
        });
        Host.Step();
        Collect(new Vector3(10, 1, 0));
        Assert.Equal(103, GameData.accumulatedCoins);
        GameObject star = GameObject.Find("Star(Clone)");
        Assert.NotNull(star);
        Object.Destroy(star);
        Collect(new Vector3(20, 1, 0));
        Assert.Null(GameObject.Find("Star(Clone)"));
    }

    [Fact]
    public void PhysicsCoinPopsUpAndCanBeCollected()
    {
        Scene.Plain();
        Host.Build(() =>
        {
            // Starts at y 0.5 and must rise above 1 within 0.2 seconds. It is then collected
            // wherever it is 1.5 seconds later.
            GameObject coin = Scenes.Obj("PhysicsCoin", null, new Vector3(10, 0.5f, 0));
            Scenes.With<SphereCollider>(coin, c => { c.isTrigger = true; c.radius = 0.5f; });
            Rigidbody rb = Scenes.With<Rigidbody>(coin);
            Transform model = Scenes.Obj("Model", coin.transform).transform;
            Scenes.With<PhysicsCoin>(coin, c => { c.rb = rb; c.coinTransform = model; c.coinType = CoinType.GOLD_COIN; });
        });
        Host.Run(0.2f);
        Assert.True(GameObject.Find("PhysicsCoin").transform.position.y > 1f);
        Host.Run(1.5f);
        Collect(GameObject.Find("PhysicsCoin").transform.position);
        Assert.Equal(1, GameData.coins);
    }

    /// <summary>
    /// Jumps, pounds with LeftControl 0.3 seconds into the jump, then allows 1.2 seconds for the
    /// pound to finish.
    /// </summary>
    static void GroundPound()
    {
        Scene.Click("Jump");
        Host.Run(0.3f);
        Scene.Press(KeyCode.LeftControl);
        Host.Run(1.2f);
    }

    [Fact]
    public void CoinPostSpillsFiveCoinsOnTheThirdGroundPound()
    {
        Scene.Plain();
        Host.Build(() =>
        {
            GameObject post = Scenes.Obj("CoinPost", null, new Vector3(0, 0, 5));
            // Two box colliders on the post: a solid 1 by 3 by 1 body and a slightly larger 1.2 by
            // 3.2 by 1.2 trigger.
            Scenes.With<BoxCollider>(post, c => c.size = new Vector3(1, 3, 1));
            Scenes.With<BoxCollider>(post, c => { c.isTrigger = true; c.size = new Vector3(1.2f, 3.2f, 1.2f); });
            Scenes.With<CoinPost>(post, p => p.coinPrefab = Place.Tagged("SpilledCoin"));
        });
        // The player starts 3 units up, above the post. Two pounds spill nothing, and the third
        // spills five coins and sends the post below y -1.
        Scene.Player.transform.position = new Vector3(0, 3, 5);
        Host.Run(0.5f);
        GroundPound();
        GroundPound();
        Assert.Equal(0, Place.Count("SpilledCoin"));
        GroundPound();
        Assert.Equal(5, Place.Count("SpilledCoin"));
        Assert.True(GameObject.Find("CoinPost").transform.position.y < -1f);
    }

    [Fact]
    public void BlueCoinSwitchShowsTheBlueCoinsForItsTime()
    {
        Scene.Plain();
        GameObject[] coins = null;
        Host.Build(() =>
        {
            // Both blue coins start inactive. They must show when the switch is pounded and be
            // hidden again once its 5-second time has passed.
            coins = new[] { Scenes.Inactive(Scenes.Obj("BlueCoin1", null, new Vector3(20, 1, 0))), Scenes.Inactive(Scenes.Obj("BlueCoin2", null, new Vector3(25, 1, 0))) };
            GameObject button = Scenes.Obj("BlueCoinSwitch", null, new Vector3(0, 0.1f, 0));
            Scenes.With<BoxCollider>(button, c => { c.isTrigger = true; c.size = new Vector3(2, 0.2f, 2); });
            Scenes.With<Animator>(button);
            Scenes.With<AudioSource>(button);
            Scenes.With<BlueCoinSwitch>(button, b => { b.time = 5f; b.blueCoins = coins; });
        });
        Host.Run(0.3f);
        Assert.False(coins[0].activeSelf);
        GroundPound();
        Assert.True(coins[0].activeSelf);
        Assert.True(coins[1].activeSelf);
        Assert.Contains("pressed", GameObject.Find("BlueCoinSwitch").GetComponent<Animator>().triggers);
        Host.Run(4.5f);
        Assert.False(coins[0].activeSelf);
    }
}

[Collection("Engine")]
public class StarTests
{
    public StarTests() => Fresh.Game();

    [Fact]
    public void TouchingAStarRecordsItOnceSavesAndGoesToTheHub()
    {
        // File A, stage 8: the same star id 2 is touched in two separate loads. GameData.stars
        // must still end at 1, so a star already recorded is not counted twice.
        GameData.file = 'A';
        GameData.currentStageID = 8;
        for (int round = 0; round < 2; round++)
        {
            Scene.Plain();
            Host.Build(() => Scenes.Star(Scenes.Obj("Star", null, new Vector3(0, 1, 5)), 2));
            Host.Step();
            Scene.Player.transform.position = new Vector3(0, 1, 5);
            Host.Step();
            // On touch the controls lock, StarGetPanel shows and Music stops. After 4.3 seconds
            // scene 3 is active with previousWarpID set to the stage ID, 8.
            Assert.True(Scene.Player.lockControls);
            Assert.True(GameObject.Find("StarGetPanel").activeSelf);
            Assert.False(Scene.Get<AudioSource>("Music").isPlaying);
            Host.Run(4.3f);
            Assert.Equal(3, Scene.Active);
            Assert.Equal(8, Warp.previousWarpID);
        }
        Assert.Equal(1, GameData.stars);
        // Statics are reset before reading the file, so aWfStars[2] being true comes from the
        // save. File B's slot 2 must stay false.
        Fresh.Statics();
        SaveData.LoadDataFromFile();
        Assert.True(SaveData.aWfStars[2]);
        Assert.False(SaveData.bWfStars[2]);
    }

    [Fact]
    public void StarSpawnFreezesThePlayerAndShowsTheStarForFourSeconds()
    {
        Scene.Plain();
        Host.Step();
        TestFPS player = Scene.Player;
        // StartSpawnStar at (0,5,30) must freeze the player, remove GunCamera and put the camera
        // at (5,6.5,35), an offset of (5,1.5,5) from the star. Four seconds later the player is
        // free and the gun camera and crosshair are back.
        Scene.Get<StarManager>("StarManager").StartSpawnStar(new Vector3(0, 5, 30), Quaternion.identity, 3);
        Host.Step();
        Assert.Equal(3, GameObject.Find("Star(Clone)").GetComponent<Star>().id);
        Assert.True(player.frozen);
        Assert.False(GameObject.Find("Player/GunCamera") != null);
        Assert.Equal(new Vector3(5, 6.5f, 35), player.m_Camera.transform.position);
        Assert.True(System.Array.Find(AudioManager.Instance.sounds, s => s.name == "StarSpawn").source.isPlaying);
        Host.Run(4f);
        Assert.False(player.frozen);
        Assert.False(player.starSpawn);
        Assert.NotNull(GameObject.Find("Player/GunCamera"));
        Assert.NotNull(GameObject.Find("Player/CrosshairCanvas/Crosshair"));
    }

    [Fact]
    public void FiveSecretsSpawnTheSecretStar()
    {
        // Five secrets on stage 7 give star 4 exactly at the SecretStarSpawn position (0,3,50),
        // with no raise as at the red coin marker.
        GameData.currentStageID = 7;
        Scene.Plain();
        Host.Build(() =>
        {
            Scenes.With<SecretStarSpawn>(Scenes.Obj("SecretStarSpawn", null, new Vector3(0, 3, 50)));
            for (int i = 0; i < 5; i++)
            {
                GameObject secret = Scenes.Obj("Secret" + i, null, new Vector3(10 + 5 * i, 1, 0));
                Scenes.With<BoxCollider>(secret, c => c.isTrigger = true);
                Scenes.With<Secret>(secret);
            }
        });
        Host.Step();
        for (int i = 0; i < 5; i++)
        {
            Scene.Player.transform.position = new Vector3(10 + 5 * i, 1, 0);
            Host.Step();
        }
        Assert.Equal(5, GameData.secrets);
        Star star = GameObject.Find("Star(Clone)").GetComponent<Star>();
        Assert.Equal(4, star.id);
        Assert.Equal(new Vector3(0, 3, 50), star.transform.position);
    }

    [Fact]
    public void FourPillarsRaiseAndRemoveThePyramidTop()
    {
        Scene.Plain();
        Host.Build(() =>
        {
            // The top starts at y 20. After the fourth pillar it must be between y 31 and 33 four
            // seconds later, and gone 4.1 seconds after that. PyramidTop.secrets is static, so it
            // holds the count of 4.
            Scenes.With<PyramidTop>(Scenes.Obj("PyramidTop", null, new Vector3(0, 20, 60)));
            for (int i = 0; i < 4; i++)
            {
                GameObject pillar = Scenes.Obj("Pillar" + i, null, new Vector3(10 + 5 * i, 1, 0));
                Scenes.With<BoxCollider>(pillar, c => c.isTrigger = true);
                Scenes.With<PillarSecret>(pillar);
            }
        });
        Host.Step();
        for (int i = 0; i < 4; i++)
        {
            Scene.Player.transform.position = new Vector3(10 + 5 * i, 1, 0);
            Host.Step();
        }
        Assert.Equal(4, PyramidTop.secrets);
        Host.Run(4f);
        Assert.InRange(GameObject.Find("PyramidTop").transform.position.y, 31f, 33f);
        Host.Run(4.1f);
        Assert.Null(GameObject.Find("PyramidTop"));
    }

    [Fact]
    public void MissionGatingKeepsOrRemovesObjectsByTheChosenStar()
    {
        // With currentStar 2, each StarRequirement keeps its object only for its own star. Each
        // AllStarsExcept removes its object only for its own star.
        GameData.currentStar = 2;
        Scene.Plain();
        Host.Build(() =>
        {
            Scenes.With<StarRequirement>(Scenes.Obj("OnlyInStar2"), r => r.star = 2);
            Scenes.With<StarRequirement>(Scenes.Obj("OnlyInStar3"), r => r.star = 3);
            Scenes.With<AllStarsExcept>(Scenes.Obj("NotInStar2"), a => a.starNumber = 2);
            Scenes.With<AllStarsExcept>(Scenes.Obj("NotInStar3"), a => a.starNumber = 3);
        });
        Host.Step();
        Assert.NotNull(GameObject.Find("OnlyInStar2"));
        Assert.Null(GameObject.Find("OnlyInStar3"));
        Assert.Null(GameObject.Find("NotInStar2"));
        Assert.NotNull(GameObject.Find("NotInStar3"));
    }
}

[Collection("Engine")]
public class KeyAndCannonTests
{
    public KeyAndCannonTests() => Fresh.Game();

    [Fact]
    public void BowserKeyRecordsItsKeySavesAndLoadsTheHub()
    {
        (bool basement, int hub)[] keys = { (true, 3), (false, 5) };
        // The basement key loads scene 3 and saves dDownstairsKey. The other loads scene 5 and
        // saves dUpstairsKey. Fresh.Game runs for each case so the second does not start from the
        // first one's state.
        foreach ((bool basement, int hub) in keys)
        {
            Fresh.Game();
            GameData.file = 'D';
            Scene.Plain();
            Host.Build(() =>
            {
                GameObject key = Scenes.Obj("BowserKey", null, new Vector3(0, 1, 0));
                Scenes.With<SphereCollider>(key, c => c.isTrigger = true);
                Scenes.With<MeshRenderer>(Scenes.Obj("Model", key.transform));
                Scenes.With<BowserKey>(key, k => k.basementKey = basement);
            });
            Host.Step();
            // The key's model renderer is hidden on the touch step, and 3.8 seconds later the hub
            // scene is active.
            Assert.False(GameObject.Find("BowserKey").GetComponentInChildren<MeshRenderer>().enabled);
            Host.Run(3.8f);
            Assert.Equal(hub, Scene.Active);
            Fresh.Statics();
            SaveData.LoadDataFromFile();
            Assert.Equal(basement, SaveData.dDownstairsKey);
            Assert.Equal(!basement, SaveData.dUpstairsKey);
        }
    }

    [Fact]
    public void CannonTalkOpensTheCannonAndItStaysOpen()
    {
        // File C, stage 7: pressing E at the buddy removes both CannonCover-tagged objects, shows
        // the given text and saves cBobCannonOpened.
        GameData.file = 'C';
        GameData.currentStageID = 7;
        Scene.Plain();
        Host.Build(() =>
        {
            for (int i = 0; i < 2; i++) Scenes.Obj("CannonCover" + i, null, new Vector3(20 * i + 20, 0, 20)).tag = "CannonCover";
        });
        Place.Trigger<OpenCannonTalkTrigger>("BobOmbBuddy", new Vector3(0, 1, 0), Vector3.one, t => t.text = "The cannon is ready!");
        Host.Step();
        Scene.Press(KeyCode.E);
        Assert.Equal(0, Place.Count("CannonCover"));
        Assert.Equal("The cannon is ready!", Scene.Get<UnityEngine.UI.Text>("Text").text);
        Fresh.Statics();
        SaveData.LoadDataFromFile();
        Assert.True(SaveData.cBobCannonOpened);

        // On a fresh load with file C, a new CannonCover removes itself. With file A it stays, so
        // the open state is kept per save file.
        GameData.file = 'C';
        GameData.currentStageID = 7;
        Scene.Plain();
        Host.Build(() => Scenes.With<CannonCover>(Scenes.Obj("CannonCover")));
        Host.Step();
        Assert.Null(GameObject.Find("CannonCover"));
        GameData.file = 'A';
        Scene.Plain();
        Host.Build(() => Scenes.With<CannonCover>(Scenes.Obj("CannonCover")));
        Host.Step();
        Assert.NotNull(GameObject.Find("CannonCover"));
    }
}

[Collection("Engine")]
public class ShopTests
{
    public ShopTests() => Fresh.Game();

    /// <summary>
    /// Builds a purchase trigger whose panel starts inactive. amount is how many items one purchase
    /// adds, and canPurchaseMultipleTimes lets the item be bought again.
    /// </summary>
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

    /// <summary>
    /// Talks with E, advances the line with Space, then steps so the panel can open.
    /// </summary>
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
        Scene.Plain();
        // 100 coins minus price 30 saves 70. The purchase unlocks weapon slot 0 and puts the
        // shotgun in inventory slot 1 with count 1. It also locks the cursor again.
        PurchaseTrigger shop = Shop(Weapon.SHOTGUN, 30);
        Engage();
        Assert.True(shop.panel.activeSelf);
        shop.Purchase();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Fresh.Statics();
        SaveData.LoadDataFromFile();
        Assert.Equal(70, SaveData.aCoins);
        Assert.True(SaveData.aWeaponsUnlocked[0]);
        Assert.Equal((int)Weapon.SHOTGUN, SaveData.aInventory[1]);
        Assert.Equal(1, SaveData.aInventoryCounts[1]);
    }

    [Fact]
    public void TooFewCoinsOpenNoPanel()
    {
        GameData.file = 'A';
        // 10 coins against a price of 30 queues both lines. Two Space presses run through them,
        // and no panel opens.
        GameData.coins = 10;
        Scene.Plain();
        PurchaseTrigger shop = Shop(Weapon.SHOTGUN, 30);
        Scene.Press(KeyCode.E);
        Assert.Equal(new[] { "Want one?", "Not enough coins" }, Scene.Get<TextManager>("TextManager").activeTextStrings);
        Scene.Press(KeyCode.Space);
        Scene.Press(KeyCode.Space);
        Host.Step();
        Assert.False(shop.panel.activeSelf);
    }

    [Fact]
    public void OwnedSingleItemOnlySaysItIsSold()
    {
        GameData.file = 'B';
        GameData.coins = 100;
        // Setting bWeaponsUnlocked[3] beforehand makes the rocket launcher already owned, so only
        // the sold-out line shows and the panel stays shut.
        SaveData.bWeaponsUnlocked[3] = true;
        Scene.Plain();
        PurchaseTrigger shop = Shop(Weapon.ROCKETLAUNCHER, 30);
        Engage();
        Assert.Equal("Sold out", Scene.Get<TextManager>("TextManager").activeTextStrings[0]);
        Assert.False(shop.panel.activeSelf);
    }

    [Fact]
    public void RepeatedPurchasesStackAndDontPurchaseClosesThePanel()
    {
        GameData.file = 'A';
        GameData.coins = 100;
        Scene.Plain();
        // Landmines cost 20, give 3 per purchase and can be bought again. Two purchases put 6 in
        // slot 1 and leave 100 - 2 × 20 = 60 coins. A third engage declined with DontPurchase
        // closes the panel, clears buying and spends nothing.
        PurchaseTrigger shop = Shop(Weapon.LANDMINE, 20, true, 3);
        Engage();
        shop.Purchase();
        Scene.Press(KeyCode.Space);
        Engage();
        shop.Purchase();
        Assert.Equal(Weapon.LANDMINE, GameData.inventory[1]);
        Assert.Equal(6, GameData.inventoryCount[1]);
        Assert.Equal(60, GameData.coins);

        Scene.Press(KeyCode.Space);
        Engage();
        Assert.True(Scene.Player.buying);
        shop.DontPurchase();
        Assert.False(shop.panel.activeSelf);
        Assert.False(Scene.Player.buying);
        Assert.Equal(60, GameData.coins);
    }
}

[Collection("Engine")]
public class SwitchTests
{
    public SwitchTests() => Fresh.Game();

    /// <summary>
    /// Creates a Breakable-tagged object with a plain box collider and component T, set up by wire
    /// inside the build.
    /// </summary>
    static GameObject Breakable<T>(string name, Vector3 at, System.Action<T> wire) where T : MonoBehaviour, new()
    {
        GameObject go = null;
        Host.Build(() =>
        {
            go = Scenes.Obj(name, null, at);
            go.tag = "Breakable";
            Scenes.With<BoxCollider>(go);
            Scenes.With(go, wire);
        });
        return go;
    }

    [Fact]
    public void WalkingIntoAPushBlockPushesItAway()
    {
        Scene.Plain();
        Host.Run(0.3f);
        // The block goes 3 units in front of the player, at y 0.5. Holding Vertical forward for a
        // second must push it more than 1 unit further along z.
        Vector3 at = Scene.Player.transform.position + new Vector3(0, 0, 3);
        at.y = 0.5f;
        GameObject block = null;
        Host.Build(() =>
        {
            block = Scenes.Obj("PushBlock", null, at);
            Scenes.With<BoxCollider>(block);
            Scenes.With<Rigidbody>(block);
            Scenes.With<PushBlock>(block);
        });
        Input.SetAxis("Vertical", 1f);
        Host.Run(1f);
        Input.SetAxis("Vertical", 0f);
        Assert.True(block.transform.position.z > at.z + 1f);
    }

    /// <summary>
    /// Puts the weapon in the current slot, sends HitByRay to the target, then steps once.
    /// </summary>
    static void Hit(GameObject target, Weapon weapon)
    {
        GameData.inventory[GameData.currentWeaponIndex] = weapon;
        target.SendMessage("HitByRay");
        Host.Step();
    }

    [Fact]
    public void BoxesBreakIntoCoins()
    {
        Scene.Plain();
        Host.Step();
        GameObject box = Breakable<BreakableBox>("BreakableBox", new Vector3(0, 0.5f, 0), b =>
        {
            b.coinPrefab = Place.Tagged("BoxCoin"); b.brokenPrefab = Place.Tagged("Broken");
            Scenes.With<BoxCollider>(b.gameObject, c => { c.isTrigger = true; c.size = new Vector3(1.2f, 1.2f, 1.2f); });
        });
        GameObject small = Breakable<SmallBreakableBox>("SmallBox", new Vector3(0, 0.5f, 8), b => b.coinPrefab = Place.Tagged("BoxCoin"));
        Host.Build(() => Scenes.With<Rigidbody>(small));
        GameObject block = Breakable<QuestionBlock>("QuestionBlock", new Vector3(0, 3, 12), q => { q.objectPrefab = Place.Tagged("Mushroom"); q.objectCount = 2; q.dustCloudPrefab = Place.Tagged("Dust"); });
        Host.Step();

        // Pounding the large box from y 4 must destroy it and leave 5 coins and one broken model.
        Scene.Player.transform.position = new Vector3(0, 4, 0);
        Host.Run(0.2f);
        Scene.Press(KeyCode.LeftControl);
        Host.Run(0.5f);
        Assert.True(box == null);
        Assert.Equal(5, Place.Count("BoxCoin"));
        Assert.Equal(1, Place.Count("Broken"));

        // A pistol hit only shoves the small box from z 8 past 9. A shotgun hit breaks it, adding
        // 3 coins for 8 in all. An M16 hit empties the question block's two mushrooms with one
        // dust cloud.
        Hit(small, Weapon.PISTOL);
        Host.Run(0.2f);
        Assert.True(small.transform.position.z > 9f);
        Hit(small, Weapon.SHOTGUN);
        Assert.True(small == null);
        Assert.Equal(8, Place.Count("BoxCoin"));

        Hit(block, Weapon.M16);
        Assert.True(block == null);
        Assert.Equal(2, Place.Count("Mushroom"));
        Assert.Equal(1, Place.Count("Dust"));
    }

    [Fact]
    public void OnlyRocketsBlastWallsGatesAndShelves()
    {
        Scene.Plain();
        Host.Step();
        GameObject wall = Breakable<BlastAwayWall>("Wall", new Vector3(0, 1, 10), w => w.dustPrefab = Place.Tagged("Dust"));
        GameObject gate = Breakable<ChompGate>("Gate", new Vector3(5, 1, 10), g => g.dustPrefab = Place.Tagged("Dust"));
        GameObject shelf = Breakable<BBHBookShelf>("Shelf", new Vector3(10, 1, 10), b => b.dustPrefab = Place.Tagged("Dust"));
        // Shotgun and sniper hits leave the wall, gate and shelf standing. Only the rocket
        // launcher removes each one, and each leaves one dust cloud.
        foreach (GameObject target in new[] { wall, gate, shelf })
        {
            Hit(target, Weapon.SHOTGUN);
            Hit(target, Weapon.SNIPER);
            Assert.True(target != null);
            Hit(target, Weapon.ROCKETLAUNCHER);
            Assert.True(target == null);
        }
        Assert.Equal(3, Place.Count("Dust"));
        Assert.Equal(2, System.Array.Find(AudioManager.Instance.sounds, s => s.name == "Explosion").source.plays);
    }

    [Fact]
    public void PlankTipsOnceAndGatesSwingOpen()
    {
        Scene.Plain();
        Host.Step();
        // The first pistol hit tips the plank to -90 on x within a second. A second hit leaves
        // that rotation unchanged.
        GameObject plank = Breakable<WFPlank>("Plank", new Vector3(0, 1, 10), p => { });
        Hit(plank, Weapon.PISTOL);
        Host.Run(1f);
        Assert.True(plank.transform.rotation == Quaternion.Euler(-90, 0, 0));
        Hit(plank, Weapon.PISTOL);
        Host.Run(1f);
        Assert.True(plank.transform.rotation == Quaternion.Euler(-90, 0, 0));

        Transform left = null, right = null;
        // Standing on the switch for 2 seconds turns the left grill to -90 and the right to +90 on
        // y.
        OpenGateSwitch gate = Place.Trigger<OpenGateSwitch>("GateSwitch", new Vector3(20, 0.1f, 0), new Vector3(2, 0.2f, 2), g =>
        {
            left = Scenes.Obj("LeftGrill", null, new Vector3(18, 1, 10)).transform;
            right = Scenes.Obj("RightGrill", null, new Vector3(22, 1, 10)).transform;
            g.leftGrill = left; g.rightGrill = right;
            Scenes.With<Animator>(g.gameObject);
        });
        Host.Step();
        Scene.Player.transform.position = new Vector3(20, 1, 0);
        Host.Run(2f);
        Assert.True(left.rotation == Quaternion.Euler(0, -90, 0));
        Assert.True(right.rotation == Quaternion.Euler(0, 90, 0));
    }

    [Fact]
    public void SwitchShowsItsBoxesAndARepressableOneHidesThemAgain()
    {
        Scene.Plain();
        GameObject[] boxes = null;
        // The boxes must show after one step and hide again once the 4-second time has passed.
        // Because the switch is repressable, it also gets the unpress trigger.
        Place.Trigger<SwitchShowBoxes>("BoxSwitch", new Vector3(0, 1, 0), Vector3.one, s =>
        {
            boxes = new[] { Scenes.Inactive(Scenes.Obj("Box1")), Scenes.Inactive(Scenes.Obj("Box2")) };
            s.boxes = boxes; s.time = 4f; s.repressable = true;
            Scenes.With<Animator>(s.gameObject);
            Scenes.With<AudioSource>(s.gameObject);
        });
        Host.Step();
        Assert.True(boxes[0].activeSelf);
        Assert.True(boxes[1].activeSelf);
        Host.Run(4.1f);
        Assert.False(boxes[0].activeSelf);
        Assert.Contains("unpress", GameObject.Find("BoxSwitch").GetComponent<Animator>().triggers);
    }

    [Fact]
    public void TrickyTrianglesShowForTwelveSecondsAndCanBeShownAgain()
    {
        Scene.Load(3);
        Transform triangles = null;
        // The triangles start flat, with y scale 0, and must reach the pinned y scale on the first
        // step. After 12.1 seconds off the switch they are flat again, and stepping on once more
        // brings back the same scale.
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
        // In scene 3, after a second on the trap door, its z angle is expected between 8 and 11
        // degrees.
        Assert.InRange(door.eulerAngles.z, 8f, 11f);
    }
}

[Collection("Engine")]
public class StarDoorTests
{
    public StarDoorTests() => Fresh.Game();

    /// <summary>
    /// The door halves sit at local x -0.7 and +0.7. They are captured in locals and copied to the
    /// out parameters afterwards, because a lambda cannot use out parameters.
    /// </summary>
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
        // 3 stars against a requirement of 1: E opens the doors, with the left half ending at
        // local x 0.6 and the right at -0.6.
        GameData.stars = 3;
        Scene.Load(3);
        Door(1, out Transform left, out Transform right);
        Host.Step();
        Scene.Press(KeyCode.E);
        Host.Run(2f);
        Assert.True(new Vector3(0.6f, 0, 0) == left.localPosition, left.localPosition.ToString());
        Assert.True(new Vector3(-0.6f, 0, 0) == right.localPosition, right.localPosition.ToString());
    }

    [Fact]
    public void TooFewStarsKeepTheDoorShutAndSayHowMany()
    {
        // 2 stars against 8: the text names the required count, and the left door stays at its
        // start position.
        GameData.stars = 2;
        Scene.Plain();
        StarDoor door = Place.Trigger<StarDoor>("StarDoor", new Vector3(0, 1, 0), new Vector3(4, 3, 4), d =>
        {
            d.numStars = 8;
            d.leftDoor = Scenes.Obj("LeftDoor", d.transform).transform;
            d.rightDoor = Scenes.Obj("RightDoor", d.transform).transform;
        });
        Host.Step();
        Scene.Press(KeyCode.E);
        Host.Run(1f);
        Assert.Equal("You need 8 stars to open this door.", Scene.Get<UnityEngine.UI.Text>("Text").text);
        Assert.Equal(Vector3.zero, door.leftDoor.localPosition);
    }
}

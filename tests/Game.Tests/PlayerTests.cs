using UnityEngine;
using Xunit;

[Collection("Engine")]
public class WeaponTests
{
    public WeaponTests() => Fresh.Game();

    [Fact]
    public void PistolWaitsForItsCooldown()
    {
        Scene.Load(2);
        Host.Run(0.5f);
        Animator pistol = Scene.Player.pistolObject.GetComponent<Animator>();
        Scene.Click("Fire1");
        Assert.Single(pistol.triggers.FindAll(t => t == "fire"));
        Host.Run(0.4f);
        Scene.Click("Fire1");
        Assert.Single(pistol.triggers.FindAll(t => t == "fire"));
        Host.Run(0.2f);
        Scene.Click("Fire1");
        Assert.Equal(2, pistol.triggers.FindAll(t => t == "fire").Count);
    }
}

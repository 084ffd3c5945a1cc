using GTA;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the stand-in's world is shared

// Each test loads Trunk through the example host, as a player would, and plays it a line a tick.
public class TrunkTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a new Host, which sets a new
    /// Game.Player and starts Trunk with fresh cars.
    /// </summary>
    readonly Host host = new Host();
    Player Player => Game.Player;
    WeaponCollection Weapons => Player.Character.Weapons;

    void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            Assert.NotNull(host.Play(line));
        }
    }

    bool TrunkOpen(int car) => host.Cars[car - 1].Door(VehicleDoor.Trunk).isOpen;
    /// <summary>
    /// Only blips not yet deleted count, as in the host's own output.
    /// </summary>
    Blip[] Blips(int car) => host.Cars[car - 1].Blips.Where(Script.Exists).ToArray();

    void OpenTrunkOfCar1() => Play("enter 1", "", "", "press EnterVehicle Horn");

    void Stash()
    {
        Play("give AssaultRifle_AK47 30", "give Uzi 60", "give Grenades 4");
        OpenTrunkOfCar1();
        Play("exit", "press LookBehind");
    }

    [Fact]
    public void CarryingABigGunShowsTheBag()
    {
        Player.NeverGetsTired = true;
        Play("give BasicShotgun 8");
        Assert.Equal(1, Player.Skin.Component.Bags.ModelIndex);
        Assert.True(Player.Visible[PedComponent.Bags]);
        Assert.False(Player.NeverGetsTired);
    }

    [Fact]
    public void EnterVehicleWithHornOpensTheTrunk()
    {
        Play("enter 1", "", "", "press EnterVehicle");
        Assert.False(TrunkOpen(1));
        Play("press EnterVehicle Horn");
        Assert.True(TrunkOpen(1));
    }

    [Fact]
    public void LookBehindOnFootStashesTheBigGuns()
    {
        Play("give AssaultRifle_AK47 30", "give Uzi 60", "give Grenades 4");
        OpenTrunkOfCar1();
        Play("press LookBehind");
        // Still inside car 1, LookBehind stashes nothing: the rifle stays and no blip appears.
        Assert.True(Weapons.AnyAssaultRifle.isPresent);
        Assert.Empty(Blips(1));

        Play("exit", "press LookBehind");
        Assert.False(Weapons.AnyAssaultRifle.isPresent || Weapons.AnySMG.isPresent);
        Assert.Equal(4, Weapons.Grenades.Ammo);
        var blip = Assert.Single(Blips(1));
        Assert.Equal((BlipIcon.Building_Garage, BlipColor.Green, 0.8F), (blip.Icon, blip.Color, blip.Scale));
        Assert.False(Player.Visible[PedComponent.Bags]);
        Assert.True(Player.NeverGetsTired);

        Play("press LookBehind"); // no big gun left
        Assert.Single(Blips(1));
    }

    [Fact]
    public void ExecuteTakesTheStashBack()
    {
        Stash();
        // Grenades are cut to 1 before Execute and read 4 after it, so taking the stash back also
        // restores the grenade count held when the stash was made.
        Play("give Grenades 1", "press Execute");
        Assert.Equal((30, 60, 4), (Weapons.AssaultRifle_AK47.Ammo, Weapons.Uzi.Ammo, Weapons.Grenades.Ammo));
        Assert.Empty(Blips(1));
        Assert.True(Player.Visible[PedComponent.Bags]);
        Assert.False(Player.NeverGetsTired);

        Play("give Uzi 5", "press Execute"); // the stash is empty
        Assert.Equal(5, Weapons.Uzi.Ammo);
    }

    [Fact]
    public void DrivebyOnFootOrWalkingAwayClosesTheTrunk()
    {
        OpenTrunkOfCar1();
        Play("press Driveby");
        Assert.True(TrunkOpen(1));
        Play("exit", "press Driveby");
        Assert.False(TrunkOpen(1));

        OpenTrunkOfCar1();
        // Exit leaves the player at car 1's position (3, 0, 0). At (4, 4) the distance is about
        // 4.12 and the trunk stays open; at (8, 0) it is 5 and the trunk closes.
        Play("exit", "walk 4 4");
        Assert.True(TrunkOpen(1));
        Play("walk 8 0");
        Assert.False(TrunkOpen(1));
    }

    [Theory]
    [InlineData("burn 1")]
    [InlineData("wreck 1")]
    [InlineData("remove 1")]
    public void TheStashIsLostWithItsCar(string loss)
    {
        Stash();
        // Driveby closes the trunk first, then the car is burnt, wrecked or removed.
        Play("press Driveby", loss);
        Assert.Empty(Blips(1));
        Play("walk 10 0", "enter 2", ""); // an emptied stash gives the next car no blip
        Assert.Empty(Blips(2));
    }

    [Fact]
    public void TheStashFollowsThePlayerIntoAnotherCar()
    {
        Stash();
        Play("walk 10 0", "enter 2", "");
        Assert.Empty(Blips(1));
        Assert.Single(Blips(2));

        // The empty tick before the key press matches OpenTrunkOfCar1, and AssaultRifle_AK47 comes
        // back from car 2 with its 30 rounds.
        Play("", "press EnterVehicle Horn", "exit", "press Execute");
        Assert.True(TrunkOpen(2));
        Assert.Equal(30, Weapons.AssaultRifle_AK47.Ammo);
    }
}

using System.Collections.Generic;
using GTA;
using GTA.Native;
namespace TrunkCS
{
    public class Trunk : GTA.Script
    {
        GTA.Vehicle trunkVehicle;
        Blip trunkBlip;
        int w1;
        int w2;
        int w3;
        int w4;
        int w5;
        int w6;
        int w7;
        int w8;
        int w9;
        int w10;
        int w11;
        PedComponent a;
        public Trunk() 
        {
            Wait(250);
            while (true)
            {
                if (Player.Character.Weapons.AnyShotgun.isPresent == true || Player.Character.Weapons.AnySMG.isPresent == true || Player.Character.Weapons.AnySniperRifle.isPresent == true || Player.Character.Weapons.AnyHeavyWeapon.isPresent == true || Player.Character.Weapons.AnyAssaultRifle.isPresent == true)
                {
                    Player.NeverGetsTired = false;
                    Player.Skin.Component.Bags.ModelIndex = 1;
                    Player.SetComponentVisibility(PedComponent.Bags, true);
                }
                do
                {
                    Wait(250);
                    if (Exists(Player.Character.CurrentVehicle))
                    {
                        trunkVehicle = Player.Character.CurrentVehicle;
                        if (trunkVehicle.isRequiredForMission == true) { }
                    }
                    if (w1 > 0 || w2 > 0 || w3 > 0 || w4 > 0 || w5 > 0 || w6 > 0 || w7 > 0 || w8 > 0 || w9 > 0 || w10 > 0 || w11 > 0)
                    {
                        trunkBlip = trunkVehicle.AttachBlip();
                        trunkBlip.Icon = BlipIcon.Building_Garage;
                        trunkBlip.Color = BlipColor.Green;
                        trunkBlip.Scale = 0.80F;
                    }
                }
                while (Exists(trunkVehicle) == false);
                do
                {
                    Wait(250);
                    if (Player.Character.Weapons.AnyShotgun.isPresent == true || Player.Character.Weapons.AnySMG.isPresent == true || Player.Character.Weapons.AnySniperRifle.isPresent == true || Player.Character.Weapons.AnyHeavyWeapon.isPresent == true || Player.Character.Weapons.AnyAssaultRifle.isPresent == true)
                    {
                        Player.NeverGetsTired = false;
                        Player.Skin.Component.Bags.ModelIndex = 1;
                        Player.SetComponentVisibility(PedComponent.Bags, true);
                    }
                }
                while (Player.Character.isInVehicle(trunkVehicle) == false);
                while (true)
                {
                    Wait(250);
                    if (Game.isGameKeyPressed(GameKey.EnterVehicle) && Game.isGameKeyPressed(GameKey.Horn))
                    {
                        if (trunkVehicle.Door(VehicleDoor.Trunk).isOpen == false)
                        {
                            trunkVehicle.Door(VehicleDoor.Trunk).Open();
                            GTA.Vector3 Position;
                            do
                            {
                                Wait(250);
                                if (Game.isGameKeyPressed(GameKey.LookBehind) && Player.Character.isInVehicle(trunkVehicle) == false) 
                                {
                                    if (Player.Character.Weapons.AnyShotgun.isPresent == true || Player.Character.Weapons.AnySMG.isPresent == true || Player.Character.Weapons.AnySniperRifle.isPresent == true || Player.Character.Weapons.AnyHeavyWeapon.isPresent == true || Player.Character.Weapons.AnyAssaultRifle.isPresent == true)
                                    {
                                        if (trunkVehicle.Door(VehicleDoor.Trunk).isOpen == true)
                                        {
                                            if (Exists(Player.Character.Weapons.AssaultRifle_AK47))
                                            {
                                                w1 = Player.Character.Weapons.AssaultRifle_AK47.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.AssaultRifle_M4))
                                            {
                                                w2 = Player.Character.Weapons.AssaultRifle_M4.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.BarettaShotgun))
                                            {
                                                w3 = Player.Character.Weapons.BarettaShotgun.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.BasicShotgun))
                                            {
                                                w4 = Player.Character.Weapons.BasicShotgun.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.BasicSniperRifle))
                                            {
                                                w5 = Player.Character.Weapons.BasicSniperRifle.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.Grenades))
                                            {
                                                w6 = Player.Character.Weapons.Grenades.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.MolotovCocktails))
                                            {
                                                w7 = Player.Character.Weapons.MolotovCocktails.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.MP5))
                                            {
                                                w8 = Player.Character.Weapons.MP5.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.RocketLauncher))
                                            {
                                                w9 = Player.Character.Weapons.RocketLauncher.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.SniperRifle_M40A1))
                                            {
                                                w10 = Player.Character.Weapons.SniperRifle_M40A1.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.Uzi))
                                            {
                                                w11 = Player.Character.Weapons.Uzi.Ammo;
                                            }
                                            Player.Character.Weapons.AnyAssaultRifle.Remove();
                                            Player.Character.Weapons.AnyHeavyWeapon.Remove();
                                            Player.Character.Weapons.AnyShotgun.Remove();
                                            Player.Character.Weapons.AnySMG.Remove();
                                            Player.Character.Weapons.AnySniperRifle.Remove();
                                            trunkBlip = trunkVehicle.AttachBlip();
                                            trunkBlip.Icon = BlipIcon.Building_Garage;
                                            trunkBlip.Color = BlipColor.Green;
                                            trunkBlip.Scale = 0.80F;
                                            Player.NeverGetsTired = true;
                                            Player.SetComponentVisibility(PedComponent.Bags, false);
                                        }
                                    }
                                }
                                if (Game.isGameKeyPressed(GameKey.Execute) && Exists(Player.Character.Skin.Component.Bags))
                                {
                                    if (w1 > 0)
                                    {
                                        Player.Character.Weapons.AssaultRifle_AK47.Ammo = w1;
                                    }
                                    if (w2 > 0)
                                    {
                                        Player.Character.Weapons.AssaultRifle_M4.Ammo = w2;
                                    }
                                    if (w3 > 0)
                                    {
                                        Player.Character.Weapons.BarettaShotgun.Ammo = w3;
                                    }
                                    if (w4 > 0)
                                    {
                                        Player.Character.Weapons.BasicShotgun.Ammo = w4;
                                    }
                                    if (w5 > 0)
                                    {
                                        Player.Character.Weapons.BasicSniperRifle.Ammo = w5;
                                    }
                                    if (w6 > 0)
                                    {
                                        Player.Character.Weapons.Grenades.Ammo = w6;
                                    }
                                    if (w7 > 0)
                                    {
                                        Player.Character.Weapons.MolotovCocktails.Ammo = w7;
                                    }
                                    if (w8 > 0)
                                    {
                                        Player.Character.Weapons.MP5.Ammo = w8;
                                    }
                                    if (w9 > 0)
                                    {
                                        Player.Character.Weapons.RocketLauncher.Ammo = w9;
                                    }
                                    if (w10 > 0)
                                    {
                                        Player.Character.Weapons.SniperRifle_M40A1.Ammo = w10;
                                    }
                                    if (w11 > 0)
                                    {
                                        Player.Character.Weapons.Uzi.Ammo = w11;
                                    }
                                    w1 = 0;
                                    w2 = 0;
                                    w3 = 0;
                                    w4 = 0;
                                    w5 = 0;
                                    w6 = 0;
                                    w7 = 0;
                                    w8 = 0;
                                    w9 = 0;
                                    w10 = 0;
                                    w11 = 0;
                                    if (Exists(trunkBlip))
                                    {
                                        trunkBlip.Delete();
                                    }
                                    Player.NeverGetsTired = false;
                                    Player.SetComponentVisibility(PedComponent.Bags, true);
                                }
                                if (Game.isGameKeyPressed(GameKey.Driveby) && Player.Character.isInVehicle(trunkVehicle) == false)
                                {
                                    trunkVehicle.Door(VehicleDoor.Trunk).Close();
                                }
                                if (trunkVehicle.Door(VehicleDoor.Trunk).isOpen == true)
                                {
                                    Position = Player.Character.Position;
                                }
                                else 
                                {
                                    break;
                                }
                            }
                            while (Position.DistanceTo(trunkVehicle.Position) < 5F);
                            trunkVehicle.Door(VehicleDoor.Trunk).Close();
                        }
                    }
                    if (trunkVehicle.Exists() == false || trunkVehicle.isOnFire == true || trunkVehicle.isDriveable == false)
                    {
                        if (w1 > 0 || w2 > 0 || w3 > 0 || w4 > 0 || w5 > 0 || w6 > 0 || w7 > 0 || w8 > 0 || w9 > 0 || w10 > 0 || w11 > 0)
                        {
                            w1 = 0;
                            w2 = 0;
                            w3 = 0;
                            w4 = 0;
                            w5 = 0;
                            w6 = 0;
                            w7 = 0;
                            w8 = 0;
                            w9 = 0;
                            w10 = 0;
                            w11 = 0;
                            trunkBlip.Delete();
                        }
                    }
                    if (!(Player.Character.Position.DistanceTo(trunkVehicle.Position) < 5F))
                    {
                        if (Exists(trunkVehicle))
                        {
                            do
                            {
                                Wait(250);
                                if (Player.Character.Weapons.AnyShotgun.isPresent == true || Player.Character.Weapons.AnySMG.isPresent == true || Player.Character.Weapons.AnySniperRifle.isPresent == true || Player.Character.Weapons.AnyHeavyWeapon.isPresent == true || Player.Character.Weapons.AnyAssaultRifle.isPresent == true)
                                {
                                    Player.NeverGetsTired = false;
                                    Player.Skin.Component.Bags.ModelIndex = 1;
                                    Player.SetComponentVisibility(PedComponent.Bags, true);
                                }
                            }
                            while (Player.Character.isInVehicle() == false);
                        }
                        if (Player.Character.CurrentVehicle != trunkVehicle)
                        {
                            break;
                        }
                    }
                }
                if(Exists(trunkBlip))
                {
                    trunkBlip.Delete();
                }
            }
        }
    }
}

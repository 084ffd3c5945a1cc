/*
 * Lets the player stash long guns in the trunk of a vehicle and take them back later. It runs as a
 * script whose constructor never returns and polls the game every 250 ms. Control cycles through
 * three stages: wait for the player to enter a vehicle and remember it, wait until they are inside
 * it, then watch key combinations that open the trunk, store or restore ammo, and close it. Stored
 * weapons exist only as the eleven per-weapon ammo fields, and a green blip marks the car while
 * any of them are positive. The cycle restarts once the player moves away and gets into a
 * different vehicle.
 */
using System.Collections.Generic;
using GTA;
using GTA.Native;
namespace TrunkCS
{
    /// <summary>
    /// The base script type supplies Player, Wait, Exists and the key queries used throughout, and
    /// all of the work happens inside the constructor.
    /// </summary>
    public class Trunk : GTA.Script
    {
        /// <summary>
        /// Vehicle the stash belongs to. It is set while the player is found inside a vehicle
        /// during stage one, and every later stage reads it.
        /// </summary>
        GTA.Vehicle trunkVehicle;
        /// <summary>
        /// Green marker on trunkVehicle while ammo is stored. It is reassigned each time a blip is
        /// attached.
        /// </summary>
        Blip trunkBlip;
        /// <summary>
        /// This field and the ten below each hold the ammo count of one stored weapon. Zero means
        /// nothing of that kind is stored, so a weapon stashed with zero ammo is never restored.
        /// </summary>
        int ak47Ammo;
        int m4Ammo;
        int barettaShotgunAmmo;
        int basicShotgunAmmo;
        int basicSniperRifleAmmo;
        int grenadesAmmo;
        int molotovCocktailsAmmo;
        int mp5Ammo;
        int rocketLauncherAmmo;
        int m40a1Ammo;
        int uziAmmo;
        PedComponent a;
        /// <summary>
        /// Runs the whole script as an endless loop. Every stage yields with Wait(250) so the game
        /// keeps running between checks.
        /// </summary>
        public Trunk() 
        {
            Wait(250);
            while (true)
            {
                // If the player carries any shotgun, SMG, sniper rifle, heavy weapon or assault
                // rifle, this shows bag model 1 on them and lets them tire again. The same check
                // repeats in each waiting loop, so the bag follows whatever the player picks up.
                if (Player.Character.Weapons.AnyShotgun.isPresent == true || Player.Character.Weapons.AnySMG.isPresent == true || Player.Character.Weapons.AnySniperRifle.isPresent == true || Player.Character.Weapons.AnyHeavyWeapon.isPresent == true || Player.Character.Weapons.AnyAssaultRifle.isPresent == true)
                {
                    Player.NeverGetsTired = false;
                    Player.Skin.Component.Bags.ModelIndex = 1;
                    Player.SetComponentVisibility(PedComponent.Bags, true);
                }
                // Stage one polls until the player is in some vehicle. While ammo from an earlier
                // stash is still stored, a blip is attached to the recorded vehicle on every pass.
                do
                {
                    Wait(250);
                    // Records whatever vehicle the player is in on each pass, so the last one
                    // entered before the loop ends becomes the stash vehicle.
                    if (Exists(Player.Character.CurrentVehicle))
                    {
                        trunkVehicle = Player.Character.CurrentVehicle;
                        if (trunkVehicle.isRequiredForMission == true) { }
                    }
                    if (ak47Ammo > 0 || m4Ammo > 0 || barettaShotgunAmmo > 0 || basicShotgunAmmo > 0 || basicSniperRifleAmmo > 0 || grenadesAmmo > 0 || molotovCocktailsAmmo > 0 || mp5Ammo > 0 || rocketLauncherAmmo > 0 || m40a1Ammo > 0 || uziAmmo > 0)
                    {
                        trunkBlip = trunkVehicle.AttachBlip();
                        trunkBlip.Icon = BlipIcon.Building_Garage;
                        trunkBlip.Color = BlipColor.Green;
                        trunkBlip.Scale = 0.80F;
                    }
                }
                while (Exists(trunkVehicle) == false);
                // Stage two polls until the player sits in the recorded vehicle, keeping the bag
                // check running in the meantime.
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
                // Stage three is the trunk loop for this vehicle. It is left only by the break
                // taken when the player ends up in a different vehicle.
                while (true)
                {
                    Wait(250);
                    // Holding the enter-vehicle and horn keys together opens a closed trunk and
                    // starts the stash session below. If the trunk is already open, nothing
                    // happens.
                    if (Game.isGameKeyPressed(GameKey.EnterVehicle) && Game.isGameKeyPressed(GameKey.Horn))
                    {
                        if (trunkVehicle.Door(VehicleDoor.Trunk).isOpen == false)
                        {
                            trunkVehicle.Door(VehicleDoor.Trunk).Open();
                            // Last sampled player position. The session ends once it is 5 or more
                            // units from the vehicle. It is always assigned before that test,
                            // because a closed trunk breaks out first.
                            GTA.Vector3 Position;
                            do
                            {
                                Wait(250);
                                // Stash requires pressing look-behind while on foot, carrying a
                                // long gun, with the trunk open.
                                if (Game.isGameKeyPressed(GameKey.LookBehind) && Player.Character.isInVehicle(trunkVehicle) == false) 
                                {
                                    if (Player.Character.Weapons.AnyShotgun.isPresent == true || Player.Character.Weapons.AnySMG.isPresent == true || Player.Character.Weapons.AnySniperRifle.isPresent == true || Player.Character.Weapons.AnyHeavyWeapon.isPresent == true || Player.Character.Weapons.AnyAssaultRifle.isPresent == true)
                                    {
                                        if (trunkVehicle.Door(VehicleDoor.Trunk).isOpen == true)
                                        {
                                            // A weapon's count is copied only if the player holds
                                            // that weapon, so a weapon not held keeps whatever was
                                            // stored before. For example, holding an AK47 with 90
                                            // rounds and no M4, after an earlier stash of 30 M4
                                            // rounds, leaves ak47Ammo at 90 and m4Ammo at 30.
                                            if (Exists(Player.Character.Weapons.AssaultRifle_AK47))
                                            {
                                                ak47Ammo = Player.Character.Weapons.AssaultRifle_AK47.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.AssaultRifle_M4))
                                            {
                                                m4Ammo = Player.Character.Weapons.AssaultRifle_M4.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.BarettaShotgun))
                                            {
                                                barettaShotgunAmmo = Player.Character.Weapons.BarettaShotgun.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.BasicShotgun))
                                            {
                                                basicShotgunAmmo = Player.Character.Weapons.BasicShotgun.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.BasicSniperRifle))
                                            {
                                                basicSniperRifleAmmo = Player.Character.Weapons.BasicSniperRifle.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.Grenades))
                                            {
                                                grenadesAmmo = Player.Character.Weapons.Grenades.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.MolotovCocktails))
                                            {
                                                molotovCocktailsAmmo = Player.Character.Weapons.MolotovCocktails.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.MP5))
                                            {
                                                mp5Ammo = Player.Character.Weapons.MP5.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.RocketLauncher))
                                            {
                                                rocketLauncherAmmo = Player.Character.Weapons.RocketLauncher.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.SniperRifle_M40A1))
                                            {
                                                m40a1Ammo = Player.Character.Weapons.SniperRifle_M40A1.Ammo;
                                            }
                                            if (Exists(Player.Character.Weapons.Uzi))
                                            {
                                                uziAmmo = Player.Character.Weapons.Uzi.Ammo;
                                            }
                                            // The weapons are removed only after their counts were
                                            // read above, so the stored values reflect what the
                                            // player carried.
                                            Player.Character.Weapons.AnyAssaultRifle.Remove();
                                            Player.Character.Weapons.AnyHeavyWeapon.Remove();
                                            Player.Character.Weapons.AnyShotgun.Remove();
                                            Player.Character.Weapons.AnySMG.Remove();
                                            Player.Character.Weapons.AnySniperRifle.Remove();
                                            // Marks the car and hides the bag while the weapons
                                            // sit in the trunk. Setting NeverGetsTired to true is
                                            // the on-foot effect of not carrying them.
                                            trunkBlip = trunkVehicle.AttachBlip();
                                            trunkBlip.Icon = BlipIcon.Building_Garage;
                                            trunkBlip.Color = BlipColor.Green;
                                            trunkBlip.Scale = 0.80F;
                                            Player.NeverGetsTired = true;
                                            Player.SetComponentVisibility(PedComponent.Bags, false);
                                        }
                                    }
                                }
                                // Restore uses the execute key when the player's bag component
                                // exists. It runs whether or not anything is stored and regardless
                                // of whether the player is in a vehicle.
                                if (Game.isGameKeyPressed(GameKey.Execute) && Exists(Player.Character.Skin.Component.Bags))
                                {
                                    // Only positive counts are written back. For example, ak47Ammo
                                    // 90 with m4Ammo 0 sets the AK47 ammo to 90 and leaves the M4
                                    // untouched.
                                    if (ak47Ammo > 0)
                                    {
                                        Player.Character.Weapons.AssaultRifle_AK47.Ammo = ak47Ammo;
                                    }
                                    if (m4Ammo > 0)
                                    {
                                        Player.Character.Weapons.AssaultRifle_M4.Ammo = m4Ammo;
                                    }
                                    if (barettaShotgunAmmo > 0)
                                    {
                                        Player.Character.Weapons.BarettaShotgun.Ammo = barettaShotgunAmmo;
                                    }
                                    if (basicShotgunAmmo > 0)
                                    {
                                        Player.Character.Weapons.BasicShotgun.Ammo = basicShotgunAmmo;
                                    }
                                    if (basicSniperRifleAmmo > 0)
                                    {
                                        Player.Character.Weapons.BasicSniperRifle.Ammo = basicSniperRifleAmmo;
                                    }
                                    if (grenadesAmmo > 0)
                                    {
                                        Player.Character.Weapons.Grenades.Ammo = grenadesAmmo;
                                    }
                                    if (molotovCocktailsAmmo > 0)
                                    {
                                        Player.Character.Weapons.MolotovCocktails.Ammo = molotovCocktailsAmmo;
                                    }
                                    if (mp5Ammo > 0)
                                    {
                                        Player.Character.Weapons.MP5.Ammo = mp5Ammo;
                                    }
                                    if (rocketLauncherAmmo > 0)
                                    {
                                        Player.Character.Weapons.RocketLauncher.Ammo = rocketLauncherAmmo;
                                    }
                                    if (m40a1Ammo > 0)
                                    {
                                        Player.Character.Weapons.SniperRifle_M40A1.Ammo = m40a1Ammo;
                                    }
                                    if (uziAmmo > 0)
                                    {
                                        Player.Character.Weapons.Uzi.Ammo = uziAmmo;
                                    }
                                    // Clearing every field empties the trunk, so the blip checks
                                    // in stage one and the loss check below see nothing stored.
                                    ak47Ammo = 0;
                                    m4Ammo = 0;
                                    barettaShotgunAmmo = 0;
                                    basicShotgunAmmo = 0;
                                    basicSniperRifleAmmo = 0;
                                    grenadesAmmo = 0;
                                    molotovCocktailsAmmo = 0;
                                    mp5Ammo = 0;
                                    rocketLauncherAmmo = 0;
                                    m40a1Ammo = 0;
                                    uziAmmo = 0;
                                    // This is guarded because the restore key can be pressed when
                                    // no blip was ever attached.
                                    if (Exists(trunkBlip))
                                    {
                                        trunkBlip.Delete();
                                    }
                                    Player.NeverGetsTired = false;
                                    Player.SetComponentVisibility(PedComponent.Bags, true);
                                }
                                // Pressing the drive-by key while on foot closes the trunk, which
                                // ends the session at the next check.
                                if (Game.isGameKeyPressed(GameKey.Driveby) && Player.Character.isInVehicle(trunkVehicle) == false)
                                {
                                    trunkVehicle.Door(VehicleDoor.Trunk).Close();
                                }
                                // Position is sampled only while the trunk stays open. A closed
                                // trunk leaves the session at once, without testing distance.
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
                            // Closes the trunk when the player leaves the session by walking 5 or
                            // more units away with it still open.
                            trunkVehicle.Door(VehicleDoor.Trunk).Close();
                        }
                    }
                    // A vanished, burning or undriveable vehicle loses its contents. When anything
                    // is stored, the counts are discarded and the blip is removed.
                    if (trunkVehicle.Exists() == false || trunkVehicle.isOnFire == true || trunkVehicle.isDriveable == false)
                    {
                        if (ak47Ammo > 0 || m4Ammo > 0 || barettaShotgunAmmo > 0 || basicShotgunAmmo > 0 || basicSniperRifleAmmo > 0 || grenadesAmmo > 0 || molotovCocktailsAmmo > 0 || mp5Ammo > 0 || rocketLauncherAmmo > 0 || m40a1Ammo > 0 || uziAmmo > 0)
                        {
                            ak47Ammo = 0;
                            m4Ammo = 0;
                            barettaShotgunAmmo = 0;
                            basicShotgunAmmo = 0;
                            basicSniperRifleAmmo = 0;
                            grenadesAmmo = 0;
                            molotovCocktailsAmmo = 0;
                            mp5Ammo = 0;
                            rocketLauncherAmmo = 0;
                            m40a1Ammo = 0;
                            uziAmmo = 0;
                            trunkBlip.Delete();
                        }
                    }
                    // Once the player is 5 or more units from the vehicle, the loop waits for them
                    // to enter any vehicle. Getting back into the same one keeps this loop going,
                    // while any other vehicle sends control back to stage one.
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
                        // This check is also reached with no waiting when the vehicle no longer
                        // exists.
                        if (Player.Character.CurrentVehicle != trunkVehicle)
                        {
                            break;
                        }
                    }
                }
                // Drops the marker of the vehicle being left. Stored counts survive, so stage one
                // attaches a blip to the next vehicle if any remain.
                if(Exists(trunkBlip))
                {
                    trunkBlip.Delete();
                }
            }
        }
    }
}

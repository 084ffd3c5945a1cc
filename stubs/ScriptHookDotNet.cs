// Stand-in for GTA IV with ScriptHook.NET, not the game: only the members Trunk calls, over a small
// in-memory world, plus the few setters a host needs to change that world.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace GTA
{
    public enum GameKey { EnterVehicle, Horn, LookBehind, Execute, Driveby }
    public enum VehicleDoor { Trunk }
    public enum PedComponent { Bags }
    public enum BlipIcon { Building_Garage = 1 } // 0: none set
    public enum BlipColor { Green = 1 }

    public abstract class HandleObject
    {
        public abstract bool Exists();
    }

    public readonly record struct Vector3(float X, float Y, float Z)
    {
        public float DistanceTo(Vector3 v) => MathF.Sqrt((X - v.X) * (X - v.X) + (Y - v.Y) * (Y - v.Y) + (Z - v.Z) * (Z - v.Z));
    }

    public static class Game
    {
        public static Player Player = new Player();
        public static readonly HashSet<GameKey> Pressed = new HashSet<GameKey>(); // the keys held down this tick
        public static bool isGameKeyPressed(GameKey key) => Pressed.Contains(key);
    }

    public abstract class Script
    {
        readonly Native.RunningScript running = Native.RunningScript.Current;
        public Player Player => Game.Player;
        /// <summary>
        /// The ms argument is ignored in this stub, unlike ScriptHook.NET, where Wait pauses the
        /// script for about that many milliseconds.
        /// </summary>
        public void Wait(int ms) => running.Wait(); // one Wait lasts until the game's next tick
        public static bool Exists(HandleObject thing) => thing != null && thing.Exists();
    }

    public class Player
    {
        public Ped Character { get; } = new Ped();
        public bool NeverGetsTired { get; set; }
        public PedSkin Skin => Character.Skin;
        public readonly Dictionary<PedComponent, bool> Visible = new Dictionary<PedComponent, bool>();
        public void SetComponentVisibility(PedComponent component, bool visible) => Visible[component] = visible;
    }

    public class Ped
    {
        Vector3 position;
        public Vehicle CurrentVehicle { get; set; }
        public Vector3 Position { get => CurrentVehicle?.Position ?? position; set => position = value; }
        public WeaponCollection Weapons { get; } = new WeaponCollection();
        public PedSkin Skin { get; } = new PedSkin();
        public bool isInVehicle() => CurrentVehicle != null;
        public bool isInVehicle(Vehicle vehicle) => CurrentVehicle == vehicle;
    }

    public class PedSkin
    {
        public PedSkin Component => this;
        public SkinComponent Bags { get; } = new SkinComponent();
    }

    public class SkinComponent : HandleObject
    {
        public int ModelIndex { get; set; }
        public override bool Exists() => ModelIndex > 0;
    }

    public class Weapon : HandleObject
    {
        readonly Dictionary<string, int> held;
        readonly string[] names; // the weapon, or each weapon of the group

        internal Weapon(Dictionary<string, int> held, string[] names)
        {
            this.held = held;
            this.names = names;
        }

        public int Ammo { get => held.GetValueOrDefault(names[0]); set => held[names[0]] = value; }
        public bool isPresent => names.Any(held.ContainsKey);
        public void Remove() => Array.ForEach(names, name => held.Remove(name));
        public override bool Exists() => isPresent;
    }

    public class WeaponCollection
    {
        public readonly Dictionary<string, int> Held = new Dictionary<string, int>(); // weapon name: ammo
        Weapon Of(params string[] names) => new Weapon(Held, names);
        public Weapon AssaultRifle_AK47 => Of(nameof(AssaultRifle_AK47));
        public Weapon AssaultRifle_M4 => Of(nameof(AssaultRifle_M4));
        public Weapon BarettaShotgun => Of(nameof(BarettaShotgun));
        public Weapon BasicShotgun => Of(nameof(BasicShotgun));
        public Weapon BasicSniperRifle => Of(nameof(BasicSniperRifle));
        public Weapon SniperRifle_M40A1 => Of(nameof(SniperRifle_M40A1));
        public Weapon MP5 => Of(nameof(MP5));
        public Weapon Uzi => Of(nameof(Uzi));
        public Weapon RocketLauncher => Of(nameof(RocketLauncher));
        public Weapon Grenades => Of(nameof(Grenades));
        public Weapon MolotovCocktails => Of(nameof(MolotovCocktails));
        public Weapon AnyAssaultRifle => Of(nameof(AssaultRifle_AK47), nameof(AssaultRifle_M4));
        public Weapon AnyShotgun => Of(nameof(BarettaShotgun), nameof(BasicShotgun));
        public Weapon AnySniperRifle => Of(nameof(BasicSniperRifle), nameof(SniperRifle_M40A1));
        public Weapon AnySMG => Of(nameof(MP5), nameof(Uzi));
        public Weapon AnyHeavyWeapon => Of(nameof(RocketLauncher));
    }

    public class Vehicle : HandleObject
    {
        readonly Dictionary<VehicleDoor, Door> doors = new Dictionary<VehicleDoor, Door>();
        public Vector3 Position { get; set; }
        public bool isOnFire { get; set; }
        public bool isDriveable { get; set; } = true;
        public bool isRequiredForMission { get; }
        public bool Deleted { get; set; }
        public List<Blip> Blips { get; } = new List<Blip>();
        public override bool Exists() => !Deleted;
        public Door Door(VehicleDoor door) => doors.TryGetValue(door, out var found) ? found : doors[door] = new Door();

        public Blip AttachBlip()
        {
            var blip = new Blip();
            Blips.Add(blip);
            return blip;
        }
    }

    public class Door
    {
        public bool isOpen { get; private set; }
        public void Open() => isOpen = true;
        public void Close() => isOpen = false;
    }

    public class Blip : HandleObject
    {
        bool deleted;
        public BlipIcon Icon { get; set; }
        public BlipColor Color { get; set; }
        public float Scale { get; set; }
        public void Delete() => deleted = true;
        public override bool Exists() => !deleted;
    }
}

namespace GTA.Native
{
    // The game's side of a started script: it runs on a thread of its own, one step each Tick.
    public sealed class RunningScript
    {
        [ThreadStatic] internal static RunningScript Current;
        readonly SemaphoreSlim toScript = new SemaphoreSlim(0), toGame = new SemaphoreSlim(0);
        ExceptionDispatchInfo error;
        bool ended;

        // Loads the script as the game does: creates it and runs it up to its first Wait.
        public static RunningScript Start<T>() where T : Script, new()
        {
            var running = new RunningScript();
            new Thread(() =>
            {
                Current = running;
                running.toScript.Wait();
                try { new T(); }
                catch (TargetInvocationException e) { running.error = ExceptionDispatchInfo.Capture(e.InnerException); }
                running.ended = true;
                running.toGame.Release();
            }) { IsBackground = true }.Start();
            running.Tick();
            return running;
        }

        // One game tick: the script runs on up to its next Wait; what it throws comes out here.
        public void Tick()
        {
            if (!ended)
            {
                toScript.Release();
                toGame.Wait();
            }
            error?.Throw();
        }

        internal void Wait()
        {
            toGame.Release();
            toScript.Wait();
        }
    }
}

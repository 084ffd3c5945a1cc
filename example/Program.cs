// Example host: plays the game's part for Trunk on the stand-in of stubs/. Each line of input is one game tick.
using GTA;
using GTA.Native;

var host = new Host();
for (string? line; (line = Console.ReadLine()) != null;)
{
    // A line that Play rejects returns null, so the verb list is printed as usage help.
    Console.WriteLine(host.Play(line) ?? Host.Verbs);
}

public class Host
{
    public const string Verbs = "verbs: give WEAPON AMMO | enter N | exit | walk X Y | press KEY... | burn N | wreck N | remove N | empty line: a tick";
    public readonly Vehicle[] Cars = { new() { Position = new(3, 0, 0) }, new() { Position = new(50, 0, 0) } };
    readonly RunningScript trunk;

    // The player on foot at the origin with no weapons, car 1 3 m away, car 2 50 m away, and Trunk loaded.
    public Host()
    {
        Game.Player = new Player();
        trunk = RunningScript.Start<TrunkCS.Trunk>();
    }

    Ped Me => Game.Player.Character;

    // Applies the line, holds its keys for this tick only, runs the tick and returns the state; null for a wrong line.
    public string? Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Car numbers are 1-based. An out-of-range or non-numeric number throws, and the catch
        // below turns that into null.
        Vehicle Car() => Cars[int.Parse(words[1]) - 1];
        // Keys are cleared before every line, so a "press" holds its keys only for the tick that
        // line runs.
        Game.Pressed.Clear();
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: break;
                // The weapon is found by its WeaponCollection property name. An unknown name
                // throws, which gives null. A group name such as AnyShotgun sets the ammo of its
                // first member.
                case "give": ((Weapon)typeof(WeaponCollection).GetProperty(words[1])!.GetValue(Me.Weapons)!).Ammo = int.Parse(words[2]); break;
                case "enter": Me.CurrentVehicle = Car(); break;
                // While the player is in a car, Position reads the car's position. Storing it
                // before leaving puts the player at the car.
                case "exit": Me.Position = Me.Position; Me.CurrentVehicle = null; break;
                case "walk": Me.Position = new(float.Parse(words[1]), float.Parse(words[2]), 0); break;
                case "press": Game.Pressed.UnionWith(words.Skip(1).Select(Enum.Parse<GameKey>)); break;
                case "burn": Car().isOnFire = true; break;
                case "wreck": Car().isDriveable = false; break;
                case "remove": Car().Deleted = true; break;
                default: return null;
            }
        }
        catch (Exception e) when (e is FormatException or IndexOutOfRangeException or NullReferenceException or ArgumentException)
        {
            return null;
        }
        // An empty line falls through the null case to here, which makes it a bare tick.
        trunk.Tick();
        return (Me.CurrentVehicle == null ? "on foot | " : $"in car {Array.IndexOf(Cars, Me.CurrentVehicle) + 1} | ")
            + string.Concat(Cars.Select((car, i) => $"car {i + 1} trunk {(car.Door(VehicleDoor.Trunk).isOpen ? "open" : "closed")} blips [{string.Join(", ", car.Blips.Where(Script.Exists).Select(b => $"{b.Icon} {b.Color}"))}] | "))
            + $"weapons [{string.Join(", ", Me.Weapons.Held.OrderBy(w => w.Key).Select(w => $"{w.Key} {w.Value}"))}] | "
            + $"bag model {Me.Skin.Component.Bags.ModelIndex} {(Game.Player.Visible.GetValueOrDefault(PedComponent.Bags) ? "shown" : "hidden")} | "
            + $"never tires {Game.Player.NeverGetsTired}";
    }
}

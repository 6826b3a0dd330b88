using System;
using System.Globalization;
using System.Linq;
using Leap.Unity;
using Leap.Unity.Interaction;
using ProBuilder2.Common;
using TMPro;
using UnityEngine;

/// <summary>
/// Typed commands, one a line, in place of the player's hands and keyboard.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Parses one command line and acts on it at once. An unknown command word is only reported.
    /// </summary>
    public static void Run(string line)
    {
        // Runs of spaces count as one separator, so a blank line gives no words and is ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Everything after the command word, trimmed, so a path such as "RightHand/bone3" or a
        // name with spaces like "Main Camera" reaches Find whole.
        string arg = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "frames":
                // A missing or non-numeric count throws FormatException out of Run.
                Frames(int.Parse(arg));
                break;
            case "press":
                Part<InteractionButton>(arg)?._OnPress.Invoke();
                break;
            case "grasp":
                Part<InteractionBehaviour>(arg)?.OnGraspBegin?.Invoke();
                break;
            case "release":
                Part<InteractionBehaviour>(arg)?.OnGraspEnd?.Invoke();
                break;
            case "touch":
                Touch(arg);
                break;
            case "point":
                Point(Vector(words));
                break;
            case "slider":
                InteractionSlider slider = Part<InteractionSlider>("VRSlider");
                if (slider != null)
                {
                    // Invariant culture, so "0.5" parses the same whatever the machine's locale.
                    slider.VerticalSliderPercent = float.Parse(arg, CultureInfo.InvariantCulture);
                }
                break;
            case "gesture":
                Part<ExtendedFingerDetector>("RightHand")?.Activate();
                break;
            case "move":
                PlayerCapabilities.Instance.GetComponent<PlayerMotor>().Move(Vector(words));
                break;
            case "turn":
                PlayerCapabilities.Instance.GetComponent<PlayerMotor>().Rotate(Vector(words));
                break;
            case "look":
                PlayerCapabilities.Instance.GetComponent<PlayerMotor>().RotateCamera(Vector(words));
                break;
            case "jump":
                // Space stays held for all n frames and is released afterwards: "jump 3" holds it
                // for three frames.
                Input.held.Add(KeyCode.Space);
                Frames(int.Parse(arg));
                Input.held.Remove(KeyCode.Space);
                break;
            case "state":
                State();
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Frame();
        }
    }

    static Vector3 Vector(string[] words)
    {
        // Needs at least three numbers after the command word. More are ignored and fewer throw.
        // "move 1 0 2" gives (1, 0, 2).
        float[] v = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(v[0], v[1], v[2]);
    }

    /// <summary>
    /// The first active object of the first name, then each further name a child of the last.
    /// </summary>
    public static GameObject Find(string path)
    {
        // The first segment may name any active object. Later segments match only direct children
        // by exact name, and those children may be inactive.
        string[] names = path.Split('/');
        Transform t = GameObject.Find(names[0])?.transform;
        // An empty remainder leaves t as the first match, so a single name returns that object.
        t = t == null ? null : Child(t, string.Join("/", names.Skip(1)));
        if (t == null)
        {
            Console.WriteLine("not found: " + path);
        }
        return t?.gameObject;
    }

    static Transform Child(Transform t, string path)
    {
        foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            // Once a segment misses, t stays null for the rest of the path.
            t = t?.Cast<Transform>().FirstOrDefault(c => c.name == name);
        }
        return t;
    }

    static T Part<T>(string path) where T : class
    {
        GameObject go = Find(path);
        // Searches the object and its descendants, and the first component found wins.
        T part = go?.GetComponentsInChildren<T>().FirstOrDefault();
        // Find has already reported a missing object, so this reports only a found object that
        // lacks the part.
        if (go != null && part == null)
        {
            Console.WriteLine("no " + typeof(T).Name + " at " + path);
        }
        return part;
    }

    /// <summary>
    /// One frame with the right index fingertip on the target, then back to rest.
    /// </summary>
    static void Touch(string path)
    {
        GameObject target = Find(path);
        Transform tip = Find("RightHand/bone3")?.transform;
        if (target != null && tip != null)
        {
            // The local position is restored afterwards, so the tip goes back to its place on the
            // hand even if the hand moved during the frame.
            Vector3 rest = tip.localPosition;
            tip.position = target.transform.position;
            // One frame with the tip in place lets collision and touch checks see it.
            Engine.Frame();
            tip.localPosition = rest;
        }
    }

    static void Point(Vector3 at)
    {
        Transform finger = Find("LeftHand/LeftIndex")?.transform;
        if (finger != null)
        {
            Vector3 d = at - finger.position;
            // Pitch is negated because a positive X angle tilts forward downward. A target 1 ahead
            // and 1 up gives d = (0, 1, 1), pitch -45° and yaw 0. Straight up gives pitch -90°,
            // the rest pose set in Scene.
            double pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), yaw = Math.Atan2(d.x, d.z);
            finger.rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
        }
    }

    static string Text(Transform t, string path) => Child(t, path)?.GetComponent<TextMeshPro>()?.text;

    static void State()
    {
        // A Plane carrying a pb_Object means the ProBuilder demo is loaded, and only its state is
        // printed.
        pb_Object plane = GameObject.Find("Plane")?.GetComponent<pb_Object>();
        if (plane != null)
        {
            // Gives -1 when no face is exactly blue.
            int blue = Array.FindIndex(plane.faces, f => f.color.Equals(Color.blue));
            Console.WriteLine($"sphere: {GameObject.Find("Sphere").transform.position}, blue face {blue} of {plane.faces.Length}");
            return;
        }
        PlayerCapabilities p = PlayerCapabilities.Instance;
        Transform player = p.transform;
        // The Environment must be the player's first child, as Scene builds it.
        Transform environment = player.GetChild(0);
        Console.WriteLine($"player: position {player.position} rotation {player.eulerAngles} camera {Child(player, "Main Camera").eulerAngles} health {p.health:0.##} experience {p.experience} rank {p.status} spell {p.CurrentSpell}");
        Console.WriteLine($"game: {(GameObject.Find("StartPlatform") != null ? "start screen" : "playing")}, hands {(GameObject.Find("RightHand") != null ? "shown" : "hidden")}, spawner {(GameObject.Find("EnemySpawner").GetComponent<VRSpawner>().enabled ? "on" : "off")}");
        Console.WriteLine($"slots: classical {VRClassicalSpellSlot.Instance?.CurrentSlotSelection}, quantum {VRQuantumSpellSlot.Instance?.CurrentSlotSelection}, inventory {VRInventorySlot.Instance?.CurrentSlotSelection}");

        Transform slots = Child(environment, "Inventory/VRInventorySlot");
        // An item shows as the name of a slot's grandchild, and a slot without one prints "-". At
        // least MAX_SLOTS slot children must exist.
        var items = Enumerable.Range(0, VRInventorySlot.MAX_SLOTS).Select(i => slots.GetChild(i)).Select(s => s.childCount > 0 && s.GetChild(0).childCount > 0 ? s.GetChild(0).GetChild(0).name : "-");
        Transform texts = Child(environment, "Inventory/InventoryInfo/Texts");
        Console.WriteLine($"inventory: {string.Join(", ", items)}; info name '{Text(texts, "Name")}' quality '{Text(texts, "Quality")}'");

        // Every child of EnemySpawner must carry a VREnemy whose healthUI has a Bar child.
        var enemies = GameObject.Find("EnemySpawner").transform.Cast<Transform>().Select(e => e.GetComponent<VREnemy>())
            .Select(e => $"{e.name} at {e.transform.position} health {e.Health}/{e.startHealth} bar {Child(e.healthUI.transform, "Bar").localScale.x:0.##} label {Text(e.healthUI.transform, "Label")}");
        Console.WriteLine("enemies: " + string.Join("; ", enemies));
        var loot = GameObject.Find("VRLoot").transform.Cast<Transform>().Select(b => $"{b.name} at {b.position} [{string.Join(", ", b.Cast<Transform>().Select(i => i.name))}]");
        Console.WriteLine("loot: " + string.Join("; ", loot));

        GameObject question = GameObject.Find("TeleportQuestion(Clone)");
        Console.WriteLine("prompt: " + (question == null ? "none" : "open at " + GameObject.Find("HoverPoint").transform.position));
        // Only the first active VRSubMenu child is named.
        Transform shown = Child(environment, "LeftWristMenu").Cast<Transform>().FirstOrDefault(t => t.name.StartsWith("VRSubMenu") && t.gameObject.activeSelf);
        Console.WriteLine("menu: " + (shown == null ? "none" : shown.name));

        Transform hud = Child(environment, "RightWristMenu");
        // Only cloned children count, which leaves out the SpawnPoint texts.
        var labels = Child(environment, "Experience").Cast<Transform>().Where(t => t.name.EndsWith("(Clone)")).Select(t => t.GetComponent<TextMeshPro>().text);
        Console.WriteLine($"hud: health {Text(hud, "HealthBar(Clone)/HealthText")}, rank {Text(hud, "StatusBar(Clone)/Texts/StatusText")}, experience {Text(hud, "StatusBar(Clone)/Texts/ExperienceText")}; labels [{string.Join(", ", labels)}]");

        var tiles = GameObject.Find("EnvironmentsV2").transform.Cast<Transform>().Where(t => t.name == "Tile(Clone)").Select(t => t.position.z).ToList();
        // DefaultIfEmpty makes both ends 0 when there are no tiles, where Min and Max would throw.
        Console.WriteLine($"tiles: {tiles.Count} from z {tiles.DefaultIfEmpty().Min():0.##} to {tiles.DefaultIfEmpty().Max():0.##}");
    }
}

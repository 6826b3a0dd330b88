using System.Reflection;
using Leap.Unity;
using Leap.Unity.Interaction;
using ProBuilder2.Common;
using TMPro;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Builds in code what the game's scene would hold: the player with its environment, hands and
/// skills, the start platform, the loot, tiles, floor, enemy spawner, test books and the prefabs,
/// wired as the scene's inspector would.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        // Reset comes first, since every new GameObject registers itself with the Engine.
        Engine.Reset();
        GameObject player = Make("Player", null);
        GameObject platform = Make("StartPlatform", null);
        GameObject loot = Make("VRLoot", null);
        GameObject tiles = Make("EnvironmentsV2", null);
        GameObject floor = Make("Floor", null, 0, -0.5f, 0);
        GameObject hoverPoint = Make("HoverPoint", null);
        GameObject spawner = Make("EnemySpawner", null);
        GameObject testBooks = Make("TestBooks", null);
        Make("VRLobbyScene", null).AddComponent<VRLobbyScene>();
        GameObject prefabs = Make("Prefabs", null);
        // Prefabs goes inactive before anything is added under it. AddComponent only awakes
        // behaviours on active objects, and GameObject.Find skips inactive ones, so prefab scripts
        // first run in their clones.
        prefabs.SetActive(false);

        // Prefabs and the assets they carry.
        GameObject book = Make("Book", prefabs);
        book.AddComponent<ItemDisplay>().item = new BookItem { name = "Book", quality = 3 };
        GameObject body = Make("Body", book);
        Box(body, 0.3f);
        GameObject panel = Make("Panel", body);
        // Clones keep each object's own active flag, so every copied book starts with this panel
        // hidden.
        panel.SetActive(false);
        Button("Special", panel);
        Button("Store", panel);
        Button("Demolish", panel);

        GameObject enemy = Make("Enemy", prefabs, 0, 1, 4);
        enemy.tag = "Attackable";
        VREnemy vrEnemy = enemy.AddComponent<VREnemy>();
        // All three drops are the one book prefab.
        vrEnemy.monster = new VRMonster { name = "Goblin", health = 40, minDamage = 50, maxDamage = 150, minExperience = 10, MaxExperience = 20, itemsDroppable = new[] { book, book, book } };
        enemy.AddComponent<VRDamage>();
        enemy.AddComponent<NavMeshAgent>();
        Box(enemy, 2);
        vrEnemy.healthUI = Make("HealthUI", enemy, 0, 0.8f, 0);
        Make("Bar", vrEnemy.healthUI);
        Text("Label", vrEnemy.healthUI);

        string[] spells = { "Fireball", "Iceball", "Thunderball", "Rockball" };
        var projectiles = new GameObject[spells.Length];
        for (int i = 0; i < spells.Length; i++)
        {
            projectiles[i] = Projectile(spells[i], prefabs, 20);
            // Only the four basic spells get a Rigidbody, without gravity. ShadowBall gets none.
            projectiles[i].AddComponent<Rigidbody>().useGravity = false;
        }
        GameObject shadowBall = Projectile("ShadowBall", prefabs, 30);

        GameObject question = Make("TeleportQuestion", prefabs);
        GameObject answers = Make("Answers", question);
        Button("Yes", answers);
        Button("No", answers);

        GameObject tile = Make("Tile", prefabs);
        tile.AddComponent<MeshRenderer>();
        tile.transform.localScale = new Vector3(10, 0.1f, 1.5f);

        GameObject healthBar = Make("HealthBar", prefabs);
        Text("HealthText", healthBar);
        GameObject statusBar = Make("StatusBar", prefabs);
        GameObject statusTexts = Make("Texts", statusBar);
        Text("StatusText", statusTexts);
        Text("ExperienceText", statusTexts);

        GameObject sliderPanel = Make("SliderPanel", prefabs);
        GameObject slider = Make("Slider", prefabs);
        slider.AddComponent<InteractionSlider>();
        GameObject menuButton = Make("Button", prefabs);
        GameObject menuMain = Make("Main", prefabs, 0, 0.05f, 0);
        var subMenus = new GameObject[6];
        for (int i = 0; i < subMenus.Length; i++)
        {
            subMenus[i] = Make("SubMenu" + i, prefabs);
        }

        // The player, its environment, camera, hands and skills.
        var capabilities = player.AddComponent<PlayerCapabilities>();
        capabilities.VRPlayer = player;
        player.AddComponent<Rigidbody>().useGravity = false;
        BoxCollider playerBox = Box(player, 1);
        playerBox.center = new Vector3(0, 1, 0);
        playerBox.size = new Vector3(0.6f, 2, 0.6f);
        player.AddComponent<VRDamagePlayer>();
        PlayerMotor motor = player.AddComponent<PlayerMotor>();

        GameObject environment = Make("Environment", player);
        GameObject intro = Make("Intro", environment);
        Make("Welcome", intro);
        Make("Instructions", intro);

        GameObject inventory = Make("Inventory", environment, -1.5f, 1, -1);
        GameObject slots = Make("VRInventorySlot", inventory);
        // Slots sit 0.3 apart on x, so Slot[3] is at 0.9. They must exist before VRInventorySlot
        // is added, because the player is active and AddComponent awakes the script at once.
        for (int i = 0; i < VRInventorySlot.MAX_SLOTS; i++)
        {
            Box(Make("Slot[" + i + "]", slots, i * 0.3f, 0, 0), 0.1f);
        }
        slots.AddComponent<VRInventorySlot>();
        Make("Title", inventory);
        Make("Background", inventory);
        GameObject info = Make("InventoryInfo", inventory, 0, 0.5f, 0);
        Make("Frame", info);
        GameObject texts = Make("Texts", info);
        Make("NameLabel", texts);
        Make("QualityLabel", texts);
        Text("Name", texts);
        Text("Quality", texts);
        Button("Use", Make("NormalMode", info));
        Make("UsedSlots", inventory);

        GameObject classical = Make("ClassicalSpells", environment, 1.2f, 1, -1);
        // These names are shared by both rows. The quantum row takes the first MAX_SPELL_SELECTION
        // of them, starting with NoneSkill, so that constant may not exceed five.
        string[] slotNames = { "NoneSkill", "Slot[0]", "Slot[1]", "Slot[2]", "Slot[3]" };
        // One colour per name above: NoneSkill white, Slot[0] red, Slot[1] blue, Slot[2] yellow,
        // Slot[3] green.
        Color[] colours = { Color.white, Color.red, Color.blue, new Color(1, 1, 0), new Color(0, 1, 0) };
        for (int i = 0; i < slotNames.Length; i++)
        {
            GameObject slot = Make(slotNames[i], classical, i * 0.3f, 0, 0);
            Box(slot, 0.1f);
            slot.AddComponent<MeshRenderer>().material.color = colours[i];
            Make("Icon", slot);
        }
        // Added after its slots, for the same reason as the inventory.
        classical.AddComponent<VRClassicalSpellSlot>();

        GameObject quantum = Make("QuantumSpells", environment, 1.2f, 1.5f, -1);
        for (int i = 0; i < VRQuantumSpellSlot.MAX_SPELL_SELECTION; i++)
        {
            GameObject slot = Make(slotNames[i], quantum, i * 0.3f, 0, 0);
            Box(slot, 0.1f);
            Make("Frame", slot);
            Make("Spell", slot);
        }
        quantum.AddComponent<VRQuantumSpellSlot>();

        // The player is active, so Awake has already run by the time these fields are set.
        VRMenu menu = Make("LeftWristMenu", environment).AddComponent<VRMenu>();
        menu.SliderPanelUI = sliderPanel;
        menu.Slider = slider;
        menu.Button = menuButton;
        menu.Main = menuMain;
        menu.SubMenuUIs = subMenus;

        VRRightMenu rightMenu = Make("RightWristMenu", environment).AddComponent<VRRightMenu>();
        rightMenu.VRHealthBar = healthBar;
        rightMenu.VRExperienceBar = statusBar;

        GameObject experience = Make("Experience", environment, 0, 2.2f, 1);
        VRExperience vrExperience = experience.AddComponent<VRExperience>();
        vrExperience.SpawnPoints = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Text objects spaced 0.2 apart on x, at 0, 0.2 and 0.4.
            vrExperience.SpawnPoints[i] = Text("SpawnPoint[" + i + "]", experience).gameObject;
            vrExperience.SpawnPoints[i].transform.localPosition = new Vector3(i * 0.2f, 0, 0);
        }

        Button("Quit", environment).gameObject.AddComponent<VRQuitGame>();
        InteractionButton pressA = Button("PressA", environment);
        pressA._OnPress.AddListener(pressA.gameObject.AddComponent<TestScript>().PressA);

        GameObject cam = Make("Main Camera", player, 0, 1.6f, 0);
        cam.tag = "MainCamera";
        // motor.cam is a private field. If it is renamed, GetField returns null and this line
        // throws.
        Set(motor, "cam", cam.AddComponent<Camera>());

        GameObject leftHand = Make("LeftHand", player, -0.5f, 1.2f, 0.3f);
        HandModel hand = leftHand.AddComponent<HandModel>();
        string[] fingers = { "Thumb", "Index", "Middle", "Ring", "Pinky" };
        for (int i = 0; i < fingers.Length; i++)
        {
            // HandModel must provide a fingers array of at least five. Index 1 is the LeftIndex
            // finger that Commands.Point turns.
            hand.fingers[i] = Make("Left" + fingers[i], leftHand, 0, 0, 0.1f).AddComponent<FingerModel>();
        }
        // The index finger rests pointing up, at nothing.
        hand.fingers[1].transform.localRotation = Quaternion.Euler(-90, 0, 0);
        VRFingerTeleport teleport = leftHand.AddComponent<VRFingerTeleport>();
        teleport.VRPlayer = player;
        teleport.HoverPoint = hoverPoint;
        teleport.teleportQuestion = question;
        leftHand.AddComponent<LineRenderer>();

        GameObject rightHand = Make("RightHand", player, 0.5f, 1.2f, 0.3f);
        ExtendedFingerDetector detector = rightHand.AddComponent<ExtendedFingerDetector>();
        GameObject thumb = Make("RightThumb", rightHand, 0, 0, 0.1f);
        // Commands.Touch moves this tip by the path RightHand/bone3, so its name and parent must
        // stay.
        GameObject tip = Make("bone3", rightHand, 0, 0, 0.15f);
        tip.tag = "MainIndex";
        Box(tip, 0.02f);
        GameObject spellSpawn = Make("SpellSpawn", rightHand);

        GameObject skills = Make("Skills", player);
        VRSkill_Basic basic = skills.AddComponent<VRSkill_Basic>();
        basic.objectSpawn = spellSpawn.transform;
        basic.skillGOs = projectiles;
        basic.environment = tiles;
        basic.hand = rightHand;
        VRSkill_Advanced advanced = skills.AddComponent<VRSkill_Advanced>();
        advanced.rightHand = rightHand;
        advanced.leftHand = leftHand;
        advanced.RightThumb = thumb;
        advanced.shadowball = shadowBall;
        advanced.environment = tiles;
        // The "gesture" command activates this detector, which runs SpawnShadow.
        detector.OnActivate.AddListener(advanced.SpawnShadow);

        // The scene's roots.
        VRStartScreenEnvironment start = platform.AddComponent<VRStartScreenEnvironment>();
        start.leftHand = leftHand;
        start.rightHand = rightHand;
        start.EnemySpawner = spawner;
        Box(platform, 1).size = new Vector3(3, 0.2f, 3);
        // The button sits 1 up and 1 forward of the platform.
        InteractionButton startButton = Button("Start", Make("StartMenu", platform, 0, 1, 1));
        startButton._OnPress.AddListener(start.ToggleGame);

        tiles.AddComponent<TileManager>().tilePrefabs = new[] { tile };
        Box(floor, 1).size = new Vector3(1000, 1, 1000);

        VRSpawner vrSpawner = spawner.AddComponent<VRSpawner>();
        vrSpawner.enemies = new[] { enemy, enemy };
        // Starts disabled. State reports this flag as on or off.
        vrSpawner.enabled = false;

        testBooks.AddComponent<TestBooks>().items = new[] { book, book };
    }

    /// <summary>
    /// The ProBuilder demo: a sphere that colours the plane face nearest to it, and a camera.
    /// </summary>
    public static void BuildProBuilder()
    {
        Engine.Reset();
        Make("Sphere", null).AddComponent<HighlightNearestFace>();
        GameObject cam = Make("Main Camera", null);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
    }

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps local values, so the x, y, z given are local to the parent, or
            // world values for a root.
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static BoxCollider Box(GameObject go, float size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(size, size, size);
        return box;
    }

    static TextMeshPro Text(string name, GameObject parent) => Make(name, parent).AddComponent<TextMeshPro>();

    static InteractionButton Button(string name, GameObject parent) => Make(name, parent).AddComponent<InteractionButton>();

    static GameObject Projectile(string name, GameObject parent, int damage)
    {
        GameObject go = Make(name, parent);
        Box(go, 0.2f);
        // Damage is 20 for the basic spells and 30 for ShadowBall.
        go.AddComponent<VRSkillDisplay>().skill = new VRSkill { name = name, damage = damage };
        return go;
    }

    /// <summary>
    /// Sets a [SerializeField] private field, as the inspector does.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // With these flags, a private field declared on a base class of target is not found.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}

// The Unity host's part: builds each scene's GameObjects, sets the scripts' public fields as the
// inspector would, calls their Unity messages and prints what came of it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Eleven names of road pieces; each becomes an inactive child "StraightTile" plus the digits
    /// under the tile prefab. CityTests reads digit i as "1" when GetPortalInfo(i) is not 0.
    /// </summary>
    public static readonly string[] RoadPieces = { "1010", "0101", "0111", "0011", "1011", "1001", "1101", "1100", "1111", "1110", "0110" };

    public static void Main()
    {
        PlayCity();
        PlayTitle("Tablet", true);
        PlayTitle("Amazon AFTB", false);
        PlayEquipment();
    }

    // ---- City scene

    public static TileControl BuildCityScene()
    {
        // The prefab root carries the CityTile script, and the pieces become its children, so
        // every spawned copy gets its own set of pieces.
        GameObject tile = new GameObject("CityTile");
        tile.AddComponent<CityTile>();
        foreach (string digits in RoadPieces)
        {
            GameObject piece = new GameObject("StraightTile" + digits);
            // Copy keeps activeSelf, so a freshly instantiated tile starts with no piece shown
            // until its CityTile shows one.
            piece.SetActive(false);
            piece.transform.parent = tile.transform;
        }
        TileControl control = new GameObject("TileControl").AddComponent<TileControl>();
        // The tile prefab is the root Transform, and ObjectPool keys its pool by the root's
        // GameObject.
        control.tilePrefab = tile.transform;
        control.protoEnemy = new GameObject("ProtoEnemy").AddComponent<ProtoEnemy>();
        control.protoPlayer = new GameObject("ProtoPlayer").AddComponent<ProtoPlayer>();
        return control;
    }

    /// <summary>
    /// The names of the tile's road pieces that are shown.
    /// </summary>
    public static string ShownPiece(Transform tile)
    {
        // Every name must be a direct child, as BuildCityScene makes them, or Find gives null and
        // the lookup fails. For example, a tile that shows only piece 1010 gives
        // "StraightTile1010".
        return string.Join(", ", RoadPieces.Select(digits => "StraightTile" + digits).Where(name => tile.Find(name).gameObject.activeSelf));
    }

    static void PrintTile(string what, Transform tile)
    {
        CityTile city = tile.GetComponent<CityTile>();
        // The label is left-aligned in 14 characters, and the portals print as four numbers from
        // GetPortalInfo(0) to GetPortalInfo(3). An inactive tile also gets "nothing, recycled"
        // after its list of shown pieces.
        Console.WriteLine("  {0,-14} at {1}, portals [{2}], shows {3}{4}", what, tile.position,
            string.Join(" ", Enumerable.Range(0, 4).Select(city.GetPortalInfo)), ShownPiece(tile),
            tile.gameObject.activeSelf ? "" : "nothing, recycled");
    }

    /// <summary>
    /// The tiles linked behind the tile's open exits.
    /// </summary>
    static IEnumerable<Transform> ExitTiles(Transform tile)
    {
        CityTile city = tile.GetComponent<CityTile>();
        // Exit ids come from GetExitID for each index below GetNumExits. Tiles not yet linked come
        // back null and are dropped, so before CheckCreateExits this can be empty.
        return Enumerable.Range(0, city.GetNumExits()).Select(i => city.GetExitTile(city.GetExitID(i))).Where(exit => exit != null);
    }

    static void PlayCity()
    {
        Console.WriteLine("== City scene");
        TileControl control = BuildCityScene();
        // The stub's SendMessage calls any parameterless Start on the object's scripts. The tests
        // show that afterwards the first tile is on both protoEnemy and protoPlayer.
        control.gameObject.SendMessage("Start");
        Transform first = control.protoEnemy.currentTile;
        PrintTile("first tile", first);

        // As CityTests shows, this links one tile behind each open exit of the first tile.
        control.CheckCreateExits(first);
        CityTile firstCity = first.GetComponent<CityTile>();
        // Holding the first tile and its exits lets the output show these same transforms after
        // recycling, and lets the last loop tell reused tiles from new ones.
        List<Transform> grown = new List<Transform> { first };
        foreach (Transform exit in ExitTiles(first))
        {
            PrintTile("exit", exit);
            grown.Add(exit);
        }

        // The tests show this returns one of the tiles that CheckCreateExits just linked.
        Transform firstStep = control.GetRandomExitTile(first);
        PrintTile("enemy step 1", firstStep);
        Transform enemyTile = firstStep;
        // Steps 2 and 3 walk on from tiles whose exits were not created beforehand, so
        // GetRandomExitTile creates and links the next tile itself.
        for (int step = 2; step <= 3; step++)
        {
            enemyTile = control.GetRandomExitTile(enemyTile);
            PrintTile("enemy step " + step, enemyTile);
        }

        Console.WriteLine("  recycling the first tile and its exits, keeping the enemy's first step");
        // Everything from the first tile through its exits is recycled except firstStep and the
        // tiles beyond it. ObjectPool deactivates the recycled instances and keeps them for later
        // spawns.
        firstCity.DestroyTileAndExitTiles(firstStep);
        foreach (Transform tile in grown) PrintTile(tile == first ? "first tile" : "exit", tile);

        // Spawn reactivates the most recently recycled instance before it instantiates anything,
        // so some of these exits can be the transforms recycled above.
        control.CheckCreateExits(enemyTile);
        foreach (Transform exit in ExitTiles(enemyTile)) PrintTile(grown.Contains(exit) ? "reused tile" : "new tile", exit);
    }

    // ---- Title scene

    static IEnumerable<FieldInfo> TransformFields()
    {
        // GetFields() returns only public fields. StartTitle and PrintTitle both go through this
        // filter, so they work on the same set.
        return typeof(TitleScreen).GetFields().Where(field => field.FieldType == typeof(Transform));
    }

    /// <summary>
    /// Loads the title scene on that device and starts it.
    /// </summary>
    public static TitleScreen StartTitle(string deviceModel, bool signedIn)
    {
        // These stub statics have to be set before Start, since the scene reads them there.
        SystemInfo.deviceModel = deviceModel;
        AGSClient.isSignedIn = signedIn;
        // The previous scene's handlers go with it.
        AGSClient.ServiceReadyEvent = null;
        // The stub's AGSClient keeps its ready flag across scenes, so a later Init while signed in
        // fires no second ready event.
        AGSClient.ServiceNotReadyEvent = null;
        GameObject obj = new GameObject("TitleScreen");
        // Without an AudioSource, the component's audio property gives null, and PrintTitle reads
        // the clips played from it.
        obj.AddComponent<AudioSource>();
        TitleScreen title = obj.AddComponent<TitleScreen>();
        title.buttonSound = new AudioClip { name = "ButtonSound" };
        title.nguiBestScore = new GameObject("BestScoreLabel").AddComponent<UILabel>();
        // Each Transform field gets its own active GameObject named after the field, which is how
        // PrintTitle lists the shown fields by name.
        foreach (FieldInfo field in TransformFields()) field.SetValue(title, new GameObject(field.Name).transform);
        // Start runs only after every field is set, as it would after the inspector's values load.
        obj.SendMessage("Start");
        return title;
    }

    /// <summary>
    /// One frame with the key pressed.
    /// </summary>
    public static void Press(TitleScreen title, KeyCode key)
    {
        // The key is down for exactly one Update. keysHeld stays empty, so GetKey is false for it.
        Input.keysDown.Add(key);
        title.gameObject.SendMessage("Update");
        // Clearing the key stops the next Update from seeing it pressed again.
        Input.keysDown.Clear();
    }

    static void PrintTitle(string what, TitleScreen title)
    {
        // An unloaded level prints as "none". The sound count covers every clip played on this
        // object since it was created.
        Console.WriteLine("  {0}: shows {1}; label \"{2}\"; level {3}; sounds {4}", what,
            string.Join(", ", TransformFields().Where(field => ((Transform)field.GetValue(title)).gameObject.activeSelf).Select(field => field.Name)),
            title.nguiBestScore.text, Application.loadedLevelName ?? "none", title.audio.playedClips.Count);
    }

    static void PlayTitle(string deviceModel, bool signedIn)
    {
        Console.WriteLine("== Title scene on {0}, {1}", deviceModel, signedIn ? "signed in" : "not signed in");
        // The level name is a static, so it is reset here; otherwise the previous run's loaded
        // level would show.
        Application.loadedLevelName = null;
        // The stub's data map is one static, and Set keeps only a higher number, so "myHighNumber"
        // holds at least 1200 in both runs.
        AGSWhispersyncClient.GetGameData().GetHighestNumber("myHighNumber").Set(1200);
        TitleScreen title = StartTitle(deviceModel, signedIn);
        PrintTitle("start", title);
        Press(title, KeyCode.DownArrow);
        PrintTitle("Down", title);
        if (signedIn)
        {
            Press(title, KeyCode.JoystickButton0);
            Console.WriteLine("  button 0 on Leaderboard: overlays opened {0}", AGSLeaderboardsClient.overlaysShown);
            Press(title, KeyCode.UpArrow);
            PrintTitle("Up", title);
        }
        Press(title, KeyCode.JoystickButton0);
        PrintTitle("button 0 on Play", title);
    }

    // ---- Equipment scene

    public class EquipmentScene
    {
        public GameObject hero = new GameObject("Hero");
        public EquipRandomItem button = new GameObject("RandomItemButton").AddComponent<EquipRandomItem>();
        public UIItemStorage storage = new GameObject("Storage").AddComponent<UIItemStorage>();
        /// <summary>
        /// Two storage slots, indexes 0 and 1, are filled in by BuildEquipmentScene.
        /// </summary>
        public UIStorageSlot[] storageSlots = new UIStorageSlot[2];
        public InvEquipment equipment = new GameObject("Equipment").AddComponent<InvEquipment>();
        /// <summary>
        /// One equipment slot per Slot value from 1 to 4, Head through Shield; None gets no slot.
        /// </summary>
        public UIEquipmentSlot[] equipmentSlots = new UIEquipmentSlot[4];
        public InvAttachmentPoint point = new GameObject("WeaponPoint").AddComponent<InvAttachmentPoint>();
        public GameObject[] prefabs = { new GameObject("Sword"), new GameObject("Axe") };
    }

    /// <summary>
    /// A database of four items, one of each slot, and the scene's objects wired to it.
    /// </summary>
    public static EquipmentScene BuildEquipmentScene()
    {
        InvDatabase database = new InvDatabase();
        for (int id = 1; id <= 4; id++)
        {
            // Item n goes in Slot n and comes in levels n to 10n. For example, item 3 is a Weapon
            // with levels 3 to 30.
            database.items.Add(new InvBaseItem { id = id, slot = (InvBaseItem.Slot)id, minItemLevel = id, maxItemLevel = 10 * id });
        }
        // The database list and the dragged item are statics, so both are reset; FindByID then
        // sees only this database, and the hand starts empty.
        InvDatabase.list = new List<InvDatabase> { database };
        UIItemSlot.draggedItem = null;

        EquipmentScene scene = new EquipmentScene();
        // Id 99 is in no database, so FindByID gives null for it.
        scene.hero.AddComponent<EquipItems>().itemIDs = new[] { 3, 99 };
        scene.button.equipment = scene.equipment;
        for (int i = 0; i < scene.storageSlots.Length; i++)
        {
            scene.storageSlots[i] = new GameObject("StorageSlot" + i).AddComponent<UIStorageSlot>();
            scene.storageSlots[i].storage = scene.storage;
            scene.storageSlots[i].slot = i;
        }
        for (int i = 0; i < scene.equipmentSlots.Length; i++)
        {
            scene.equipmentSlots[i] = new GameObject("EquipmentSlot" + (i + 1)).AddComponent<UIEquipmentSlot>();
            scene.equipmentSlots[i].equipment = scene.equipment;
            scene.equipmentSlots[i].slot = (InvBaseItem.Slot)(i + 1);
        }
        scene.point.slot = InvBaseItem.Slot.Weapon;
        // Children keep their local positions, so anything attached to the point reports a world
        // position offset by (1, 2, 3).
        scene.point.transform.position = new Vector3(1, 2, 3);
        return scene;
    }

    static string Describe(InvGameItem item)
    {
        return item == null ? "-" : string.Format("item {0} ({1}, {2}, level {3})", item.baseItem.id, item.baseItem.slot, item.quality, item.itemLevel);
    }

    static void PrintEquipment(string what, EquipmentScene scene)
    {
        Console.WriteLine("  {0}: hero wears {1}; equipment holds {2}; storage holds {3} | {4}; hand holds {5}", what,
            Worn(scene.hero.GetComponent<InvEquipment>()), Worn(scene.equipment),
            Describe(scene.storage.GetItem(0)), Describe(scene.storage.GetItem(1)), Describe(UIItemSlot.draggedItem));
    }

    static string Worn(InvEquipment equipment)
    {
        if (equipment == null) return "-";
        // Items are listed in Slot order and empty slots are skipped. The hero shows "-" when it
        // has no InvEquipment.
        return string.Join(", ", Enum.GetValues<InvBaseItem.Slot>().Select(equipment.GetItem).Where(item => item != null).Select(Describe));
    }

    static void PlayEquipment()
    {
        Console.WriteLine("== Equipment scene");
        EquipmentScene scene = BuildEquipmentScene();
        // Before the hero starts, storage index 0 holds a level-7 Body item and the equipment's
        // Body slot holds a level-12 one.
        scene.storage.Replace(0, new InvGameItem(2, InvDatabase.FindByID(2)) { itemLevel = 7 });
        scene.equipment.Replace(InvBaseItem.Slot.Body, new InvGameItem(2, InvDatabase.FindByID(2)) { itemLevel = 12 });
        scene.hero.SendMessage("Start");
        PrintEquipment("after EquipItems starts with ids 3 and 99", scene);
        scene.button.gameObject.SendMessage("OnClick");
        PrintEquipment("after a click on the random item button", scene);
        scene.storageSlots[0].gameObject.SendMessage("OnClick");
        PrintEquipment("after a click on storage slot 0", scene);
        // Index 1 is the Body slot, because equipment slot i holds Slot i + 1.
        scene.equipmentSlots[1].gameObject.SendMessage("OnClick");
        PrintEquipment("after a click on the Body equipment slot", scene);

        // Attaching Sword twice, then Axe, then nothing shows what the point keeps at each step.
        foreach (GameObject prefab in new[] { scene.prefabs[0], scene.prefabs[0], scene.prefabs[1], null })
        {
            GameObject child = scene.point.Attach(prefab);
            // This finds the point's direct child named after either prefab, Sword first.
            Transform held = scene.prefabs.Select(p => scene.point.transform.Find(p.name)).FirstOrDefault(t => t != null);
            Console.WriteLine("  attach {0}: point holds {1}", prefab == null ? "nothing" : prefab.name,
                held == null ? "nothing" : held.gameObject.name + " at " + held.position + (held == child.transform ? ", the copy returned" : ""));
        }
    }
}

// Plays the host's part: builds the tavern that Unity's scene would hold, runs its frames,
// hands in the keys read from standard input and prints what the screen would show.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

// Open builds the whole scene and ends by calling Awake, so the barrels and tables listed below
// already exist.
Tavern.Open();
foreach (Barrel barrel in Object.FindObjectsOfType<Barrel>())
{
    System.Console.WriteLine(barrel.name + " (" + barrel.beerType.beerName + ") at " + barrel.transform.position);
}
foreach (Table table in Object.FindObjectsOfType<Table>())
{
    System.Console.WriteLine(table.name + " at " + table.transform.position);
}
string line;
while ((line = System.Console.ReadLine()) != null)
{
    Tavern.Play(line);
    System.Console.WriteLine(Tavern.Screen());
}

public static class Tavern
{
    static Dictionary<char, KeyCode> keys = new Dictionary<char, KeyCode> { { 'w', KeyCode.W }, { 'a', KeyCode.A }, { 's', KeyCode.S }, { 'd', KeyCode.D } };

    public static void Open()
    {
        // Destroys whatever an earlier Open built and resets time scale, input axes and loaded
        // prefabs, so Open can run again in the same process.
        Engine.Clear();
        GameObject canvas = Make("Canvas", Vector3.zero, null);
        GameObject managerObject = Make("GameManager", Vector3.zero, null);
        managerObject.AddComponent<AudioSource>();
        GameManager manager = managerObject.AddComponent<GameManager>();
        manager.canvas = canvas.AddComponent<Canvas>();
        manager.scoreText = Make("ScoreText", Vector3.zero, canvas.transform).AddComponent<Text>();
        manager.moneyText = Make("MoneyText", Vector3.zero, canvas.transform).AddComponent<Text>();
        manager.player = Make("Player", Vector3.up, null);
        manager.player.AddComponent<AudioSource>();
        manager.player.AddComponent<Player>();
        Make("PlayerSpawn", Vector3.zero, null);
        Make("CustomerSpawn", new Vector3(0, 0, -16), null);
        Make("Customers", Vector3.zero, null);
        GameObject start = Make("CameraStart", new Vector3(0, 10, -10), null);
        Make("Camera", start.transform.position, null).AddComponent<CameraControl>().startPos = start;

        // Two tables at z -2 and 2, each with a chair and a table spot 0.5 to either side in z.
        for (int i = 0; i < 2; i++)
        {
            GameObject tableObject = Make("Table" + i, new Vector3(3, 0, i * 4 - 2), null);
            tableObject.AddComponent<AudioSource>();
            Table table = tableObject.AddComponent<Table>();
            for (int side = -1; side <= 1; side += 2)
            {
                table.chairs.Add(Make("Chair", tableObject.transform.position + new Vector3(1.5f, 0, side * 0.5f), tableObject.transform));
                table.chairs[table.chairs.Count - 1].AddComponent<Chair>();
                table.tableSpots.Add(Make("TableSpace", tableObject.transform.position + new Vector3(0.5f, 0, side * 0.5f), tableObject.transform));
                table.tableSpots[table.tableSpots.Count - 1].AddComponent<TableSpace>();
            }
        }

        // One barrel per beer file, in file-name order, two units apart: three beers sit at z -2,
        // 0 and 2.
        BeerType[] beers = Resources.LoadAll<BeerType>("ScriptableObjects/Beer");
        for (int i = 0; i < beers.Length; i++)
        {
            GameObject barrelObject = Make(beers[i].beerName + "Barrel", new Vector3(-3, 0, i * 2 - 2), null);
            barrelObject.AddComponent<MeshRenderer>();
            barrelObject.AddComponent<AudioSource>();
            Barrel barrel = barrelObject.AddComponent<Barrel>();
            barrel.beerType = beers[i];
            barrel.tap = Make("Tap", barrelObject.transform.position + Vector3.up, barrelObject.transform);
        }

        // Register takes each prefab and its children out of the scene, so only clones made by
        // Instantiate are found or updated.
        foreach (string goblin in new[] { "Goblin", "ClothedGoblin", "PantsedGoblin" })
        {
            GameObject prefab = Make(goblin, Vector3.zero, null);
            prefab.AddComponent<MeshRenderer>();
            prefab.AddComponent<NavMeshAgent>();
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<Customer>();
            Make("Clothes", Vector3.zero, prefab.transform).AddComponent<MeshRenderer>();
            Resources.Register("Prefabs/Customers/" + goblin, prefab);
        }
        foreach (string bubble in new[] { "DrinkBubble", "GoodBubble", "BadBubble" })
        {
            GameObject prefab = Make(bubble, Vector3.zero, null);
            prefab.AddComponent<MeshRenderer>();
            Resources.Register("Prefabs/" + bubble, prefab);
        }
        GameObject cup = Make("Cup", Vector3.zero, null);
        cup.AddComponent<MeshRenderer>();
        cup.AddComponent<Cup>();
        Make("Beer", Vector3.up * 0.1f, cup.transform).AddComponent<MeshRenderer>();
        Resources.Register("Prefabs/Cup", cup);

        // Comes last so Awake sees every object and every registered prefab.
        Engine.Load();
    }

    static GameObject Make(string name, Vector3 position, Transform parent)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.transform.position = position;
        return gameObject;
    }

    public static void Play(string line)
    {
        // A line that parses as a number runs that many seconds; any other line is read as keys,
        // so a line of digits never acts as keys.
        if (float.TryParse(line, out float seconds))
        {
            Run(seconds);
            return;
        }
        foreach (char key in line)
        {
            // z and x hold the Vertical2 axis at 1 or -1 until the line ends, through the extra
            // second below.
            if (key == 'z' || key == 'x')
                Input.axes["Vertical2"] = key == 'z' ? 1 : -1;
            if (keys.ContainsKey(key))
                Input.keysDown.Add(keys[key]);
            // n clicks the button on every open day-end panel.
            foreach (DayEndUI panel in Object.FindObjectsOfType<DayEndUI>())
            {
                if (key == 'n')
                    panel.button.onClick.Invoke();
            }
            // One frame per character: pressed keys are cleared after each frame, so each key acts
            // once.
            Engine.Frame(1f / 60);
        }
        Run(1);
        Input.axes.Clear();
    }

    public static void Run(float seconds)
    {
        // The frame count rounds up: 0.5 s gives 30 frames, 0.01 s gives 1, and zero or less gives
        // none.
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            Engine.Frame(1f / 60);
        }
    }

    public static string Screen()
    {
        // Throws if the scene holds no GameManager.
        GameManager manager = Object.FindObjectsOfType<GameManager>()[0];
        string screen = manager.scoreText.text + "  " + manager.moneyText.text + "\nPlayer at " + manager.player.transform.position;
        foreach (Hand hand in manager.player.GetComponent<Player>().hands)
        {
            screen += hand.full ? " [" + ((Cup)hand.sellable).beerType.beerName + "]" : " [ ]";
        }
        foreach (Customer customer in GameManager.CustomerManager.customers)
        {
            screen += "\n" + customer.name + " at " + customer.transform.position + (customer.order == null ? "" : " asks for " + customer.order.beerName);
        }
        foreach (DayEndUI panel in Object.FindObjectsOfType<DayEndUI>())
        {
            screen += "\n" + panel.text.text;
        }
        return screen + "\nCamera at " + Object.FindObjectsOfType<CameraControl>()[0].transform.position;
    }
}

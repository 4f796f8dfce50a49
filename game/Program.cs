/*
 * Runs the game as a text-driven loop over the stub engine. Start registers builders for the menu
 * and game scenes and queues the menu. Each input line then goes through Run, which applies one
 * command, advances fixed 0.02-second frames and returns the visible labels. Both scene builders
 * replace the shared buttons table, so the names a "tap" accepts are those of the scene built
 * last. The game scene is wired by hand: a car, a camera carrying the generation and removal
 * points, a generator fed with inactive templates, traffic, and a manager with hidden menus.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Program
{
    const float frame = 0.02f;
    static Dictionary<string, Action> buttons = new Dictionary<string, Action>();

    static void Main()
    {
        Start();
        string line;
        // Stops at end of input, or once a quit was requested, which is checked before each read.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static void Start()
    {
        // The menu builder creates the menu manager and exposes its play button under the name
        // "play".
        Engine.scenes["menu"] = () => buttons = new Dictionary<string, Action> { ["play"] = new GameObject("menuManager").AddComponent<menuManager>().playButton };
        Engine.scenes["scene"] = Scene;
        // This only queues the load; the Frame below builds the menu and runs its first Awake,
        // Start and Update.
        SceneManager.LoadScene("menu");
        Engine.Frame(frame);
    }

    public static string Run(string line)
    {
        // The appended space makes words[1] exist even for a one-word line: "wait" splits into
        // "wait" and an empty word, whose failed parse leaves number at 0.
        string[] words = (line + " ").Split(' ');
        float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
        // Only "wait" runs several frames: "wait 1.02" gives 51 frames and "wait 0" gives none.
        // Every other command, known or not, runs one frame.
        int frames = words[0] == "wait" ? (int)Math.Round(number / frame) : 1;
        if (words[0] == "tilt")
        {
            Input.acceleration = new Vector3(number, 0, 0);
            // Tilt stays in Input.acceleration, so setting it runs no frame; it acts in later
            // frames until it is set again.
            frames = 0;
        }
        else if (words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
        {
            // The key holds only for the one frame that follows, since Engine.Frame clears it at
            // the end.
            Input.key = key;
        }
        else if (words[0] == "tap" && buttons.ContainsKey(words[1]))
        {
            // The action runs before the frame, so any scene load it queues is built at the start
            // of that frame.
            buttons[words[1]]();
        }
        for (int i = 0; i < frames && !Application.quit; i++)
        {
            Engine.Frame(frame);
        }
        // Lists each Text whose object is active in the hierarchy, so labels under a hidden menu
        // are left out.
        return string.Join(" | ", Engine.Active<Text>().Select(t => t.text));
    }

    static void Scene()
    {
        GameObject car = Car(new GameObject("car"));
        car.AddComponent<AudioSource>();
        carController controller = car.AddComponent<carController>();
        controller.speedText = Label("speed");
        controller.distanceText = Label("distance");

        // The generation point and dp are children of the camera, so they move with it, 60 ahead
        // of it and 10 behind it in z.
        GameObject camera = Spawner("camera", 0, 3, -5.5f);
        camera.AddComponent<cameraController>().car = car.transform;
        GameObject generationPoint = Spawner("generationPoint", 0, 0, 60, camera);
        Spawner("dp", 0, 0, -10, camera);

        objectGenerator generator = new GameObject("objectGenerator").AddComponent<objectGenerator>();
        generator.generationPoint = generationPoint;
        // Each template is made inactive by Prefab at its fixed x, so it takes no part in frames
        // until it is copied.
        generator.roads = new[] { Prefab("road", 0) };
        generator.roadSpawner = Spawner("roadSpawner", 0, 0, -20);
        generator.roadSide = new[] { Prefab("roadSide", 0) };
        generator.roadSideSpawner = Spawner("roadSideSpawner", 8, 0, -20);
        generator.bariyerler = new[] { Prefab("barrier", 0) };
        // The barrier template gets a thin box, 0.5 wide and 10 long, so its copies can collide
        // with the car.
        generator.bariyerler[0].AddComponent<BoxCollider>().size = new Vector3(0.5f, 1, 10);
        generator.bariyerSpawn = Spawner("bariyerSpawn", 6, 0, -20);
        generator.buildings = new[] { Prefab("building", -15) };
        generator.buildingSpawner = Spawner("buildingSpawner", 0, 0, -30);
        generator.buildingsRight = new[] { Prefab("buildingRight", 15) };
        generator.buildingSpawnerRight = Spawner("buildingSpawnerRight", 0, 0, -30);

        GameObject traffic = Spawner("trafficGenerator", 0, 0, 20);
        traffic.AddComponent<Rigidbody>();
        trafficGenerator trafficGenerator = traffic.AddComponent<trafficGenerator>();
        trafficGenerator.generationPoint = generationPoint;
        trafficGenerator.linePos = new[] { -2.5f, 0, 2.5f };
        trafficGenerator.generalTrafficSpeed = 5;
        GameObject trafficCar = Car(Prefab("trafficCar", 0));
        trafficCar.tag = "trafficCars";
        trafficCar.AddComponent<trafficController>().trafficCarsSpeed = 5;
        trafficGenerator.cars = new[] { trafficCar };

        gameManager manager = new GameObject("gameManager").AddComponent<gameManager>();
        manager.pauseMenu = new GameObject("pauseMenu");
        Label("paused", manager.pauseMenu).text = "PAUSED";
        // Both menus start hidden, which keeps their labels out of Run's output until they are
        // shown.
        manager.pauseMenu.SetActive(false);
        manager.gameOverMenu = new GameObject("gameOverMenu");
        manager.yourScoreText = Label("yourScore", manager.gameOverMenu);
        manager.bestScoreText = Label("bestScore", manager.gameOverMenu);
        manager.gameOverMenu.SetActive(false);
        // Pause and resume share this action. It calls both manager methods in order, then shows
        // the pause menu only if gameManager.pauseBool is set.
        Action pause = () =>
        {
            manager.pauseButton();
            manager.resumeButton();
            manager.pauseMenu.SetActive(gameManager.pauseBool);
        };
        // Replaces the menu's table, so "play" is no longer accepted in this scene.
        buttons = new Dictionary<string, Action> { ["pause"] = pause, ["resume"] = pause, ["again"] = manager.playAgainButton, ["menu"] = manager.menuButton };
    }

    static GameObject Spawner(string name, float x, float y, float z, GameObject parent = null)
    {
        GameObject spawner = new GameObject(name);
        // The parent is set before the position, so the position is taken as local to the parent
        // when there is one.
        spawner.transform.parent = parent?.transform;
        spawner.transform.localPosition = new Vector3(x, y, z);
        return spawner;
    }

    static GameObject Car(GameObject car)
    {
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        return car;
    }

    static GameObject Prefab(string name, float x)
    {
        GameObject prefab = Spawner(name, x, 0, 0);
        prefab.AddComponent<objectDestroyer>();
        prefab.SetActive(false);
        return prefab;
    }

    static Text Label(string name, GameObject parent = null) => Spawner(name, 0, 0, 0, parent).AddComponent<Text>();
}

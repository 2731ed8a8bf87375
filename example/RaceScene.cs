/*
 * Builds the race level and the car prefab in code and registers both under their keys. Race
 * creates the game controller with four start points, a four-point track, a road and one wall,
 * then the race UI with its HUD, and a camera. Car assembles a car object from its body, collider,
 * sounds and shadow children. Part is the shared helper that makes a named child at a local
 * position.
 */
using UnityEngine;

// The race level and the car prefab that GameController spawns from.
public static partial class Scenes
{
    static partial void RegisterRace()
    {
        Engine.scenes["Race"] = Race;
        Engine.prefabs["Prefabs/Car"] = Car;
    }

    static GameObject Part(Transform parent, string name, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    public static void Race()
    {
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        game.gameObject.AddComponent<Timer>();
        // (i % 2) * 6 - 3 picks x = -3 or 3, and each row steps back 8 units: i=0 gives (-3,0,-8),
        // 1 gives (3,0,-8), 2 gives (-3,0,-16) and 3 gives (3,0,-16).
        for (int i = 0; i < 4; i++) Part(game.startPoints, "Start" + i, new Vector3(i % 2 * 6 - 3, 0, -8 - 8 * (i / 2)));

        GameObject track = new GameObject("Track");
        // The points mark the corners of a 100 by 200 rectangle.
        foreach (Vector3 p in new[] { Vector3.zero, new Vector3(0, 0, 200), new Vector3(100, 0, 200), new Vector3(100, 0, 0) })
            Part(track.transform, "Point", p);
        track.AddComponent<PointsGizmos>();
        track.AddComponent<TrackController>();
        BoxCollider road = Part(null, "Road", Vector3.zero).AddComponent<BoxCollider>();
        // Register names layer 8 "Track".
        road.gameObject.layer = 8;
        // The box spans x -30..130 and z -30..230 with its top face at y = 0, so it covers the
        // track rectangle with 30 units to spare on each side.
        road.center = new Vector3(50, -0.5f, 100);
        road.size = new Vector3(160, 1, 260);
        // With a size x of 1 at x = -31, the wall spans x -31.5..-30.5, just outside the road's
        // left edge, and y 0..2.
        BoxCollider wall = Part(null, "Wall", new Vector3(-31, 1, 100)).AddComponent<BoxCollider>();
        wall.size = new Vector3(1, 2, 260);

        UIControl ui = new GameObject("UIControl").AddComponent<UIControl>();
        ui.pauseWindow.AddComponent<TextMesh>().text = "PAUSED";
        ui.pauseWindow.SetActive(false);
        ui.menuButton.AddComponent<TextMesh>().text = "||";
        ui.raceFinishedOverlay.Show(false);
        PlayerHUD hud = ui.gameStatus;
        hud.wrongWayDisplay.display.text = "WRONG WAY";
        hud.resetButton.AddComponent<TextMesh>().text = "RESET";
        hud.nitroDisplay.bars = new[] { Part(hud.nitroDisplay.transform, "Bar", Vector3.zero).transform };
        hud.nitroDisplay.barMats = new[] { new Material("NitroBar") };
        hud.nitroDisplay.barMats[0].SetFloat("_ColorAmp", 1);

        GameObject cam = new GameObject("Camera");
        // Components are added while the object is inactive, so their Awake runs only at
        // SetActive(true), after cullingDistances has been filled in.
        cam.SetActive(false);
        cam.AddComponent<Camera>();
        cam.AddComponent<FollowCamera>();
        float[] cull = new float[32];
        // Only entry 30, the layer Register names "Car", gets a distance; the other 31 entries
        // stay zero.
        cull[30] = 150;
        cam.AddComponent<CameraCullingDistanceAdjuster>().cullingDistances = cull;
        cam.AddComponent<SceneViewCameraFollower>();
        cam.AddComponent<CarDebug>();
        cam.SetActive(true);
    }

    static GameObject Car()
    {
        GameObject car = new GameObject("Car");
        // The car stays inactive during assembly, so its components wake only after every child
        // and material below exists.
        car.SetActive(false);
        car.AddComponent<Rigidbody>();
        car.AddComponent<Car>();
        car.AddComponent<Drivetrain>();
        car.AddComponent<Nitro>();
        car.AddComponent<Wheels>();
        car.AddComponent<Sensors>();
        CarMaterials materials = car.AddComponent<CarMaterials>();
        materials.lightsRenderer.material.SetColor("_TintColor", Color.red);
        materials.brakeLightsAlpha = 1;
        materials.colorMaterials = new[] { new Material("Paint") };
        MeshRenderer body = Part(car.transform, "Body", Vector3.zero).AddComponent<MeshRenderer>();
        body.material = new Material(materials.colorMaterials[0]);
        materials.colorRenderers = new Renderer[] { body };
        GameObject collider = Part(car.transform, "Collider", Vector3.zero);
        collider.layer = 30;
        collider.AddComponent<MeshCollider>();
        collider.AddComponent<CarCollider>();
        CarSounds sounds = Part(car.transform, "Sounds", Vector3.zero).AddComponent<CarSounds>();
        foreach (CarSoundSource loop in new[] { sounds.engineSource, sounds.engineIdleSource, sounds.skidSource, sounds.nitroSource.idle }) loop.Looping = true;
        GameObject shadow = Part(car.transform, "Shadow", Vector3.zero);
        shadow.AddComponent<Projector>();
        shadow.AddComponent<CarShadow>().SetForCar(car.transform);
        car.SetActive(true);
        return car;
    }
}

/*
 * On-screen debug panel for one selected car. Init caches the GameController's car list. SetFor
 * then points the panel, the cameras, the minimap and the HUD at a car. OnGUI draws its HP, nitro,
 * ground and drivetrain state with buttons to repair, refill nitro and toggle drift and wall
 * avoidance. The "<" and ">" buttons cycle through the cars with wraparound. Both Init and SetFor
 * must run before OnGUI, because it reads the cached components without null checks.
 */
using UnityEngine;

public class CarDebug : MonoBehaviour 
{
    Drivetrain dt;
    Nitro nitro;
    Sensors sensors;
    Wheels wheels;
    Car car;
    CarController controller;
    public FollowCamera cam;

    Car[] cars;
    int currentCarIndex;

    /// <summary>
    /// One text entry per car, parallel to cars, showing each car's AfterRestartCheck counter.
    /// </summary>
    private string[] trigCntCar;

	void Start () {}

    public void Init()
    {
        cars = GameController.instance.cars;
        trigCntCar = new string[cars.Length];
        for(int i=0; i< trigCntCar.Length; i++)
        {
            trigCntCar[i] = "0";
        }
    }
    public void SetFor (int index) {
        // The car is picked by currentCarIndex, which the arrow buttons update before calling
        // this.
        car = cars[currentCarIndex];
        dt = car.GetComponent<Drivetrain>();
        nitro = car.GetComponent<Nitro>();
        sensors = car.GetComponent<Sensors>();
        wheels = car.GetComponent<Wheels>();
        controller = car.GetComponent<CarController>();
        GetComponent<SceneViewCameraFollower>().SetTarget(car.transform);
        // Falls back to the shared FollowCamera when none is set in the inspector.
        if (cam == null) cam = FollowCamera.instance;
        cam.SetTarget(car);
        if (MinimapCam.instance) MinimapCam.instance.SetTarget(car.transform);
        PlayerHUD.instance.SetTarget(car);
    }
    
    void OnGUI () 
    {
        GUI.Box(new Rect(Screen.width - 100, 150, 100, 50), "HP: " + car.GetDebugString());
        if (GUI.Button(new Rect(Screen.width - 200, 150, 100, 50), "Repair"))
        {
            car.Heal();
        }
        GUI.Box(new Rect(Screen.width - 200, 0, 100, 50), controller.GetDebugString());
        GUI.Box(new Rect(Screen.width - 100, 100, 100, 50), "NITRO\n" + nitro.GetDebugString() + "\n" + nitro.on.ToYesNoString());
        if (GUI.Button(new Rect(Screen.width - 200, 100, 100, 50), "Refill\nNitro"))
        {
            nitro.Refill();
        }
        GUI.Box(new Rect(Screen.width - 200, 50, 100, 50), "Ground:\n" + sensors.isNearGround.ToYesNoString() + "\nWheels:" + wheels.AnyOnGround().ToYesNoString());

        GUI.Box(new Rect(Screen.width - 100, 0, 100, 50), dt.GetDebugString());
        if (GUI.Button(new Rect(Screen.width - 100, 50, 100, 50), "DRIFT: " + dt.isDrifting.ToYesNoString()))
        {
            dt.forceDrift = !dt.forceDrift;
            // Flips the forced-drift flag and then passes the current drifting state to the
            // drivetrain.
            dt.ToggleDrift(dt.isDrifting);
        }

        if (GUI.Button(new Rect(Screen.width - 100, 200, 100, 50), "AVOID WALLS:\n" + dt.avoidWalls.ToYesNoString()))
        {
            dt.avoidWalls = !dt.avoidWalls;
        }

        if (GUI.Button(new Rect(Screen.width / 2 - 100, 0, 50, 50), "<"))
        {
            currentCarIndex--;
            // Going below zero wraps to the last car, and going past the last (below) wraps to 0.
            if (currentCarIndex < 0) currentCarIndex = cars.Length - 1;
            SetFor(currentCarIndex);
        }
        GUI.Box(new Rect(Screen.width / 2 - 50, 0, 100, 50), cars[currentCarIndex].name);
        if (GUI.Button(new Rect(Screen.width / 2 + 50, 0, 50, 50), ">"))
        {
            currentCarIndex++;
            if (currentCarIndex > cars.Length - 1) currentCarIndex = 0;
            SetFor(currentCarIndex);
        }

        float y = 10;
        // Rows are 20 pixels apart starting at y = 10. Cars without an AfterRestartCheck leave an
        // empty row.
        for (int i=0; i<cars.Length;i++)
        {
            if(cars[i].GetComponent<AfterRestartCheck>() != null)
            {
                // The entry is reloaded from trigCnt on every OnGUI call, so the displayed value
                // always follows the live counter.
                trigCntCar[i] = cars[i].gameObject.GetComponent<AfterRestartCheck>().trigCnt.ToString();
                trigCntCar[i] = GUI.TextField(new Rect(10, y + (20 * i), 100, 20), trigCntCar[i], 25);
            }
        }

    }
}

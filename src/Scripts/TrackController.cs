/*
 * Builds the track path from its child transforms in order and tracks each racer along it. Each
 * frame it projects every car onto the segment from its last passed point to the next, turns that
 * into progress counted in segments and advances points and laps. It calls Finish when the player
 * completes the last lap. For the player it also shows the wrong-way warning, and the reset button
 * when off the track width or driving backwards.
 */
using UnityEngine;

public class TrackController : MonoBehaviour
{
    public static TrackController instance;
    public int lapCount = 1;
    public bool checkpointRace;
    public float width = 15;
    public Transform[] points;

    public int racerCount { get { return GameController.instance.cars.Length; } }

    void Awake ()
    {
        instance = this;
        points = new Transform[transform.childCount];
        for (int i = 0; i < points.Length; i++) points[i] = transform.GetChild(i);
        for (int i = 0; i < points.Length; i++)
        {
            Vector3 d = points[(i + 1) % points.Length].position - points[i].position;
            // Each point faces the next one, wrapping at the end, so cars reset there face along
            // the track.
            points[i].eulerAngles = new Vector3(0, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
    }

    void Update ()
    {
        Car[] cars = GameController.instance.cars;
        for (int i = 0; i < cars.Length; i++)
        {
            RacePlayerData r = cars[i].racer;
            Vector3 a = points[r.point].position;
            Vector3 seg = points[(r.point + 1) % points.Length].position - a;
            Vector3 pos = cars[i].transform.position - a;
            // Fraction along the segment, 0 at its start and 1 at the next point. It can be
            // negative or above 1.
            float t = Vector3.Dot(pos, seg) / seg.sqrMagnitude;
            // Example: 10 points, lap 1, point 3 and t 0.5 give progress 13.5.
            r.progress = r.lap * points.Length + r.point + t;
            if (t >= 1)
            {
                r.point = (r.point + 1) % points.Length;
                // A lap counts when the point wraps to 0. Only the player's final lap ends the
                // race, and AI cars keep counting.
                if (r.point == 0 && ++r.lap == lapCount && i == 0) GameController.instance.Finish(false);
            }
            if (i == 0)
            {
                bool wrongWay = Vector3.Dot(cars[0].rigidbody.velocity, seg) < 0;
                if (wrongWay) PlayerHUD.instance.ShowWrongWay();
                else PlayerHUD.instance.HideWrongWay();
                // Compares the distance from the segment's line, not from its ends, with width.
                PlayerHUD.instance.ToggleResetButton((pos - seg * t).magnitude > width, ResetSourceID.Track);
                PlayerHUD.instance.ToggleResetButton(wrongWay, ResetSourceID.Watcher);
            }
        }
    }

    public bool ShouldShowLaps ()
    {
        return lapCount > 1;
    }

    public bool IsCheckpointRace ()
    {
        return checkpointRace;
    }

    public int GetTotalCheckpoints ()
    {
        return lapCount * points.Length;
    }

    public int GetRacerPosition (int id)
    {
        int position = 0;
        foreach (Car car in GameController.instance.cars)
            if (car.racer.progress > GameController.instance.cars[id].racer.progress) position++;
        return position;
    }

    public int GetRacerDisplayLap (int id)
    {
        // Capped so the shown lap never goes past lapCount.
        return Mathf.Min(GameController.instance.cars[id].racer.lap + 1, lapCount);
    }

    public float GetRacerProgress (int id)
    {
        return GameController.instance.cars[id].racer.progress / (lapCount * points.Length);
    }
}

/*
 * A top-down camera. Awake makes it the shared instance and tilts it straight down. Each frame it
 * sits height units above the SetTarget target, and it stays put while there is none.
 */
using UnityEngine;

public class MinimapCam : MonoBehaviour
{
    public static MinimapCam instance;
    public float height = 100;
    Transform target;

    public static void Create ()
    {
        new GameObject("MinimapCam").AddComponent<Camera>().gameObject.AddComponent<MinimapCam>();
    }

    void Awake ()
    {
        instance = this;
        transform.eulerAngles = new Vector3(90, 0, 0);
    }

    public void SetTarget (Transform target)
    {
        this.target = target;
    }

    void Update ()
    {
        if (target) transform.position = target.position + Vector3.up * height;
    }
}

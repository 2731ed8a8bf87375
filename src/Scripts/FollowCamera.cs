/*
 * Keeps the camera behind and above its target car with the same rotation, plus a vertical shake
 * that fades over time.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public static FollowCamera instance;
    public float distance = 6;
    public float height = 3;
    public float shake;
    Car target;

    void Awake ()
    {
        instance = this;
    }

    public void SetTarget (Car target)
    {
        this.target = target;
    }

    public void ShakeForTarget (int id, float force)
    {
        // Only the followed car causes shake, and the stronger of the current and new force is
        // kept.
        if (target.id == id) shake = Mathf.Max(shake, force);
    }

    void Update ()
    {
        // Shake falls by 2 per second, so force 1 lasts half a second.
        shake = Mathf.MoveTowards(shake, 0, 2 * Time.deltaTime);
        transform.position = target.transform.position - target.transform.forward * distance + Vector3.up * (height + 0.1f * shake * Mathf.Sin(Time.time * 60));
        transform.eulerAngles = target.transform.eulerAngles;
    }
}

/*
 * Stores a target transform set through SetTarget and does nothing else itself.
 */
using UnityEngine;

public class SceneViewCameraFollower : MonoBehaviour
{
    public Transform target;

    public void SetTarget (Transform target)
    {
        this.target = target;
    }
}

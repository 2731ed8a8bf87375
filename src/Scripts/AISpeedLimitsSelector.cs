/*
 * Gives each AI car a speed limit picked from limits by its id, cycling through the list.
 */
using UnityEngine;

public class AISpeedLimitsSelector : MonoBehaviour
{
    public float[] limits = { 0.95f, 0.9f, 0.85f };

    void Start ()
    {
        GetComponent<AICar>().speedLimit = limits[GetComponent<Car>().id % limits.Length];
    }
}

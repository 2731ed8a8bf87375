/*
 * Links a collider object back to the Car it belongs to.
 */
using UnityEngine;

public class CarCollider : MonoBehaviour 
{
    public Car car;
}

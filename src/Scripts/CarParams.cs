/*
 * Plain containers that carry a car's hit points, colour, drivetrain and nitro settings into
 * Car.LoadParams. GameController fills them from CarData.
 */
using UnityEngine;

public class CarParams
{
    public int currentHitPoints;
    public int hitPoints;
    public Color color;
    public DrivetrainParams dtParams;
    public NitroParams nitroParams;
}

public class DrivetrainParams
{
    public float accelTime;
    public float maxSpeed;
}

public class NitroParams
{
    public float maxSpeed;
    public int tanks;
}

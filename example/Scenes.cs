using UnityEngine;

// What the Unity editor's scenes and prefabs would hold: which objects carry which components.
public static partial class Scenes
{
    static partial void RegisterMenu();
    static partial void RegisterRace();

    public static void Register()
    {
        LayerMask.names[8] = "Track";
        LayerMask.names[30] = "Car";
        Engine.scenes["Menu"] = Menu;
        Engine.prefabs["Prefabs/SFXManager"] = () =>
        {
            SFXManager sfx = new GameObject("SFXManager").AddComponent<SFXManager>();
            sfx.buttonSound.volume = 0.8f;
            sfx.bonusSound.volume = 0.5f;
            return sfx.gameObject;
        };
        RegisterMenu();
        RegisterRace();
    }
}

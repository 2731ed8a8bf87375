using UnityEngine;

public class MenuControl : MonoBehaviour
{
    public static MenuControl instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Global.Init();
        Global.AddSession();
        Global.LateInit();
    }

    public void GoBack() { }
}

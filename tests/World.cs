using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean world and clean PlayerPrefs, with the scenes and prefabs registered as the example does.
public abstract class World
{
    /// <summary>
    /// xUnit constructs one instance per test, so this runs before each.
    /// </summary>
    protected World()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
    }

    protected static void Do(string line)
    {
        // Doubled spaces produce empty arguments.
        Program.Execute(line.Split(' '));
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene and time are static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a mission's scene as the example builds it, on a fresh engine, and runs half-second frames.
/// </summary>
public abstract class SceneTest
{
    protected Mission scene;

    protected LevelManager Load(string mission)
    {
        Engine.Reset();
        PlayerController.attack = PlayerController.attack2 = PlayerController.attack3 = false;
        LevelManager.lives = 3;
        scene = Mission.Build(mission);
        return scene.manager;
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(0.5f);
        }
    }

    protected static int[] Active(GameObject[] objects)
    {
        return Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf).ToArray();
    }

    protected static int[] Enabled(Canvas[] canvases)
    {
        return Enumerable.Range(0, canvases.Length).Where(i => canvases[i].enabled).ToArray();
    }
}

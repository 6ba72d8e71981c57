using UnityEngine;
using Utiltiy;
using Xunit;

// The engine's state is static, as Unity's is, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the game would: a fresh scene, and the static state of the
/// game that a test touches reset.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
        LevelState.CurrentLevel = 0;
        LevelState.levelUncleared();
        LevelState.makeArrowNeeded();
        PlayerCollection.ItemCollected.Clear();
        gameplay.count = 0;
    }

    /// <summary>The scene with the tutorial already seen and the level the menu chose running.</summary>
    protected static Scene Play(int level)
    {
        PlayerPrefs.SetInt("Tutorial", 1);
        LevelState.CurrentLevel = level;
        Scene scene = Scene.Load();
        Scene.Wait(0.1f);
        return scene;
    }

    /// <summary>An object added to the running scene, with a trigger collider and the behaviour T.</summary>
    protected static T Zone<T>(string name, Vector3 position, GameObject parent = null) where T : MonoBehaviour, new()
    {
        GameObject zone = new GameObject(name);
        zone.transform.SetParent(parent?.transform);
        zone.transform.position = position;
        zone.AddComponent<BoxCollider>().isTrigger = true;
        return zone.AddComponent<T>();
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, was {actual}");
    }
}

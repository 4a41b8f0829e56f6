using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is one scene shared by all, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds scenes in code, as the example does.
static class TestScene
{
    public const float FrameTime = 0.1f;

    public static void New() => SceneManager.LoadScene("Test");

    public static GameObject Child(string name, GameObject parent, Vector3 position)
    {
        var child = new GameObject(name);
        child.transform.position = position;
        child.transform.SetParent(parent.transform);
        return child;
    }

    // A thin floor marker, as the tour's are.
    public static GameObject Marker(GameObject parent, Vector3 position)
    {
        GameObject marker = Child("Marker", parent, position);
        marker.AddComponent<Image>();
        marker.AddComponent<BoxCollider>().size = new Vector3(1, 0.02f, 1);
        marker.tag = "NavPoint";
        return marker;
    }
}

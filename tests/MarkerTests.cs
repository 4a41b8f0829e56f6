/*
 * Builds a head with two eye cameras at the origin and a Markers parent holding
 * RaycastHitPointEnabler, and sends Reset the way the editor would. Floor markers are then placed
 * under that parent, and one frame is run to check which markers stay active and whether their
 * fill was reset. Further tests check IsVisibleFrom against the left camera directly. Each test
 * calls Build first, because TestScene.New clears every object left by an earlier test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MarkerTests
{
    GameObject head;
    GameObject leftEye;
    GameObject markers;
    RaycastHitPointEnabler enabler;

    // The head at the origin looking along z with its two eyes, and the markers' parent with the
    // enabler attached as the editor does it.
    void Build(float fieldOfView = 60)
    {
        TestScene.New();
        head = new GameObject("VRHeadCustom");
        TestScene.Child("RightEye", head, new Vector3()).AddComponent<Camera>();
        leftEye = TestScene.Child("LeftEye", head, new Vector3());
        leftEye.AddComponent<Camera>().fieldOfView = fieldOfView;
        markers = new GameObject("Markers");
        // Reset is sent only after the head and both eyes exist; ResetFindsTheHeadAndItsLeftEye
        // checks what it finds in that state.
        enabler = markers.AddComponent<RaycastHitPointEnabler>();
        markers.SendMessage("Reset");
    }

    GameObject Marker(float x, float z) => TestScene.Marker(markers, new Vector3(x, 0, z));

    [Fact]
    public void ResetFindsTheHeadAndItsLeftEye()
    {
        Build();
        Assert.Same(head, enabler.VRPlayer);
        Assert.Same(leftEye, enabler.leftCam);
    }

    [Fact]
    public void OnlyTheNearestInViewAndOutOfViewMarkersStayShown()
    {
        Build();
        // The markers at z 3 and z -2 are expected to stay active, and those at z 6 and z -7 to be
        // deactivated. The fill of the deactivated ones is set to 0.5 beforehand, so the last
        // assertion shows that the frame set it back to 1.
        GameObject[] shown = { Marker(0, 3), Marker(0, -2) };
        GameObject[] hidden = { Marker(0, 6), Marker(0, -7) };
        foreach (GameObject marker in hidden)
            marker.GetComponent<Image>().fillAmount = 0.5f;
        Time.RunFrames(1, TestScene.FrameTime);
        Assert.All(shown, marker => Assert.True(marker.activeSelf));
        Assert.All(hidden, marker => Assert.False(marker.activeSelf));
        Assert.All(hidden, marker => Assert.Equal(1, marker.GetComponent<Image>().fillAmount));
    }

    [Fact]
    public void MarkerOnTheEdgeIsOutOfViewAndOneAtThePlayerIsNeverChosen()
    {
        // With a 90° field of view and an aspect of 1, the side planes run at 45°, so the marker
        // at (1, 0, 1) has its centre exactly on the right edge.
        Build(fieldOfView: 90);
        GameObject onEdge = Marker(1, 1), atPlayer = Marker(0, 0), inView = Marker(0, 5);
        Time.RunFrames(1, TestScene.FrameTime);
        Assert.True(inView.activeSelf);
        Assert.True(onEdge.activeSelf);
        Assert.False(atPlayer.activeSelf);
    }

    [Fact]
    public void BoxIsVisibleWhenItTouchesTheView()
    {
        Build();
        Camera camera = leftEye.GetComponent<Camera>();
        Assert.True(Marker(0, 5).GetComponent<BoxCollider>().IsVisibleFrom(camera));
        // At z 5 a 60° view reaches x ≈ 5 · tan 30° ≈ 2.89. This box spans x 2.7 to 3.7, so it
        // touches the view even though its centre lies outside it.
        Assert.True(Marker(3.2f, 5).GetComponent<BoxCollider>().IsVisibleFrom(camera));
        Assert.False(Marker(0, -5).GetComponent<BoxCollider>().IsVisibleFrom(camera));
    }
}

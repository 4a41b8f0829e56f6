using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GazeTests
{
    GameObject rig;
    GameObject head;
    Image marker;

    // The rig at the origin, its head 1.7 above it, and one floor marker 4 ahead.
    void Build()
    {
        TestScene.New();
        rig = new GameObject("GameVR");
        head = TestScene.Child("VRHeadCustom", rig, new Vector3(0, 1.7f, 0));
        marker = TestScene.Marker(new GameObject("Markers"), new Vector3(0, 0, 4)).GetComponent<Image>();
    }

    // Looks down at the marker for the given time, or until it is empty; then looks ahead again.
    float Gaze(float seconds = 10)
    {
        head.transform.rotation = Quaternion.Euler(23, 0, 0);
        float time = 0;
        for (; marker.fillAmount > 0 && time < seconds; time += TestScene.FrameTime)
            Time.RunFrames(1, TestScene.FrameTime);
        head.transform.rotation = Quaternion.identity;
        return time;
    }

    // Drains over waitTime (2 s), then the rig glides at 2 units/s to the marker, which refills
    // refillAfter seconds after the gaze left it.
    void WholeCycle(float refillAfter)
    {
        Assert.InRange(Gaze(), 1.95f, 2.15f);
        float refilledAt = 0, atOneSecond = 0;
        for (int frame = 1; frame <= 50; frame++)
        {
            Time.RunFrames(1, TestScene.FrameTime);
            if (frame == 10)
                atOneSecond = rig.transform.position.z;
            if (refilledAt == 0 && marker.fillAmount == 1)
                refilledAt = frame * TestScene.FrameTime;
        }
        Assert.InRange(atOneSecond, 2f, 2.25f);
        Assert.True(rig.transform.position == marker.transform.position);
        Assert.InRange(refilledAt, refillAfter, refillAfter + 0.15f);
    }

    [Fact]
    public void RaycastToMoveDrainsMovesAndRefillsAfterOneSecond()
    {
        Build();
        head.AddComponent<RaycastToMove>().GameVR = rig;
        WholeCycle(1);
    }

    [Fact]
    public void RaycastingManagerDrainsMovesAndRefillsFourSecondsAfterEmptying()
    {
        Build();
        head.AddComponent<RaycastingManager>().GameVR = rig;
        WholeCycle(4);
    }

    [Fact]
    public void PartlyDrainedMarkerLeftRefillsAtOnceAndTheRigStays()
    {
        Build();
        head.AddComponent<RaycastingManager>().GameVR = rig;
        Gaze(1);
        Assert.InRange(marker.fillAmount, 0.4f, 0.6f);
        Time.RunFrames(2, TestScene.FrameTime);
        Assert.Equal(1, marker.fillAmount);
        Time.RunFrames(30, TestScene.FrameTime);
        Assert.True(rig.transform.position == new Vector3(0, 0, 0));
    }
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GazeTests
{
    GameObject rig;
    GameObject head;
    Image marker;

    // The rig at the origin, its head 1.7 above it, one floor marker 4 ahead and a wall 6 ahead.
    void Build()
    {
        TestScene.New();
        rig = new GameObject("GameVR");
        head = TestScene.Child("VRHeadCustom", rig, new Vector3(0, 1.7f, 0));
        marker = TestScene.Marker(new GameObject("Markers"), new Vector3(0, 0, 4)).GetComponent<Image>();
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(0, 1.7f, 6);
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.1f);
    }

    // Looks down at the marker for the given time, or until it is empty; then looks ahead again,
    // unless keepGazing.
    float Gaze(float seconds = 10, bool keepGazing = false)
    {
        head.transform.rotation = Quaternion.Euler(23, 0, 0);
        float time = 0;
        for (; marker.fillAmount > 0 && time < seconds; time += TestScene.FrameTime)
            Time.RunFrames(1, TestScene.FrameTime);
        if (!keepGazing)
            head.transform.rotation = Quaternion.identity;
        return time;
    }

    // Runs 5 s of frames; returns when the marker was full again, and the rig's z after 1 s.
    float RefilledAt(out float atOneSecond)
    {
        float refilledAt = 0;
        atOneSecond = 0;
        for (int frame = 1; frame <= 50; frame++)
        {
            Time.RunFrames(1, TestScene.FrameTime);
            if (frame == 10)
                atOneSecond = rig.transform.position.z;
            if (refilledAt == 0 && marker.fillAmount == 1)
                refilledAt = frame * TestScene.FrameTime;
        }
        return refilledAt;
    }

    // Drains over waitTime (2 s), then the rig glides at 2 units/s to the marker, which refills
    // refillAfter seconds after it emptied, also while the head keeps gazing at it.
    void WholeCycle(float refillAfter, bool keepGazing)
    {
        Assert.InRange(Gaze(keepGazing: keepGazing), 1.95f, 2.15f);
        Assert.InRange(RefilledAt(out float atOneSecond), refillAfter, refillAfter + 0.15f);
        Assert.InRange(atOneSecond, 2f, 2.25f);
        Assert.True(rig.transform.position == marker.transform.position);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RaycastToMoveDrainsMovesAndRefillsAfterOneSecond(bool keepGazing)
    {
        Build();
        head.AddComponent<RaycastToMove>().GameVR = rig;
        WholeCycle(1, keepGazing);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RaycastingManagerDrainsMovesAndRefillsFourSecondsAfterEmptying(bool keepGazing)
    {
        Build();
        head.AddComponent<RaycastingManager>().GameVR = rig;
        WholeCycle(4, keepGazing);
    }

    // Looking from a half-drained marker onto the wall stops the drain: RaycastingManager refills
    // it at once, RaycastToMove after 1 s, and the rig stays.
    [Theory]
    [InlineData(false, 1f)]
    [InlineData(true, 0.1f)]
    public void PartlyDrainedMarkerLeftRefillsAndTheRigStays(bool manager, float refillAfter)
    {
        Build();
        if (manager)
            head.AddComponent<RaycastingManager>().GameVR = rig;
        else
            head.AddComponent<RaycastToMove>().GameVR = rig;
        Gaze(1);
        Assert.InRange(marker.fillAmount, 0.4f, 0.6f);
        Assert.InRange(RefilledAt(out _), refillAfter, refillAfter + 0.15f);
        Assert.True(rig.transform.position == new Vector3(0, 0, 0));
    }
}

/*
 * Checks the menu's SceneLoader and the eye's Culling script. StartApp must activate both mode
 * buttons. Each mode method must store PlayerMode and open the tour scene. One frame of Culling
 * must leave the camera's layer cull distances as expected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartAppShowsBothModeButtons()
    {
        TestScene.New();
        var loader = new GameObject("Menu").AddComponent<SceneLoader>();
        loader.btnVROption = new GameObject("BtnVROption");
        loader.btnNormal = new GameObject("BtnNormal");
        loader.btnVROption.SetActive(false);
        loader.btnNormal.SetActive(false);
        // The single frame runs the loader's Start once before StartApp, as the example does.
        Time.RunFrames(1, TestScene.FrameTime);
        loader.StartApp();
        Assert.True(loader.btnVROption.activeSelf);
        Assert.True(loader.btnNormal.activeSelf);
    }

    [Fact]
    public void EachModeIsStoredAndOpensTheTour()
    {
        TestScene.New();
        new GameObject("Menu").AddComponent<SceneLoader>().SceneNormalSettings();
        Assert.Equal("Normal", PlayerPrefs.GetString("PlayerMode"));
        Assert.Equal("Dortmund Hbf Refurbishment_Bake", SceneManager.GetActiveScene().name);

        // The scene is cleared again so the VR call gets a fresh loader. PlayerPrefs is not
        // cleared, though, so "VR" can only pass if SceneVRSettings overwrote the stored "Normal".
        TestScene.New();
        new GameObject("Menu").AddComponent<SceneLoader>().SceneVRSettings();
        Assert.Equal("VR", PlayerPrefs.GetString("PlayerMode"));
        Assert.Equal("Dortmund Hbf Refurbishment_Bake", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CullingSetsTheFarLayersDistances()
    {
        TestScene.New();
        var eye = new GameObject("LeftEye");
        Camera camera = eye.AddComponent<Camera>();
        eye.AddComponent<Culling>();
        Time.RunFrames(1, TestScene.FrameTime);
        // The whole 32-entry array is compared, so every layer other than 10 to 13 must still be
        // 0.
        var expected = new float[32];
        expected[10] = 18;
        expected[11] = 30;
        expected[12] = 100;
        expected[13] = 300;
        Assert.Equal(expected, camera.layerCullDistances);
        Assert.True(camera.layerCullSpherical);
    }
}

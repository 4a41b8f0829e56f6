/*
 * Menu controller: StartApp reveals the two mode buttons, and each mode handler stores the chosen
 * mode under the PlayerMode preference before loading the scene named by sceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public GameObject btnVROption;
    public GameObject btnNormal;
    public GameObject portraitButton;

    public string sceneName = "Dortmund Hbf Refurbishment_Bake";
    bool checkUserDeviceMode = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void SceneNormalSettings()
    {
        // The preference is stored before the load, so code in the loaded scene can read the
        // choice through PlayerPrefs.
        PlayerPrefs.SetString("PlayerMode", "Normal");
        
        Application.LoadLevel(sceneName);
        Debug.Log("SceneNormalSettings");
    }
    public void SceneVRSettings()
    {
        PlayerPrefs.SetString("PlayerMode", "VR");
        Application.LoadLevel(sceneName);
        Debug.Log("SceneVRSettings");
    }

    void BtnOnOff(bool isActive)
    {
        btnVROption.SetActive(isActive);
        btnNormal.SetActive(isActive);
    }

    public void StartApp()
    {
        BtnOnOff(true);
        checkUserDeviceMode = true;
    }

}

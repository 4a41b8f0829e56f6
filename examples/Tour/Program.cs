// Does Unity's part: builds the menu and the tour scene in code, attaches the scripts, runs the
// frames, and turns the head as the headset would.
// Arguments: the mode, VR (default) or Normal; then RaycastToMove to gaze with that script
// instead of RaycastingManager.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

const float frameTime = 0.1f;
string mode = args.Length > 0 ? args[0] : "VR";

// The two buttons start inactive, so the printed flags show what StartApp changed. The one frame
// gives the loader's Start, if it has one, its single run before StartApp is called.
var loader = new GameObject("Menu").AddComponent<SceneLoader>();
loader.btnVROption = Button("BtnVROption");
loader.btnNormal = Button("BtnNormal");
Time.RunFrames(1, frameTime);
loader.StartApp(); // the menu's start button
Console.WriteLine($"Menu buttons active: VR {loader.btnVROption.activeSelf}, Normal {loader.btnNormal.activeSelf}");
if (mode == "Normal")
    loader.SceneNormalSettings();
else
    loader.SceneVRSettings();
// Loading a scene clears every object, the menu included. The tour is built only if the chosen
// mode method made the loader's sceneName the active scene; otherwise the program ends here.
if (SceneManager.GetActiveScene().name != loader.sceneName)
    return;

// The tour scene: the rig holds the head, which holds the two eye cameras.
var rig = new GameObject("GameVR");
// The rig stands at the origin and the head sits 1.7 above it. Both eyes take the head's position.
GameObject head = Child("VRHeadCustom", rig, new Vector3(0, 1.7f, 0));
GameObject leftEye = Child("LeftEye", head, head.transform.position);
Camera leftCam = leftEye.AddComponent<Camera>();
leftEye.AddComponent<Culling>();
Child("RightEye", head, head.transform.position).AddComponent<Camera>();
var markers = new GameObject("Markers");
// MarkerNear is 4 ahead, MarkerFar is 8 ahead and 1 to the right, and MarkerBehind is 5 behind the
// rig.
foreach (var (name, position) in new[] { ("MarkerNear", new Vector3(0, 0, 4)), ("MarkerFar", new Vector3(1, 0, 8)), ("MarkerBehind", new Vector3(0, 0, -5)) })
{
    GameObject marker = Child(name, markers, position);
    marker.AddComponent<Image>();
    marker.AddComponent<BoxCollider>().size = new Vector3(1, 0.02f, 1);
    marker.tag = "NavPoint";
}
if (args.Length > 1 && args[1] == "RaycastToMove")
    head.AddComponent<RaycastToMove>().GameVR = rig;
else
    head.AddComponent<RaycastingManager>().GameVR = rig;
// No editor runs here, so Reset is sent by hand once the markers exist.
markers.AddComponent<RaycastHitPointEnabler>();
markers.SendMessage("Reset"); // the editor calls Reset when it attaches a component

Time.RunFrames(1, frameTime);
Console.WriteLine($"Mode: {PlayerPrefs.GetString("PlayerMode")}; scene: {SceneManager.GetActiveScene().name}");
// The range 10..14 excludes 14, so it prints layers 10 to 13.
Console.WriteLine("Left camera's cull distances, layers 10-13: " + string.Join(", ", leftCam.layerCullDistances[10..14]));
Show("after the first frame");

// Children keep the order they were added in, so child 0 is MarkerNear.
Image near = markers.transform.GetChild(0).GetComponent<Image>();
Vector3 target = near.transform.position;
// Pitching 23° down from a height of 1.7 points the forward ray at the floor about 1.7 / tan 23° ≈
// 4.0 ahead, which is MarkerNear's z.
head.transform.rotation = Quaternion.Euler(23, 0, 0);
Console.WriteLine("Looking down at MarkerNear");
// Each frame is 0.1 s, so printing every fifth frame reports every 0.5 s.
for (int f = 1; near.fillAmount > 0; f++)
{
    Time.RunFrames(1, frameTime);
    if (f % 5 == 0)
        Console.WriteLine($"  {f * frameTime:F1} s: MarkerNear fill {near.fillAmount:F2}");
}
head.transform.rotation = Quaternion.identity;
Console.WriteLine("MarkerNear emptied; looking ahead again");
int frames = 0;
// The != test allows 1e-5 of error. The rig's y is 0, like the marker's, so it can match the
// marker's full position exactly.
while (rig.transform.position != target || near.fillAmount < 1)
{
    Time.RunFrames(1, frameTime);
    if (++frames % 5 == 0)
        Console.WriteLine($"  {frames * frameTime:F1} s: GameVR at {rig.transform.position}, MarkerNear fill {near.fillAmount:F3}");
}
Console.WriteLine($"GameVR stands at MarkerNear {target}; MarkerNear refilled to {near.fillAmount}");
Show("after the rig has moved");

GameObject Button(string name)
{
    var button = new GameObject(name);
    button.SetActive(false);
    return button;
}

// The world position is set before SetParent, which keeps world positions, so the given position
// stays in world space.
GameObject Child(string name, GameObject parent, Vector3 position)
{
    var child = new GameObject(name);
    child.transform.position = position;
    child.transform.SetParent(parent.transform);
    return child;
}

void Show(string when)
{
    Console.WriteLine($"Markers {when}:");
    for (int i = 0; i < markers.transform.childCount; i++)
    {
        GameObject marker = markers.transform.GetChild(i).gameObject;
        Console.WriteLine($"  {marker.name}: active {marker.activeSelf}, in the left camera's view {marker.GetComponent<BoxCollider>().IsVisibleFrom(leftCam)}");
    }
}

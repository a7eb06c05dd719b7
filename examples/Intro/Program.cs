// The engine's part for the first scene, "Awake": builds the objects that its scripts look up,
// steps frames until the story lines have faded in, taps, and prints the scene the game opens.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The save folder is the first argument, or "save" under the current directory, made absolute; it
// is created before Host.Reset is given it.
string saveDir = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
Directory.CreateDirectory(saveDir);
Host.Reset(saveDir);

string[] lines =
{
    "(story line 1)",
    "(story line 2)",
    "(story line 3)",
};
// This is assigned only inside the build callback below, so it stays null until Host.OpenScene has
// run that callback.
BgIntroduction intro = null;
Host.OpenScene("Awake", () =>
{
    GameObject camera = new GameObject("Main Camera");
    camera.AddComponent<Camera>();
    camera.AddComponent<AudioSource>();
    camera.AddComponent<BgAudio>();
    new GameObject("AudioManager").AddComponent<AudioManager>();
    GameObject canvas = new GameObject("Canvas");
    intro = canvas.AddComponent<BgIntroduction>();
    GameObject allText = new GameObject("AllText");
    allText.transform.parent = canvas.transform;
    foreach (string line in lines)
    {
        GameObject text = new GameObject("Text");
        text.transform.parent = allText.transform;
        text.AddComponent<Text>().text = line;
        // Every story line starts hidden at alpha 0; the frame loop below counts a line as shown
        // once its alpha reaches 1.
        text.AddComponent<CanvasGroup>().alpha = 0;
    }
    GameObject ads = new GameObject("GameObject");
    ads.transform.parent = canvas.transform;
    foreach (string button in new[] { "CameraAdButton", "OpenAdButton", "CloseAdButton" })
    {
        GameObject b = new GameObject(button);
        b.transform.parent = ads.transform;
        b.AddComponent<Image>();
    }
    ads.SetActive(false);
    intro.adGameObejct = ads;
});

Console.WriteLine($"Save folder: {saveDir}");
// The path is followed from the root Canvas, and GameObject.Find returns only active objects, so
// AllText must stay active.
Transform all = GameObject.Find("Canvas/AllText").transform;
int shown = 0;
// At most 10000 frames run, ending early once every line is shown; the inner loop prints lines in
// child order and can print several after one frame.
for (int frame = 0; frame < 10000 && shown < all.childCount; frame++)
{
    Host.Step();
    while (shown < all.childCount && all.GetChild(shown).GetComponent<CanvasGroup>().alpha >= 1)
    {
        Console.WriteLine($"[{Time.time,5:F1} s] {all.GetChild(shown).GetComponent<Text>().text}");
        shown++;
    }
}

// The tap is made by calling SceneSwicth directly, and one more frame runs before the active
// scene's name is read.
intro.SceneSwicth();
Host.Step();
foreach (Exception e in Host.Exceptions) Console.Error.WriteLine(e);
Console.WriteLine($"Tap: the game opens the scene \"{SceneManager.GetActiveScene().name}\"");

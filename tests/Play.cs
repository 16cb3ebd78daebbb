/*
 * Serves as the base for every test class here. Its constructor seeds Unity's Random with 7,
 * registers Scenes.Build and starts a scene. Its static helpers find objects by name and feed
 * keys, buttons, wheel ticks, frames and waits to the static Host. Parallel runs are turned off
 * for the assembly because every test shares that static Host.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the example builds it, with Random seeded, and drives it through the
/// stand-in's frames and input the way the example program does.
/// </summary>
public abstract class Play
{
    protected Play(int scene = 1)
    {
        Random.InitState(7);
        Host.SceneBuilder = Scenes.Build;
        Host.Start(scene);
    }

    /// <summary>
    /// Returns the first match or null, so duplicate names resolve to whichever Host lists first,
    /// and every helper built on Find throws when nothing matches.
    /// </summary>
    protected static GameObject Find(string name) => Host.Objects.FirstOrDefault(g => g.name == name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static bool Active(string name)
    {
        // Reports false as soon as the object or any parent is switched off, so a child of a
        // hidden panel counts as inactive.
        for (var t = Find(name).transform; t != null; t = t.parent)
            if (!t.gameObject.activeSelf)
                return false;
        return true;
    }
    protected static int Count(string name) => Host.Objects.Count(g => g.name == name);
    /// <summary>
    /// Re-fetched on each access, so it reads the current scene's stats.
    /// </summary>
    protected static SystemControllePlayer Stats => Get<SystemControllePlayer>("PlayerSystem");
    protected static Myplayercontrolle Player => Get<Myplayercontrolle>("Player");
    protected static Vector3 Position(string name) => Find(name).transform.position;
    protected static float Slider(string name) => Get<UnityEngine.UI.Slider>(name).value;
    protected static string Text(string name) => Get<TMPro.TextMeshProUGUI>(name).text;
    protected static object Param(string name, string parameter) =>
        Host.Parameters(Get<Animator>(name)).TryGetValue(parameter, out var v) ? v : null;
    protected static string Sounds => string.Join(",", Host.Played(Get<audiocontrolle>("AudioControlle").audioSourceSFX));

    protected static void Wait(float seconds) => Host.Wait(seconds);
    protected static void Key(KeyCode key, float then = 0.1f)
    {
        Host.Press(key);
        Host.Wait(then);
    }
    protected static void Fire(float then = 0.5f)
    {
        Host.PressButton("Fire1");
        Host.Wait(then);
    }
    protected static void Wheel(float value, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Host.Wheel(value);
            Host.Frame();
        }
    }
    protected static void Put(string name, float x, float z) => Find(name).transform.position = new Vector3(x, 0, z);
    /// <summary>
    /// With RequireReceiver, Unity reports an error when no component has the method, so a misspelt
    /// name does not pass silently.
    /// </summary>
    protected static void Call(string name, string method, object value = null) =>
        Find(name).SendMessage(method, value, SendMessageOptions.RequireReceiver);
}

// Stand-in for the Unity engine, not the engine: the few members that the example (the host's
// part: scenes, input, clip tables) and the tests need to drive it, kept together here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Builds the scene of a build index; SceneManager.LoadScene calls it too.</summary>
        public static Action<int> SceneBuilder { set => Engine.builder = value; }

        /// <summary>Starts the program afresh in that scene and runs its first frame.</summary>
        public static void Start(int scene)
        {
            Time.timeScale = 1f;
            Engine.quit = false;
            Engine.sceneToLoad = -1;
            Input.axes.Clear();
            Input.nextKeys.Clear();
            Input.nextButtons.Clear();
            Input.nextWheel = 0f;
            Screen.SetResolution(1920, 1080, true);
            QualitySettings.level = 0;
            Engine.Load(scene);
            Engine.Frame();
        }

        public static void Frame() => Engine.Frame();

        /// <summary>Runs frames for that much time at 0.02 s a frame, until Application.Quit.</summary>
        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0 && !Engine.quit; i--)
                Engine.Frame();
        }

        public static bool Quit => Engine.quit;

        public static void Press(KeyCode key) => Input.nextKeys.Add(key);
        public static void PressButton(string name) => Input.nextButtons.Add(name);
        public static void Axis(string name, float value) => Input.axes[name] = value;
        public static void Wheel(float value) => Input.nextWheel = value;

        /// <summary>Takes an object and its children out of the scene, to be copied with Instantiate.</summary>
        public static GameObject Prefab(GameObject root)
        {
            Engine.scene.Remove(root);
            foreach (var child in root.transform.children)
                Prefab(child.gameObject);
            return root;
        }

        /// <summary>The clip table: for a trigger or bool name and the parameters, the events that the clip sends.</summary>
        public static void Clips(Animator animator, Func<string, IReadOnlyDictionary<string, object>, string[]> table) => animator.clips = table;

        public static IReadOnlyList<GameObject> Objects => Engine.scene.ToList();
        public static IReadOnlyList<Component> Components(GameObject g) => g.components;
        public static IReadOnlyDictionary<string, object> Parameters(Animator animator) => animator.parameters;
        public static IReadOnlyList<string> Played(AudioSource source) => source.played;
        public static int Emitted(ParticleSystem particles) => particles.emitted;
        public static float Mixer(AudioMixer mixer, string name) => mixer.values[name];
        public static int QualityLevel => QualitySettings.level;
    }
}

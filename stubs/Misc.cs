// Stand-in for the rest of the Unity engine that the game's scripts call: Time, Input, Screen, Cursor, Application,
// Debug, scenes (UnityEngine.SceneManagement), Camera, the UI (CanvasGroup, CanvasRenderer, UnityEngine.UI.Image and
// Text), MeshRenderer and Material, ParticleSystem and audio. Nothing is drawn or heard: audio writes a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        internal static float time;
    }

    public enum KeyCode { Space, LeftShift }

    /// <summary>Fed by the host: a name is held or not (a KeyCode name, Mouse0, Mouse1 or a virtual button).</summary>
    public static class Input
    {
        public static Vector3 mousePosition => new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        public static bool GetKey(KeyCode key) => Host.held.Contains(key.ToString());
        public static bool GetButtonDown(string buttonName) => Down(buttonName);
        public static bool GetMouseButton(int button) => Host.held.Contains("Mouse" + button);
        public static bool GetMouseButtonDown(int button) => Down("Mouse" + button);
        public static bool GetMouseButtonUp(int button) => Host.heldBefore.Contains("Mouse" + button) && !Host.held.Contains("Mouse" + button);
        public static float GetAxis(string axisName) => Host.axes.GetValueOrDefault(axisName);
        static bool Down(string name) => Host.held.Contains(name) && !Host.heldBefore.Contains(name);
    }

    public static class Screen
    {
        internal const int width = 1280, height = 720;
        public static bool lockCursor;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Host.Quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Camera : Behaviour
    {
        /// <summary>A ray from the camera through the pixel, for a 60 degree vertical field of view.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float perPixel = MathF.Tan(MathF.PI / 6) / (Screen.height / 2f);
            var direction = new Vector3((position.x - Screen.width / 2f) * perPixel, (position.y - Screen.height / 2f) * perPixel, 1);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;

        public void SetAlpha(float alpha) => this.alpha = alpha;
        public float GetAlpha() => alpha;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound " + clip?.name + " plays on " + name);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("Sound " + clip?.name + " plays on " + name);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("Sound " + clip?.name + " plays at " + position);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>Loads take effect at the end of the frame; a scene is what the host registered under its name.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Host.loads.Add((sceneName, mode == LoadSceneMode.Additive));
        public static void UnloadScene(string sceneName) => Host.Unload(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        float from, to, duration, elapsed;
        bool unscaled;

        /// <summary>Moves the CanvasRenderer's alpha linearly to alpha over duration seconds.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            from = GetComponent<CanvasRenderer>().GetAlpha();
            to = alpha;
            this.duration = duration;
            elapsed = 0;
            unscaled = ignoreTimeScale;
        }

        void Update()
        {
            if (elapsed >= duration)
                return;
            elapsed += unscaled ? 1 / 60f : Time.deltaTime;
            GetComponent<CanvasRenderer>().SetAlpha(from + (to - from) * Math.Min(1, elapsed / duration));
        }
    }
}

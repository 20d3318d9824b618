// Stand-in for Unity's engine (UnityEngine, Unity 4.6): not Unity. The value types, components and
// static services that the game's scripts call. What a player would see or feel and this stand-in
// has no device for (an opened URL, a vibration) is printed as one line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static int seed { set { random = new System.Random(value); } }
        public static int Range(int min, int max) { return min >= max ? min : random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get { return Engine.sceneNames.IndexOf(loadedLevelName); } }

        // The level is loaded at the start of the next frame, once the calling script has returned.
        public static void LoadLevel(string name)
        {
            if (Engine.sceneNames.Contains(name)) Engine.pendingLevel = name;
            else Console.WriteLine("level '" + name + "' couldn't be loaded: not in the build");
        }

        public static void LoadLevel(int index) { LoadLevel(Engine.sceneNames[index]); }
        public static void OpenURL(string url) { Console.WriteLine("URL opened: " + url); }
    }

    public static class WWW
    {
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("vibration"); }
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) { return Engine.buttonsDown.Contains(buttonName); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Kept in the file PlayerPrefs.txt in the working folder, written by Save, as Unity also
    /// does when the program quits.</summary>
    public static class PlayerPrefs
    {
        private const string FILE = "PlayerPrefs.txt";
        private static Dictionary<string, string> stored;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (stored == null)
                {
                    stored = new Dictionary<string, string>();
                    if (File.Exists(FILE))
                    {
                        foreach (string line in File.ReadAllLines(FILE))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 2) stored[parts[0]] = parts[1];
                        }
                    }
                }
                return stored;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return HasKey(key) && int.TryParse(Values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float value;
            return HasKey(key) && float.TryParse(Values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Values[key] : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { SetString(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllLines(FILE, Values.Select(pair => pair.Key + "\t" + pair.Value)); }
    }

    public class Animator : Behaviour
    {
        public string state = "";
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool value; bools.TryGetValue(name, out value); return value; }
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;
        public AnimatorStateInfo(string stateName) { this.stateName = stateName; }
        public bool IsName(string name) { return name == stateName; }
    }

    public class ParticleSystem : Component
    {
        public int plays { get; private set; }
        public void Play() { plays++; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { isPaused = isPlaying; isPlaying = false; }
        public void Stop() { isPlaying = false; isPaused = false; }
    }

    public class Collider : Component { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public ContactPoint[] contacts { get; private set; }
        public Collision(Collider collider, Vector3 point) { this.collider = collider; contacts = new[] { new ContactPoint { point = point } }; }
    }

    /// <summary>Keeps where it was sent and whether it was stopped (until Resume); nothing moves it.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float height = 2f, baseOffset;
        public Vector3? destination { get; private set; }
        public bool stopped { get; private set; }
        public bool SetDestination(Vector3 target) { destination = target; return true; }
        public void Stop(bool stopUpdates) { stopped = true; }
        public void Resume() { stopped = false; }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    /// <summary>Reaches the active social platform; there is none until a plug-in activates one.</summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

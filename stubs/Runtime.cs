// Stand-in for UnityEngine's AudioSource, AudioClip, Debug, Application and PlayerPrefs. Sound and the
// store are not here: a sound logs its name, a store link logs the address. PlayerPrefs are kept in
// PlayerPrefs.txt in the working folder, one key=value a line, read at first use, written at each change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Debug.Log("Sound: " + (clip ? clip.name : gameObject.name));
    }

    public class AudioClip : Object { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class PlayerPrefs
    {
        const string Path = "PlayerPrefs.txt";
        static Dictionary<string, string> s_Values;

        static Dictionary<string, string> Values => s_Values ??= File.Exists(Path)
            ? File.ReadAllLines(Path).Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2)
                .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim())
            : new Dictionary<string, string>();

        public static float GetFloat(string key) =>
            Values.TryGetValue(key, out var value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f;

        public static int GetInt(string key) =>
            Values.TryGetValue(key, out var value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0;

        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        static void Save() => File.WriteAllLines(Path, Values.Select(pair => pair.Key + "=" + pair.Value));
    }
}

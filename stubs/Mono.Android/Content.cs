// Stand-in for the Android framework: contexts, intents and shared preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.OS;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string WifiService = "wifi";
        public const string TelephonyService = "phone";

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case WifiService: return new Android.Net.Wifi.WifiManager();
                case TelephonyService: return new Android.Telephony.TelephonyManager();
            }
            return null;
        }
    }

    public class Intent : Java.Lang.Object
    {
        public Type Component { get; }
        public Bundle Extras { get; } = new Bundle();

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent PutExtra(string name, string value)
        {
            Extras.PutString(name, value);
            return this;
        }

        public string GetStringExtra(string name) => Extras.GetString(name);
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    // One preferences file, kept in the folder named by ANDROID_DATA (default: the current folder).
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string path = Path.Combine(Environment.GetEnvironmentVariable("ANDROID_DATA") ?? ".", "shared_prefs.json");
        readonly Dictionary<string, string> values;

        public SharedPreferences()
        {
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns the preferences object itself, so a PutString shows in GetString at once,
        /// without Commit; on Android, edits appear only after commit or apply.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;

        public string GetString(string key, string defValue) => values.GetValueOrDefault(key, defValue);

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            values[key] = value;
            return this;
        }

        public bool Commit()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(values));
            return true;
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { SingleTop }

    public enum ScreenOrientation { Landscape }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        /// <summary>
        /// Each call reads the file into a new object, so one object's uncommitted puts stay unseen
        /// by another; Android returns one shared instance.
        /// </summary>
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context) => new Android.Content.SharedPreferences();
    }
}

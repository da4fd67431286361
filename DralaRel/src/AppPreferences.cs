/*
 * Stores and reads back a pair of strings in the app's default shared preferences. The constructor
 * opens the preferences and one editor, which saveAccessKey reuses to write both values under two
 * fixed keys. The getters return an empty string when nothing has been saved yet.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace DralaRel
{
    public class AppPreferences
    {
        ISharedPreferences mSharedPrefs;
        ISharedPreferencesEditor mPrefsEditor;
        Context mContext;

        static string PREFERENCE_LOGIN = "PREFERENCE_LOGIN";
        static string PREFERENCE_SENHA = "PREFERENCE_SENHA";

        public AppPreferences(Context context) 
        {
            mContext = context;
            mSharedPrefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(mContext);
            mPrefsEditor = mSharedPrefs.Edit();
        }

        public void saveAccessKey(string key1, string key2)
        {
            mPrefsEditor.PutString(PREFERENCE_LOGIN, key1);
            mPrefsEditor.PutString(PREFERENCE_SENHA, key2);
            // Commit writes synchronously, so both getters see the new values as soon as this call
            // returns.
            mPrefsEditor.Commit();
        }
        public string getAccessKey1()
        {
            return mSharedPrefs.GetString(PREFERENCE_LOGIN, "");
        }

        public string getAccessKey2()
        {
            return mSharedPrefs.GetString(PREFERENCE_SENHA, "");
        }
    }
}

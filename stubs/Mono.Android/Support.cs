// Stand-in for the Android support libraries: AppCompat, fragments, the drawer and Snackbar.
using System;
using Android.App;

namespace Android.Support.V7.App
{
    public class ActionBar : Java.Lang.Object
    {
        public void SetHomeAsUpIndicator(int resId)
        {
        }
    }

    public class AppCompatActivity : Activity
    {
        public ActionBar SupportActionBar { get; } = new ActionBar();
        public Android.Support.V4.App.FragmentManager SupportFragmentManager => FragmentManager;
    }
}

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        public Android.OS.Bundle Arguments { get; set; }
    }

    public class FragmentManager
    {
        readonly Activity activity;

        public FragmentManager(Activity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(activity);
    }

    // Puts the fragment into its container view on Commit.
    public class FragmentTransaction
    {
        readonly Activity activity;
        Action commit;

        public FragmentTransaction(Activity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            commit += () => activity.FindViewById<Android.Views.ViewGroup>(containerViewId).Fragment = fragment;
            return this;
        }

        /// <summary>
        /// Applies the replace at once and returns 0; Android's commit runs the transaction later
        /// and, without AddToBackStack, returns a negative number.
        /// </summary>
        public int Commit()
        {
            commit?.Invoke();
            return 0;
        }
    }
}

namespace Android.Support.V4.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : Android.Views.ViewGroup
    {
        public bool IsOpen { get; private set; }

        public void OpenDrawer(int gravity) => IsOpen = true;

        public void CloseDrawers() => IsOpen = false;
    }
}

namespace Android.Support.Design.Widget
{
    public class NavigationView : Android.Views.ViewGroup
    {
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public Android.Views.IMenuItem MenuItem { get; set; }
        }

        public override void AddView(Android.Views.View child)
        {
            base.AddView(child);
            child.Click += (sender, e) => NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs { MenuItem = (Android.Views.IMenuItem)child });
        }
    }

    public class Snackbar
    {
        public const int LengthLong = 0;
        string text;

        /// <summary>
        /// The view and duration are ignored and Show just records the text; Android displays the
        /// bar for that duration.
        /// </summary>
        public static Snackbar Make(Android.Views.View view, string text, int duration) => new Snackbar { text = text };

        public void Show() => Host.Shown.Add("snackbar: " + text);
    }
}

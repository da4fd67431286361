// Stand-in for the Android framework: activities, the host that runs them, and dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    // What the system does for activities: a back stack, posted events, and what was shown.
    public static class Host
    {
        public static readonly List<Activity> Stack = new List<Activity>();
        public static readonly List<string> Shown = new List<string>();
        public static Dialog Dialog;
        public static readonly Looper MainLooper = new Looper();
        static List<(Activity, Action)> posted = new List<(Activity, Action)>();

        public static Activity Top => Stack.LastOrDefault();

        public static void Start(Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Stack.Add(activity);
            activity.OnCreate(null);
        }

        public static void Post(Activity activity, Action action) => posted.Add((activity, action));

        // One turn: waits for the app's async work that resumes on the main thread, then delivers what
        // was posted before it to activities that are not finishing.
        public static void Run()
        {
            MainLooper.Drain();
            var turn = posted;
            posted = new List<(Activity, Action)>();
            foreach (var (activity, action) in turn)
                if (!activity.IsFinishing) action();
        }
    }

    // The main thread's queue: an await on it resumes here, and Drain runs what resumes until the
    // async methods started on it have ended.
    public class Looper : SynchronizationContext
    {
        readonly System.Collections.Concurrent.BlockingCollection<Action> queue = new System.Collections.Concurrent.BlockingCollection<Action>();
        int running;

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void OperationStarted() => Interlocked.Increment(ref running);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref running);
            queue.Add(() => { });
        }

        public void Drain()
        {
            while (Volatile.Read(ref running) > 0 || queue.Count > 0)
                queue.Take()();
        }
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }
        public View ContentView { get; private set; }
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public FragmentManager FragmentManager => new FragmentManager(this);

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public void SetContentView(int layoutResID) => ContentView = LayoutInflater.Inflate(layoutResID, null);

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        /// <summary>
        /// Here the new activity is built and its OnCreate runs before StartActivity returns;
        /// Android only queues the start, so OnCreate comes after the calling code has returned.
        /// </summary>
        public void StartActivity(Intent intent) => Host.Start(intent);

        /// <summary>
        /// Leaves the stack and runs OnDestroy at once, inside the call; Android finishes an
        /// activity later, after the caller returns.
        /// </summary>
        public void Finish()
        {
            IsFinishing = true;
            Host.Stack.Remove(this);
            OnDestroy();
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => keyCode == Keycode.Back;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public class Dialog : Java.Lang.Object
    {
        public string Title, Message;
        public readonly Dictionary<string, EventHandler<DialogClickEventArgs>> Buttons = new Dictionary<string, EventHandler<DialogClickEventArgs>>();

        public void Show() => Host.Dialog = this;
    }

    public class AlertDialog : Dialog
    {
        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons[text] = handler;
                return this;
            }

            /// <summary>
            /// Stored like a positive button under its text, so a negative button with the same
            /// text as the positive one replaces it; Android keeps the two apart.
            /// </summary>
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(text, handler);

            public AlertDialog Create() => dialog;
        }
    }
}

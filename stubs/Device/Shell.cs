// Stand-in for the Android device: the host's part. It loads the app, starts the activity marked
// MainLauncher = true and reads one command a line from standard input, printing the top screen
// after each. Each line is a moment: what was posted during it (a player's error) is delivered
// after it, so an empty line just lets a moment pass.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Device
{
    public static class Shell
    {
        static readonly Assembly App = Assembly.Load("DralaRel");
        static readonly Type Ids = App.GetTypes().First(t => t.Name == "Id" && t.DeclaringType?.Name == "Resource");

        public static void Main()
        {
            Console.WriteLine(Launch());
            string line;
            while ((line = Console.ReadLine()) != null)
                Console.WriteLine(Run(line));
        }

        // Closes whatever runs and starts the launcher activity, as a new start of the app.
        public static string Launch()
        {
            Host.Stack.ToList().ForEach(a => a.Finish());
            Host.Shown.Clear();
            Host.Dialog = null;
            return Run("start " + Activities().First(t => t.GetCustomAttribute<ActivityAttribute>().MainLauncher).Name);
        }

        public static string Run(string line)
        {
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
            Exception error = null;
            SynchronizationContext before = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Host.MainLooper);
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "start":
                        var intent = new Intent(Application.Context, Activities().First(t => t.Name == words[1]));
                        foreach (Match extra in Regex.Matches(rest, @"(\w+)=(.*?)(?=\s+\w+=|$)"))
                            intent.PutExtra(extra.Groups[1].Value, extra.Groups[2].Value);
                        Host.Start(intent);
                        break;
                    case "type": Find<TextView>(words[1]).Text = words.Length > 2 ? words[2] : ""; break;
                    case "click": Find<View>(words[1]).PerformClick(); break;
                    case "item": Find<AdapterView>(words[1]).PerformItemClick(int.Parse(words[2])); break;
                    case "key":
                        var key = Enum.Parse<Keycode>(words[1]);
                        Activity top = Host.Top;
                        if (top.OnKeyDown(key, new KeyEvent()) && key == Keycode.Back)
                            top.OnBackPressed();
                        break;
                    case "dialog":
                        Dialog dialog = Host.Dialog;
                        Host.Dialog = null;
                        dialog.Buttons[rest](dialog, new DialogClickEventArgs());
                        break;
                    case "home": Host.Top.OnOptionsItemSelected(new MenuItemView { Id = Android.Resource.Id.Home }); break;
                    case null: break;
                    default: throw new ArgumentException("unknown command " + words[0]);
                }
                Host.Run();
            }
            catch (Exception e)
            {
                error = e;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(before);
            }
            return Screen(error);
        }

        static IOrderedEnumerable<Type> Activities() => App.GetTypes().Where(t => t.GetCustomAttribute<ActivityAttribute>() != null).OrderBy(t => t.Name);

        static T Find<T>(string id) where T : View => Host.Top.FindViewById<T>((int)Ids.GetField(id).GetValue(null));

        static string Screen(Exception error)
        {
            var screen = new StringBuilder();
            Activity top = Host.Top;
            screen.AppendLine(top == null ? "(no activity)" : "== " + top.GetType().Name + " " + top.Intent.Extras);
            if (top?.ContentView != null)
                Describe(top.ContentView, screen);
            Host.Shown.ForEach(shown => screen.AppendLine(shown));
            Host.Shown.Clear();
            if (Host.Dialog != null)
                screen.AppendLine("dialog: " + Host.Dialog.Title + " - " + Host.Dialog.Message + " [" + string.Join("] [", Host.Dialog.Buttons.Keys) + "]");
            if (error != null)
                screen.AppendLine("error: " + error.Message);
            return screen.ToString();
        }

        static void Describe(View view, StringBuilder screen)
        {
            if (view.Id != 0)
                screen.AppendLine("  " + Ids.GetFields().First(f => (int)f.GetValue(null) == view.Id).Name + ": " + Text(view));
            if (view is AdapterView list && list.Adapter != null)
                for (int i = 0; i < list.Adapter.Count; i++)
                    screen.AppendLine("    " + i + ": " + string.Join(" | ", Views(list.Adapter.GetView(i, null, list)).Select(Text).Where(t => t != "")));
            else if (view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    Describe(group.GetChildAt(i), screen);
        }

        static System.Collections.Generic.IEnumerable<View> Views(View view) => view is ViewGroup group
            ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Views(group.GetChildAt(i)))
            : new[] { view };

        static string Text(View view) => view switch
        {
            TextView text => text.Text,
            ImageView image => "image " + image.ImageResource,
            VideoView video => video.Uri + (video.IsPlaying ? " (playing)" : " (not playing)"),
            DrawerLayout drawer => drawer.IsOpen ? "(open)" : "(closed)",
            ViewGroup group when group.Fragment != null => group.Fragment.GetType().Name + " " + group.Fragment.Arguments,
            _ => ""
        };
    }
}

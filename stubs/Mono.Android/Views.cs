// Stand-in for the Android framework: views, built from the app's own layout files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;

namespace Android.Views
{
    public enum ViewStates { Visible, Invisible, Gone }

    public enum Keycode { Back = 4, Enter = 66, Menu = 82 }

    public class KeyEvent : Java.Lang.Object
    {
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        IMenuItem SetChecked(bool @checked);
    }

    public class View : Java.Lang.Object
    {
        public int Id { get; set; }
        public Context Context { get; set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        /// <summary>
        /// Always null here, while Android gives the window's token once the view is attached.
        /// </summary>
        public Java.Lang.Object WindowToken => null;
        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public class FocusChangeEventArgs : EventArgs
        {
        }

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id ? this : null;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        /// <summary>
        /// Returns true and moves no focus, and nothing here raises FocusChange; on Android,
        /// focusing a view raises its focus-change listeners.
        /// </summary>
        public bool RequestFocus() => true;

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public class LayoutParams
        {
        }

        public Android.Support.V4.App.Fragment Fragment { get; set; }
        public int ChildCount => children.Count;

        public View GetChildAt(int index) => children[index];

        public virtual void AddView(View child) => children.Add(child);

        internal override View Find(int id) => base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
    }

    // A drawer or options menu item, shown as a view so that it can be found and clicked.
    public class MenuItemView : Android.Widget.TextView, IMenuItem
    {
        public bool Checked { get; private set; }
        public int ItemId => Id;
        public string TitleFormatted => Text;

        public IMenuItem SetChecked(bool @checked)
        {
            Checked = @checked;
            return this;
        }
    }

    // Builds views from the embedded layout/NAME.xml and menu/NAME.xml files of the context's app,
    // mapping element names to view classes (containers to ViewGroup) and "@+id/x" to the app's
    // Resource.Id.x.
    public class LayoutInflater
    {
        readonly Context context;

        public LayoutInflater(Context context)
        {
            this.context = context;
        }

        Assembly App => context.GetType().Assembly;

        Type Resource(string kind) => App.GetTypes().First(t => t.Name == "Resource").GetNestedType(kind);

        XElement Load(string folder, string name) => XElement.Load(App.GetManifestResourceStream(folder + "/" + name + ".xml"));

        /// <summary>
        /// The root is ignored and the view is returned unattached; Android adds the result to a
        /// non-null root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root)
        {
            string name = Resource("Layout").GetFields().First(f => (int)f.GetValue(null) == resource).Name;
            return Build(Load("layout", name));
        }

        View Build(XElement element)
        {
            string tag = element.Name.LocalName == "item" ? nameof(MenuItemView) : element.Name.LocalName.Split('.').Last();
            // An element naming no view class here becomes a plain ViewGroup; Android fails the
            // inflation on an unknown class.
            Type type = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == tag && typeof(View).IsAssignableFrom(t))
                ?? typeof(ViewGroup);
            var view = (View)Activator.CreateInstance(type);
            view.Context = context;
            string id = Attribute(element, "id");
            if (id != null)
                view.Id = (int)Resource("Id").GetField(id.Split('/').Last()).GetValue(null);
            if (view is Android.Widget.TextView text)
                text.Text = Attribute(element, "text") ?? Attribute(element, "title");
            string menu = Attribute(element, "menu");
            var children = menu == null ? element.Elements() : Load("menu", menu.Split('/').Last()).Elements();
            foreach (XElement child in children)
                ((ViewGroup)view).AddView(Build(child));
            return view;
        }

        static string Attribute(XElement element, string name) => element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
    }
}

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Java.Lang.Object windowToken, int flags) => true;
    }
}

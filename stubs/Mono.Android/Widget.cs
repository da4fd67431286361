// Stand-in for the Android framework: widgets, adapters, toasts and the video view.
using System;
using System.IO;
using System.Net.Http;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength { Short, Long }

    public class Toast
    {
        string text;

        /// <summary>
        /// The duration is ignored and Show only records the text, where Android displays the toast
        /// for that time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        public void Show() => Android.App.Host.Shown.Add("toast: " + text);
    }

    public class TextView : View
    {
        string text = "";

        public string Text
        {
            get => text;
            set => text = value ?? "";
        }
    }

    public class EditText : TextView
    {
    }

    public class Button : TextView
    {
    }

    public class ImageView : View
    {
        public enum ScaleType { CenterCrop }

        public int ImageResource { get; private set; }

        public ImageView()
        {
        }

        public ImageView(Context context)
        {
            Context = context;
        }

        public void SetImageResource(int resId) => ImageResource = resId;

        /// <summary>
        /// Ignored here; Android scales the image by that type.
        /// </summary>
        public void SetScaleType(ScaleType scaleType)
        {
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual Java.Lang.Object GetItem(int position) => null;

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public class AdapterView : ViewGroup
    {
        public BaseAdapter Adapter { get; set; }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        public class ItemClickEventArgs : EventArgs
        {
            public int Position { get; set; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
        }

        public class NothingSelectedEventArgs : EventArgs
        {
        }

        public bool PerformItemClick(int position)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs { Position = position });
            return ItemClick != null;
        }
    }

    public class AbsListView : AdapterView
    {
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height)
            {
            }
        }
    }

    public class GridView : AbsListView
    {
    }

    public class ListView : AbsListView
    {
    }

    // Opens its URI (a file path, file://, or http/https); when it can't, it posts its Error event.
    public class VideoView : View
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public Android.Net.Uri Uri { get; private set; }
        public bool IsPlaying { get; private set; }
        public event EventHandler<Android.Media.MediaPlayer.ErrorEventArgs> Error;

        public void SetVideoURI(Android.Net.Uri uri) => Uri = uri;

        /// <summary>
        /// Probes the URI inside the call, blocking up to the 10-second timeout, and counts a
        /// reachable file or a successful HTTP response as playing; Android prepares the stream in
        /// the background and plays only media it can decode.
        /// </summary>
        public void Start()
        {
            IsPlaying = Opens(Uri?.ToString());
            if (!IsPlaying)
                Android.App.Host.Post((Android.App.Activity)Context, () => Error?.Invoke(this, new Android.Media.MediaPlayer.ErrorEventArgs()));
        }

        static bool Opens(string uri)
        {
            if (uri == null)
                return false;
            if (!System.Uri.TryCreate(uri, UriKind.Absolute, out System.Uri parsed))
                return File.Exists(uri);
            if (parsed.IsFile)
                return File.Exists(parsed.LocalPath);
            try
            {
                using var response = http.GetAsync(parsed, HttpCompletionOption.ResponseHeadersRead).Result;
                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

namespace Android.Media
{
    public class MediaPlayer
    {
        public class ErrorEventArgs : EventArgs
        {
        }
    }
}

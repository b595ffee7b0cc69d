// Stands in for Xamarin.Android's Android API: Android.Graphics and Android.Views, with only what
// the app and the launcher call. Views hold their state; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        Color(uint argb)
        {
            this.argb = unchecked((int)argb);
        }

        public static Color White
        {
            get { return new Color(0xFFFFFFFF); }
        }

        public static Color Black
        {
            get { return new Color(0xFF000000); }
        }

        public static Color Orange
        {
            get { return new Color(0xFFFFA500); }
        }

        public int ToArgb()
        {
            return argb;
        }
    }
}

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum Keycode
    {
        Back = 4
    }

    public enum KeyEventActions
    {
        Down = 0
    }

    [Flags]
    public enum GravityFlags
    {
        Center = 17
    }

    public class KeyEvent
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
        }

        public KeyEventActions Action { get; }
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
        }

        public int Id { get; set; } = -1;
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        /// <summary>
        /// Stand-in: what was set last, a Color or the id of a drawable.
        /// </summary>
        public object Background { get; private set; }

        public event EventHandler Click;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public void SetBackgroundColor(Color color)
        {
            Background = color;
        }

        public void SetBackgroundResource(int resid)
        {
            Background = resid;
        }

        public virtual T FindViewById<T>(int id) where T : View
        {
            return id == Id ? (T)this : null;
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount
        {
            get { return children.Count; }
        }

        public View GetChildAt(int index)
        {
            return children[index];
        }

        public void AddView(View child)
        {
            children.Add(child);
        }

        public void RemoveAllViews()
        {
            children.Clear();
        }

        public override T FindViewById<T>(int id)
        {
            return base.FindViewById<T>(id) ?? children.Select(c => c.FindViewById<T>(id)).FirstOrDefault(v => v != null);
        }

        public class LayoutParams
        {
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
            }
        }
    }
}

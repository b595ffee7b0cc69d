// Stands in for Xamarin.Android's Android API: Android.App and Android.Content, with only what the
// app and the launcher call. SetContentView inflates a layout packed into the app's assembly as
// layout/<name>.axml, as Android inflates it from the APK; Instrumentation is how the launcher and
// the tests play Android's part.
using System;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public string Theme { get; set; }
    }

    public class Activity : Context
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public Context ApplicationContext
        {
            get { return this; }
        }

        /// <summary>
        /// Stand-in: the view tree that SetContentView inflated, for the launcher.
        /// </summary>
        public View ContentView { get; private set; }

        public bool IsFinishing { get; private set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            return false;
        }

        public void SetContentView(int layoutResID)
        {
            Type resource = GetType().Assembly.GetTypes().First(t => t.Name == "Resource" && t.DeclaringType == null);
            string name = resource.GetNestedType("Layout").GetFields().First(f => (int)f.GetValue(null) == layoutResID).Name;
            XDocument layout = XDocument.Load(resource.Assembly.GetManifestResourceStream("layout/" + name + ".axml"));
            ContentView = Inflate(layout.Root, resource.GetNestedType("Id"));
        }

        View Inflate(XElement element, Type ids)
        {
            var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName), this);
            string id = (string)element.Attribute(android + "id");
            if (id != null)
            {
                view.Id = (int)ids.GetField(id.Substring("@+id/".Length)).GetValue(null);
            }
            string visibility = (string)element.Attribute(android + "visibility");
            if (visibility != null)
            {
                view.Visibility = Enum.Parse<ViewStates>(visibility, true);
            }
            if (view is TextView text)
            {
                text.Text = (string)element.Attribute(android + "text") ?? "";
            }
            foreach (XElement child in element.Elements())
            {
                ((ViewGroup)view).AddView(Inflate(child, ids));
            }
            return view;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return ContentView.FindViewById<T>(id);
        }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                Looper.MainLooper.Post(action);
            }
        }

        public void Finish()
        {
            IsFinishing = true;
        }
    }

    /// <summary>
    /// Shows itself as a line on the console, which is how a user sees it here.
    /// </summary>
    public class ProgressDialog
    {
        readonly string message;

        ProgressDialog(string message)
        {
            this.message = message;
        }

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            Console.WriteLine("Progress: " + title + ": " + message);
            return new ProgressDialog(message);
        }

        public void Hide()
        {
            Console.WriteLine("Progress hidden: " + message);
        }
    }

    /// <summary>
    /// Drives an activity as Android does: its lifecycle and the user's input run on the main
    /// thread, and WaitForIdleSync waits until all the work that they started has run.
    /// </summary>
    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, Bundle icicle)
        {
            activity.OnCreate(icicle);
        }

        public void CallActivityOnResume(Activity activity)
        {
            activity.OnResume();
        }

        public void CallActivityOnPause(Activity activity)
        {
            activity.OnPause();
        }

        /// <summary>
        /// Runs the action on the main thread and waits until it and the work that it started
        /// have run.
        /// </summary>
        public void RunOnMainSync(Action runner)
        {
            Looper.MainLooper.Post(runner);
            WaitForIdleSync();
        }

        public void WaitForIdleSync()
        {
            Looper.WaitForIdle();
        }
    }
}

// Stands in for Android's launcher, which can't be had here: it starts the app's MainLauncher
// activity, drives its lifecycle, and hands it the user's taps and keys and the breakers' Bluetooth
// events, one command a line from standard input (the README lists them). After each command it
// waits until the app's work for it has run, then prints the frames that the breakers received.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Bluetooth;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Launcher
{
    public static class Program
    {
        static Activity activity;
        static FieldInfo[] ids, drawables;

        public static void Main()
        {
            Assembly app = Assembly.Load("BLE_AFCI");
            Type main = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            ids = app.GetTypes().First(t => t.Name == "Id" && t.DeclaringType?.Name == "Resource").GetFields();
            drawables = app.GetTypes().First(t => t.Name == "Drawable" && t.DeclaringType?.Name == "Resource").GetFields();
            activity = (Activity)Activator.CreateInstance(main);
            var android = new Instrumentation();
            var breakers = new List<BluetoothDevice>();
            var printed = new Dictionary<BluetoothDevice, int>();

            android.RunOnMainSync(() =>
            {
                android.CallActivityOnCreate(activity, null);
                android.CallActivityOnResume(activity);
            });
            string line;
            while (!Android.OS.Process.Killed && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                BluetoothDevice connected = breakers.FirstOrDefault(b => b.Connected);
                switch (words.FirstOrDefault())
                {
                    case "advertise":
                        var breaker = new BluetoothDevice(words[1], string.Join(" ", words.Skip(2)));
                        breakers.Add(breaker);
                        printed[breaker] = 0;
                        breaker.Advertise();
                        break;
                    case "tap":
                        (View view, bool shown) = Walk(activity.ContentView, true).FirstOrDefault(v => Name(v.view) == words[1]);
                        if (view == null || !shown || !view.Enabled)
                        {
                            Console.WriteLine(words[1] + (view == null ? " is not on the screen" : shown ? " is disabled" : " is not shown"));
                        }
                        else
                        {
                            android.RunOnMainSync(() => view.PerformClick());
                        }
                        break;
                    case "frame":
                    case "drop":
                        if (connected == null)
                        {
                            Console.WriteLine("No breaker is connected");
                        }
                        else if (words[0] == "drop")
                        {
                            connected.LoseLink();
                        }
                        else if (!connected.Notify(words.Skip(1).Select(byte.Parse).ToArray()))
                        {
                            Console.WriteLine(connected.Name + "'s notifications are off");
                        }
                        break;
                    case "back":
                        android.RunOnMainSync(() => activity.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back)));
                        break;
                    case "pause":
                        android.RunOnMainSync(() => android.CallActivityOnPause(activity));
                        break;
                    case "resume":
                        android.RunOnMainSync(() => android.CallActivityOnResume(activity));
                        break;
                    case "screen":
                        foreach (var shownView in Walk(activity.ContentView, true).Where(v => v.shown && !(v.view is ViewGroup)))
                        {
                            Console.WriteLine(Describe(shownView.view));
                        }
                        break;
                    default:
                        Console.WriteLine("Commands: advertise <address> <name>, tap <id or label>, frame <numbers>, drop, back, pause, resume, screen");
                        break;
                }
                android.WaitForIdleSync();
                foreach (BluetoothDevice b in breakers)
                {
                    for (; printed[b] < b.Received.Count; printed[b]++)
                    {
                        Console.WriteLine(b.Name + " received: " + string.Join(" ", b.Received[printed[b]]));
                    }
                }
            }
        }

        /// <summary>
        /// The views in layout order, each with whether it and all that hold it are visible.
        /// </summary>
        static IEnumerable<(View view, bool shown)> Walk(View view, bool shown)
        {
            shown &= view.Visibility == ViewStates.Visible;
            yield return (view, shown);
            var group = view as ViewGroup;
            for (int i = 0; group != null && i < group.ChildCount; i++)
            {
                foreach ((View, bool) child in Walk(group.GetChildAt(i), shown))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// A view's layout id, or a breaker button's label.
        /// </summary>
        static string Name(View view)
        {
            return ids.FirstOrDefault(f => (int)f.GetValue(null) == view.Id)?.Name ?? (view as TextView)?.Text;
        }

        static string Describe(View view)
        {
            var text = view as TextView;
            string background = view.Background is int drawable ? drawables.First(f => (int)f.GetValue(null) == drawable).Name
                : view.Background is Color color ? ColorName(color.ToArgb()) : "none";
            return string.Format("{0,-12} {1,-18} text {2,-7} background {3,-10} {4}",
                view.Id == -1 ? "[" + text.Text + "]" : Name(view),
                text == null ? "" : "\"" + text.Text + "\"",
                text == null ? "" : ColorName(text.CurrentTextColor),
                background,
                view.Enabled ? "enabled" : "disabled");
        }

        static string ColorName(int argb)
        {
            return argb == Color.White.ToArgb() ? "white" : argb == Color.Black.ToArgb() ? "black" : argb == Color.Orange.ToArgb() ? "orange" : "default";
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Bluetooth;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Xunit;

namespace BLE_AFCI.Tests
{
    /// <summary>
    /// Each test starts MainActivity as the launcher does (OnCreate, OnResume) and plays the user
    /// and the breakers through the stand-in.
    /// </summary>
    public class MainActivityTests : IDisposable
    {
        static readonly int[] CommandButtons =
        {
            Resource.Id.btn10, Resource.Id.btn11, Resource.Id.btn13, Resource.Id.btn14, Resource.Id.btn15, Resource.Id.btn16,
            Resource.Id.btn17, Resource.Id.btn18, Resource.Id.btn19, Resource.Id.btn20, Resource.Id.btn21, Resource.Id.l5
        };
        static readonly int[] MainRows =
        {
            Resource.Id.row1, Resource.Id.rowx1, Resource.Id.rowx2, Resource.Id.rowx3, Resource.Id.rowx4, Resource.Id.rowx5
        };
        static readonly int[] SettingsViews =
        {
            Resource.Id.rowo, Resource.Id.row1o, Resource.Id.row2o, Resource.Id.row3o, Resource.Id.row4o, Resource.Id.row5o,
            Resource.Id.row6o, Resource.Id.xk, Resource.Id.xc, Resource.Id.xe, Resource.Id.xz
        };
        static readonly byte[] Status = { 100, 0, 1, 44, 0, 123, 0, 45, 250, 2, 5, 30, 60, 3, 18, 237 };

        readonly Instrumentation android = new Instrumentation();
        readonly MainActivity app = new MainActivity();
        readonly List<BluetoothDevice> breakers = new List<BluetoothDevice>();
        readonly StringWriter console = new StringWriter();

        public MainActivityTests()
        {
            Console.SetOut(console);
            BluetoothLEManager.Current.DiscoveredDevices.Clear();
            android.RunOnMainSync(() =>
            {
                android.CallActivityOnCreate(app, null);
                android.CallActivityOnResume(app);
            });
        }

        public void Dispose()
        {
            android.RunOnMainSync(() => android.CallActivityOnPause(app));
            breakers.ForEach(b => b.LoseLink());
            android.WaitForIdleSync();
        }

        [Fact]
        public void StartShowsTheMainScreenWithTheCommandsDisabledAndScans()
        {
            Assert.All(CommandButtons, id => Assert.False(View<Button>(id).Enabled));
            Assert.Equal(ViewStates.Visible, View<TableRow>(Resource.Id.row0).Visibility);
            Assert.Equal(ViewStates.Gone, View<TableRow>(Resource.Id.row0o).Visibility);
            Assert.All(SettingsViews, id => Assert.Equal(ViewStates.Gone, View<View>(id).Visibility));
            Assert.True(BluetoothLEManager.Current.IsScanning);
        }

        [Fact]
        public void BreakersInRangeAreListedAndScanButtonStopsAndStartsTheScan()
        {
            Advertise("AA:BB:CC:DD:EE:02");
            Advertise("AA:BB:CC:DD:EE:01");
            Assert.Equal(new[] { new[] { "01", "02", "", "" }, new[] { "", "", "", "" } }, Grid());

            Tap(View<Button>(Resource.Id.ScanButton));
            Assert.False(BluetoothLEManager.Current.IsScanning);
            Advertise("AA:BB:CC:DD:EE:03");
            Assert.Equal(new[] { "01", "02", "", "" }, Grid()[0]);

            Tap(View<Button>(Resource.Id.ScanButton));
            Assert.True(BluetoothLEManager.Current.IsScanning);
            Assert.Equal(new[] { "01", "02", "03", "" }, Grid()[0]);
        }

        [Fact]
        public void TappingABreakerConnectsItAndTurnsItsNotificationsOn()
        {
            BluetoothDevice breaker = Connect("AA:BB:CC:DD:EE:01");

            Assert.Contains("Connecting to AFCI", console.ToString());
            Assert.True(breaker.Connected);
            Assert.Equal(Resource.Drawable.roundedred, GridButton("01").Background);
            Assert.All(CommandButtons, id => Assert.True(View<Button>(id).Enabled));
            Assert.True(breaker.Notify(Status));
        }

        [Fact]
        public void AStatusFrameIsDecodedOntoTheScreen()
        {
            Send(Connect("AA:BB:CC:DD:EE:01"), Status);

            Assert.Equal("100", Text(Resource.Id.t0));
            Assert.Equal("237", Text(Resource.Id.t15));
            Assert.Equal("300V", Text(Resource.Id.v1));
            Assert.Equal("12.3A", Text(Resource.Id.v2));
            Assert.Equal("25.0", Text(Resource.Id.v4));
            Assert.Equal("60℃", Text(Resource.Id.v5));
            Assert.Equal("4.5Kwh", Text(Resource.Id.v7));
            Assert.Equal("18mA", Text(Resource.Id.v9));
            Assert.Equal("ARC", Text(Resource.Id.v12));
            Assert.Equal("30", Text(Resource.Id.btn10));
            Assert.Equal("0", Text(Resource.Id.v15));
            // Byte 10 is 0101: ON and OFF lit; byte 13 is 0011: ARC level and ARC gain set.
            Assert.Equal(Color.Orange.ToArgb(), View<Button>(Resource.Id.btn15).CurrentTextColor);
            Assert.Equal(Color.White.ToArgb(), View<Button>(Resource.Id.btn16).CurrentTextColor);
            Assert.Equal(Color.Orange.ToArgb(), View<Button>(Resource.Id.btn17).CurrentTextColor);
            Assert.Equal(Color.White.ToArgb(), View<Button>(Resource.Id.btn18).CurrentTextColor);
            Assert.Equal(Color.Orange.ToArgb(), View<Button>(Resource.Id.btn20).CurrentTextColor);
            Assert.Equal(ViewStates.Visible, View<TableRow>(Resource.Id.row0).Visibility);
            Assert.Equal(ViewStates.Gone, View<TableRow>(Resource.Id.row0o).Visibility);
        }

        [Fact]
        public void StatusBitsChooseTheColoursTheArcRowAndTheArcGain()
        {
            BluetoothDevice breaker = Connect("AA:BB:CC:DD:EE:01");
            Send(breaker, Status);
            // Byte 9 is 3, which has no label; byte 10 is 1000: protection mode alone; byte 13 is 10100000.
            Send(breaker, 100, 0, 1, 44, 0, 123, 0, 45, 250, 3, 8, 30, 60, 0xA0, 18, 237);

            Assert.Equal("ARC", Text(Resource.Id.v12));
            Assert.Equal("10", Text(Resource.Id.v15));
            Assert.Equal(Color.Orange.ToArgb(), View<Button>(Resource.Id.btn18).CurrentTextColor);
            Assert.All(new[] { Resource.Id.btn15, Resource.Id.btn16, Resource.Id.btn17, Resource.Id.btn20 },
                id => Assert.Equal(Color.White.ToArgb(), View<Button>(id).CurrentTextColor));
            Assert.Equal(ViewStates.Gone, View<TableRow>(Resource.Id.row0).Visibility);
            Assert.Equal(ViewStates.Visible, View<TableRow>(Resource.Id.row0o).Visibility);
        }

        [Fact]
        public void AFrameWithoutItsMarkersShowsOnlyItsBytesAndAShortOneAToast()
        {
            BluetoothDevice breaker = Connect("AA:BB:CC:DD:EE:01");
            Send(breaker, Status);

            Send(breaker, 99, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 237);
            Assert.Equal("99", Text(Resource.Id.t0));
            Send(breaker, 100, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
            Assert.Equal("2", Text(Resource.Id.t2));
            Assert.Equal("300V", Text(Resource.Id.v1));

            Send(breaker, 100, 7);
            Assert.Equal("7", Text(Resource.Id.t1));
            Assert.Contains("Toast: Index was outside the bounds of the array.", console.ToString());
        }

        [Fact]
        public void EachCommandButtonWritesItsCommandFrame()
        {
            BluetoothDevice breaker = Connect("AA:BB:CC:DD:EE:01");
            var codes = new Dictionary<int, byte>
            {
                [Resource.Id.btn10] = 10, [Resource.Id.btn11] = 11, [Resource.Id.btn13] = 13, [Resource.Id.btn14] = 14,
                [Resource.Id.btn15] = 15, [Resource.Id.btn16] = 16, [Resource.Id.btn17] = 17, [Resource.Id.btn18] = 18,
                [Resource.Id.btn19] = 19, [Resource.Id.btn20] = 20, [Resource.Id.btn21] = 21,
                [Resource.Id.k1] = 6, [Resource.Id.k2] = 7, [Resource.Id.k3] = 22, [Resource.Id.k4] = 23,
                [Resource.Id.k5] = 30, [Resource.Id.k6] = 31, [Resource.Id.k7] = 32
            };

            foreach (KeyValuePair<int, byte> command in codes)
            {
                Tap(View<Button>(command.Key));
                Assert.Equal(Command(command.Value), breaker.Received.Last());
            }
            Assert.Equal(codes.Count, breaker.Received.Count);
        }

        [Fact]
        public void L5OpensTheSettingsAndReturnRestoresTheMainScreenAndWrites11()
        {
            BluetoothDevice breaker = Connect("AA:BB:CC:DD:EE:01");
            Tap(View<Button>(Resource.Id.l5));
            Assert.All(SettingsViews, id => Assert.Equal(ViewStates.Visible, View<View>(id).Visibility));
            Assert.All(MainRows.Append(Resource.Id.row0).Append(Resource.Id.row0o), id => Assert.Equal(ViewStates.Gone, View<View>(id).Visibility));

            // A frame on the settings screen leaves the rows alone; its ARC level picks row0 on RETURN.
            Send(breaker, Status);
            Assert.Equal(ViewStates.Gone, View<TableRow>(Resource.Id.row0).Visibility);
            Tap(View<Button>(Resource.Id.r));

            Assert.All(SettingsViews, id => Assert.Equal(ViewStates.Gone, View<View>(id).Visibility));
            Assert.All(MainRows.Append(Resource.Id.row0), id => Assert.Equal(ViewStates.Visible, View<View>(id).Visibility));
            Assert.Equal(ViewStates.Gone, View<TableRow>(Resource.Id.row0o).Visibility);
            Assert.Equal(Command(11), breaker.Received.Last());
        }

        [Fact]
        public void TappingTheSelectedBreakerLeavesItAndAnotherOneCanBeConnected()
        {
            BluetoothDevice first = Connect("AA:BB:CC:DD:EE:01");
            BluetoothDevice second = Advertise("AA:BB:CC:DD:EE:02");
            Send(first, Status);

            Tap(GridButton("01"));
            Assert.Equal(Command(40), first.Received.Last());
            Assert.False(first.Connected);
            Assert.Equal("", Text(Resource.Id.v1));
            Assert.Equal(Resource.Drawable.rounded, GridButton("01").Background);
            Assert.All(CommandButtons, id => Assert.False(View<Button>(id).Enabled));

            Tap(GridButton("02"));
            Assert.True(second.Connected);
            Assert.Equal(Resource.Drawable.roundedred, GridButton("02").Background);

            // Tapping another breaker while one is selected leaves that one and connects the other.
            Tap(GridButton("01"));
            Assert.Equal(Command(40), second.Received.Last());
            Assert.False(second.Connected);
            Assert.True(first.Connected);
            Assert.All(CommandButtons, id => Assert.True(View<Button>(id).Enabled));
        }

        [Fact]
        public void ALostBreakerIsClearedFromTheScreenAndTakenOffTheGrid()
        {
            BluetoothDevice breaker = Connect("AA:BB:CC:DD:EE:01");
            Advertise("AA:BB:CC:DD:EE:02");
            Send(breaker, Status);

            breaker.LoseLink();
            android.WaitForIdleSync();

            Assert.All(CommandButtons, id => Assert.False(View<Button>(id).Enabled));
            Assert.Equal("", Text(Resource.Id.v1));
            Assert.Equal(new[] { "02", "", "", "" }, Grid()[0]);
            Assert.Empty(BluetoothLEManager.Current.ConnectedDevices);
        }

        [Fact]
        public void PauseStopsTheScanAndResumeStartsItAgain()
        {
            android.RunOnMainSync(() => android.CallActivityOnPause(app));
            Assert.False(BluetoothLEManager.Current.IsScanning);
            Advertise("AA:BB:CC:DD:EE:01");
            Assert.Empty(Grid());

            android.RunOnMainSync(() => android.CallActivityOnResume(app));
            Assert.Equal(new[] { "01", "", "", "" }, Grid()[0]);
        }

        [Fact]
        public void BackShowsAToastAndBackAgainWithinTwoSecondsFinishes()
        {
            var back = new KeyEvent(KeyEventActions.Down, Keycode.Back);
            android.RunOnMainSync(() => app.OnKeyDown(Keycode.Back, back));
            Assert.Contains("Toast: Click Again to exit the program", console.ToString());
            Assert.False(app.IsFinishing);

            android.RunOnMainSync(() => app.OnKeyDown(Keycode.Back, back));
            Assert.True(app.IsFinishing);
        }

        T View<T>(int id) where T : View
        {
            return app.FindViewById<T>(id);
        }

        string Text(int id)
        {
            return View<TextView>(id).Text;
        }

        void Tap(View view)
        {
            android.RunOnMainSync(() => view.PerformClick());
        }

        BluetoothDevice Advertise(string address)
        {
            var breaker = new BluetoothDevice(address, "AFCI");
            breakers.Add(breaker);
            breaker.Advertise();
            android.WaitForIdleSync();
            return breaker;
        }

        BluetoothDevice Connect(string address)
        {
            BluetoothDevice breaker = Advertise(address);
            Tap(GridButton(address.Substring(address.Length - 2)));
            return breaker;
        }

        void Send(BluetoothDevice breaker, params byte[] frame)
        {
            Assert.True(breaker.Notify(frame));
            android.WaitForIdleSync();
        }

        static byte[] Command(byte code)
        {
            var frame = new byte[16];
            frame[0] = 100;
            frame[1] = code;
            return frame;
        }

        static IEnumerable<View> Children(View view)
        {
            var group = (ViewGroup)view;
            return Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt);
        }

        string[][] Grid()
        {
            return Children(View<LinearLayout>(Resource.Id.LinearLayout_one)).Select(row => Children(row).Select(b => ((Button)b).Text).ToArray()).ToArray();
        }

        Button GridButton(string label)
        {
            return Children(View<LinearLayout>(Resource.Id.LinearLayout_one)).SelectMany(Children).Cast<Button>().Single(b => b.Text == label);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Bluetooth;

namespace BLE_AFCI
{
    [Activity(Label = "BLE_AFCI", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait,Theme = "@android:style/Theme.NoTitleBar")]
    
    public class MainActivity : Activity
    {
        public Button _scanButton;
        public ProgressBar _progressBar;
        protected ProgressDialog _progress;
        public BluetoothDevice _CurrentDevice;

        // Members
        protected BluetoothDevice _deviceToConnect;


        

        EventHandler<BluetoothLEManager.DeviceDiscoveredEventArgs> deviceDiscoveredHandler;
        EventHandler<BluetoothLEManager.DeviceConnectionEventArgs> deviceConnectedHandler;
        private BluetoothDevice canclosedevice;

        private Button CurrentButton;
        private string CurrentMode = "0";

        private bool F1State=false;
        //Parameter Setting Function
        private void Btn_11_Click(object sender, EventArgs e)
        {
            // Every command is a 16-byte frame with 100 in byte 0 and the command code in byte 1;
            // the remaining bytes are left at zero. UpdateData uses the same 100 marker to check
            // incoming frames.
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 11;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_19_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 19;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_13_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 13;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_14_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 14;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }
        /// <summary>
        /// Marks the current breaker as gone. Its button is reset to white, the device is removed
        /// from the discovered list, the list is redrawn without it, and then it is disconnected.
        /// This throws if CurrentButton is already null.
        /// </summary>
        public void OffEvent()
        {
            RunOnUiThread(() =>
            {
                CurrentButton.SetBackgroundColor(Color.White);
                CurrentButton = null;
                SetButtonState(false);
                // This must run before DisplayDevices. Otherwise DisplayDevices would add the
                // device back through CurrentButton.Tag, because CurrentButton is still set at
                // that point.
                BluetoothLEManager.Current.DiscoveredDevices.Remove(_CurrentDevice);
                

                DisplayDevices();
                BluetoothLEManager.Current.DisconnectDevice(_CurrentDevice);
            });
        }
        private void Btn_15_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 15;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_16_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 16;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_17_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 17;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_18_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 18;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_20_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 20;

            // F1State flips on each press after the command is sent. Nothing here checks whether
            // the write succeeded. RETURN, Clear, Btn_Click and a frame with ARC level 0 all set
            // it back to false.
            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);

            if (F1State == false)
            {
                F1State = true;
            }
            else
            {
                F1State = false;
            }
        }

        private void Btn_21_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 21;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_10_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 10;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }
        /// <summary>
        /// Switches to the settings screen: hides the main rows, shows the "o" rows and the
        /// xk/xc/xe/xz images. RETURN and Clear reverse this. The row lists in all three methods
        /// must stay the same.
        /// </summary>
        private void Btn_f2_Click(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                TableRow row0 = FindViewById<TableRow>(Resource.Id.row0);
                row0.Visibility = ViewStates.Gone;

                TableRow row0o = FindViewById<TableRow>(Resource.Id.row0o);
                row0o.Visibility = ViewStates.Gone;

                TableRow row1 = FindViewById<TableRow>(Resource.Id.row1);
                row1.Visibility = ViewStates.Gone;

                TableRow rowo = FindViewById<TableRow>(Resource.Id.rowo);
                rowo.Visibility = ViewStates.Visible;

                TableRow row1o = FindViewById<TableRow>(Resource.Id.row1o);
                row1o.Visibility = ViewStates.Visible;

                TableRow rowx1 = FindViewById<TableRow>(Resource.Id.rowx1);
                rowx1.Visibility = ViewStates.Gone;

                TableRow rowx2 = FindViewById<TableRow>(Resource.Id.rowx2);
                rowx2.Visibility = ViewStates.Gone;

                TableRow rowx3 = FindViewById<TableRow>(Resource.Id.rowx3);
                rowx3.Visibility = ViewStates.Gone;

                TableRow rowx4 = FindViewById<TableRow>(Resource.Id.rowx4);
                rowx4.Visibility = ViewStates.Gone;

                TableRow rowx5 = FindViewById<TableRow>(Resource.Id.rowx5);
                rowx5.Visibility = ViewStates.Gone;

                TableRow row2o = FindViewById<TableRow>(Resource.Id.row2o);
                row2o.Visibility = ViewStates.Visible;

                TableRow row3o = FindViewById<TableRow>(Resource.Id.row3o);
                row3o.Visibility = ViewStates.Visible;

                TableRow row4o = FindViewById<TableRow>(Resource.Id.row4o);
                row4o.Visibility = ViewStates.Visible;

                TableRow row5o = FindViewById<TableRow>(Resource.Id.row5o);
                row5o.Visibility = ViewStates.Visible;

                TableRow row6o = FindViewById<TableRow>(Resource.Id.row6o);
                row6o.Visibility = ViewStates.Visible;

                ImageView xk = FindViewById<ImageView>(Resource.Id.xk);
                xk.Visibility = ViewStates.Visible;

                ImageView xc = FindViewById<ImageView>(Resource.Id.xc);
                xc.Visibility = ViewStates.Visible;

                ImageView xe = FindViewById<ImageView>(Resource.Id.xe);
                xe.Visibility = ViewStates.Visible;

                ImageView xz = FindViewById<ImageView>(Resource.Id.xz);
                xz.Visibility = ViewStates.Visible;



            });
        }

        private void Btn_K1_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 6;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_K2_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 7;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_K3_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 22;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_K4_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 23;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_K5_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 30;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_K6_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 31;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        private void Btn_K7_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[16];

            buffer[0] = 100;
            buffer[1] = 32;

            BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
        }

        /// <summary>
        /// Restores the main screen. Code 11 is sent after the view change, and it is the same code
        /// as btn11.
        /// </summary>
        private void Btn_RETURN_Click(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                // CurrentMode "0" means the last ARC level bit read was clear. Before any frame
                // has arrived it is still its initial "0".
                if (CurrentMode == "0")
                {
                    TableRow row0 = FindViewById<TableRow>(Resource.Id.row0);
                    row0.Visibility = ViewStates.Gone;

                    TableRow row0o = FindViewById<TableRow>(Resource.Id.row0o);
                    row0o.Visibility = ViewStates.Visible;
                    F1State = false;
                }
                else {
                    TableRow row0 = FindViewById<TableRow>(Resource.Id.row0);
                    row0.Visibility = ViewStates.Visible;

                    TableRow row0o = FindViewById<TableRow>(Resource.Id.row0o);
                    row0o.Visibility = ViewStates.Gone;
                }


                TableRow row1 = FindViewById<TableRow>(Resource.Id.row1);
                row1.Visibility = ViewStates.Visible;

                TableRow rowo = FindViewById<TableRow>(Resource.Id.rowo);
                rowo.Visibility = ViewStates.Gone;
                
                TableRow row1o = FindViewById<TableRow>(Resource.Id.row1o);
                row1o.Visibility = ViewStates.Gone;

                TableRow rowx1 = FindViewById<TableRow>(Resource.Id.rowx1);
                rowx1.Visibility = ViewStates.Visible;

                TableRow rowx2 = FindViewById<TableRow>(Resource.Id.rowx2);
                rowx2.Visibility = ViewStates.Visible;

                TableRow rowx3 = FindViewById<TableRow>(Resource.Id.rowx3);
                rowx3.Visibility = ViewStates.Visible;

                TableRow rowx4 = FindViewById<TableRow>(Resource.Id.rowx4);
                rowx4.Visibility = ViewStates.Visible;

                TableRow rowx5 = FindViewById<TableRow>(Resource.Id.rowx5);
                rowx5.Visibility = ViewStates.Visible;

                TableRow row2o = FindViewById<TableRow>(Resource.Id.row2o);
                row2o.Visibility = ViewStates.Gone;

                TableRow row3o = FindViewById<TableRow>(Resource.Id.row3o);
                row3o.Visibility = ViewStates.Gone;

                TableRow row4o = FindViewById<TableRow>(Resource.Id.row4o);
                row4o.Visibility = ViewStates.Gone;

                TableRow row5o = FindViewById<TableRow>(Resource.Id.row5o);
                row5o.Visibility = ViewStates.Gone;

                TableRow row6o = FindViewById<TableRow>(Resource.Id.row6o);
                row6o.Visibility = ViewStates.Gone;

                ImageView xk = FindViewById<ImageView>(Resource.Id.xk);
                xk.Visibility = ViewStates.Gone;

                ImageView xc = FindViewById<ImageView>(Resource.Id.xc);
                xc.Visibility = ViewStates.Gone;

                ImageView xe = FindViewById<ImageView>(Resource.Id.xe);
                xe.Visibility = ViewStates.Gone;

                ImageView xz = FindViewById<ImageView>(Resource.Id.xz);
                xz.Visibility = ViewStates.Gone;

                byte[] buffer = new byte[16];

                buffer[0] = 100;
                buffer[1] = 11;

                BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);

            });

        }




        /// <summary>
        /// Called with a raw 16-byte frame from the breaker, possibly from a Bluetooth thread, so
        /// all view work is posted to the UI thread. A buffer shorter than 16 bytes throws during
        /// indexing, and the catch turns that into a toast.
        /// </summary>
        public void UpdateData(byte[] buffer)
        {
            RunOnUiThread(() =>
            {

                    try
               
                    {
                

                        TextView t0 = FindViewById<TextView>(Resource.Id.t0);
                        t0.Text = buffer[0].ToString();
                        TextView t1 = FindViewById<TextView>(Resource.Id.t1);
                        t1.Text = buffer[1].ToString();
                        TextView t2 = FindViewById<TextView>(Resource.Id.t2);
                        t2.Text = buffer[2].ToString();
                        TextView t3 = FindViewById<TextView>(Resource.Id.t3);
                        t3.Text = buffer[3].ToString();
                        TextView t4 = FindViewById<TextView>(Resource.Id.t4);
                        t4.Text = buffer[4].ToString();
                        TextView t5 = FindViewById<TextView>(Resource.Id.t5);
                        t5.Text = buffer[5].ToString();
                        TextView t6 = FindViewById<TextView>(Resource.Id.t6);
                        t6.Text = buffer[6].ToString();
                        TextView t7 = FindViewById<TextView>(Resource.Id.t7);
                        t7.Text = buffer[7].ToString();
                        TextView t8 = FindViewById<TextView>(Resource.Id.t8);
                        t8.Text = buffer[8].ToString();
                        TextView t9 = FindViewById<TextView>(Resource.Id.t9);
                        t9.Text = buffer[9].ToString();
                        TextView t10 = FindViewById<TextView>(Resource.Id.t10);
                        t10.Text = buffer[10].ToString();
                        TextView t11 = FindViewById<TextView>(Resource.Id.t11);
                        t11.Text = buffer[11].ToString();
                        TextView t12 = FindViewById<TextView>(Resource.Id.t12);
                        t12.Text = buffer[12].ToString();
                        TextView t13 = FindViewById<TextView>(Resource.Id.t13);
                        t13.Text = buffer[13].ToString();
                        TextView t14 = FindViewById<TextView>(Resource.Id.t14);
                        t14.Text = buffer[14].ToString();
                        TextView t15 = FindViewById<TextView>(Resource.Id.t15);
                        t15.Text = buffer[15].ToString();


                        // Frames that fail the check still show their raw bytes in t0..t15,
                        // because those fields are filled above. Only the decoded fields and the
                        // status colours are skipped, so they keep the values from the last good
                        // frame. Byte 0 must be 100, the same marker the app puts in byte 0 of
                        // every command it sends.
                        if (buffer[0] != 100 || buffer[15] != 237)
                        {
                            return;
                        }


                        // Byte pairs 2-3, 4-5 and 6-7 are big-endian 16-bit values: high byte
                        // times 256 plus low byte. For example, buffer[2]=1 and buffer[3]=44 give
                        // 1*256+44 = 300, shown as "300V". Each result stays within 0..65535, so
                        // int cannot overflow.
                        string _mbusV = (buffer[2] * 256 + buffer[3]).ToString(); //Bus Voltage
                        string _mCurrent = (buffer[4] * 256 + buffer[5]).ToString(); //Current
                        string _mAccPower = (buffer[6] * 256 + buffer[7]).ToString(); //Accumulation
                        string _mTemp = buffer[8].ToString();
                        string _firm = buffer[14].ToString();
                        string _modelCode = buffer[11].ToString(); //Breaker Size
                        string _ACPower = buffer[12].ToString();
                        string _tripReason = buffer[9].ToString(); //Trip Reason        
                        // Convert.ToString(b, 2) drops leading zeros, for example 5 gives "101".
                        // Return8Str pads it to 8 characters, so Length - k always picks bit k-1
                        // counted from the least significant bit, never a leading digit that is
                        // missing.
                        string _13Byte2Str = Return8Str(Convert.ToString(buffer[13], 2));
                        // Bit 0 of buffer[13]. Its value is kept in CurrentMode, and the RETURN
                        // button uses it to choose between row0 and row0o.
                        string _arcLevel = _13Byte2Str[_13Byte2Str.Length - 1].ToString(); //ARC Level
                        CurrentMode = _arcLevel;
                        // Bit 1 of buffer[13]. It colours btn20 orange when set and white when
                        // clear.
                        string _arcGainStatus = _13Byte2Str[_13Byte2Str.Length - 2].ToString(); //ARC Gain        
                        // The four high bits of buffer[13] (bits 7..4) are read as one value from
                        // 0 to 15, most significant first. For example, buffer[13]=0xA3 is
                        // "10100011", so 1*8 + 0*4 + 1*2 + 0 = 10.
                        string _arcGain = (int.Parse(_13Byte2Str[_13Byte2Str.Length - 8].ToString()) * 2 * 2 * 2 + int.Parse(_13Byte2Str[_13Byte2Str.Length - 7].ToString()) * 2 * 2 + int.Parse(_13Byte2Str[_13Byte2Str.Length - 6].ToString()) * 2 + int.Parse(_13Byte2Str[_13Byte2Str.Length - 5].ToString())).ToString(); //ARC

                        // Byte 10 packs the status lights: bit 0 is ON, bit 1 is LOAD, bit 2 is
                        // OFF and bit 3 is protection mode. Each lit status colours its button
                        // orange; the others are set to white.
                        string _10Byte2Str = Return8Str(Convert.ToString(buffer[10], 2));
                        string _onStatus = _10Byte2Str[_10Byte2Str.Length - 1].ToString(); //ON STATUS
                        string _loadStatus = _10Byte2Str[_10Byte2Str.Length - 2].ToString(); //LOAD STATUS        
                        string _offStatus = _10Byte2Str[_10Byte2Str.Length - 3].ToString(); //OFF STATUS        
                        string _protectMode = _10Byte2Str[_10Byte2Str.Length - 4].ToString(); //Protection Mode 


                        if (_protectMode == "1")
                        {
                            Button btn18 = FindViewById<Button>(Resource.Id.btn18);
                            btn18.SetTextColor(Color.Orange);

                        }
                        else
                        {
                            Button btn18 = FindViewById<Button>(Resource.Id.btn18);
                            btn18.SetTextColor(Color.White);
                        }


                        if (_onStatus == "1") //ON是否表示点亮
                        {
                            Button btn15 = FindViewById<Button>(Resource.Id.btn15);
                            btn15.SetTextColor(Color.Orange);
                        }
                        else
                        {
                            Button btn15 = FindViewById<Button>(Resource.Id.btn15);
                            btn15.SetTextColor(Color.White);
                        }


                        if (_offStatus == "1") //Off表示
                        {
                            Button btn17 = FindViewById<Button>(Resource.Id.btn17);
                            btn17.SetTextColor(Color.Orange);
                        }
                        else
                        {
                            Button btn17 = FindViewById<Button>(Resource.Id.btn17);
                            btn17.SetTextColor(Color.White);
                        }


                        if (_loadStatus == "1") //有负载表示
                        {
                            Button btn16 = FindViewById<Button>(Resource.Id.btn16);
                            btn16.SetTextColor(Color.Orange);
                        }
                        else
                        {
                            Button btn16 = FindViewById<Button>(Resource.Id.btn16);
                            btn16.SetTextColor(Color.White);
                        }


                        if (_arcGainStatus == "1") //ARC Gain表示
                        {
                            Button btn20 = FindViewById<Button>(Resource.Id.btn20);
                            btn20.SetTextColor(Color.Orange);
                        }
                        else
                        {
                            Button btn20 = FindViewById<Button>(Resource.Id.btn20);
                            btn20.SetTextColor(Color.White);
                        }


                        // The row0/row0o swap only happens while rowo is Gone, so a new frame does
                        // not overwrite what is shown on the f2 settings screen. The swap uses the
                        // same rule as the RETURN button.
                        TableRow rowo = FindViewById<TableRow>(Resource.Id.rowo);
                        if (rowo.Visibility == ViewStates.Gone)
                        {
                            if (_arcLevel == "0")
                            {
                                TableRow row0 = FindViewById<TableRow>(Resource.Id.row0);
                                row0.Visibility = ViewStates.Gone;

                                TableRow row0o = FindViewById<TableRow>(Resource.Id.row0o);
                                row0o.Visibility = ViewStates.Visible;
                                F1State = false;
                            }
                            else
                            {
                                TableRow row0 = FindViewById<TableRow>(Resource.Id.row0);
                                row0.Visibility = ViewStates.Visible;

                                TableRow row0o = FindViewById<TableRow>(Resource.Id.row0o);
                                row0o.Visibility = ViewStates.Gone;
                            }
                        }

                        TextView v1 = FindViewById<TextView>(Resource.Id.v1);
                        v1.Text = _mbusV + "V";

                        TextView v2 = FindViewById<TextView>(Resource.Id.v2);
                        // Current, temperature and energy arrive in tenths. For example, a raw
                        // value of 123 is shown as 12.3. The "N1" format always shows one decimal
                        // place and adds group separators for the current culture.
                        string _mbusI = string.Format("{0:N1}", decimal.Round(decimal.Parse(_mCurrent) / 10, 1)); //Calculate Digit
                        v2.Text = _mbusI + "A";

                        TextView v4 = FindViewById<TextView>(Resource.Id.v4);
                        string _mTempX = string.Format("{0:N1}", decimal.Round(decimal.Parse(_mTemp) / 10, 1));
                        v4.Text = _mTempX;

                        TextView v5 = FindViewById<TextView>(Resource.Id.v5);
                        v5.Text = _ACPower + "℃";

                        TextView v7 = FindViewById<TextView>(Resource.Id.v7);
                        string _accPower = string.Format("{0:N1}", decimal.Round(decimal.Parse(_mAccPower) / 10, 1));
                        v7.Text = _accPower + "Kwh";

                        TextView v9 = FindViewById<TextView>(Resource.Id.v9);
                        v9.Text = _firm + "mA";

                        Button btn10 = FindViewById<Button>(Resource.Id.btn10);
                        btn10.Text = _modelCode;

                        // Only the values 0, 1, 2, 4 and 8 have labels. Any other value, including
                        // combined bits such as 3, leaves the text from the previous frame in
                        // place.
                        TextView v12 = FindViewById<TextView>(Resource.Id.v12);
                        if (_tripReason == "0")
                        {
                            v12.Text = "None";
                        }
                        if (_tripReason == "1")
                        {
                            v12.Text = "LK";
                        }
                        if (_tripReason == "2")
                        {
                            v12.Text = "ARC";
                        }
                        if (_tripReason == "4")
                        {
                            v12.Text = "UV";
                        }
                        if (_tripReason == "8")
                        {
                            v12.Text = "OV";
                        }

                        TextView v15 = FindViewById<TextView>(Resource.Id.v15);
                        v15.Text = _arcGain;




                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                    }
               
            });
        }


        /// <summary>
        /// The manager is handed this activity through _CurrentActity before any handler is wired,
        /// so callbacks such as UpdateData or DeviceOff can find it.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            
            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.Main);

            BluetoothLEManager.Current._CurrentActity = this;

            // Find our controls
            _scanButton = FindViewById<Button>(Resource.Id.ScanButton);
            _progressBar = FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            _progressBar.Visibility = ViewStates.Invisible;


            


            Button btn11 = FindViewById<Button>(Resource.Id.btn11);   //PARAMETER SETTING 11
            btn11.Click += Btn_11_Click;

            Button btn19 = FindViewById<Button>(Resource.Id.btn19);
            btn19.Click += Btn_19_Click;

            Button btn13 = FindViewById<Button>(Resource.Id.btn13);
            btn13.Click += Btn_13_Click;

            Button btn14 = FindViewById<Button>(Resource.Id.btn14);
            btn14.Click += Btn_14_Click;

            Button btn15 = FindViewById<Button>(Resource.Id.btn15);
            btn15.Click += Btn_15_Click;

            Button btn16 = FindViewById<Button>(Resource.Id.btn16);
            btn16.Click += Btn_16_Click;

            Button btn17 = FindViewById<Button>(Resource.Id.btn17);
            btn17.Click += Btn_17_Click;

            Button btn18 = FindViewById<Button>(Resource.Id.btn18);
            btn18.Click += Btn_18_Click;

            Button btn20 = FindViewById<Button>(Resource.Id.btn20);
            btn20.Click += Btn_20_Click;

            Button btn21 = FindViewById<Button>(Resource.Id.btn21);
            btn21.Click += Btn_21_Click;

            Button btn10 = FindViewById<Button>(Resource.Id.btn10);
            btn10.Click += Btn_10_Click;

            Button l5 = FindViewById<Button>(Resource.Id.l5);
            l5.Click += Btn_f2_Click;

          

            Button k1 = FindViewById<Button>(Resource.Id.k1);
            k1.Click += Btn_K1_Click;

            Button k2 = FindViewById<Button>(Resource.Id.k2);
            k2.Click += Btn_K2_Click;

            Button k3 = FindViewById<Button>(Resource.Id.k3);
            k3.Click += Btn_K3_Click;

            Button k4 = FindViewById<Button>(Resource.Id.k4);
            k4.Click += Btn_K4_Click;

            Button k5 = FindViewById<Button>(Resource.Id.k5);
            k5.Click += Btn_K5_Click;

            Button k6 = FindViewById<Button>(Resource.Id.k6);
            k6.Click += Btn_K6_Click;

            Button k7 = FindViewById<Button>(Resource.Id.k7);
            k7.Click += Btn_K7_Click;


           
            Button btnReturn = FindViewById<Button>(Resource.Id.r);
            btnReturn.Click += Btn_RETURN_Click;
            

           

            // The control buttons start disabled, and they are only enabled after a connection.
            // row0 starts shown until a frame or RETURN says otherwise.
            RunOnUiThread(() =>
            {
                SetButtonState(false);

                TableRow row0 = FindViewById<TableRow>(Resource.Id.row0);
                row0.Visibility = ViewStates.Visible;

                TableRow row0o = FindViewById<TableRow>(Resource.Id.row0o);
                row0o.Visibility = ViewStates.Gone;
            });

            // Button click event
            _scanButton.Click += (sender, e) =>
            {
                if (!BluetoothLEManager.Current.IsScanning)
                    BluetoothLEManager.Current.BeginScanningForDevices();
                else
                    BluetoothLEManager.Current.StopScanningForDevices();
            };
        }


        /// <summary>
        /// Scanning starts and stops on background tasks. The handlers are wired each time the
        /// activity resumes and removed each time it pauses, so they are not added twice.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            StartScanning();
            WireupExternalHandlers();
        }

        protected override void OnPause()
        {
            base.OnPause();
            StopScanning();
            RemoveExternalHandlers();
        }

        
        
        protected void WireupExternalHandlers()
        {
            try
            {
                deviceDiscoveredHandler = (sender, e) => {
                    Console.WriteLine("Discovered device: " + e.Device.Name);
                    RunOnUiThread(() =>
                    {

                        DisplayDevices();

                    });

                };
                BluetoothLEManager.Current.DeviceDiscovered += deviceDiscoveredHandler;

                // The UI update is posted to the UI thread, while service discovery starts right
                // away on the calling thread. ConnectedDevices must already contain e.Device; if
                // it does not, the indexer throws and the catch here does not cover it, because
                // the lambda runs later.
                deviceConnectedHandler = (sender, e) =>
                {

                    RunOnUiThread(() =>
                    {
                        // Release the popup
                        _progress.Hide();

                        // CurrentButton is the button pressed in Btn_Click. If it was cleared
                        // before the connection completed, this throws on the UI thread.
                        CurrentButton.SetBackgroundResource(Resource.Drawable.roundedred);
                        CurrentButton.SetTextColor(Color.Black);
                        // Indicate the device is connected
                        SetButtonState(true);
                    });

                    // Connect to the device
                    _CurrentDevice = e.Device;
                    BluetoothLEManager.Current.ConnectedDevices[_CurrentDevice].DiscoverServices();
                };
                BluetoothLEManager.Current.DeviceConnected += deviceConnectedHandler;


            }
            catch (Exception)
            {

            }


        }

        /// <summary>
        /// Acts only when the device that dropped is the one tagged on the selected button. Other
        /// devices leave the screen unchanged.
        /// </summary>
        public void DeviceOff(BluetoothDevice _device)
        {


            RunOnUiThread(() =>
            {
                if (CurrentButton != null)
                {
                    BluetoothDevice currentdevice = (BluetoothDevice)CurrentButton.Tag;
                    if (_device == currentdevice)
                    {
                        SetButtonState(false);
                        Clear();
                    }
                }
            });
        }
        

        /// <summary>
        /// Rebuilds the device grid as two rows of four buttons. Rows are filled in address order,
        /// and the grid is padded with blank buttons up to 8. Each label is the last octet of the
        /// device's address. Any exception leaves the grid in whatever partial state it reached.
        /// </summary>
        public void DisplayDevices()
        {
            try
            {

                LinearLayout linear_one = FindViewById<LinearLayout>(Resource.Id.LinearLayout_one);
                linear_one.Orientation = Orientation.Vertical;
                linear_one.RemoveAllViews();


                var allBtn = 8;
                LinearLayout linear_back = new LinearLayout(this);
                linear_back.Orientation = Orientation.Horizontal;
                linear_back.SetGravity(GravityFlags.Center);
                LinearLayout linear_next = new LinearLayout(this);
                linear_next.Orientation = Orientation.Horizontal;
                linear_next.SetGravity(GravityFlags.Center);

                int count = 0;



                // The query is deferred, so it runs in the foreach below. It therefore already
                // sees the remove and re-add of the selected device.
                var deviceLists = BluetoothLEManager.Current.DiscoveredDevices.Distinct().OrderBy(s => s.Address);



                if (CurrentButton != null)
                {
                    BluetoothDevice thisdevice = (BluetoothDevice)CurrentButton.Tag;
                    var NewDevice = BluetoothLEManager.Current.DiscoveredDevices.FirstOrDefault(s => s.Address == thisdevice.Address);

                    if (NewDevice != null)
                    {
                        BluetoothLEManager.Current.DiscoveredDevices.Remove(NewDevice);
                    }
                    // The selected device's object is swapped back in by address. This keeps the
                    // reference equality test below true even when scanning has put a new object
                    // for the same address into the list.
                    BluetoothLEManager.Current.DiscoveredDevices.Add(thisdevice);
                }

                foreach (BluetoothDevice device in deviceLists)
                {
                    count += 1;
                    if (CurrentButton != null)
                    {
                        if (device == (BluetoothDevice)CurrentButton.Tag)
                        {

                            Button btn = new Button(this);
                            btn.SetWidth(100);
                            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                            layoutParams.LeftMargin = 10;
                            layoutParams.RightMargin = 10;
                            layoutParams.TopMargin = 10;
                            layoutParams.BottomMargin = 10;
                            layoutParams.Weight = 1.0f;
                            btn.LayoutParameters = layoutParams;
                            btn.SetBackgroundResource(Resource.Drawable.roundedred);

                            btn.Tag = device;

                            string[] _Names = device.Address.Split(':');
                            btn.Text = _Names[_Names.Length - 1];
                            btn.SetTextColor(Color.Black);
                            btn.TextSize = 18;
                            btn.Click += Btn_Click;



                            // Devices 1-4 go on the first row and all later ones on the second
                            // row. With more than 8 devices, the second row grows past four
                            // buttons and no padding is added.
                            if (count <= 4)
                            {
                                linear_back.AddView(btn);
                            }
                            else {
                                linear_next.AddView(btn);
                            }
                            
                            // The new button becomes CurrentButton, so later clicks compare
                            // against a button that is actually on the screen.
                            CurrentButton = btn;
                            continue;
                        }
                    }



                    Button btns = new Button(this);
                    btns.SetWidth(100);
                    LinearLayout.LayoutParams layoutParamss = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    layoutParamss.LeftMargin = 10;
                    layoutParamss.RightMargin = 10;
                    layoutParamss.TopMargin = 10;
                    layoutParamss.BottomMargin = 10;
                    layoutParamss.Weight = 1.0f;
                    btns.LayoutParameters = layoutParamss;
                    btns.SetBackgroundResource(Resource.Drawable.rounded);

                    btns.Tag = device;

                    string[] _Namess = device.Address.Split(':');
                    btns.Text = _Namess[_Namess.Length - 1];
                    btns.SetTextColor(Color.White);
                    btns.TextSize = 18;
                    btns.Click += Btn_Click;


                    if (count <= 4)
                    {
                        linear_back.AddView(btns);
                    }
                    else
                    {
                        linear_next.AddView(btns);
                    }

                    
                }

                // Padding count: 8 minus the devices shown. (allBtn-count-i) > 4 puts padding on
                // the first row while it still has room. For example, with 2 devices, 2 blanks go
                // to the first row and 4 to the second.
                for (int i = 0; i < allBtn - count; i++)
                {
                    Button btn = new Button(this);
                    btn.SetWidth(100);
                    LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    layoutParams.LeftMargin = 10;
                    layoutParams.RightMargin = 10;
                    layoutParams.TopMargin = 10;
                    layoutParams.BottomMargin = 10;
                    layoutParams.Weight = 1.0f;
                    btn.LayoutParameters = layoutParams;
                    btn.SetBackgroundResource(Resource.Drawable.rounded);

                    btn.Text = "";

                    btn.TextSize = 18;
                    if ((allBtn - count - i)>4)
                    {
                        linear_back.AddView(btn);
                    }
                    else
                    {
                        linear_next.AddView(btn);
                    }
                }
                linear_one.AddView(linear_back);
                linear_one.AddView(linear_next);
            }
            catch
            {

            }
        }

        public void CanClose() {
            BluetoothLEManager.Current.DisconnectDevice(canclosedevice);
        }

        /// <summary>
        /// A click first disconnects from any selected breaker. Code 40 is sent, the display is
        /// reset, and canclosedevice is remembered for CanClose. Clicking the same button again
        /// only deselects it. A different button then starts a new connection.
        /// </summary>
        private void Btn_Click(object sender, EventArgs e)
        {
            F1State = false;
            if (CurrentButton != null)
            {
                try
                {
                    canclosedevice = _CurrentDevice;
                    byte[] buffer = new byte[16];

                    buffer[0] = 100;
                    buffer[1] = 40;
                    BluetoothLEManager.Current._gattCallback.WriteCharacteristic(buffer);
                }
                catch
                {

                }
                RunOnUiThread(() =>
                {
                    CurrentButton.SetBackgroundResource(Resource.Drawable.rounded);
                    CurrentButton.SetTextColor(Color.White);

                    SetButtonState(false);
                    Clear();
                });

                // Buttons are compared by label, which is the last address octet. Two devices that
                // share that octet count as the same button.
                if ((sender as Button).Text == CurrentButton.Text)
                {
                    CurrentButton = null;
                    return;
                }
                
            }
            CurrentButton = sender as Button;
            var device = (sender as Button).Tag as BluetoothDevice;

          

            _deviceToConnect = device;
            RunOnUiThread(() =>
            {
                _progress = ProgressDialog.Show(this, "Connecting", "Connecting to " + _deviceToConnect.Name, true);
                Clear();
            });

            // The connection result arrives through DeviceConnected, and deviceConnectedHandler
            // hides the dialog shown above.
            BluetoothLEManager.Current.ConnectToDevice(device);
        }



        

        protected void RemoveExternalHandlers()
        {
            BluetoothLEManager.Current.DeviceDiscovered -= deviceDiscoveredHandler;
            BluetoothLEManager.Current.DeviceConnected -= deviceConnectedHandler;
        }

        protected void StopScanning()
        {
            Task task = new Task(() =>
            {
                if (BluetoothLEManager.Current.IsScanning)
                {
                    BluetoothLEManager.Current.StopScanningForDevices();

                }
            });
            task.Start();
        }

        public void StartScanning()
        {
            Task task = new Task(() =>
            {
                if (!BluetoothLEManager.Current.IsScanning)
                {
                    BluetoothLEManager.Current.BeginScanningForDevices();
                }
            });
            task.Start();
        }





        /// <summary>
        /// Enables or disables the command buttons and the l5 settings switch together. The k1-k7
        /// and RETURN buttons are not included.
        /// </summary>
        private void SetButtonState(bool state)
        {
            Button btn11 = FindViewById<Button>(Resource.Id.btn11);   //PARAMETER SETTING 11
            btn11.Enabled = state;//判断按钮是否可用

            Button btn19 = FindViewById<Button>(Resource.Id.btn19);
            btn19.Enabled = state;//判断按钮是否可用

            Button btn13 = FindViewById<Button>(Resource.Id.btn13);
            btn13.Enabled = state;//判断按钮是否可用

            Button btn14 = FindViewById<Button>(Resource.Id.btn14);
            btn14.Enabled = state;//判断按钮是否可用

            Button btn15 = FindViewById<Button>(Resource.Id.btn15);
            btn15.Enabled = state;//判断按钮是否可用

            Button btn16 = FindViewById<Button>(Resource.Id.btn16);
            btn16.Enabled = state;//判断按钮是否可用

            Button btn17 = FindViewById<Button>(Resource.Id.btn17);
            btn17.Enabled = state;//判断按钮是否可用

            Button btn18 = FindViewById<Button>(Resource.Id.btn18);
            btn18.Enabled = state;//判断按钮是否可用

            Button btn20 = FindViewById<Button>(Resource.Id.btn20);
            btn20.Enabled = state;//判断按钮是否可用

            Button btn21 = FindViewById<Button>(Resource.Id.btn21);
            btn21.Enabled = state;//判断按钮是否可用
            Button btn10 = FindViewById<Button>(Resource.Id.btn10);
            btn10.Enabled = state;//判断按钮是否可用

            Button l5 = FindViewById<Button>(Resource.Id.l5);
            l5.Enabled = state;//判断按钮是否可用

        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
            {
                // The first Back press, or one more than 2 seconds after the last, only shows a
                // toast. A second press within 2 seconds finishes the activity and kills the
                // process.
                if (lastBackKeyDownTime == null ||
                    DateTime.Now - lastBackKeyDownTime > new TimeSpan(0, 0, 2))
                {
                    Toast.MakeText(this.ApplicationContext, "Click Again to exit the program", ToastLength.Short).Show();
                    lastBackKeyDownTime = DateTime.Now;
                }
                else
                {


                    RunOnUiThread(() =>
                    {
                        this.Finish();

                    });
                    // The process is killed right after Finish is queued, so the posted Finish may
                    // never run.
                    Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                }
                return true;
            }

            return base.OnKeyDown(keyCode, e);
        }


        private DateTime? lastBackKeyDownTime;


        /// <summary>
        /// Left-pads a binary string with zeros to 8 characters. Input of 8 or more characters is
        /// returned unchanged.
        /// </summary>
        public string Return8Str(string a) {
            string b = "";
            for (int i = 0; i < 8-a.Length; i++) {
                b = b + "0";
            }
            return b+a;
        }

        /// <summary>
        /// Resets the display to the disconnected state: values are emptied, the breaker size
        /// button goes back to "30" and the main screen rows are shown. This must run on the UI
        /// thread.
        /// </summary>
        public void Clear()
        {
            TextView v1 = FindViewById<TextView>(Resource.Id.v1);
            v1.Text = "";

            TextView v2 = FindViewById<TextView>(Resource.Id.v2);
            v2.Text = "";

            TextView v4 = FindViewById<TextView>(Resource.Id.v4);
            v4.Text = "";

            TextView v5 = FindViewById<TextView>(Resource.Id.v5);
            v5.Text = "";

            TextView v7 = FindViewById<TextView>(Resource.Id.v7);
            v7.Text = "";

            TextView v9 = FindViewById<TextView>(Resource.Id.v9);
            v9.Text = "";

            Button btn10 = FindViewById<Button>(Resource.Id.btn10);
            btn10.Text = "30";

            TextView v12 = FindViewById<TextView>(Resource.Id.v12);
            v12.Text = "";

            TextView v15 = FindViewById<TextView>(Resource.Id.v15);
            v15.Text = "";

            TableRow row0 = FindViewById<TableRow>(Resource.Id.row0);
            row0.Visibility = ViewStates.Visible;

            TableRow row0o = FindViewById<TableRow>(Resource.Id.row0o);
            row0o.Visibility = ViewStates.Gone;

            TableRow row1 = FindViewById<TableRow>(Resource.Id.row1);
            row1.Visibility = ViewStates.Visible;

            TableRow rowo = FindViewById<TableRow>(Resource.Id.rowo);
            rowo.Visibility = ViewStates.Gone;

            TableRow row1o = FindViewById<TableRow>(Resource.Id.row1o);
            row1o.Visibility = ViewStates.Gone;

            TableRow rowx1 = FindViewById<TableRow>(Resource.Id.rowx1);
            rowx1.Visibility = ViewStates.Visible;

            TableRow rowx2 = FindViewById<TableRow>(Resource.Id.rowx2);
            rowx2.Visibility = ViewStates.Visible;

            TableRow rowx3 = FindViewById<TableRow>(Resource.Id.rowx3);
            rowx3.Visibility = ViewStates.Visible;

            TableRow rowx4 = FindViewById<TableRow>(Resource.Id.rowx4);
            rowx4.Visibility = ViewStates.Visible;

            TableRow rowx5 = FindViewById<TableRow>(Resource.Id.rowx5);
            rowx5.Visibility = ViewStates.Visible;

            TableRow row2o = FindViewById<TableRow>(Resource.Id.row2o);
            row2o.Visibility = ViewStates.Gone;

            TableRow row3o = FindViewById<TableRow>(Resource.Id.row3o);
            row3o.Visibility = ViewStates.Gone;

            TableRow row4o = FindViewById<TableRow>(Resource.Id.row4o);
            row4o.Visibility = ViewStates.Gone;

            TableRow row5o = FindViewById<TableRow>(Resource.Id.row5o);
            row5o.Visibility = ViewStates.Gone;

            TableRow row6o = FindViewById<TableRow>(Resource.Id.row6o);
            row6o.Visibility = ViewStates.Gone;

            ImageView xk = FindViewById<ImageView>(Resource.Id.xk);
            xk.Visibility = ViewStates.Gone;

            ImageView xc = FindViewById<ImageView>(Resource.Id.xc);
            xc.Visibility = ViewStates.Gone;

            ImageView xe = FindViewById<ImageView>(Resource.Id.xe);
            xe.Visibility = ViewStates.Gone;

            ImageView xz = FindViewById<ImageView>(Resource.Id.xz);
            xz.Visibility = ViewStates.Gone;

            Button btn20 = FindViewById<Button>(Resource.Id.btn20);
            F1State = false;
            btn20.SetTextColor(Color.White);
        }
    }
}

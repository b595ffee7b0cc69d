using System;
using System.Collections.Generic;
using System.Linq;
using Android.Bluetooth;
using Android.Runtime;
using Java.Util;

namespace BLE_AFCI
{
    /// <summary>
    /// Scans for breakers, connects to them and carries their frames: status frames from the
    /// selected breaker go to _CurrentActity.UpdateData, and _gattCallback writes command frames.
    /// </summary>
    public class BluetoothLEManager : Java.Lang.Object, BluetoothAdapter.ILeScanCallback
    {
        public static BluetoothLEManager Current { get; } = new BluetoothLEManager();

        public MainActivity _CurrentActity;
        public List<BluetoothDevice> DiscoveredDevices = new List<BluetoothDevice>();
        public Dictionary<BluetoothDevice, BluetoothGatt> ConnectedDevices = new Dictionary<BluetoothDevice, BluetoothGatt>();
        public GattCallback _gattCallback;

        public event EventHandler<DeviceDiscoveredEventArgs> DeviceDiscovered;
        public event EventHandler<DeviceConnectionEventArgs> DeviceConnected;

        protected BluetoothLEManager()
        {
            _gattCallback = new GattCallback(this);
        }

        public bool IsScanning { get; private set; }

        public void BeginScanningForDevices()
        {
            IsScanning = true;
            BluetoothAdapter.DefaultAdapter.StartLeScan(this);
        }

        public void StopScanningForDevices()
        {
            IsScanning = false;
            BluetoothAdapter.DefaultAdapter.StopLeScan(this);
        }

        public void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord)
        {
            if (!DiscoveredDevices.Contains(device))
            {
                DiscoveredDevices.Add(device);
                DeviceDiscovered?.Invoke(this, new DeviceDiscoveredEventArgs { Device = device });
            }
        }

        public void ConnectToDevice(BluetoothDevice device)
        {
            device.ConnectGatt(_CurrentActity, false, _gattCallback);
        }

        public void DisconnectDevice(BluetoothDevice device)
        {
            if (ConnectedDevices.TryGetValue(device, out BluetoothGatt gatt))
            {
                gatt.Disconnect();
            }
        }

        public class DeviceDiscoveredEventArgs : EventArgs
        {
            public BluetoothDevice Device { get; set; }
        }

        public class DeviceConnectionEventArgs : EventArgs
        {
            public BluetoothDevice Device { get; set; }
        }

        public class GattCallback : BluetoothGattCallback
        {
            static readonly UUID ClientCharacteristicConfiguration = UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");

            readonly BluetoothLEManager manager;
            BluetoothGatt commandGatt;
            BluetoothGattCharacteristic command;

            public GattCallback(BluetoothLEManager manager)
            {
                this.manager = manager;
            }

            /// <summary>
            /// Writes a command frame to the breaker whose services were discovered last.
            /// </summary>
            public void WriteCharacteristic(byte[] buffer)
            {
                command.SetValue(buffer);
                commandGatt.WriteCharacteristic(command);
            }

            public override void OnConnectionStateChange(BluetoothGatt gatt, [GeneratedEnum] GattStatus status, [GeneratedEnum] ProfileState newState)
            {
                if (newState == ProfileState.Connected)
                {
                    manager.ConnectedDevices[gatt.Device] = gatt;
                    manager.DeviceConnected?.Invoke(manager, new DeviceConnectionEventArgs { Device = gatt.Device });
                }
                else if (newState == ProfileState.Disconnected)
                {
                    gatt.Close();
                    manager.ConnectedDevices.Remove(gatt.Device);
                    manager._CurrentActity.DeviceOff(gatt.Device);
                    // A link that ends without Success was lost rather than closed by the app.
                    if (status != GattStatus.Success && gatt.Device == manager._CurrentActity._CurrentDevice)
                    {
                        manager._CurrentActity.OffEvent();
                    }
                }
            }

            /// <summary>
            /// The first characteristic that notifies carries the breaker's frames; commands go to
            /// the first one of the same service that can be written.
            /// </summary>
            public override void OnServicesDiscovered(BluetoothGatt gatt, [GeneratedEnum] GattStatus status)
            {
                foreach (BluetoothGattService service in gatt.Services)
                {
                    BluetoothGattCharacteristic frames = service.Characteristics.FirstOrDefault(c => c.Properties.HasFlag(GattProperty.Notify));
                    if (frames == null)
                    {
                        continue;
                    }
                    gatt.SetCharacteristicNotification(frames, true);
                    BluetoothGattDescriptor descriptor = frames.GetDescriptor(ClientCharacteristicConfiguration);
                    descriptor.SetValue(BluetoothGattDescriptor.EnableNotificationValue.ToArray());
                    gatt.WriteDescriptor(descriptor);

                    command = service.Characteristics.First(c => (c.Properties & (GattProperty.Write | GattProperty.WriteNoResponse)) != 0);
                    commandGatt = gatt;
                    return;
                }
            }

            public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
            {
                manager._CurrentActity.UpdateData(characteristic.GetValue());
            }

            public override void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, [GeneratedEnum] GattStatus status)
            {
                // Code 40 leaves the breaker: once it is written, the breaker that was left can
                // be disconnected.
                if (characteristic.GetValue()[1] == 40)
                {
                    manager._CurrentActity.CanClose();
                }
            }
        }
    }
}

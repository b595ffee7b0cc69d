// Stands in for Xamarin.Android's Android API: Android.Bluetooth and Java.Util.UUID, with only what
// the app calls, and for the radio and the breakers, which can't be had here. A BluetoothDevice
// made with an address and a name is a breaker: Advertise puts it in range, where a running scan
// reports it; connected, it offers one service whose characteristic notifies and can be written;
// it keeps every frame written to it (Received), sends a frame (Notify) only once notifications
// were enabled through the descriptor, and can lose its link (LoseLink). Callbacks come on the
// binder thread, as on Android, and none after Close.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Java.Util;

namespace Android.Bluetooth
{
    public enum GattStatus
    {
        Success = 0,
        Failure = 257
    }

    public enum ProfileState
    {
        Disconnected = 0,
        Connected = 2
    }

    [Flags]
    public enum GattProperty
    {
        WriteNoResponse = 4,
        Write = 8,
        Notify = 16
    }

    public sealed class BluetoothAdapter
    {
        internal static readonly Looper Binder = new Looper("binder");

        readonly List<BluetoothDevice> inRange = new List<BluetoothDevice>();
        ILeScanCallback scan;

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public bool StartLeScan(ILeScanCallback callback)
        {
            lock (inRange)
            {
                scan = callback;
                inRange.ForEach(Report);
            }
            return true;
        }

        public void StopLeScan(ILeScanCallback callback)
        {
            lock (inRange)
            {
                scan = null;
            }
        }

        internal bool InRange(BluetoothDevice device)
        {
            lock (inRange)
            {
                return inRange.Contains(device);
            }
        }

        internal void SetInRange(BluetoothDevice device, bool advertising)
        {
            lock (inRange)
            {
                inRange.Remove(device);
                if (advertising)
                {
                    inRange.Add(device);
                    if (scan != null)
                    {
                        Report(device);
                    }
                }
            }
        }

        // A scan reports a device once a scan window has passed, which on a phone is long after
        // the main thread's current work: the report waits for that work, then comes on the
        // binder thread.
        void Report(BluetoothDevice device)
        {
            ILeScanCallback callback = scan;
            Looper.MainLooper.Post(() => Binder.Post(() => callback.OnLeScan(device, -60, new byte[0])));
        }

        public interface ILeScanCallback
        {
            void OnLeScan(BluetoothDevice device, int rssi, byte[] scanRecord);
        }
    }

    public class BluetoothDevice : Java.Lang.Object
    {
        BluetoothGatt link;

        /// <summary>
        /// Stand-in: a breaker with this address and name, out of range until it advertises.
        /// </summary>
        public BluetoothDevice(string address, string name)
        {
            Address = address;
            Name = name;
        }

        public string Address { get; }
        public string Name { get; }

        /// <summary>
        /// Stand-in: every frame written to the breaker, in order.
        /// </summary>
        public List<byte[]> Received { get; } = new List<byte[]>();

        /// <summary>
        /// Stand-in: whether a phone is connected to the breaker.
        /// </summary>
        public bool Connected
        {
            get { return link != null; }
        }

        public BluetoothGatt ConnectGatt(Context context, bool autoConnect, BluetoothGattCallback callback)
        {
            var gatt = new BluetoothGatt(this, callback);
            if (BluetoothAdapter.DefaultAdapter.InRange(this))
            {
                link = gatt;
                gatt.Report(() => callback.OnConnectionStateChange(gatt, GattStatus.Success, ProfileState.Connected));
            }
            else
            {
                gatt.Report(() => callback.OnConnectionStateChange(gatt, GattStatus.Failure, ProfileState.Disconnected));
            }
            return gatt;
        }

        /// <summary>
        /// Stand-in: the breaker comes into range and advertises.
        /// </summary>
        public void Advertise()
        {
            BluetoothAdapter.DefaultAdapter.SetInRange(this, true);
        }

        /// <summary>
        /// Stand-in: the breaker sends a frame; false when no phone has its notifications on.
        /// </summary>
        public bool Notify(byte[] frame)
        {
            return link != null && link.Notify(frame);
        }

        /// <summary>
        /// Stand-in: the breaker goes out of range, and its connection is lost.
        /// </summary>
        public void LoseLink()
        {
            BluetoothAdapter.DefaultAdapter.SetInRange(this, false);
            link?.Disconnected(GattStatus.Failure);
        }

        internal void Unlink(BluetoothGatt gatt)
        {
            if (link == gatt)
            {
                link = null;
            }
        }
    }

    public class BluetoothGatt
    {
        readonly BluetoothGattCallback callback;
        readonly BluetoothGattCharacteristic characteristic;
        bool notifying, subscribed, closed;

        internal BluetoothGatt(BluetoothDevice device, BluetoothGattCallback callback)
        {
            Device = device;
            this.callback = callback;
            var configuration = new BluetoothGattDescriptor(UUID.FromString("00002902-0000-1000-8000-00805f9b34fb"));
            characteristic = new BluetoothGattCharacteristic(GattProperty.Notify | GattProperty.Write, configuration);
        }

        public BluetoothDevice Device { get; }
        public IList<BluetoothGattService> Services { get; private set; } = new BluetoothGattService[0];

        public bool DiscoverServices()
        {
            Report(() =>
            {
                Services = new[] { new BluetoothGattService(characteristic) };
                callback.OnServicesDiscovered(this, GattStatus.Success);
            });
            return true;
        }

        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
        {
            notifying = enable;
            return true;
        }

        public bool WriteDescriptor(BluetoothGattDescriptor descriptor)
        {
            byte[] value = descriptor.value;
            Report(() => subscribed = (value[0] & 1) == 1);
            return true;
        }

        public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            byte[] frame = characteristic.GetValue();
            Report(() =>
            {
                Device.Received.Add(frame);
                callback.OnCharacteristicWrite(this, characteristic, GattStatus.Success);
            });
            return true;
        }

        public void Disconnect()
        {
            Disconnected(GattStatus.Success);
        }

        public void Close()
        {
            closed = true;
        }

        internal void Disconnected(GattStatus status)
        {
            Device.Unlink(this);
            Report(() => callback.OnConnectionStateChange(this, status, ProfileState.Disconnected));
        }

        internal bool Notify(byte[] frame)
        {
            if (!notifying || !subscribed)
            {
                return false;
            }
            Report(() =>
            {
                characteristic.SetValue(frame);
                callback.OnCharacteristicChanged(this, characteristic);
            });
            return true;
        }

        internal void Report(Action action)
        {
            BluetoothAdapter.Binder.Post(() =>
            {
                if (!closed)
                {
                    action();
                }
            });
        }
    }

    public class BluetoothGattService
    {
        internal BluetoothGattService(params BluetoothGattCharacteristic[] characteristics)
        {
            Characteristics = characteristics;
        }

        public IList<BluetoothGattCharacteristic> Characteristics { get; }
    }

    public class BluetoothGattCharacteristic
    {
        readonly BluetoothGattDescriptor descriptor;
        byte[] value;

        internal BluetoothGattCharacteristic(GattProperty properties, BluetoothGattDescriptor descriptor)
        {
            Properties = properties;
            this.descriptor = descriptor;
        }

        public GattProperty Properties { get; }

        public BluetoothGattDescriptor GetDescriptor(UUID uuid)
        {
            return descriptor.uuid.Equals(uuid) ? descriptor : null;
        }

        public byte[] GetValue()
        {
            return value;
        }

        public bool SetValue(byte[] value)
        {
            this.value = value;
            return true;
        }
    }

    public class BluetoothGattDescriptor
    {
        internal readonly UUID uuid;
        internal byte[] value;

        internal BluetoothGattDescriptor(UUID uuid)
        {
            this.uuid = uuid;
        }

        public static IList<byte> EnableNotificationValue
        {
            get { return new byte[] { 1, 0 }; }
        }

        public bool SetValue(byte[] value)
        {
            this.value = value;
            return true;
        }
    }

    public abstract class BluetoothGattCallback : Java.Lang.Object
    {
        public virtual void OnConnectionStateChange(BluetoothGatt gatt, [GeneratedEnum] GattStatus status, [GeneratedEnum] ProfileState newState)
        {
        }

        public virtual void OnServicesDiscovered(BluetoothGatt gatt, [GeneratedEnum] GattStatus status)
        {
        }

        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
        }

        public virtual void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, [GeneratedEnum] GattStatus status)
        {
        }
    }
}

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        readonly Guid value;

        UUID(Guid value)
        {
            this.value = value;
        }

        public static UUID FromString(string name)
        {
            return new UUID(Guid.Parse(name));
        }

        public override bool Equals(object obj)
        {
            return obj is UUID other && other.value == value;
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }
}

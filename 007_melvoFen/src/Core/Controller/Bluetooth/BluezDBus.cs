/*
 * Declares D-Bus interfaces from which Tmds.DBus builds proxies at run time. Each attribute names
 * the remote interface, and each Async method maps to the D-Bus method of the same name without
 * that suffix. GetAsync, GetAllAsync and WatchPropertiesAsync go through the standard Properties
 * interface. Watch methods subscribe to signals and return the subscription, which must be
 * disposed to stop the callbacks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Tmds.DBus;

namespace bluez.DBus
{
    // The org.bluez D-Bus interfaces that BluetoothRPi and WrapScanDevicesBle use, declared for Tmds.DBus
    // in the form of its code generator (only the members called).

    [DBusInterface("org.freedesktop.DBus.ObjectManager")]
    public interface IObjectManager : IDBusObject
    {
        Task<IDictionary<ObjectPath, IDictionary<string, IDictionary<string, object>>>> GetManagedObjectsAsync();
        /// <summary>
        /// Fires on the InterfacesAdded signal with the new object's path and a map from each
        /// interface name to that interface's properties.
        /// </summary>
        Task<IDisposable> WatchInterfacesAddedAsync(Action<(ObjectPath @object, IDictionary<string, IDictionary<string, object>> interfaces)> handler, Action<Exception> onError = null);
    }

    [DBusInterface("org.bluez.Adapter1")]
    public interface IAdapter1 : IDBusObject
    {
        Task StartDiscoveryAsync();
        /// <summary>
        /// Keys and values follow BlueZ's discovery filter dictionary, such as Transport and
        /// DuplicateData.
        /// </summary>
        Task SetDiscoveryFilterAsync(IDictionary<string, object> Properties);
        Task StopDiscoveryAsync();
    }

    [DBusInterface("org.bluez.Device1")]
    public interface IDevice1 : IDBusObject
    {
        Task ConnectAsync();
        Task DisconnectAsync();
        /// <summary>
        /// Reads one property by name. The type argument must match the D-Bus type, as bool does
        /// for ServicesResolved.
        /// </summary>
        Task<T> GetAsync<T>(string prop);
        Task<Device1Properties> GetAllAsync();
        Task<IDisposable> WatchPropertiesAsync(Action<PropertyChanges> handler);
    }

    /// <summary>
    /// [Dictionary] makes Tmds.DBus map the GetAll property dictionary onto these properties by
    /// name. Any property it does not set keeps its default, null or 0.
    /// </summary>
    [Dictionary]
    public class Device1Properties
    {
        private string _Address = default(string);
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        private string _Alias = default(string);
        public string Alias
        {
            get { return _Alias; }
            set { _Alias = value; }
        }

        /// <summary>
        /// RSSI is a signed 16-bit value, as BlueZ sends it.
        /// </summary>
        private short _RSSI = default(short);
        public short RSSI
        {
            get { return _RSSI; }
            set { _RSSI = value; }
        }

        /// <summary>
        /// Keyed by 16-bit company identifier, with each value a variant holding that company's
        /// bytes.
        /// </summary>
        private IDictionary<ushort, object> _ManufacturerData = default(IDictionary<ushort, object>);
        public IDictionary<ushort, object> ManufacturerData
        {
            get { return _ManufacturerData; }
            set { _ManufacturerData = value; }
        }

        /// <summary>
        /// Keyed by service UUID string, with the service's data as each value.
        /// </summary>
        private IDictionary<string, object> _ServiceData = default(IDictionary<string, object>);
        public IDictionary<string, object> ServiceData
        {
            get { return _ServiceData; }
            set { _ServiceData = value; }
        }
    }

    [DBusInterface("org.bluez.GattCharacteristic1")]
    public interface IGattCharacteristic1 : IDBusObject
    {
        /// <summary>
        /// The options can carry write settings; an empty dictionary leaves them to BlueZ's
        /// defaults.
        /// </summary>
        Task WriteValueAsync(byte[] Value, IDictionary<string, object> Options);
        Task StartNotifyAsync();
        Task StopNotifyAsync();
        Task<IDisposable> WatchPropertiesAsync(Action<PropertyChanges> handler);
    }
}

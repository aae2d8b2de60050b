namespace daldeTra.Core.Bluetooth.Interfaces
{
    /// <summary>
    /// A pool of connected and authenticated Bluetooth base clients, keyed by id, as its
    /// users hold it (no member is called through it).
    /// </summary>
    public interface IBluetoothBasePool
    {
    }
}

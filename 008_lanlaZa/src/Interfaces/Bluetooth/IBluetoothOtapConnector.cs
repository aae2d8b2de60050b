/*
 * Contract for setup, release, tag and service configuration, OTAP requests and file upload, each
 * taking an object and returning uint; CheckOtapReady returns bool.
 */
namespace lanlaZa.Interfaces.Bluetooth
{
    public interface IBluetoothOtapConnector
    {
        uint initialize(object obj);

        uint release(object obj);

        uint ConfigureTag(object config);

        uint ConfigureService(object config);

        uint Otap(object otapRequest);

        uint UploadOtapFile(object uploadConfig);

        bool CheckOtapReady();
    }
}

using System.Collections.Generic;
using JalnotorNfc;

namespace daldeTra.Core.Nfc.Interfaces
{
    /// <summary>
    /// Raised with the JSON content of a tag read by the NFC microservice.
    /// </summary>
    public delegate void NfcDataReceivedEventHandler(object sender, string json);

    /// <summary>
    /// Client of the NFC microservice: the reader, the tag content and the service's status and logs.
    /// </summary>
    public interface INfcBaseClient
    {
        event NfcDataReceivedEventHandler eNfcDataReceived;

        uint ConnectReader();

        uint DisconnectReader();

        JalnotorNfcMicroserviceStatus GetStatusService();

        string ReadTag();

        uint WriteTag(string configuration);

        uint LockNfc(bool lockNfc, string password, string pack);

        List<string> GetLogInformations(int num_last_values_desired = -1);
    }
}

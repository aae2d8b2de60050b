using Ertls;

namespace daldeTra.Core.eRTLS
{
    /// <summary>
    /// Raised with each localization result packet of the eRTLS engine.
    /// </summary>
    public delegate void ErtlsPacketReceivedEventHandler(object sender, ErtlsDataPacket packet);
}

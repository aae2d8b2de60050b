using RenroRio;

namespace DraveNex.Microservices.Communication
{
    /// <summary>
    /// Raised once for each data packet from the Synovio feed.
    /// </summary>
    public delegate void ReportSynovioDataEventhandler(object sender, RenroRioDataPacket data);
}

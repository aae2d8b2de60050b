using PositioningAnchor;

namespace daldeTra.Core.PositioningAnchor.Single.Interfaces
{
    /// <summary>
    /// Raised with each packet of the anchor's data flow.
    /// </summary>
    public delegate void AnchorDataReceivedEventHandler(object sender, AnchorDataPacket data);

    /// <summary>
    /// Client of a positioning anchor: its data flow, raised as evAnchorDataReceived, as its
    /// users hold it (no member is called through it).
    /// </summary>
    public interface IPositioningAnchorBase
    {
    }
}

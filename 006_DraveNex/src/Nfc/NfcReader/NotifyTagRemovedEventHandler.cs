/*
 * Handler type for a removed tag; it carries only the sender.
 */
namespace DraveNex.Nfc.NfcReader
{
    public delegate void NotifyTagRemovedEventHandler(object sender);
}

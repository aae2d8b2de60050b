/*
 * Handler type for a detected tag; it carries only the sender.
 */
namespace DraveNex.Nfc.NfcReader
{
    public delegate void NotifyTagDetectedEventHandler(object sender);
}

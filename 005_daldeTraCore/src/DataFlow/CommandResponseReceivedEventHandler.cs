namespace daldeTra.Core.DataFlow
{
    /// <summary>
    /// Raised with each command response a data-flow service streams back.
    /// </summary>
    public delegate void CommandResponseReceivedEventHandler(object sender, CommandResponseReceivedEventArgs e);
}

namespace daldeTra.Core.DataFlow
{
    /// <summary>
    /// Raised with each device a data-flow service streams.
    /// </summary>
    public delegate void DataReceivedEventHandler(object sender, DataReceivedEventArgs e);
}

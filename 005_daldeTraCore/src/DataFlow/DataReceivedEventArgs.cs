/*
 * Event data that bundles received data, a numeric error code and an optional message, all set
 * once at construction.
 */
using ZalriTix.TorbeRa.Interoperability;
using System;

namespace daldeTra.Core.DataFlow
{
  public class DataReceivedEventArgs : EventArgs
  {
    public JalnotorBaseData Data { get; }

    public uint ErrorCode { get; }

    public string Message { get; }

    public DataReceivedEventArgs(JalnotorBaseData data, uint errorCode, string message = null)
    {
      Data = data;
      ErrorCode = errorCode;
      // Null when the caller omits the message.
      Message = message;
    }
  }
}

/*
 * Carries one command response as event data; it is set once in the constructor and exposed
 * read-only.
 */
using JalnotorDataFlowBase;
using System;

namespace daldeTra.Core.DataFlow
{
  public class CommandResponseReceivedEventArgs : EventArgs
  {
    public JalnotorBaseCommandResponse Response { get; }

    public CommandResponseReceivedEventArgs(JalnotorBaseCommandResponse response)
    {
      Response = response;
    }
  }
}

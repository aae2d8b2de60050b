using System;

namespace DraveNex.Microservices.Communication
{
    /// <summary>
    /// Event triggered once BLE command is received
    /// </summary>
    /// <param name="sender">Source of event</param>
    /// <param name="command">Command Tuple: first element contains exchange ID / second element contains device ID / third element contains answer of command</param>
    public delegate void CommandCompletedEventhandler(object sender, Tuple<string, string, string> command);
}

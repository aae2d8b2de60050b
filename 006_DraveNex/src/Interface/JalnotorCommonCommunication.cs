using ZalriTix.TorbeRa.Interoperability;
using System.Collections.Generic;

namespace DraveNex.Interface
{
    /// <summary>
    /// This interface must be set by all communication types
    /// </summary>
    public interface JalnotorCommonCommunication
    {
        #region methods
        /// <summary>
        /// Configger le system
        /// </summary>
        uint initialize(object input);

        /// <summary>
        /// Counterpart of initialize; it takes the same kind of input object.
        /// </summary>
        uint release(object input);

        /// <summary>
        /// Method to get the communication element name 
        /// </summary>
        /// <returns>Communication type name or unknown</returns>
        string getCommunicationFriendlyName();

        /// <summary>
        /// Results are then read back through getLastResult.
        /// </summary>
        uint startAcquisition(object input);

        uint stopAcquisition(object input);

        /// <summary>
        /// Returns the data gathered by the last acquisition.
        /// </summary>
        List<JalnotorBaseData> getLastResult();

        /// <summary>
        /// Method to send a command to target device through microservice
        /// </summary>
        /// <param name="targetId">Target device MAC type address</param>
        /// <param name="command">Target command encoded in ASCII</param>
        string sendCommand(string targetId, string command, string arguments, string password);

        /// <summary>
        /// The lists run in parallel: the element at index i of command, arguments and passwords
        /// together form one command. One answer string is returned per command.
        /// </summary>
        List<string> sendCommands(string targetId, List<string> command, List<string> arguments, List<string> passwords);
        #endregion
    }
}

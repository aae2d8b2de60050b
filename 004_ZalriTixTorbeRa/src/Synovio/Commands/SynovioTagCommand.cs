/*
 * Represents one command for a Synovio tag. It combines the command text and argument-allowed flag
 * inherited from TagCommandBase with source and destination endpoints and an optional argument.
 * The constructors set both endpoints to the same value and decide whether an argument is allowed,
 * and getFormattedCommand builds the text to send from these. toJson and fromJson convert through
 * System.Text.Json, and fromJson loads the parsed values into this instance through copy.
 */
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Model;
using ZalriTix.TorbeRa.Common.Tools;
using System.Text.Json;
using System.Text.Json.Serialization;
using JalnotorSoftwareCommon.Interfaces;

namespace ZalriTix.TorbeRa.Synovio.Commands
{
    public class SynovioTagCommand : TagCommandBase, IJson
    {

        private int m_iSourceEndpoint;
        [JsonInclude]
        public int ISourceEndpoint
        {
            get
            {
                return m_iSourceEndpoint;
            }
            private set
            {
                m_iSourceEndpoint = value;
            }
        }

        private int m_iDestinationEndpoint;
        [JsonInclude]
        public int IDestinationEndpoint
        {
            get
            {
                return m_iDestinationEndpoint;
            }
            private set
            {
                m_iDestinationEndpoint = value;
            }
        }

        private object m_oArgument;
        [JsonInclude]
        public object OArgument
        {
            get
            {
                return m_oArgument;
            }
            private set
            {
                m_oArgument = value;
            }
        }

        public SynovioTagCommand() { }

        /// <summary>
        /// null cannot convert to bool, so this chains to the object overload, which gives no
        /// argument and arguments disallowed.
        /// </summary>
        public SynovioTagCommand(string strCommand, int iEndpoint) : this(strCommand, iEndpoint, null)
        {

        }

        /// <summary>
        /// Even with bAllowArgument true the argument stays null, so getFormattedCommand returns
        /// just the command text until copy or fromJson supplies an argument.
        /// </summary>
        public SynovioTagCommand(string strCommand, int iEndpoint, bool bAllowArgument)
        {
            m_strCommandValue = strCommand;
            m_iDestinationEndpoint = iEndpoint;

            m_iSourceEndpoint = iEndpoint;

            m_bIsArgumentsAllowed = bAllowArgument;
        }

        /// <summary>
        /// A non-null argument is stored and turns the flag on, while null turns it off, so the
        /// flag and the argument agree.
        /// </summary>
        public SynovioTagCommand(string strCommand, int iEndpoint, object oArgument)
        {
            m_strCommandValue = strCommand;
            m_iDestinationEndpoint = iEndpoint;
            m_iSourceEndpoint = iEndpoint;
            if (oArgument != null)
            {
                m_bIsArgumentsAllowed = true;
                m_oArgument = oArgument;
            }
            else
            {
                m_bIsArgumentsAllowed = false;
            }

        }

        /// <summary>
        /// Returns the complete string command that will be sended using BTQ. 
        /// </summary>
        /// <returns></returns>
        public override string getFormattedCommand()
        {
            // Both the flag and a non-null argument are needed: LED_ON with argument 5 gives
            // "LED_ON 5", and with either one missing the result is just "LED_ON".
            if (m_bIsArgumentsAllowed)
            {
                if (m_oArgument != null)
                {
                    return string.Format("{0} {1}", m_strCommandValue, OArgument.ToString());
                }
            }
            return m_strCommandValue;
        }

        /// <summary>
        /// The argument is taken by reference, so both commands then share one argument object; a
        /// null wpc throws NullReferenceException before anything is assigned.
        /// </summary>
        public void copy(SynovioTagCommand wpc)
        {
            m_iDestinationEndpoint = wpc.IDestinationEndpoint;
            m_iSourceEndpoint = wpc.ISourceEndpoint;
            m_oArgument = wpc.m_oArgument;
            base.copy(wpc);
        }

        public bool fromJson(string json)
        {
            try
            {
                JsonSerializerOptions option = new JsonSerializerOptions();
                option.Converters.Add(new ObjectToInferredTypesConverter());
                // The endpoint and argument members are filled through their private setters, and
                // copy then carries them over.
                SynovioTagCommand aux = JsonSerializer.Deserialize<SynovioTagCommand>(json, option);
                // JSON null deserializes to a null aux, so copy throws and the catch returns
                // false, as it does for any parse error.
                copy(aux);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public string toJson()
        {
            var option = new JsonSerializerOptions { WriteIndented = false, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };

            return JsonSerializer.Serialize(this, option).Replace("\\u002B", "+");
        }
    }
}

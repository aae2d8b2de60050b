using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Telvovo;
using ZalriTix.TorbeRa.Telvovo.Configuration;
using ZalriTix.TorbeRa.Telvovo.Configuration.Common;
using ZalriTix.TorbeRa.Telvovo.Syntax;
using ZalriTix.TorbeRa.Telvovo.Wrapper;

namespace ZalriTix.TorbeRa.Telvovo.Wrapper
{
    /// <summary>
    /// Describes one configuration entry: which radio modes allow it, its string path, its value
    /// format and the property it stands for.
    /// </summary>
    public class TelvovoIdentifier
    {
        public bool allowedInBluetooth { get; set; }

        public bool allowedInSynovio { get; set; }

        public bool allowedInQuuppa { get; set; }

        public bool allowedInLora{get; set;}

        public int id1 { get; set; }

        /// <summary>
        /// la chaine de caractère utilisée dans TELVOVO
        /// </summary>
        public string pathwrapper { get; set; }

        /// <summary>
        /// le format de la valeur du tag
        /// </summary>
        public WrapDataFormat format;

        /// <summary>
        /// la propriété Telvovo du tag
        /// </summary>
        public EnuTelvovoProperties property;
    }
}

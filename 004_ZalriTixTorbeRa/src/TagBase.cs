using System;
using System.Text.Json;

namespace ZalriTix.TorbeRa
{
    /// <summary>
    /// Holds a plain tag reading. All fields are public and can be changed freely after
    /// construction.
    /// </summary>
    public class TagBase
    {

        /// <summary>
        /// Nom du tag
        /// </summary>
        public string StrTagName = string.Empty;

        public JalnotorTagTechno ETechnoEmission;

        /// <summary>
        /// Numéro de série du tag
        /// </summary>
        public string StrTagSerialNumber = string.Empty;

        /// <summary>
        /// Adresse Mac du tag
        /// </summary>
        public string StrTagMacAdress = string.Empty;

        /// <summary>
        /// Nom du lecteur associé au tag
        /// </summary>
        public string StrAssociatedReaderName = string.Empty;



        /// <summary>
        /// Propiétés en fonction du tag et spécificités spécifiquentes dere
        /// </summary>
        public Object TagProperties;


        /// <summary>
        /// Valeurs en fonction du tag et spécificités spécifiquentes dere
        /// </summary>
        public Object TagValues;


        /// <summary>
        /// Rssi de la trame de reception du tag
        /// </summary>
        public int Rssi;

        /// <summary>
        /// timestamp du tag
        /// </summary>
        public DateTime timestamp = DateTime.Now;

        /// <summary>
        /// Battery 
        /// </summary>
        public double battery;


        public TagBase()
        {

        }

        /// <summary>
        /// Makes a field-by-field copy. TagProperties and TagValues are object references, so the
        /// copy and the source share the same instances. A null argument throws.
        /// </summary>
        public TagBase(TagBase t)
        {
            ETechnoEmission = t.ETechnoEmission;
            StrTagName = t.StrTagName;
            StrTagSerialNumber = t.StrTagSerialNumber;
            StrTagMacAdress = t.StrTagMacAdress;
            StrAssociatedReaderName = t.StrAssociatedReaderName;
            TagProperties = t.TagProperties;
            TagValues = t.TagValues;
            Rssi = t.Rssi;
            // The copy keeps the source time instead of the current time set by the field
            // initializer.
            timestamp = t.timestamp;
            battery = t.battery;
        }


    }
}

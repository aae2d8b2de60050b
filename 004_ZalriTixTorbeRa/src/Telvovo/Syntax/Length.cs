/*
 * Holds the length field of a Telvovo TLV block and builds its encoded bytes. A length below 255
 * is written as one byte; 255 or more is written as three bytes starting with 0xFF, so 0xFF in the
 * first byte marks the long form. The length property counts the encoded bytes (1 or 3), while
 * value holds the numeric length; updateLength(int) and getLength(byte[]) keep all four fields in
 * step.
 */
namespace ZalriTix.TorbeRa.Telvovo.Syntax
{
using ZalriTix.TorbeRa.Common.Tools;
using System;
using System.Collections.Generic;


    /// <summary>
    /// Length field of an Telvovo block: the numeric length, its raw bytes and how many bytes those
    /// raw bytes take.
    /// </summary>
    public class Length
    {
        /// <summary>
        /// valeur de la longueur. pour calcul uniquement
        /// </summary>
        public int value { get; set; }

        /// <summary>
        /// raw value des données de longueur
        /// </summary>
        public byte[] rawvalue { get; set; }

        /// <summary>
        /// longueur en byte de la synthaxe
        /// </summary>
        public int length { get; set; }

        /// <summary>
        /// Short or long form of the field; both updateLength overloads set it together with
        /// length.
        /// </summary>
        public EnuLengthType typelength;

        public Length()
        {
        }

        /// <summary>
        /// Copies every field; rawvalue gets a new array, so the two instances never share bytes. A
        /// null rawvalue stays null.
        /// </summary>
        public Length(Length l)
        {
            this.value = l.value;
            this.typelength = l.typelength;
            this.length = l.length;

            if (l.rawvalue != null)
            {
                this.rawvalue = new byte[l.rawvalue.Length];
                l.rawvalue.CopyTo(this.rawvalue, 0);
            }
        }

        /// <summary>
        /// Sets only the form and its byte count; value and rawvalue are untouched, so getLength
        /// fills rawvalue itself afterwards. A type LengthConverter does not match gives 0.
        /// </summary>
        public int updateLength(EnuLengthType type)
        {
            this.typelength = type;
            this.length = LengthConverter.getLength(type);

            return this.length;
        }

        public int updateLength(int realLengthValue)
        {
            EnuLengthType type = EnuLengthType.Unknown;
            // 255 takes the long form because 0xFF is the long-form marker. Example: 10 gives
            // rawvalue {0x0A} and length 1; 300 gives 0xFF plus two bytes of 300, and length 3.
            if (realLengthValue >= 255)
            {
                type = EnuLengthType.Big;
                this.rawvalue = new byte[3];
                byte[] length = ConvertHexadecimal.getInterger16ToByteArray((Int16)realLengthValue, false);

                this.rawvalue[0] = 0xFF;
                this.rawvalue[1] = length[0];
                this.rawvalue[2] = length[1];
            }
            else
            {
                type = EnuLengthType.Simple;
                this.rawvalue = new byte[1];
                this.rawvalue[0] = (byte)realLengthValue;
            }

            this.value = realLengthValue;
            this.typelength = type;
            this.length = LengthConverter.getLength(type);

            return this.length;
        }

        /// <summary>
        /// Uses the same thresholds as updateLength(int), from the payload's byte count; 255 is
        /// written out as 0xFF 0x00 0xFF.
        /// </summary>
        public static Length getLength(byte[] data)
        {
            Length length = new Length();
            if (data.Length > 255)
            {
                byte[] realLength = ConvertHexadecimal.getInterger16ToByteArray((Int16)data.Length, false);

                length.updateLength(EnuLengthType.Big);
                length.rawvalue = new byte[3];

                length.rawvalue[0] = 0xFF;
                length.rawvalue[1] = realLength[0];
                length.rawvalue[2] = realLength[1];
                length.value = data.Length;
            }
            else if (data.Length == 255)
            {
                length.updateLength(EnuLengthType.Big);
                length.rawvalue = new byte[3];

                length.rawvalue[0] = 0xFF;
                length.rawvalue[1] = 0x00;
                length.rawvalue[2] = 0xFF;
                length.value = data.Length;
            }
            else
            {
                length.updateLength(EnuLengthType.Simple);
                length.rawvalue = new byte[1];

                length.rawvalue[0] = (byte)data.Length;
                length.value = data.Length;
            }

            return length;
        }
    }
}

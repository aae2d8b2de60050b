/*
 * Holds a tag's integer value, optional raw bytes and a byte length that depends on the identifier
 * level; both copying constructors duplicate any byte array, so the tag never shares it with the
 * caller.
 */
using ZalriTix.TorbeRa.Telvovo.Identifiants;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ZalriTix.TorbeRa.Telvovo.Syntax
{
    public  class Tag
    {
        public EnuIdentifiantsLevel typeid;

        public int value { get; set; } = 0;
        public byte[] rawvalue { get; set; } = null;
        public string friendlyname { get; set; }
        public int length { get; set; } = 0;
        public Tag()
        {


        }

        public Tag(int value, byte[] data, EnuIdentifiantsLevel level)
        {
            this.value = value;
            this.typeid = level;
            // updateLength sets the length field itself and also returns it, so this assignment
            // writes the same value twice.
            this.length = updateLength(level);
            if (data != null)
            {
                rawvalue = new byte[data.Length];
                data.CopyTo(rawvalue, 0);
            }

        }

        /// <summary>
        /// Copies the value, level, length and a fresh copy of the bytes, while friendlyname stays
        /// null in the new tag.
        /// </summary>
        public Tag(Tag t)
        {

            this.value = t.value;
            this.typeid = t.typeid;
            this.length = t.length;
            if (t.rawvalue != null)
            {
                rawvalue = new byte[t.rawvalue.Length];
                t.rawvalue.CopyTo(rawvalue, 0);
            }
        }

        /// <summary>
        /// Any level other than ID2 or ID1 falls through to the ID0 tag length.
        /// </summary>
        public int updateLength(EnuIdentifiantsLevel level)
        {
            if (level.Equals(EnuIdentifiantsLevel.ID2))
            {
                length = ID2s.ID2_TAG_LENGTH;
            }
            else if (level.Equals(EnuIdentifiantsLevel.ID1))
            {
                length = ID1s.ID1_TAG_LENGTH;
            }
            else
            {
                length = ID0s.ID0_TAG_LENGTH;
            }

            return length;
        }
    }
}

/*
 * Builds new ID1 and ID2 nodes that can be passed to TelvovoTlv's update methods. GetNewID1 wraps
 * one ID2 leaf made by GetNewID2 and then lets Recompute size and serialize the block. Both
 * methods return null when an id fails its registry check.
 */
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Telvovo.Identifiants;
using ZalriTix.TorbeRa.Telvovo.Syntax;
using System;

namespace ZalriTix.TorbeRa.Telvovo
{
    public class TelvovoTlvHelper
    {
        /// <summary>
        /// The length set here from values.Length is only temporary, because Recompute replaces it
        /// and value with the serialized child. Example: 3 value bytes give one child of 1 + 1 + 3
        /// bytes, so the block's value is 5 bytes and its length byte is 0x05.
        /// </summary>
        public static TelvovoTlv GetNewID1(int id1, int id2, byte[] values)
        {
            if (!ID1s.getInstance().isID1(id1)) { return null; }

            if (!ID2s.getInstance().isID2(id2)) { return null; }

            byte[] rawvalue = ConvertHexadecimal.getInterger16ToByteArray((short)id1, false);

            TelvovoTlv id1s = new TelvovoTlv();
            id1s.tag = new Tag()
            {
                friendlyname = ID1s.getInstance().getIdDescription(id1),
                length = 2,
                rawvalue = new byte[] {
                    rawvalue[0],
                    rawvalue[1] },
                typeid = EnuIdentifiantsLevel.ID1,
                value = id1
            };
            id1s.length = new Length()
            {
                length = 1,
                rawvalue = new byte[] { (byte)values.Length },
                value = values.Length,
                typelength = EnuLengthType.Simple
            };
            id1s.value = new byte[values.Length];

            TelvovoTlv subTlv = GetNewID2(id2, values);
            id1s.content.Add(subTlv);

            id1s.Recompute();
            return id1s;
        }

        public static TelvovoTlv GetNewID2(int id2, byte[] values)
        {
            if (!ID2s.getInstance().isID2(id2)) { return null; }

            // The leaf uses a one-byte tag and a one-byte length and holds its own copy of values,
            // so later changes to the caller's array do not reach it.
            TelvovoTlv subTlv = new TelvovoTlv()
            {
                tag = new Tag()
                {
                    friendlyname = ID2s.getInstance().getIdDescription(id2),
                    length = 1,
                    rawvalue = new byte[1] { (byte)id2 },
                    typeid = EnuIdentifiantsLevel.ID2,
                    value = id2
                },
                length = new Length()
                {
                    length = 1,
                    rawvalue = new byte[] { (byte)values.Length },
                    value = values.Length,
                    typelength = EnuLengthType.Simple
                },
                value = new byte[values.Length]
            };
            Array.Copy(values, 0, subTlv.value, 0, values.Length);

            return subTlv;
        }
    }
}

/*
 * Models one node of a nested tag-length-value tree and keeps its serialized bytes in step with
 * edits. An ID0 root holds ID1 blocks in content, and each ID1 block holds ID2 leaves. The value
 * field is the flattened byte image of the children, and length describes it. UpdateID1, UpdateID2
 * and Remove change content and then call Recompute, which rebuilds each child before rebuilding
 * the parent's buffer through RecomputeBuffer. Lengths above 255 switch to a three-byte form that
 * starts with 0xFF.
 */
using JalnotorSoftwareCommon.Log;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Telvovo.Identifiants;
using ZalriTix.TorbeRa.Telvovo.Syntax;
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Telvovo
{
    public class TelvovoTlv
    {
        public Tag tag { get; set; }
        public Length length { get; set; }
        public int crc { get; set; }
        public byte[] value { get; set; }

        /// <summary>
        /// Child nodes. For ID0 and ID1 nodes these children are the source from which value and
        /// length are regenerated.
        /// </summary>
        public List<TelvovoTlv> content = new List<TelvovoTlv>();

        public string LastErrorMessage = String.Empty;

        public TelvovoTlv()
        {
        }
        /// <summary>
        /// Tag, length and value bytes are copied, but the child list holds the same child objects
        /// as the source, so a change to a child is seen from both nodes.
        /// </summary>
        public TelvovoTlv(TelvovoTlv tlv)
        {
            this.tag = new Tag(tlv.tag);
            this.length = new Length(tlv.length);
            this.crc = tlv.crc;
            this.value = new byte[tlv.value.Length];
            for (int i = 0; i < this.value.Length; i++)
            {
                this.value[i] = tlv.value[i];
            }

            this.content.Clear();
            foreach (var cont in tlv.content)
            {
                this.content.Add(cont);
            }
            this.LastErrorMessage = tlv.LastErrorMessage;
        }

        /// <summary>
        /// Returns false with no change unless both ids pass their registries and this node is an
        /// ID0 root. Once the ID1 block is found, the result is true and the tree is recomputed,
        /// even when no existing ID2 matched and nothing was replaced.
        /// </summary>
        public bool UpdateID2(int id1, int id2, TelvovoTlv tlv, bool NewEntry = false)
        {
            if (!ID1s.getInstance().isID1(id1)) { return false; }
            if (!ID2s.getInstance().isID2(id2)) { return false; }

            bool bFound = false;

            if (this.tag.typeid.Equals(EnuIdentifiantsLevel.ID0))
            {
                for(int i = 0; i < this.content.Count; i++)
                {
                    if (this.content[i].tag.value == id1)
                    {
                        // With NewEntry set, the given node itself is appended, with no check for
                        // an existing ID2 that has the same id.
                        if (NewEntry)
                            this.content[i].content.Add(tlv);
                        else
                        {
                            int rank = -1;
                            //unpdate previous
                            for(int j = 0; j < this.content[i].content.Count; j++)
                            {
                                var item = this.content[i].content[j];
                                if (id2 == item.tag.value)
                                {
                                    rank = j;
                                    break;
                                }
                            
                            }

                            if(rank >= 0)
                            {
                                // Only the first matching ID2 is replaced, and the replacement is
                                // a new node built from tlv rather than tlv itself.
                                this.content[i].content[rank] = new TelvovoTlv(tlv);
                            }

                        }
                            

                        bFound = true;
                        break;
                    }
                }
            }

            if (bFound)
            {
                Recompute();
            }

            return bFound;
        }

        /// <summary>
        /// Keeps the password-authentication block at index 0 and the other ID1 blocks in ascending
        /// tag order. Example: if the auth block is followed by tags 0x0102 and 0x0105, an id1 of
        /// 0x0103 stops at 0x0105 and is inserted before it. An id1 that is already present is left
        /// untouched and gives false. On a node that is not ID0, nothing happens.
        /// </summary>
        public bool UpdateID1(int id1, TelvovoTlv tlv)
        {
            bool bFound = false;

            if (this.tag.typeid.Equals(EnuIdentifiantsLevel.ID0))
            {
                // if auth insert it first
                if(id1 == ID1s.TAG_PASSWORD_AUTHENTICATION)
                {
                    // first item in telvovo is auth, refresh it
                    if(content.Count > 0 && ID1s.TAG_PASSWORD_AUTHENTICATION == content[0].tag.value)
                    {
                        // An existing auth block is replaced by a new node built from tlv, while a
                        // first insertion adds tlv itself.
                        content[0] = new TelvovoTlv(tlv);
                    }
                    else
                    {
                        content.Insert(0, tlv);
                    }

                    bFound = true;
                }
                else
                {
                    int insertAt = -1;
                    bool alreadyExist = false;
                    
                    //find TLVs hole or existing value
                    for(int i =0; i< this.content.Count;i++)
                    {
                        // The scan stops at the first equal tag or at the first larger tag that is
                        // not the auth tag. The auth tag is left out of the ordering test because
                        // it is kept first whatever its value.
                        var item = this.content[i];
                        if(item.tag.value == id1)
                        {
                            alreadyExist = true;
                            break;
                        }
                        // found in hole
                        if( item.tag.value > id1 && item.tag.value != ZalriTix.TorbeRa.Telvovo.Identifiants.ID1s.TAG_PASSWORD_AUTHENTICATION)
                        {
                            insertAt = i;
                            break;
                        }
                    }

                    if(insertAt< 0 && !alreadyExist)
                    {
                        // No larger tag was found, so the new block goes last.
                        this.content.Add(tlv);
                        bFound = true;
                    }
                    else if (!alreadyExist)
                    {
                        this.content.Insert(insertAt, tlv);
                        bFound = true;
                    }
                }

                //recompute tlv, including length
                Recompute();
            }

            return bFound;
        }

        /// <summary>
        /// Removes ID2 indexID2 from ID1 block indexID1 of an ID0 root, and returns false with no
        /// change if that pair is absent. When bRemoveFullId1 is set, the whole ID1 block is
        /// dropped instead, but still only when the named ID2 exists in it.
        /// </summary>
        public bool Remove(int indexID1, int indexID2, bool bRemoveFullId1 = false)
        {
            bool bFound = false;

            int index1 = -1;
            int index2 = -1;
            if (this.tag.typeid.Equals(EnuIdentifiantsLevel.ID0))
            {
                for (int i = 0; i < this.content.Count; i++)
                {
                    if (this.content[i].tag.value == indexID1)
                    {
                        index1 = i;
                        for (int j = 0; j < this.content[i].content.Count; j++)
                        {
                            if (this.content[i].content[j].tag.value == indexID2)
                            {
                                index2 = j;
                                bFound = true;
                                break;
                            }
                        }


                        
                    }

                }
                if (bFound && index2 >= 0 && index1 >= 0)
                {
                    if (bRemoveFullId1)
                    {
                        content.RemoveAt(index1);
                    }
                    else
                    {
                        content[index1].content.RemoveAt(index2);

                        //if there is no items remaining
                        if (content[index1].content.Count <= 0)
                        {
                            // An ID1 block left with no ID2 children is removed rather than kept
                            // empty.
                            content.RemoveAt(index1);
                        }
                        else //update length and value
                        {
                            // The block's own length and value are rebuilt first, and Recompute
                            // then regenerates the root buffer.
                            content[index1] = UpdateContentTlvBlock(content[index1]);
                        }
                    }

                    Recompute();
                }
            }
            return bFound;
        }

        /// <summary>
        /// Rebuilds an ID1 block's buffer on the assumption that each child has a one-byte tag and
        /// a one-byte length, so each child adds 2 plus its value length. Example: children with 2
        /// and 5 value bytes give 4 + 7 = 11 bytes, written as tag, length and value for each child
        /// in list order. The block is changed in place and also returned.
        /// </summary>
        private TelvovoTlv UpdateContentTlvBlock(TelvovoTlv forUpdate)
        {
            int newLength = 0;
            //update length
            forUpdate.content.ForEach(
                delegate (TelvovoTlv subTlv)
                {
                    newLength += (subTlv.length.value + 2);
                });

            //update rawvalue length if need
            forUpdate.length = ComputeID1Length(newLength);
            int indexCopy = 0;

            //Update value
            forUpdate.value = new byte[newLength];
            forUpdate.content.ForEach(
                delegate (TelvovoTlv subTlv)
                {
                    forUpdate.value[indexCopy] = (byte)subTlv.tag.value;
                    forUpdate.value[indexCopy + 1] = (byte)subTlv.length.value;
                    Array.Copy(subTlv.value, 0, forUpdate.value, indexCopy + 2, subTlv.length.value);

                    indexCopy += 2 + subTlv.length.value;

                });

            return forUpdate;
        }

        /// <summary>
        /// Up to 255 the length field is a single byte. Above that it is 0xFF followed by the low
        /// byte and then the high byte. Example: 300 (0x012C) gives {0xFF, 0x2C, 0x01}.
        /// </summary>
        private Length ComputeID1Length(int newLength)
        {
            Length length = new Length();
            length.value = newLength;

            if (length.value > 0xff)
            {
                length.typelength = EnuLengthType.Big;
                length.rawvalue = new byte[3];
                length.rawvalue[0] = 0xff;
                length.rawvalue[1] = (byte)(newLength & 0xFF);
                length.rawvalue[2] = (byte)((newLength >> 8) & 0xFF);
            }
            else
            {
                length.typelength = EnuLengthType.Simple;
                length.rawvalue = new byte[1];
                length.rawvalue[0] = (byte)(newLength & 0xFF);
            }

            return length;
        }

        /// <summary>
        /// Recomputes this node, or targetTlv when one is given, depth first. Each child of an ID0
        /// or ID1 node is recomputed before the node's own buffer, so the sizes that
        /// RecomputeBuffer adds up are current. Nodes of any other level, such as ID2 leaves, stay
        /// as they are and count as success. A missing tag or length, a failed child, or a logged
        /// exception gives false.
        /// </summary>
        public bool Recompute(TelvovoTlv targetTlv = null)
        {
            bool bSuccess = true;
            try
            {
                TelvovoTlv tlvForCompute = this;
                if (targetTlv != null)
                {
                    tlvForCompute = targetTlv;
                }

                //ici : failSafe
                if (tlvForCompute.tag == null || tlvForCompute.length == null)
                {
                    return false;
                }


                if (tlvForCompute.tag.typeid.Equals(EnuIdentifiantsLevel.ID0))
                {
                    tlvForCompute.content.ForEach(
                        delegate (TelvovoTlv tlv)
                        {
                            if (!Recompute(tlv))
                                bSuccess = false;

                        });

                    // The parent buffer is rebuilt only when every child succeeded, so a failed
                    // child leaves the parent's previous bytes in place.
                    if (bSuccess)
                        bSuccess = RecomputeBuffer(tlvForCompute);
                }
                else if (tlvForCompute.tag.typeid.Equals(EnuIdentifiantsLevel.ID1))
                {
                    tlvForCompute.content.ForEach(
                        delegate (TelvovoTlv tlv)
                        {
                            if (!Recompute(tlv))
                                bSuccess = false;
                        });

                    if (bSuccess) // ID2 ok, recompute ID1
                        bSuccess = RecomputeBuffer(tlvForCompute);
                }
                else
                {
                    return true;
                }

                return bSuccess;
            }
            catch (Exception e)
            {
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return false;
            }
        }


        /// <summary>
        /// Writes the children of recomputeTlv into a new value array and derives its length field
        /// from the total. Example: two ID2 children holding 3 and 4 value bytes give (1+1+3) +
        /// (1+1+4) = 11, so value is 11 bytes and length is the single byte 0x0B.
        /// </summary>
        private bool RecomputeBuffer(TelvovoTlv recomputeTlv)
        {
            // The old value and length are kept so that an exception during the rebuild puts the
            // node back as it was.
            byte[] previousValue = recomputeTlv.value;
            Length previousLength = recomputeTlv.length;
            try
            {

                int idXLength = 0;
                recomputeTlv.content.ForEach(
                    delegate (TelvovoTlv item)
                    {
                        // The buffer size is the sum, over all children, of tag size, length-field
                        // size and value length.
                        idXLength += item.tag.length;
                        idXLength += item.length.length;
                        idXLength += item.length.value;
                    });

                int indexCopy = 0;
                recomputeTlv.value = new byte[idXLength];
                recomputeTlv.content.ForEach(
                    delegate (TelvovoTlv item)
                    {
                        // ID2 children are written with a one-byte tag and a one-byte length. Any
                        // other child is written with a two-byte tag and a length field of
                        // length.length bytes.
                        if (item.tag.typeid.Equals(EnuIdentifiantsLevel.ID2))
                        {
                            Array.Copy(item.tag.rawvalue, 0, recomputeTlv.value, indexCopy, 1);
                            indexCopy++;
                            Array.Copy(item.length.rawvalue, 0, recomputeTlv.value, indexCopy, 1);
                            indexCopy++;
                        }
                        else
                        {
                            Array.Copy(item.tag.rawvalue, 0, recomputeTlv.value, indexCopy, 2);
                            indexCopy += 2;

                            Array.Copy(item.length.rawvalue, 0, recomputeTlv.value, indexCopy, item.length.length);
                            indexCopy += item.length.length;
                        }


                        Array.Copy(item.value, 0, recomputeTlv.value, indexCopy, item.value.Length);
                        indexCopy += item.value.Length;

                    });


                //unified computation whatever ID2 or ID1
                recomputeTlv.length = new Length() { length = 1, rawvalue = new byte[] { (byte)idXLength }, typelength = EnuLengthType.Simple, value = idXLength };

                // Above 255 the length becomes three bytes: the 0xFF marker, then the two bytes
                // from the 16-bit conversion of the size.
                if (idXLength > 0xFF)
                {
                    recomputeTlv.length.typelength = EnuLengthType.Big;
                    recomputeTlv.length.length = 0x03;
                    recomputeTlv.length.rawvalue = new byte[3];
                    byte[] len = ConvertHexadecimal.getInterger16ToByteArray((short)idXLength, false);
                    recomputeTlv.length.rawvalue[0] = 0xff;
                    recomputeTlv.length.rawvalue[1] = len[0];
                    recomputeTlv.length.rawvalue[2] = len[1];
                }
                else
                {
                    recomputeTlv.length.typelength = EnuLengthType.Simple;
                    recomputeTlv.length.rawvalue = new byte[1];
                    recomputeTlv.length.rawvalue[0] = (byte)idXLength;
                }
                return true;
            }
            catch (Exception e)
            {
                recomputeTlv.value = previousValue;
                recomputeTlv.length = previousLength;
                LoggerHandler.getInstance().Logger.add(new LogItem(e));
                return false;
            }

        }
    }
}

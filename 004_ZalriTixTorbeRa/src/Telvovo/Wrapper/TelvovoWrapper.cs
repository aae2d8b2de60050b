/*
 * Converts Telvovo TLV frames to JSON containers (TagTelvovoBase) and back, through one lazily
 * created shared instance. Reading goes raw bytes, then the parser, then the ID0 or ID1 tree; each
 * ID1 is looked up in m_table, and its ID2 children are decoded by getValue or getItems into a
 * JsonField set on the tag. Writing goes the other way: each non-null property becomes an ID1
 * (getTelvovoTlv, with getbyte) under an ID0 chosen by the command mode, a CRC8 is added, and the
 * result can be split into truncated frames. m_table is shared state that wrap and unwrap each
 * switch to their own table type, so alternating calls reload it every time.
 */
namespace ZalriTix.TorbeRa.Telvovo.Wrapper
{
    
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Text;
using System.Text.Encodings.Web;
using ZalriTix.TorbeRa.Common.Json;
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Telvovo.Configuration;
using ZalriTix.TorbeRa.Telvovo.Identifiants;
using ZalriTix.TorbeRa.Telvovo.Syntax;


    /// <summary>
    /// Converti les donnée Telvovo en json et inversement 
    /// </summary>
    public class TelvovoWrapper
    {
        /// <summary>
        /// Mode d'envoi de la commande. chaque mode corresponds à une commande spécifique
        /// </summary>
        public enum EnuCommandMode
        {
            /// <summary>
            /// Each member is mapped to one ID0 tag in getId0; the mode also decides whether
            /// WriteParams-only handling applies in unwrap.
            /// </summary>
            WriteParams,
            DisplayParams,
            RequestDisplayParams,
            WriteSimpleCommand,
            DisplaySimpleInfo,
            RequestInfoSimple,
            TruncatedFrame,
            Ack
        }

        /// <summary>
        /// taille minimale réstante d'une trame tronquée en byte
        /// id0 + size data + nb trame + num trame
        /// </summary>
        private const int HEADER_TRUNCATED_FRAME_SIZE = 5;

        /// <summary>
        /// caractère de séparation des versions
        /// </summary>
        private const char C_VERSION_SEP = '.';

        /// <summary>
        /// instance
        /// </summary>
        private static TelvovoWrapper instance;

        /// <summary>
        /// table des identifiants ET des clé JSON
        /// </summary>
        private TelvovoTable m_table = new TelvovoTable();

        /// <summary>
        /// Private, so the only instance comes from getInstance and all callers share its m_table.
        /// </summary>
        private TelvovoWrapper()
        {
        }

        /// <summary>
        /// recuperation de l'instance
        /// </summary>
        /// <returns></returns>
        public static TelvovoWrapper getInstance()
        {
            // Created on first request and reused afterwards.
            if (instance == null)
                instance = new TelvovoWrapper();

            return instance;
        }

        /// <summary>
        /// Convertie une trame RAW en un objet JSON.
        /// </summary>
        /// <param name="raw">trame RAW</param>
        /// <returns>JSon container de la trame</returns>
        public TagTelvovoBase wrap(byte[] raw)
        {
            // Parses at Unknown level, so the top tag may be an ID0 container or a single ID1; the
            // overload below handles both.
            TelvovoTlv telvovo = TelvovoParser.get(raw, EnuIdentifiantsLevel.Unknown);
            return this.wrap(telvovo);
        }

        /// <summary>
        /// Convertie une trame RAW en un objet JSON.
        /// </summary>
        /// <param name="raw">trame RAW</param>
        /// <returns>JSon container de la trame</returns>
        public TagTelvovoBase wrap(TelvovoTlv telvovo)
        {
            if (telvovo == null)
            {
                return null;
            }

            TagTelvovoBase tag = new TagTelvovoBase();

            // Lookups here are by tag value, which needs the ID table; unwrap switches the same
            // table to JSON keys, so it is reloaded whenever the previous call left it in that
            // state.
            if (!this.m_table.TableType.Equals(TelvovoTable.EnuTableType.TelvovoIds))
            {
                this.m_table.reloadTable(TelvovoTable.EnuTableType.TelvovoIds);
            }

            // An ID0 container: each child ID1 with a known identifier becomes one property.
            // Children with no identifier are skipped, so unknown parameters are dropped without
            // error.
            if (TelvovoIds.isID0(telvovo.tag.value))
            {
                foreach (TelvovoTlv subelason in telvovo.content)
                {
                    TelvovoIdentifier identifier = this.m_table.getIdentifier(subelason.tag.value);
                    if (identifier == null)
                        continue;
                    JsonField field = this.getJsonFieldFromId1(subelason);
                    tag.setProperty(field, identifier.property);
                }
            }
            else if (TelvovoIds.isID1(telvovo.tag.value))
            {
                TelvovoIdentifier identifier = this.m_table.getIdentifier(telvovo.tag.value);
                if (identifier == null)
                    return tag;
                JsonField field = this.getJsonFieldFromId1(telvovo);
                tag.setProperty(field, identifier.property);
            }

            return tag;
        }

        /// <summary>
        /// Convertie l'objet Json en donnée Telvovo Raw pour l'envoi 
        /// </summary>
        /// <param name="json">json container</param>
        /// <returns>Donnée Telvovo</returns>
        public byte[] unwrap(string json, EnuCommandMode mode = EnuCommandMode.DisplayParams)
        {
            // parse le json une fois pour supprimer les clé vides
            TagTelvovoBase tag = new TagTelvovoBase();
            // Going through TagTelvovoBase drops empty keys before encoding, as the existing note
            // says.
            tag.fromJson(json);

            // For a write, these four properties are nulled so getNonNullProperties skips them and
            // they are never encoded into the frame.
            if (mode.Equals(EnuCommandMode.WriteParams))
            {
                tag.info_app = null;
                tag.version_telvovo = null;
                tag.version_firm = null;
                tag.release_state = null;
            }
            // The same mode picks the ID0 inside the TLV and the one passed to the serializer, so
            // both agree.
            return TelvovoParser.get(this.unwrap(tag, mode), this.getId0(mode));
        }

        /// <summary>
        /// Découpe la donnée Telvovo Raw en trames tronquées pour l'envoi 
        /// </summary>
        /// <param name="fullData">donnée Telvovo complète</param>
        /// <returns>Trames tronquées</returns>
        public List<byte[]> unwrap(byte[] fullData, int iTruncatedFrameSize, EnuCommandMode mode = EnuCommandMode.DisplayParams)
        {
            // The 5-byte header (two ID0 bytes, size, frame count, frame number) must leave room
            // for at least one payload byte; otherwise no frames are produced.
            if (iTruncatedFrameSize <= HEADER_TRUNCATED_FRAME_SIZE)
                return new List<byte[]>();

            // The payload size is stored in one byte (data[2]); capping the frame at 255 keeps the
            // payload at 250 or less, so it fits.
            if (iTruncatedFrameSize > 255)
                return new List<byte[]>();

            List<byte[]> dataList = new List<byte[]>();
            // Frames needed, rounded up. Example: 23 bytes of data with frames of 10 leaves 5
            // payload bytes per frame, so ceil(23/5) = 5 frames, the last carrying 3 bytes.
            int iNbFrame = (int)Math.Ceiling((double)fullData.Length / (double)(iTruncatedFrameSize - HEADER_TRUNCATED_FRAME_SIZE));

            int iRemainingSize = fullData.Length;
            int iByteAlreadyWritten = 0;
            for (int iNumFrame = 0; iNumFrame < iNbFrame; iNumFrame++)
            {
                byte[] data = new byte[iTruncatedFrameSize];
                // Full payload for every frame but possibly the last, which takes only what
                // remains; the value is at most 250, so the byte cast keeps it intact.
                int iSizeByte = (byte)Math.Min(iRemainingSize, iTruncatedFrameSize - HEADER_TRUNCATED_FRAME_SIZE); 
                // The last, shorter frame is sized to exactly its payload plus header, so no
                // trailing zero bytes are sent. In the example above it is 3 + 5 = 8 bytes.
                if (iSizeByte < iTruncatedFrameSize - HEADER_TRUNCATED_FRAME_SIZE)
                    data = new byte[iRemainingSize + HEADER_TRUNCATED_FRAME_SIZE];

                // Takes the two low-order bytes of the truncated-frame tag from BitConverter (host
                // byte order) and writes them in reverse order, high byte first on a little-endian
                // host.
                byte[] id0 = BitConverter.GetBytes(ID0s.TAG_FRAME_TRONCATES);
                data[0] = id0[1];
                data[1] = id0[0];
                data[2] = (byte)iSizeByte;
                // Total frame count and 1-based frame number each take one byte, so a receiver can
                // reorder the frames and know when it has all of them.
                data[3] = (byte)iNbFrame;
                data[4] = (byte)(iNumFrame + 1);
                // Payload goes right after the header, continuing from where the previous frame
                // stopped in fullData.
                Buffer.BlockCopy(fullData, iByteAlreadyWritten, data, HEADER_TRUNCATED_FRAME_SIZE, iSizeByte);

                iByteAlreadyWritten += iSizeByte;
                iRemainingSize -= iSizeByte;
                dataList.Add(data);
            }

            return dataList;
        }

        /// <summary>
        /// Convertie l'objet Json en donnée Telvovo Raw pour l'envoi avec des trames tronquées
        /// </summary>
        /// <param name="json">json container</param>
        /// <returns>Donnée Telvovo</returns>
        public List<byte[]> unwrap(string json, int iTruncatedFrameSize, EnuCommandMode mode = EnuCommandMode.DisplayParams)
        {
            // Builds the complete frame first, with its own ID0, length and CRC, then splits those
            // bytes; each piece is wrapped in the truncated-frame header.
            byte[] fullData = this.unwrap(json, mode);
            return this.unwrap(fullData, iTruncatedFrameSize, mode);
        }

        /// <summary>
        /// Convertie l'objet Json en donnée Telvovo Raw pour l'envoi 
        /// </summary>
        /// <param name="tag">json container</param>
        /// <returns>Donnée Telvovo</returns>
        public TelvovoTlv unwrap(TagTelvovoBase tag, EnuCommandMode mode = EnuCommandMode.DisplayParams)
        {
            // A null tag gives a null TLV; the string overload then passes that on to the
            // serializer.
            if (tag == null)
            {
                return null;
            }

            // charge la table des clé JSON
            if (!this.m_table.TableType.Equals(TelvovoTable.EnuTableType.JsonKeys))
            {
                // Here identifiers are looked up by property, which needs the JSON-key table; wrap
                // switches it back, so this reload runs after any wrap call.
                this.m_table.reloadTable(TelvovoTable.EnuTableType.JsonKeys);
            }

            // créé la bonne déclaration pour ID0
            TelvovoTlv id = new TelvovoTlv();
            int idtype = this.getId0(mode);
            id.tag = ID0s.getInstance().get(idtype);
            // Left empty for now: the ID0 length can only be set once all child ID1 sizes are
            // known.
            id.length = new Length();

            // génération de l'objet telvovo pour chaque donnée Json contenu
            int iSizeContent = 0;
            foreach (EnuTelvovoProperties property in tag.getNonNullProperties())
            {
                JsonField field = tag.getProperty(property);
                // Lookups use the JSON-key table loaded above.
                TelvovoIdentifier identifier = this.m_table.getIdentifier(property);

                if (field != null)
                {
                    TelvovoTlv subid = this.getTelvovoTlv(field, identifier);
                    id.content.Add(subid);
                    // Each ID1's wire size is its tag bytes plus its length-field bytes (1 or 3)
                    // plus its value bytes. Example: with a 2-byte tag and a 6-byte value, the
                    // field adds 2 + 1 + 6 = 9.
                    iSizeContent += subid.tag.length + subid.length.length + subid.value.Length;
                }
            }
            // Picks the 1- or 3-byte form from the total. The password reordering below does not
            // change the total, so setting it here is safe.
            id.length.updateLength(iSizeContent);
            id.value = new byte[iSizeContent];

            // converti l'objet telvovo en raw
            int index = 0;

            // s'il s'agit d'une écriture de paramètre, alors la première trame ID1 en
            // cas d'utilisation de mot de passe doit être la première de la liste, sinon
            // la commande n'est pas prise en compte par l'ELS
            if (mode.Equals(EnuCommandMode.WriteParams))
            {
                TelvovoTlv tagsIDAuthentificationPassword = null;
                int iSearchedIndex = 0;
                int iIndex = 0;
                foreach (TelvovoTlv sub in id.content)
                {
                    if(sub.tag.value == ID1s.TAG_PASSWORD_AUTHENTICATION)
                    {
                        // If several password tags exist, the last one found wins. A copy is taken
                        // so it outlives RemoveAt; the other children keep their relative order.
                        tagsIDAuthentificationPassword = new TelvovoTlv(sub);
                        iSearchedIndex = iIndex;
                    }
                    iIndex++;
                }

                if (tagsIDAuthentificationPassword != null)
                {
                    id.content.RemoveAt(iSearchedIndex);
                    id.content.Insert(0, tagsIDAuthentificationPassword);
                }
            }

            // Flattens children in list order as tag, length and value bytes. index ends exactly
            // at iSizeContent because it sums the same three parts.
            foreach (TelvovoTlv subid in id.content)
            {
                Buffer.BlockCopy(subid.tag.rawvalue, 0, id.value, index, subid.tag.length);
                index += subid.tag.length;
                Buffer.BlockCopy(subid.length.rawvalue, 0, id.value, index, subid.length.length);
                index += subid.length.length;
                Buffer.BlockCopy(subid.value, 0, id.value, index, subid.value.Length);
                index += subid.value.Length;
            }

            // calcul du crc
            byte[] forCrc = new byte[id.tag.length + id.length.length];
            // CRC input starts with the ID0 header: the tag's raw bytes, then the length field's
            // raw bytes.
            Array.Copy(id.tag.rawvalue, 0, forCrc, 0, id.tag.rawvalue.Length);
            Array.Copy(id.length.rawvalue, 0, forCrc, id.tag.rawvalue.Length, id.length.rawvalue.Length);
            id.crc = Crc8.ComputeChecksum(forCrc, 0);
            // The second call is seeded with the header checksum, so the value bytes are folded
            // onto it and the CRC spans header and content.
            id.crc = Crc8.ComputeChecksum(id.value, (byte)id.crc);

            return id;
        }

        /// <summary>
        /// Récupére l'ID0 adéquat en fonction du mode de génération
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private int getId0(EnuCommandMode mode = EnuCommandMode.DisplayParams)
        {
            // Every EnuCommandMode member has a branch; the final fallback is reached only by
            // values outside the enum.
            if (mode.Equals(EnuCommandMode.WriteParams))
            {
                return ID0s.TAG_WRITE_PARAMS;
            }
            else if (mode.Equals(EnuCommandMode.DisplayParams))
            {
                return ID0s.TAG_DISPLAY_PARAMS;
            }
            else if (mode.Equals(EnuCommandMode.RequestDisplayParams))
            {
                return ID0s.TAG_REQ_DISPLAY_PARAMS;
            }
            else if (mode.Equals(EnuCommandMode.WriteSimpleCommand))
            {
                return ID0s.TAG_WRITE_SIMPLE;
            }
            else if (mode.Equals(EnuCommandMode.DisplaySimpleInfo))
            {
                return ID0s.TAG_DISPLAY_SIMPLE_INFO;
            }
            else if (mode.Equals(EnuCommandMode.RequestInfoSimple))
            {
                return ID0s.TAG_REQ_DISPLAY_INFO;
            }
            else if (mode.Equals(EnuCommandMode.TruncatedFrame))
            {
                return ID0s.TAG_FRAME_TRONCATES;
            }
            else if (mode.Equals(EnuCommandMode.Ack))
            {
                return ID0s.TAG_ACK;
            }

            return ID0s.TAG_DISPLAY_PARAMS;
        }

        /// <summary>
        /// Converti un objet Telvovo ID1 en objet Json
        /// </summary>
        /// <param name="telvovo">objet telvovo</param>
        /// <returns>objet Json</returns>
        private JsonField getJsonFieldFromId1(TelvovoTlv telvovo)
        {
            // Looked up again by tag value; an unknown ID1 yields a JsonField with nothing set.
            int id = telvovo.tag.value;
            JsonField field = new JsonField();

            TelvovoIdentifier identifier = this.m_table.getIdentifier(id);
            if (identifier != null)
            {
                foreach (TelvovoTlv c in telvovo.content)
                {

                    // Children are sorted by ID2 type: value, minimum and maximum are decoded by
                    // getValue, and items by getItems. Other ID2 types are ignored, and a repeated
                    // type overwrites the earlier one.
                    if (ID2s.Types.TYPE_VALUE == c.tag.value)
                    {
                        field.value = this.getValue(c.value, identifier.format);
                    }
                    else if (ID2s.Types.TYPE_MINIMUM == c.tag.value)
                    {
                        field.minimum = this.getValue(c.value, identifier.format);
                    }
                    else if (ID2s.Types.TYPE_MAXIMUM == c.tag.value)
                    {
                        field.maximum = this.getValue(c.value, identifier.format);
                    }
                    else if (ID2s.Types.TYPE_ITEMS == c.tag.value)
                    {
                        field.items = this.getItems(c.value, identifier.format);
                    }
                }
            }
            return field;
        }

        /// <summary>
        /// Converti l'objet définit en format Json en objet Telvovo ID1
        /// </summary>
        /// <param name="field">object json</param>
        /// <returns>object telvovo</returns>
        private TelvovoTlv getTelvovoTlv(JsonField field, TelvovoIdentifier identifier)
        {
            TelvovoTlv id1 = new TelvovoTlv();

            // The ID1 tag comes from the identifier's id1, so a null identifier from the table
            // cannot be used here.
            id1.tag = ID1s.getInstance().get(identifier.id1);
            byte[] id2val = new byte[0];
            byte[] id2min = new byte[0];
            byte[] id2max = new byte[0];
            byte[] id2items = new byte[0];

            // Each non-null part becomes an ID2 child with its own tag, length field and bytes
            // from getbyte. The same bytes are also flattened into id2val, id2max, id2min or
            // id2items to build the ID1 value.
            if (field.value != null)
            {
                TelvovoTlv id2 = null;
                id2 = new TelvovoTlv();
                id2.tag = ID2s.getInstance().get(ID2s.Types.TYPE_VALUE);
                // An unconvertible value comes back as an empty array from getbyte, giving an ID2
                // of length 0.
                byte[] data = this.getbyte(field.value, identifier.format);
                id2.length = Length.getLength(data);
                id2.value = new byte[data.Length];
                data.CopyTo(id2.value, 0);
                id2val = new byte[id2.tag.length + id2.length.length + id2.value.Length];
                Buffer.BlockCopy(id2.tag.rawvalue, 0, id2val, 0, id2.tag.rawvalue.Length);
                Buffer.BlockCopy(id2.length.rawvalue, 0, id2val, id2.tag.rawvalue.Length, id2.length.rawvalue.Length);
                Buffer.BlockCopy(id2.value, 0, id2val, id2.tag.rawvalue.Length + id2.length.rawvalue.Length, id2.value.Length);
                id1.content.Add(id2);
            }
            if (field.maximum != null)
            {
                TelvovoTlv id2 = null;
                id2 = new TelvovoTlv();
                id2.tag = ID2s.getInstance().get(ID2s.Types.TYPE_MAXIMUM);
                byte[] data = this.getbyte(field.maximum, identifier.format);
                id2.length = Length.getLength(data);
                id2.value = new byte[data.Length];
                data.CopyTo(id2.value, 0);
                id2max = new byte[id2.tag.length + id2.length.length + id2.value.Length];
                Buffer.BlockCopy(id2.tag.rawvalue, 0, id2max, 0, id2.tag.rawvalue.Length);
                Buffer.BlockCopy(id2.length.rawvalue, 0, id2max, id2.tag.rawvalue.Length, id2.length.rawvalue.Length);
                Buffer.BlockCopy(id2.value, 0, id2max, id2.tag.rawvalue.Length + id2.length.rawvalue.Length, id2.value.Length);
                id1.content.Add(id2);
            }
            if (field.minimum != null)
            {
                TelvovoTlv id2 = null;
                id2 = new TelvovoTlv();
                id2.tag = ID2s.getInstance().get(ID2s.Types.TYPE_MINIMUM);
                byte[] data = this.getbyte(field.minimum, identifier.format);
                id2.length = Length.getLength(data);
                id2.value = new byte[data.Length];
                data.CopyTo(id2.value, 0);
                id2min = new byte[id2.tag.length + id2.length.length + id2.value.Length];
                Buffer.BlockCopy(id2.tag.rawvalue, 0, id2min, 0, id2.tag.rawvalue.Length);
                Buffer.BlockCopy(id2.length.rawvalue, 0, id2min, id2.tag.rawvalue.Length, id2.length.rawvalue.Length);
                Buffer.BlockCopy(id2.value, 0, id2min, id2.tag.rawvalue.Length + id2.length.rawvalue.Length, id2.value.Length);
                id1.content.Add(id2);
            }
            if (field.items != null)
            {
                TelvovoTlv id2 = null;
                id2 = new TelvovoTlv();
                id2.tag = ID2s.getInstance().get(ID2s.Types.TYPE_ITEMS);
                // Items are encoded with the identifier's format; the child's length field is
                // sized from the encoded byte count.
                byte[] data = this.getbyte(field.items, identifier.format);
                id2.length = Length.getLength(data);
                id2.value = new byte[data.Length];
                data.CopyTo(id2.value, 0);
                id2items = new byte[id2.tag.length + id2.length.length + id2.value.Length];
                Buffer.BlockCopy(id2.tag.rawvalue, 0, id2items, 0, id2.tag.rawvalue.Length);
                Buffer.BlockCopy(id2.length.rawvalue, 0, id2items, id2.tag.rawvalue.Length, id2.length.rawvalue.Length);
                Buffer.BlockCopy(id2.value, 0, id2items, id2.tag.rawvalue.Length + id2.length.rawvalue.Length, id2.value.Length);
                id1.content.Add(id2);
            }

            id1.length = new Length();
            // Sum of the flattened ID2 blocks; parts that were null stay zero-length arrays and
            // add nothing. A field with no parts gives length 0 and an empty value.
            id1.length.value = id2min.Length + id2max.Length + id2items.Length + id2val.Length;
            id1.length.updateLength(id1.length.value);
            id1.value = new byte[id1.length.value];
            int index = 0;
            // The raw value is laid out as minimum, maximum, items, value. This is the order
            // unwrap copies to the wire, and it differs from the content list (value, maximum,
            // minimum, items).
            Buffer.BlockCopy(id2min, 0, id1.value, index, id2min.Length);
            index += id2min.Length;
            Buffer.BlockCopy(id2max, 0, id1.value, index, id2max.Length);
            index += id2max.Length;
            Buffer.BlockCopy(id2items, 0, id1.value, index, id2items.Length);
            index += id2items.Length;
            Buffer.BlockCopy(id2val, 0, id1.value, index, id2val.Length);
            index += id2val.Length;


            return id1;
        }


        /// <summary>
        /// Récupére la valeur d'un bloc en fonction d'un format de conversion
        /// </summary>
        /// <param name="data">blocs</param>
        /// <param name="format">format de conversion</param>
        /// <returns>valeur converti tel que défini</returns>
        private object getValue(byte[] data, WrapDataFormat format)
        {
            object value = null;

            // Each byte is written in decimal and joined with '.', e.g. {1, 2, 10} becomes
            // "1.2.10"; empty data gives an empty string.
            if (format.Equals(WrapDataFormat.version))
            {
                string version = string.Empty;

                foreach (byte a in data)
                {
                    if (!version.Equals(string.Empty))
                        version += C_VERSION_SEP;
                    version += a.ToString(); ;
                }

                value = version;
            }
            else if (format.Equals(WrapDataFormat.integer_array))
            {
                // One list entry per raw byte, boxed as byte.
                value = new List<object>();
                foreach (byte a in data)
                {
                    (value as List<object>).Add(a);
                }
            }
            else if (format.Equals(WrapDataFormat.unsigned_integer_8))
            {
                // Only a single byte is decoded; longer data leaves the value null.
                if (data.Length <= 1)
                {
                    value = (int)data[0];
                }
            }
            else if (format.Equals(WrapDataFormat.unsigned_integer_16))
            {
                // Exactly two bytes, little-endian: {0x34, 0x12} gives 0x1234 = 4660. Any other
                // length leaves null.
                if (data.Length == 2)
                {
                    int msb = data[1];
                    value = data[0] + (msb << 8);
                }
            }
            else if (format.Equals(WrapDataFormat.unsigned_integer_32))
            {
                // Little-endian sum of all bytes, byte i shifted by 8·i. Example: {0x01, 0x00,
                // 0x01} gives 1 + 65536 = 65537.
                double iValue = 0;
                for (int i = 0; i < data.Length; i++)
                {
                    iValue += i == 0 ? data[i] : data[i] << (8 * i);
                }

                value = (int)iValue;
            }
            else if (format.Equals(WrapDataFormat.integer_signed_8) || format.Equals(WrapDataFormat.integer_signed_16))
            {
                // One byte is read as signed, e.g. 0xFF gives -1. Two bytes are combined
                // little-endian and passed to TheHardwareGuy.twosComplement; other lengths leave
                // null.
                if (data.Length <= 1)
                {
                    value = (sbyte)data[0];
                }
                else if (data.Length == 2)
                {
                    byte msb = data[1];
                    int lsb = data[0];
                    value = TheHardwareGuy.twosComplement((uint)msb << 8 | (uint)lsb);
                }
            }
            else if (format.Equals(WrapDataFormat.byte_array_to_ascii))
            {
                value = System.Text.Encoding.ASCII.GetString(data);
            }
            else if (format.Equals(WrapDataFormat.byte_array_to_hexa))
            {
                // Uppercase hex without separators, e.g. {0x0A, 0xFF} gives "0AFF".
                value = BitConverter.ToString(data).Replace("-", "");
            }
            else if (format.Equals(WrapDataFormat.byte_array_to_date_3) ||
                        format.Equals(WrapDataFormat.byte_array_to_date_4) ||
                        format.Equals(WrapDataFormat.byte_array_to_date_9))
            {
                // Date formats are rendered as raw uppercase hex pairs, the same text
                // byte_array_to_hexa produces, and getbyte turns it back with StringToByteArray.
                string date = string.Empty;
                for (int i = 0; i < data.Length; i++)
                {
                    // on converti la donnée RAW en string HEXA
                    date += data[i].ToString("X2");
                }

                value = date;
            }
            else if (format.Equals(WrapDataFormat.integer_8_array))
            {
                // Same hex rendering as the date formats; the 8-bit array is not split into
                // numbers.
                string date = string.Empty;
                for (int i = 0; i < data.Length; i++)
                {
                    // on converti la donnée RAW en string HEXA
                    date += data[i].ToString("X2");
                }

                value = date;
            }

            else if (format.Equals(WrapDataFormat.integer_16_array))
            {
                // Also plain hex; the bytes are not grouped into 16-bit values.
                string date = string.Empty;
                for (int i = 0; i < data.Length; i++)
                {
                    // on converti la donnée RAW en string HEXA
                    date += data[i].ToString("X2");
                }

                value = date;
            }
            else if (format.Equals(WrapDataFormat.integer_array_counter))
            {
                // Only the first byte counts, returned as a byte; empty data leaves null.
                if (data.Length >= 1)
                {
                    value = data[0];
                }
            }

            return value;
        }

        /// <summary>
        /// Récupère une liste de bock en fonction d'une donnée et un format de conversion
        /// </summary>
        /// <param name="data">valeur</param>
        /// <param name="format">format de conversion</param>
        /// <returns>Blocs de données</returns>
        private byte[] getbyte(object data, WrapDataFormat format)
        {
            byte[] bytes = new byte[0];

            // Any conversion exception (bad number text, out-of-range value, wrong type) is
            // caught, and the result is an empty array instead of an error.
            try
            {
                if (format.Equals(WrapDataFormat.version))
                {
                    if (data is string)
                    {
                        // Inverse of getValue's version format: "1.2.10" gives {1, 2, 10}. A part
                        // above 255 or not numeric throws, so the result falls back to empty.
                        string[] indexes = (data as string).Split(C_VERSION_SEP);
                        bytes = new byte[indexes.Length];
                        for (int i = 0; i < indexes.Length; i++)
                        {
                            bytes[i] = byte.Parse(indexes[i]);
                        }
                    }
                }
                else if (format.Equals(WrapDataFormat.integer_array))
                {
                    // Needs a JSON array element; entries that are not valid bytes are left as 0
                    // in the array instead of failing.
                    if (data is System.Text.Json.JsonElement)
                    {
                        System.Text.Json.JsonElement element = (System.Text.Json.JsonElement)data;
                        if (element.ValueKind.Equals(System.Text.Json.JsonValueKind.Array))
                        {
                            bytes = new byte[element.GetArrayLength()];
                            for (int i = 0; i < element.GetArrayLength(); i++)
                            {
                                byte value;
                                if (element[i].TryGetByte(out value))
                                    bytes[i] = value;
                            }
                        }
                    }
                }
                else if (format.Equals(WrapDataFormat.unsigned_integer_8))
                {
                    bytes = ConvertHexadecimal.getUnsignedInterger8ToByteArray(Convert.ToByte(data));
                }
                else if (format.Equals(WrapDataFormat.unsigned_integer_16))
                {
                    bytes = ConvertHexadecimal.getUnsignedInterger16ToByteArray(Convert.ToUInt16(data), true);
                }
                else if (format.Equals(WrapDataFormat.unsigned_integer_32))
                {
                    bytes = ConvertHexadecimal.getUnsignedInterger32ToByteArray(Convert.ToUInt32(data), true);
                }
                else if (format.Equals(WrapDataFormat.integer_signed_8))
                {
                    bytes = new byte[1];
                    // Keeps the low 8 bits of the two's-complement value, e.g. -1 becomes 0xFF, so
                    // negative inputs pass Convert.ToByte.
                    byte value = Convert.ToByte(Convert.ToInt32(data) & 0xFF);
                    bytes[0] = value;
                }
                else if (format.Equals(WrapDataFormat.integer_signed_16))
                {
                    bytes = new byte[2];
                    // Masking to 16 bits then casting to Int16 keeps the two's-complement pattern,
                    // e.g. -2 becomes 0xFFFE, before it is turned into two bytes.
                    int value = (Int16)(Convert.ToInt32(data) & 0xFFFF);
                    bytes = ConvertHexadecimal.getInterger16ToByteArray(Convert.ToInt16(value), true);
                }
                else if (format.Equals(WrapDataFormat.byte_array_to_ascii))
                {
                    if (data is string)
                    {
                        bytes = new System.Text.ASCIIEncoding().GetBytes(data as string);
                    }
                }
                else if (format.Equals(WrapDataFormat.byte_array_to_hexa))
                {
                    if (data is string)
                    {
                        bytes = ConvertHexadecimal.StringToByteArray(data as string);
                    }
                }
                else if (format.Equals(WrapDataFormat.byte_array_to_date_3) ||
                        format.Equals(WrapDataFormat.byte_array_to_date_4) ||
                        format.Equals(WrapDataFormat.byte_array_to_date_9))
                {
                    // Only even-length strings are decoded, since each byte needs two hex digits;
                    // odd lengths or non-strings leave the result empty.
                    if ((data is string) && (data as string).Length % 2 == 0)
                    {
                        bytes = ConvertHexadecimal.StringToByteArray(data as string);
                    }
                }
                else if (format.Equals(WrapDataFormat.integer_8_array))
                {
                    if ((data is string) && (data as string).Length % 2 == 0)
                    {
                        bytes = ConvertHexadecimal.StringToByteArray(data as string);
                    }
                }
                else if (format.Equals(WrapDataFormat.integer_16_array))
                {
                    if ((data is string) && (data as string).Length % 2 == 0)
                    {
                        bytes = ConvertHexadecimal.StringToByteArray(data as string);
                    }
                }
                else if (format.Equals(WrapDataFormat.integer_array_counter))
                {
                    // Masked to one byte like integer_signed_8, matching getValue, which reads
                    // only the first byte.
                    bytes = new byte[1];
                    byte value = Convert.ToByte(Convert.ToInt32(data) & 0xFF);
                    bytes[0] = value;
                }
            }
            catch
            {
                bytes = new byte[0];
            }

            return bytes;
        }

        /// <summary>
        /// Récupére la liste des valeurs brut d'un bloc en fonction d'un format de conversion
        /// </summary>
        /// <param name="data">blocs</param>
        /// <param name="format">format de conversion</param>
        /// <returns>valeur converti tel que défini</returns>
        private List<object> getItems(byte[] data, WrapDataFormat format)
        {
            // Unsigned formats give one item per raw byte, even for the 16- and 32-bit formats; no
            // multi-byte values are rebuilt.
            List<object> itemsPart = new List<object>();

            if (format.Equals(WrapDataFormat.unsigned_integer_8) ||
                format.Equals(WrapDataFormat.unsigned_integer_16) ||
                format.Equals(WrapDataFormat.unsigned_integer_32))
            {
                foreach (byte item in data)
                {
                    itemsPart.Add(item);
                }
            }
            else if (format.Equals(WrapDataFormat.integer_signed_8) ||
                format.Equals(WrapDataFormat.integer_signed_16))
            {
                // Each byte is reinterpreted as signed, e.g. 0xFE gives -2.
                foreach (byte item in data)
                {
                    sbyte newItem = (sbyte)item;
                    itemsPart.Add(newItem);
                }
            }
            else if (format.Equals(WrapDataFormat.integer_array_counter))
            {
                foreach (byte item in data)
                {
                    itemsPart.Add(item);
                }
            }

            // Formats not listed here give an empty list.
            return itemsPart;
        }

        /// <summary>
        /// Récupére une liste de bock en fonction d'une donnée brut et un format de conversion
        /// </summary>
        /// <param name="data">valeur</param>
        /// <param name="format">format de conversion</param>
        /// <returns>Blocs de données</returns>
        private byte[] getbyte(List<object> data, WrapDataFormat format)
        {
            byte[] bytes = new byte[0];

            // Width per item follows the format: 1, 2 or 4 bytes. Unlike the object overload,
            // there is no try/catch, so a conversion failure propagates to the caller.
            if (format.Equals(WrapDataFormat.unsigned_integer_8))
            {
                bytes = new byte[data.Count];
                int i = 0;
                foreach (var itemExported in data)
                {
                    byte[] item = ConvertHexadecimal.getUnsignedInterger8ToByteArray(Convert.ToByte(itemExported));
                    Buffer.BlockCopy(item, 0, bytes, i, item.Length);
                    i += item.Length;
                }
            }
            else if (format.Equals(WrapDataFormat.unsigned_integer_16))
            {
                bytes = new byte[data.Count * 2];
                int i = 0;
                foreach (var itemExported in data)
                {
                    // Unsigned 16- and 32-bit items use the false flag here, while single values
                    // in the object overload use true.
                    byte[] item = ConvertHexadecimal.getUnsignedInterger16ToByteArray(Convert.ToUInt16(itemExported), false);
                    Buffer.BlockCopy(item, 0, bytes, i, item.Length);
                    i += item.Length;
                }
            }
            else if (format.Equals(WrapDataFormat.unsigned_integer_32))
            {
                bytes = new byte[data.Count * 4];
                int i = 0;
                foreach (var itemExported in data)
                {
                    byte[] item = ConvertHexadecimal.getUnsignedInterger32ToByteArray(Convert.ToUInt32(itemExported), false);
                    Buffer.BlockCopy(item, 0, bytes, i, item.Length);
                    i += item.Length;
                }
            }
            else if (format.Equals(WrapDataFormat.integer_signed_8))
            {
                int i = 0;
                bytes = new byte[data.Count];
                foreach (var itemExported in data)
                {
                    // Low 8 bits of each item, so negative numbers become their two's-complement
                    // byte.
                    byte item = Convert.ToByte(Convert.ToInt32(itemExported) & 0xFF);
                    bytes[i] = item;
                    i++;
                }
            }
            else if (format.Equals(WrapDataFormat.integer_signed_16))
            {
                int i = 0;
                bytes = new byte[data.Count * 2];
                foreach (var itemExported in data)
                {
                    // Each item is masked to 16 bits, cast to Int16, and written with the true
                    // flag, like the single-value signed_16 path.
                    byte[] item = ConvertHexadecimal.getInterger16ToByteArray((Int16)(Convert.ToInt32(itemExported) & 0xFFFF), true);
                    Buffer.BlockCopy(item, 0, bytes, i, item.Length);
                    i += item.Length;
                }
            }
            else if (format.Equals(WrapDataFormat.integer_array_counter))
            {
                int i = 0;
                bytes = new byte[data.Count];
                foreach (var itemExported in data)
                {
                    // One byte per counter item, masked the same way as signed 8-bit values.
                    byte item = Convert.ToByte(Convert.ToInt32(itemExported) & 0xFF);
                    bytes[i] = item;
                    i++;
                }
            }


            // Formats without a branch give an empty array, which then encodes as a zero-length
            // ID2.
            return bytes;
        }
    }
}

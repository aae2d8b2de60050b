/*
 * Parses and builds Telvovo TLV frames nested over three identifier levels: ID0, ID1 and ID2.
 * Parsing walks the buffer by cutting copied suffixes: getTag reads the tag, getLength reads the
 * length, and an ID0 also carries one CRC byte. goDeeperRequiered and isSameLevel then inspect the
 * next bytes to choose between recursing into a child, handing the rest back as a sibling, or
 * consuming a leaf value. getRecursive returns each node with its unconsumed remainder so the
 * caller's loop can continue. The TelvovoTlv overload of get does the reverse for a single frame.
 */
using ZalriTix.TorbeRa.Common.Tools;
using ZalriTix.TorbeRa.Telvovo.Identifiants;
using ZalriTix.TorbeRa.Telvovo.Syntax;
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Telvovo
{
	public  class TelvovoParser
	{
		/// <summary>
		/// Returns only the first top-level node and drops any remainder; failures are rethrown as
		/// a plain Exception carrying just the message.
		/// </summary>
		public static TelvovoTlv get(byte[] data, EnuIdentifiantsLevel level = EnuIdentifiantsLevel.Unknown)
		{
			try
			{
				return getRecursive(data, level).Item1;
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		/// <summary>
		/// Writes a 2-byte identifier built from id0, the raw length bytes, one CRC byte, then the
		/// value; a one-byte length of 5 gives a 9-byte buffer with the CRC at index 3 and the
		/// value at 4 to 8. A value longer than length.value makes the copy throw, and a shorter
		/// one leaves trailing zero bytes.
		/// </summary>
		public static byte[] get(TelvovoTlv telvovo, int id0 = 0x10)
		{
			try
			{

				int position = 0;

				byte[] dataTemp = new byte[2 + telvovo.length.rawvalue.Length + 1 + telvovo.length.value];

				byte[] id_stub = ConvertHexadecimal.getInterger16ToByteArray((short)id0, false);

				// On positionne l'identifiant
				dataTemp[0] = id_stub[0];
				dataTemp[1] = id_stub[1];
				position += 2;



				// On ajoute la longueur
				Array.Copy(telvovo.length.rawvalue, 0, dataTemp, 2, telvovo.length.rawvalue.Length);
				position += telvovo.length.rawvalue.Length;
				position++;



				// On ajoute les données
				Array.Copy(telvovo.value, 0, dataTemp, position, telvovo.value.Length);
				position += telvovo.value.Length;

				// The CRC covers the identifier and length bytes, then continues from that
				// checksum over the value, skipping its own slot.
				byte indexcrc = Crc8.ComputeChecksum(dataTemp, 0, 2 + telvovo.length.rawvalue.Length, 0);

				indexcrc = Crc8.ComputeChecksum(dataTemp, 2 + telvovo.length.rawvalue.Length + 1, dataTemp.Length - (2 + telvovo.length.rawvalue.Length + 1), indexcrc);

				dataTemp[2 + telvovo.length.rawvalue.Length] = indexcrc;

				return dataTemp;
			}
			catch (Exception e)
			{
				throw new Exception(e.Message);
			}
		}

		/// <summary>
		/// Returns the parsed node and the bytes left after it; empty input yields a null node and
		/// an empty remainder.
		/// </summary>
		public static Tuple<TelvovoTlv, byte[]> getRecursive(byte[] data, EnuIdentifiantsLevel level = EnuIdentifiantsLevel.Unknown)
		{
			if (data.Length == 0)
			{
				return new Tuple<TelvovoTlv, byte[]>(null, new byte[0]);
			}

			TelvovoTlv ret = new TelvovoTlv();
			var subData = new byte[0];

			try
			{
				ret.value = new byte[data.Length];
				data.CopyTo(ret.value, 0);
				// on détermine le tag, ce qui nous permet de connaitre l'Id, Type dans la table de conversion, puis on récupère la taille du tlv
				ret.tag = getTag(data, level);

				// on récupère la sous-structure, c'est-à-dire, LENGTH VALUE ou alors ID1(LENGTH VALUE)
				subData = getSubData(data, ret.tag.length);

				// On détermine la longueur, puis on au déplace le buffer en fonction de la longueur de la longueur, à noter que l'on garde ici le type de longueur sur chacune d'entre elles
				ret.length = getLength(subData, ret.tag.typeid);

				// After this, subData starts at the CRC or value and still holds everything that
				// follows, so children can be parsed from the same bytes.
				subData = getSubData(subData, ret.length.length);

				// Only an ID0 has a CRC byte between length and value; it is stored and skipped.
				if (ret.tag.typeid.Equals(EnuIdentifiantsLevel.ID0))
				{
					ret.crc = subData[0];
					subData = getSubData(subData, 1);
					ret.value = new byte[ret.length.value];
					Array.Copy(subData, 0, ret.value, 0, ret.length.value);
				}
				else
				{
					ret.value = new byte[ret.length.value];
					Array.Copy(subData, 0, ret.value, 0, ret.length.value);
				}

				Tuple<TelvovoTlv, byte[]> ret_recursive = new Tuple<TelvovoTlv, byte[]>(null, new byte[0]);

				// On va boucler tant qu'il nous reste des données à traiter
				do
				{
					// Children are parsed from the value start; each recursion consumes one child
					// and hands back the rest, until bytes run out or the next bytes sit at this
					// node's own level.
					if (goDeeperRequiered(subData, ret.tag.typeid))
					{
						// Getting the len
						ret_recursive = getRecursive(subData, EnuIdentifiantsLevel.Unknown);
						if (ret_recursive.Item1 != null)
						{

							ret.content.Add(ret_recursive.Item1);
							subData = new byte[ret_recursive.Item2.Length];
							ret_recursive.Item2.CopyTo(subData, 0);
						}
						// FIN PLUS DE DATA -> SORTIE
					}
					else
					{
						// The next bytes start a sibling of this node, so the remainder goes back
						// to the caller's loop.
						if (isSameLevel(subData, ret.tag.typeid)) // ON PASSE AU TLV SUIVANT
						{
							return new Tuple<TelvovoTlv, byte[]>(ret, subData);
						}

						else
						{ // ON forward IDX + (LEN + VAL)
							// Leaf case: the value is consumed here; an ID2 node always lands here
							// because neither predicate holds for ID2.
							ret.value = new byte[ret.length.value];
							Array.Copy(subData, 0, ret.value, 0, ret.length.value);
							subData = getSubData(subData, ret.length.value);
							return new Tuple<TelvovoTlv, byte[]>(ret, subData);
							// ON sort la et on indique la suite de data
						}
					}
				}
				while (subData.Length != 0);
			}
			catch (Exception ex)
			{
				ret.LastErrorMessage = ex.Message;
				// Reports failures with the tag reached so far, including short buffers hit in
				// getSubData or Array.Copy.
				throw new Exception($"[TELVOVO] An exception occurs for the current telvovo parsing at tag : {ret.tag}, message = {ex.Message}");
			}

			return new Tuple<TelvovoTlv, byte[]>(ret, subData);
		}

		/// <summary>
		/// An explicit or detected ID1 is checked first, then ID2, then ID0; bytes the table does
		/// not recognise get a TAG_NO_ID tag at that level, and getRecursive always passes Unknown,
		/// so detection decides.
		/// </summary>
		private static Tag getTag(byte[] data, EnuIdentifiantsLevel level = EnuIdentifiantsLevel.Unknown)
		{
			Tag tag = new Tag();

			if ((level.Equals(EnuIdentifiantsLevel.ID1))
				|| TelvovoIds.getIdentifiant(data).Equals(EnuIdentifiantsLevel.ID1))
			{
				if (TelvovoIds.isID1(data))
				{
					tag = ID1s.getInstance().get(data);
				}
				else
				{
					tag = new Tag(ID1s.TAG_NO_ID, data, EnuIdentifiantsLevel.ID1);
				}
			}

			else if ((level.Equals(EnuIdentifiantsLevel.ID2))
				|| TelvovoIds.getIdentifiant(data).Equals(EnuIdentifiantsLevel.ID2))
			{
				if (TelvovoIds.isID2(data))
				{
					tag = ID2s.getInstance().get(data);
				}
				else
				{
					tag = new Tag(ID0s.TAG_NO_ID, data, EnuIdentifiantsLevel.ID2);
				}
			}
			else if (TelvovoIds.isID0(data))
			{
				tag = ID0s.getInstance().get(data);
			}
			else
			{
				tag = new Tag(ID0s.TAG_NO_ID, data, EnuIdentifiantsLevel.Unknown);
			}
			return tag;
		}

		/// <summary>
		/// True only when the next bytes are one level below the current node: ID1 under ID0, or
		/// ID2 under ID1.
		/// </summary>
		private static bool goDeeperRequiered(byte[] data, EnuIdentifiantsLevel currentLevel)
		{
			bool ret = false;

			if (currentLevel.Equals(EnuIdentifiantsLevel.ID0))
			{
				if (TelvovoIds.getIdentifiant(data).Equals(EnuIdentifiantsLevel.ID1))
				{
					ret = true;
				}
			}

			else if (currentLevel.Equals(EnuIdentifiantsLevel.ID1))
			{
				if (TelvovoIds.getIdentifiant(data).Equals(EnuIdentifiantsLevel.ID2))
				{
					ret = true;
				}
			}

			else if (currentLevel.Equals(EnuIdentifiantsLevel.ID2))
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// True when the next bytes sit at the current node's own level, which ends its children;
		/// it is always false for ID2 and Unknown.
		/// </summary>
		private static bool isSameLevel(byte[] data, EnuIdentifiantsLevel currentLevel)
		{

			bool ret = false;

			if (currentLevel == (EnuIdentifiantsLevel.ID0))
			{
				if (TelvovoIds.getIdentifiant(data).Equals(EnuIdentifiantsLevel.ID0))
				{
					ret = true;
				}
			}

			else if (currentLevel == (EnuIdentifiantsLevel.ID1))
			{
				if (TelvovoIds.getIdentifiant(data).Equals(EnuIdentifiantsLevel.ID1))
				{
					ret = true;
				}
			}

			else if (currentLevel == (EnuIdentifiantsLevel.ID2))
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// A leading 0xFF with at least two more bytes marks a three-byte length, so FF 01 2C gives
		/// (0x01 &lt;&lt; 8) + 0x2C = 300. Otherwise the first byte alone is the length, so a lone
		/// 0xFF reads as 255, and empty data leaves the Length unset.
		/// </summary>
		private static Length getLength(byte[] data, EnuIdentifiantsLevel level = EnuIdentifiantsLevel.Unknown)
		{
			Length ret = new Length();


			if (data.Length >= 3)
			{
				if (data[0] == 0xFF)
				{
					byte first_byte = data[1];
					byte second_byte = data[2];
					ret.value = (first_byte << 8) + second_byte;
					ret.updateLength(EnuLengthType.Big);
					ret.rawvalue = new byte[3];
					Array.Copy(data, 0, ret.rawvalue, 0, 3);
				}
				else
				{

					ret.value = data[0];
					ret.updateLength(EnuLengthType.Simple);

					ret.rawvalue = new byte[1];
					ret.rawvalue[0] = data[0];
				}
			}
			else if (data.Length >= 1)
			{
				ret.value = data[0];
				ret.updateLength(EnuLengthType.Simple);

				ret.rawvalue = new byte[1];
				ret.rawvalue[0] = data[0];
			}

			return ret;
		}

		/// <summary>
		/// Copies the suffix starting at indexfrom; an index past the end gives a negative array
		/// size, which throws OverflowException.
		/// </summary>
		private static byte[] getSubData(byte[] data, int indexfrom)
		{
			byte[] retval = new byte[data.Length - indexfrom];

			Array.Copy(data, indexfrom, retval, 0, data.Length - indexfrom);

			return retval;
		}

		public static int compute_crc_8(byte[] data)
		{
			return 0;
		}

	}
}

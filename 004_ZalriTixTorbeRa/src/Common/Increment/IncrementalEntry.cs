/*
 * Generates batches of sequential identifiers. IncrementalEntry steps a number from a start value
 * by a fixed increment, and for each step writes one string per IncrementalVariable: hexadecimal
 * or decimal, padded or cut to that variable's length, with its fixed text added as prefix or
 * suffix. IncrementalVariable rechecks its length rule whenever its kind, length or fixed text
 * changes. Both classes report problems through a BValid flag rather than exceptions.
 */
using ZalriTix.TorbeRa.Common.Increment;
using ZalriTix.TorbeRa.Lora;
using ZalriTix.TorbeRa.Quuppa;
using ZalriTix.TorbeRa.Synovio;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ZalriTix.TorbeRa.Common.Increment
{
    public class IncrementalEntry
    {
        private const string STR_HEX_CHECK = @"^[0-9a-fA-F]*$";
        /// <summary>
        /// Read by both the start-id parser and formatIncrement, so it sets the number base for
        /// parsing input and for writing output.
        /// </summary>
        private bool m_bHexadecimal = true;
        private uint m_uiIncrement = 1;
        private string m_strStartId = "0";
        private ulong m_uiStartId = 0;
        private List<IncrementalVariable> m_lVar = new List<IncrementalVariable>();
        private bool m_bValid = true;

        public bool BHexadecimal { get => m_bHexadecimal; set => m_bHexadecimal = value; }
        public uint UiIncrement { get => m_uiIncrement; set => m_uiIncrement = value; }
        /// <summary>
        /// The start text is parsed only here, with the current BHexadecimal; set BHexadecimal
        /// first, because changing it afterwards does not reparse the stored start id.
        /// </summary>
        public string StrStartId { get => m_strStartId; set 
            {
                m_strStartId = value;
                m_uiStartId = updateHexadecimal(m_strStartId, m_bHexadecimal);
            } 
        }
        public List<IncrementalVariable> LVar { get => m_lVar; set => m_lVar = value; }
        public bool BValid => m_bValid;

        public IncrementalEntry() 
        {
        }

        /// <summary>
        /// Returns 0 for text that does not parse. In hex mode "FF" gives 255 and "1G" gives 0; in
        /// decimal mode "FF" gives 0. The regex rejects anything but hex digits, such as spaces or
        /// a sign, before TryParse runs.
        /// </summary>
        private ulong updateHexadecimal(string id, bool bhex)
        {
            if (bhex)
            {
                Regex regex = new Regex(STR_HEX_CHECK);
                if (regex.Match(id).Success) 
                {
                    if (ulong.TryParse(id, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ulong hres))
                    {
                        return hres;
                    }
                }
            }
            else
            {
                if (ulong.TryParse(id, out ulong res)) 
                {
                    return res;
                }
            }
            return 0;
        }

        /// <summary>
        /// Hex output is upper case. A value longer than length keeps its rightmost digits and
        /// clears m_bValid, e.g. 0x12345 with length 4 gives "2345". A shorter value is left-padded
        /// with zeros, e.g. 0xAB gives "00AB".
        /// </summary>
        private string formatIncrement(ulong  ui, int length)
        {
            string str = string.Empty ;
            if (m_bHexadecimal)
            {
                str = ui.ToString("X");
            }else
                str = ui.ToString();
            if (str.Length > 0)
            {
                if (str.Length > length)
                {
                    // cut
                    str = str.Substring(str.Length- length);
                    m_bValid = false;
                }
                while (str.Length < length)
                {
                    str = string.Format("0{0}", str);
                }
            }

            return str;
        }
        public List<List<string>> getIncrementValues(uint qty)
        {
            m_bValid = true;
            List<List<string> > ary = new List<List<string>>();
            // A zero increment is rejected because the loop below would never advance i.
            if (m_uiIncrement == 0) 
            {
                m_bValid = false;
                return ary;
            }
                foreach (var item in m_lVar)
                {
                    if (item.EVariable.Equals(EnuIncrementalVariable.synovio_id))
                    {
                        // For a synovio_id variable the flag comes from
                        // TagWleRules.matchTagNameId_110 on start + qty × increment, one step past
                        // the last id generated; formatIncrement can still clear it later.
                        m_bValid = TagWleRules.matchTagNameId_110(m_uiStartId + (qty*m_uiIncrement)); 
                    }
                }
                // Produces exactly qty rows: start 0x10, increment 2 and qty 3 yield 0x10, 0x12
                // and 0x14.
                for (ulong i = m_uiStartId; i < (m_uiStartId + (qty * m_uiIncrement)); i += m_uiIncrement)
                {
                    List<string> _lv = new List<string>(); 
                    foreach (var item in m_lVar)
                    {
                        if (item.BPrefix) 
                        {
                            // E.g. StrFix "TAG" as a prefix, length 4, hex and i = 0x1A give
                            // "TAG001A"; as a suffix the result would be "001ATAG".
                            _lv.Add(string.Format("{0}{1}", item.StrFix, formatIncrement(i, item.ILength)));
                        }else{
                            _lv.Add(string.Format("{0}{1}", formatIncrement(i, item.ILength), item.StrFix));
                        }
                    }
                    ary.Add(_lv);
                }


            return ary;
        }
    }
    
    public class IncrementalVariable
    {
        private EnuIncrementalVariable m_eVariable = EnuIncrementalVariable.global_increment;
        private int m_iLength = 4;
        private string m_strFix = string.Empty;
        private bool m_bPrefix = true;
        private bool m_bValid = true;



        public EnuIncrementalVariable EVariable { get => m_eVariable; 
            // Each setter revalidates.
            set { m_eVariable = value; checkLength(); } 
        }

        public int ILength { get => m_iLength; 
            set { m_iLength = value; checkLength(); } 
        }
        public string StrFix { get => m_strFix;
            set { m_strFix = value; checkLength(); } 
        }
        public bool BPrefix { get => m_bPrefix; set => m_bPrefix = value; }
        public bool BValid => m_bValid;

        public IncrementalVariable()
        {

        }
        /// <summary>
        /// Copies the stored validity flag as is, without calling checkLength.
        /// </summary>
        public IncrementalVariable(IncrementalVariable var)
        {
            m_eVariable= var.EVariable;
            m_iLength = var.ILength;
            m_strFix = var.StrFix;
            m_bPrefix= var.BPrefix;
            m_bValid = var.BValid;
        }
        /// <summary>
        /// The combined length is the StrFix length plus ILength. For example, uuid with a
        /// 28-character StrFix and length 4 gives 32 and passes. Major and minor pass only with
        /// length 4 and no fixed text, because any length below 4 fails first. The global_increment
        /// kind only needs ILength of at least 4.
        /// </summary>
        public void checkLength()
        {
            m_bValid = true;
            if (m_iLength < 4)
            {
                m_bValid = false;
                return;
            }
            int minLength = m_strFix.Length + m_iLength;
            if ((m_eVariable.Equals(EnuIncrementalVariable.name_ble) && (15 < minLength))
                || (m_eVariable.Equals(EnuIncrementalVariable.uuid) && (32 != minLength))
                || (m_eVariable.Equals(EnuIncrementalVariable.major) && (4 != minLength))
                || (m_eVariable.Equals(EnuIncrementalVariable.minor) && (4 != minLength))
                || (m_eVariable.Equals(EnuIncrementalVariable.nid) && (20 != minLength))
                || (m_eVariable.Equals(EnuIncrementalVariable.bid) && (12 != minLength))
                || (m_eVariable.Equals(EnuIncrementalVariable.mfr_id) && (12 != minLength))
                || (m_eVariable.Equals(EnuIncrementalVariable.name_lora) && (TagLoraRules.MAX_LORA_NAME_105 < minLength))
                || (m_eVariable.Equals(EnuIncrementalVariable.name_qp) && (TagQpRules.MAX_QP_NAME_ID < minLength))
                || (m_eVariable.Equals(EnuIncrementalVariable.synovio_id) && (!m_strFix.Equals(string.Empty)))//no string is accpted if synovio id is set (it has to match the rule)
                )
            {
                m_bValid = false;
            }



        }
    }
}

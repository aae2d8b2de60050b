/*
 * Reads values out of JSON text and writes JSON fragments, all by string scanning and
 * concatenation without a JSON parser. The readers split on ':' and ',' or search for the next
 * '[', ']' and '}', so they handle flat, simple documents and return the first match. The writers
 * return pieces such as "key":value, "key":{...} or "key":[...], which the caller joins, e.g. with
 * JSON_SEP_INTER_ATTRIBUTE.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalriTix.TorbeRa.Common.Json
{
    /// <summary>
    /// 
    /// JSON FORMATTING
    /// 
    /// 
    /// { SECTION : {ATTRIBUTE : UNIT_VALUE,ATTRIBUTE:UNIT_VALUE,ATTRIBUTE:UNIT_VALUE...}
    /// 
    /// </summary>
    public class DrareTo
    {
        /// <summary>
        /// JSON FORMATTING TOOLS
        /// </summary>
        static private string JSON_QUOTATION = "\"";           // "
        static private string JSON_SEP_ATTRIBUTE = ":";         // :
        public static string JSON_SEP_INTER_ATTRIBUTE = ",";    // ,
        static private string JSON_SECTION_OPEN = "{";          // {
        static private string JSON_SECTION_CLOSE = "}";         // }
        static private string JSON_ENUM_OPEN = "[";             // [
        static private string JSON_ENUM_CLOSE = "]";            // ]
        static private string JSON_SEP_ENUM = ",";              // ,

        /// <summary>
        /// VALUES FORMATTING
        /// </summary>
        private const string FORMAT_DOUBLE = "0.0";

        /// <summary>
        /// Strips leading whitespace, '{', '[' and quotes in that order, and trailing quotes,
        /// whitespace, ']' and '}', so  {"Name" becomes Name and "x"} becomes x.
        /// </summary>
        private static string cleanJsonString(string _value)
        {
            return Regex.Replace(Regex.Replace(_value, "^\\s*\\{*\\s*\\[*\\s*\"*", ""), "\"*\\s*\\]*\\s*\\}*\\s*$", "");
        }

        /// <summary>
        /// Splits the whole text on ':'; a key's value is the first comma piece of the chunk after
        /// the one that holds the key. For {"A":1,"B":"x"} and key B, the chunks are {"A", then
        /// 1,"B", then "x"}. The match is in the second chunk, so the result is x. A value that
        /// contains ':' or ',' is cut at that character.
        /// </summary>
        public static string getValueFromKey(string _strKey, string _json)
        {
            var _v = "";
            int iIdxSplit = 0;

            // test check
            if (_json.Contains(_strKey))
            {
                bool bOneMoreLoop = false;
                string[] _lStem = _json.Split(':');
                string[] _lSubstlist;
                foreach (string _sSubStem in _lStem)
                {
                    if (_sSubStem.Contains(_strKey))
                    {
                        //clean data
                        string[] _lValSplit = _sSubStem.Split(',');
                        // test if key is ok
                        foreach (string _entry in _lValSplit)
                        {
                            // Exact comparison after cleaning keeps key A from matching a piece
                            // such as AB that merely contains it.
                            if (cleanJsonString(_entry).Equals(_strKey))
                            {
                                bOneMoreLoop = true;
                                break;
                            }
                        }
                    }
                    if (bOneMoreLoop)
                    {
                        break;
                    }
                    iIdxSplit++;
                }
                // check index is valid
                if (iIdxSplit + 1 >= _lStem.Length)
                {
                    // No match leaves iIdxSplit equal to the chunk count, and a match in the last
                    // chunk has no value after it; both cases return an empty result.
                    return "";
                }
                _lSubstlist = _lStem[iIdxSplit + 1].Split(',');
                if (_lSubstlist.Length > 0)
                {
                    _v = _lSubstlist[0];
                    _v = cleanJsonString(_v);

                }

            }

            return _v;
        }

        /// <summary>
        /// Entries that are not integers are dropped silently, so [1, x, 3] gives 1 and 3;
        /// int.TryParse tolerates the spaces left around each entry.
        /// </summary>
        public static List<int> getIntValuesFromKey(string _strSectionName, string _strKey, string _json)
        {
            List<string> _liStr = GetStringValuesFromKey(_strSectionName, _strKey, _json);
            List<int> _li = new List<int>();
            foreach (var entry in _liStr)
            {
                int i = 0;
                if (int.TryParse(entry, out i))
                {
                    _li.Add(i);
                }
            }
            return _li;
        }

        /// <summary>
        /// Finds the first section name, then the key after it, and takes the text up to the next
        /// '}'. The values are whatever lies between the first '[' and ']' in that slice, with
        /// quotes removed and split on commas. For {"S":{"K":["a","b"]}} with S and K this gives a
        /// and b. The key's value must be an array before that '}', because a missing '[' makes
        /// IndexOf throw. Spaces around entries are kept.
        /// </summary>
        public static List<string> GetStringValuesFromKey(string _strSectionName, string _strKey, string _json)
        {
            List<string> _li = new List<string>();
            if (_json.Contains(_strSectionName) && _json.Contains(_strKey))
            {
                // get the where it starts

                int start = _json.IndexOf(_strSectionName);

                start = _json.IndexOf(_strKey, start);
                if (start < 0)
                {
                    return _li;
                }
                // get the index of }

                int end = _json.IndexOf('}', start);

                //get json bus
                string _sub = _json.Substring(start, Math.Abs(end - start) + 1);
                // get the values

                start = _sub.IndexOf('[');
                // get the index of ]

                end = _sub.IndexOf(']', start);

                //get json bus
                string _vals = _sub.Substring(start, Math.Abs(end - start));

                foreach (string _val in _vals.Replace("[", string.Empty).Replace("]", string.Empty).Replace("\"", string.Empty).Split(","))
                {
                    _li.Add(_val);

                }
            }
            return _li;
        }

        /// <summary>
        /// Returns the text from the first occurrence of the key up to and including the next '}',
        /// e.g. key S in {"S":{"A":1},"T":2} gives S":{"A":1}; a nested object stops the slice at
        /// its own closing brace.
        /// </summary>
        public static string extractSectionFromKey(string _strKey, string _json)
        {
            string _isolated = "";
            if (_json.Contains(_strKey))
            {
                // get the where it starts
                int start = _json.IndexOf(_strKey);
                // get the index of }
                int end = _json.IndexOf('}', start);
                //get json bus
                _isolated = _json.Substring(start, Math.Abs(end - start) + 1);
            }

            return _isolated;
        }

        /// <summary>
        /// An empty key gives only {value}; e.g. key S with value "A":1 gives "S":{"A":1}.
        /// </summary>
        public static string concatAsSection(string _strKey, string _strValue)
        {
            string _s = "";
            if (!_strKey.Equals(string.Empty))
            {
                _s = JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE;   // add key        
            }
            _s += JSON_SECTION_OPEN + _strValue + JSON_SECTION_CLOSE;          // add value
            return _s;
        }

        public static string concatAsAttribute(string _strKey, object _o)
        {
            // A null value yields an empty string, with no key written at all.
            if (_o == null) return string.Empty;
            string _s = JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE;   // add key            

            if (_o.GetType().Equals(typeof(string)))
            {
                _s += JSON_QUOTATION + _o.ToString() + JSON_QUOTATION;
            }
            else if (_o.GetType().Equals(typeof(bool)) || _o is bool)
            {
                _s += _o.ToString().ToLower();
            }
            else if (_o.GetType().Equals(typeof(double)) || _o is double)
            {
                double value = 0;
                // The value is round-tripped through text in the current culture and rewritten
                // with one decimal, e.g. 3.14159 becomes 3.1 and 2 becomes 2.0; the replace turns
                // a decimal comma into a point.
                double.TryParse(_o.ToString(), out value);
                _s += value.ToString(FORMAT_DOUBLE);
                _s = _s.Replace(',', '.');
            }
            else
            {
                _s += _o.ToString();// add value as unknown type
            }

            return _s;
        }

        /// <summary>
        /// Builds a JSON array; doubles here use InvariantCulture at full precision, so 3.14159
        /// stays 3.14159, unlike the one-decimal single-value overloads.
        /// </summary>
        public static string concatAsAttribute(string _strKey, IList<object> _o)
        {
            string _s = JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE;   // add key

            _s += JSON_ENUM_OPEN;   // add value
            foreach (var obj in _o)
            {
                if (obj.GetType().Equals(typeof(string)))
                {
                    _s += JSON_QUOTATION + obj.ToString() + JSON_QUOTATION;
                }
                else if (obj is bool)
                {
                    _s += obj.ToString().ToLower();
                }
                else if (obj is double)
                {
                    _s += ((double)obj).ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    _s += obj.ToString();
                }

                if (!_o.Last().Equals(obj))
                {
                    _s += JSON_SEP_ENUM;
                }
            }
            _s += JSON_ENUM_CLOSE;   // add value
            return _s;
        }

        /// <summary>
        /// Inserts the value between quotes as given; a string argument binds to this overload
        /// rather than to the object one.
        /// </summary>
        public static string concatAsAttribute(string _strKey, string _strValue)
        {
            return JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE + JSON_QUOTATION + _strValue + JSON_QUOTATION;
        }

        public static string concatAsAttribute(string _strKey, int _iValue)
        {
            return JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE + _iValue;
        }

        public static string concatAsAttribute(string _strKey, double _dValue)
        {
            string _s = _dValue.ToString(FORMAT_DOUBLE).Replace(',', '.');
            return JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE + _s;
        }

        /// <summary>
        /// bool.ToString gives True or False, which is lowered to match the JSON literals.
        /// </summary>
        public static string concatAsAttribute(string _strKey, bool _bValue)
        {
            return JSON_QUOTATION + _strKey + JSON_QUOTATION + JSON_SEP_ATTRIBUTE + _bValue.ToString().ToLower();
        }
    }

}

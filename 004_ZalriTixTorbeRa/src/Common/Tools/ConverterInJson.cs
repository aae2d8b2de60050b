/*
 * Post-processes serialized JSON and checks JSON text. WriteAsDouble walks the reflected
 * properties of an object. For each property holding a JsonField whose init, minimum, maximum or
 * value is a boxed double or float, it finds that property's object in the JSON text by regex and
 * rewrites an integral number such as 12 as 12.0. IsValidJson accepts only text framed as an
 * object or an array, and reports whether Newtonsoft's JToken.Parse accepts it, logging any parse
 * exception.
 */
using JalnotorSoftwareCommon.Log;
using ZalriTix.TorbeRa.Common.Json;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ZalriTix.TorbeRa.Common.Tools
{
    /// <summary>Classe de transformation d'objet en variables de chaine</summary>
    public class ConverterInJson
    {
        /// <summary>Retourne une chaine convertie avec les champs des propriétés</summary>
        /// <param name="json"> </param>
        /// <param name="propertiesInfo"> </param>
        /// <param name="properties"> </param>
        /// <returns></returns>
        public static string WriteAsDouble(string json, PropertyInfo[] propertiesInfo, object properties)
        {
            // propertiesInfo should describe the type of properties, since each value is read from
            // properties; null and non-JsonField values are skipped. The four constraint blocks
            // below run in order on the json already rewritten by the block before, so after init
            // turns 12 into 12.0 the minimum pattern still finds the same object.
            foreach (PropertyInfo propertyInfo in propertiesInfo)
            {
                object property = propertyInfo.GetValue(properties, null);
                // This is an exact type match, so a subclass of JsonField is not processed.
                if (property != null && property.GetType().Equals(typeof(JsonField)))
                {
                    // Only a boxed double or float triggers the rewrite; an int, long or decimal
                    // init leaves the JSON untouched.
                    if ((property as JsonField).init != null && ((property as JsonField).init.GetType().Equals(typeof(double)) || (property as JsonField).init.GetType().Equals(typeof(float))))
                    {
                        // The pattern is the quoted property name, a colon and an opening brace,
                        // then any run of non-brace characters up to "init":, capturing the number
                        // up to the next comma or closing brace. It needs compact JSON with no
                        // whitespace around colons, and it cannot look past a nested object inside
                        // the field. For "temp":{"init":12,"unit":"C"}, global is that whole
                        // object and val is 12.
                        Regex regexConstraint = new Regex("(?<global>\\\"" + propertyInfo.Name + "\\\":{[^}]*\"init\"" +
                                                                                    ":(?<val>[^,}]+)[^}]*})");
                        // Only the first match in json is used.
                        Match matchRegexConstraint = regexConstraint.Match(json);

                        if (matchRegexConstraint.Success)
                        {
                            // A value already written with a decimal point or an exponent, such
                            // as 12.5 or 1E-05, is left alone; an integral one such as 12 becomes
                            // 12.0 so readers of the JSON see a double rather than an integer.
                            if (matchRegexConstraint.Groups["val"].Value.IndexOfAny(new[] { '.', 'E', 'e' }) < 0)
                            {
                                // The swap is made inside the matched object only, so an "init":
                                // key belonging to another property is not changed by this step;
                                // "init":12 becomes "init":12.0.
                                string newValue = matchRegexConstraint.Groups["global"].Value.Replace(
                                    string.Format("\"init\":{0}", matchRegexConstraint.Groups["val"].Value),
                                    string.Format("\"init\":{0}.0", matchRegexConstraint.Groups["val"].Value));

                                // Every identical copy of the matched object text in json is
                                // replaced, not only the first.
                                json = json.Replace(matchRegexConstraint.Groups["global"].Value,
                                    newValue);
                            }
                        }
                    }
                    // Same rewrite for minimum; see the init block.
                    if ((property as JsonField).minimum != null && ((property as JsonField).minimum.GetType().Equals(typeof(double)) || (property as JsonField).minimum.GetType().Equals(typeof(float))))
                    {
                        Regex regexConstraint = new Regex("(?<global>\\\"" + propertyInfo.Name + "\\\":{[^}]*\"minimum\"" +
                                                                                    ":(?<val>[^,}]+)[^}]*})");
                        Match matchRegexConstraint = regexConstraint.Match(json);

                        if (matchRegexConstraint.Success)
                        {
                            if (matchRegexConstraint.Groups["val"].Value.IndexOfAny(new[] { '.', 'E', 'e' }) < 0)
                            {
                                string newValue = matchRegexConstraint.Groups["global"].Value.Replace(
                                    string.Format("\"minimum\":{0}", matchRegexConstraint.Groups["val"].Value),
                                    string.Format("\"minimum\":{0}.0", matchRegexConstraint.Groups["val"].Value));

                                json = json.Replace(matchRegexConstraint.Groups["global"].Value,
                                    newValue);
                            }
                        }
                    }
                    if ((property as JsonField).maximum != null && ((property as JsonField).maximum.GetType().Equals(typeof(double)) || (property as JsonField).maximum.GetType().Equals(typeof(float))))
                    {
                        Regex regexConstraint = new Regex("(?<global>\\\"" + propertyInfo.Name + "\\\":{[^}]*\"maximum\"" +
                                                                                    ":(?<val>[^,}]+)[^}]*})");
                        Match matchRegexConstraint = regexConstraint.Match(json);

                        if (matchRegexConstraint.Success)
                        {
                            if (matchRegexConstraint.Groups["val"].Value.IndexOfAny(new[] { '.', 'E', 'e' }) < 0)
                            {
                                string newValue = matchRegexConstraint.Groups["global"].Value.Replace(
                                    string.Format("\"maximum\":{0}", matchRegexConstraint.Groups["val"].Value),
                                    string.Format("\"maximum\":{0}.0", matchRegexConstraint.Groups["val"].Value));

                                json = json.Replace(matchRegexConstraint.Groups["global"].Value,
                                    newValue);
                            }
                        }
                    }
                    // value follows the same steps, and the key name in the pattern is the only
                    // difference between the four blocks.
                    if ((property as JsonField).value != null && ((property as JsonField).value.GetType().Equals(typeof(double)) || (property as JsonField).value.GetType().Equals(typeof(float))))
                    {
                        Regex regexConstraint = new Regex("(?<global>\\\"" + propertyInfo.Name + "\\\":{[^}]*\"value\"" +
                                                                                    ":(?<val>[^,}]+)[^}]*})");
                        Match matchRegexConstraint = regexConstraint.Match(json);

                        if (matchRegexConstraint.Success)
                        {
                            if (matchRegexConstraint.Groups["val"].Value.IndexOfAny(new[] { '.', 'E', 'e' }) < 0)
                            {
                                string newValue = matchRegexConstraint.Groups["global"].Value.Replace(
                                    string.Format("\"value\":{0}", matchRegexConstraint.Groups["val"].Value),
                                    string.Format("\"value\":{0}.0", matchRegexConstraint.Groups["val"].Value));

                                json = json.Replace(matchRegexConstraint.Groups["global"].Value,
                                    newValue);
                            }
                        }
                    }
                }
            }
            // The input comes back unchanged when no property qualifies or no pattern matches.
            return json;
        }

        /// <summary>    Determines whether [is valid json] [the specified string input].    </summary>
        /// <param name="strInput"></param>
        /// <returns>    <c>true</c> if [is valid json] [the specified string input];          otherwise, <c>false</c>.    </returns>
        public static bool IsValidJson(string strInput)
        {
            // Trim runs before the try, so strInput must not be null; surrounding whitespace is
            // ignored, so " {} " counts as an object.
            strInput = strInput.Trim();
            // The framing test rejects JSON scalars such as 42, true or "text" without parsing
            // them.
            if ((strInput.StartsWith("{") && strInput.EndsWith("}")) || //For object
                (strInput.StartsWith("[") && strInput.EndsWith("]"))) //For array
            {
                try
                {
                    // Parsing is done only to see whether it throws; the resulting token is not
                    // used.
                    var obj = JToken.Parse(strInput);
                    return true;
                }
                catch (JsonReaderException jex)
                {
                    //Exception in parsing json
                    LoggerHandler.getInstance().Logger.add(new LogItem(jex));
                    // Malformed content such as {"a":} lands here: the exception is logged through
                    // the shared LoggerHandler instance and the method answers false instead of
                    // throwing.
                    return false;
                }
                catch (Exception ex) //some other exception
                {
                    // Any other exception is likewise logged and turned into false.
                    LoggerHandler.getInstance().Logger.add(new LogItem(ex));
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}

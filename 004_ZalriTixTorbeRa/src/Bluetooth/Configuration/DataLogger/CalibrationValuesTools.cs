/*
 * Converts calibration points to and from pairs of bracketed, comma-separated number lists, one
 * for measured values and one for targets, such as "[1.00,2.50]". The serialize overloads format
 * each value with two decimals and force a dot decimal separator, so the output does not depend on
 * the current culture. The object overload dispatches on the runtime list type.
 * getCalibrationValues goes the other way, pairing the two lists by position. count and
 * getCalibrations read a single list, and getFromFormattedUI reads a "[targets];[measurements]"
 * string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZalriTix.TorbeRa.Common.Tools;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.DataLogger
{
    public class CalibrationValuesTools
    {
        /// <summary>
        /// E.g. 3.14159 gives "3.14"; ToString uses the current culture, so a comma-decimal culture
        /// gives "3,14", which is then rewritten to "3.14".
        /// </summary>
        private static readonly string FORMAT_OUTPUT_DOUBLE = "0.00";
        private const string FORCED_SEP = ".";      //string separator for Javascript
        private const string FORBIDDEN_SEP = ",";   //string separator for Javascript
        /// <summary>
        /// Items are also separated by a comma, which is why decimal commas must be rewritten
        /// first, or "3,14" would read as two items.
        /// </summary>
        private const string SEP_CALIB_ITEMS = ",";

        /// <summary>
        /// Serialize calibration values
        /// </summary>
        /// <param name="calibs"></param>
        /// <returns>int nb_calibrations, string "[meas_vals]", string "[targ_vals]"</returns>
        public static Tuple<int, string, string> serialize(List<CalibrationValues> calibs)
        {
            // E.g. measured 1.5 and 2 with targets 1 and 2.25 gives (2, "[1.50,2.00]",
            // "[1.00,2.25]"); an empty list gives (0, "[]", "[]").
            string measurements = string.Empty;
            string targets = string.Empty;
            int cpt = 0;
            foreach (CalibrationValues calib in calibs)
            {
                cpt++;
                string valueTemp = calib.measuredValue.ToString(FORMAT_OUTPUT_DOUBLE);
                string targetTemp = calib.targetValue.ToString(FORMAT_OUTPUT_DOUBLE);
                measurements += valueTemp.Replace(FORBIDDEN_SEP, FORCED_SEP);
                targets += targetTemp.Replace(FORBIDDEN_SEP, FORCED_SEP);
                // The separator is appended after every item except the last, found by comparing
                // the running count with the list size.
                if (cpt < calibs.Count)
                {
                    measurements += SEP_CALIB_ITEMS;
                    targets += SEP_CALIB_ITEMS;
                }
            }
            measurements = string.Format("[{0}]", measurements);
            targets = string.Format("[{0}]", targets);

            return new Tuple<int, string, string>(cpt, measurements, targets);
        }

        /// <summary>
        /// Serialize calibration values
        /// </summary>
        /// <param name="objects"></param>
        /// <returns>int nb_calibrations, string "[meas_vals]", string "[targ_vals]"</returns>
        public static Tuple<int, string, string> serialize(List<object> objects)
        {
            string measurements = string.Empty;
            string targets = string.Empty;
            // cpt counts only CalibrationValues entries, so it can be smaller than objects.Count.
            int cpt = 0;
            foreach (object o in objects)
            {
                // Non-calibration entries are skipped, and the separator goes before each item
                // after the first, so a skipped item leaves no dangling comma.
                if (o is CalibrationValues)
                {
                    cpt++;
                    CalibrationValues calib = o as CalibrationValues;

                    if (cpt > 1)
                    {
                        measurements += SEP_CALIB_ITEMS;
                        targets += SEP_CALIB_ITEMS;
                    }

                    string valueTemp = calib.measuredValue.ToString(FORMAT_OUTPUT_DOUBLE);
                    string targetTemp = calib.targetValue.ToString(FORMAT_OUTPUT_DOUBLE);
                    measurements += valueTemp.Replace(FORBIDDEN_SEP, FORCED_SEP);
                    targets += targetTemp.Replace(FORBIDDEN_SEP, FORCED_SEP);
                }
            }
            measurements = string.Format("[{0}]", measurements);
            targets = string.Format("[{0}]", targets);

            return new Tuple<int, string, string>(cpt, measurements, targets);
        }

        /// <summary>
        /// Serialize calibration values array
        /// </summary>
        /// <param name="objs"></param>
        /// <returns>int nb_calibrations, string "[meas_vals]", string "[targ_vals]"</returns>
        public static Tuple<int, string, string> serialize(object objs)
        {
            // List<CalibrationValues> is not a List<object>, so each test matches only its own
            // list type; any other value, including null, yields (0, "", "") with no brackets.
            if (objs is List<object>)
                return (serialize(objs as List<object>));

            if (objs is List<CalibrationValues>)
                return (serialize(objs as List<CalibrationValues>));

            return new Tuple<int, string, string>(0, string.Empty, string.Empty);
        }

        /// <summary>
        /// Get CalibrationValues from "[measurements]","[targets]"
        /// </summary>
        /// <param name="inputTarget"></param>
        /// <param name="inputMeasured"></param>
        /// <returns></returns>
        public static List<CalibrationValues> getCalibrationValues(string inputTarget, string inputMeasured)
        {
            // Targets come first in the parameters. A null input throws, because cleanBrakets runs
            // outside the try blocks.
            List<CalibrationValues> temp = new List<CalibrationValues>();
            string cleanTarget = cleanBrakets(inputTarget);
            string cleanMeasured = cleanBrakets(inputMeasured);

            List<double> targets = new List<double>();
            // Splits on SEP_CALIB_ITEMS as a char array. A piece that fails both parses is dropped
            // by the empty catch, so later values move up one index and pair with a different
            // measurement.
            foreach (string s in cleanTarget.Split(SEP_CALIB_ITEMS.ToArray()))
            {
                try
                {
                    //Force double properly parsed if CurrentCulture is "fr-FR"
                    double value = 0;
                    // Parsing is tried in the invariant culture first, and CultureToolbox.getDouble
                    // is used as a fallback.
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        targets.Add(value);
                    }
                    else
                    {
                        value = CultureToolbox.getDouble(s);
                        targets.Add(value);
                    }
                }
                catch
                {
                }
            }
            List<double> measuremnts = new List<double>();
            foreach (string s in cleanMeasured.Split(SEP_CALIB_ITEMS.ToArray()))
            {
                try
                {
                    //Force double properly parsed if CurrentCulture is "fr-FR"
                    double value = 0;
                    // Same two-step parse as for the targets.
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        measuremnts.Add(value);
                    }
                    else
                    {
                        value = CultureToolbox.getDouble(s);
                        measuremnts.Add(value);
                    }
                }
                catch
                {
                }
            }

            // Pairs are matched by position, and extra values in the longer list are ignored; e.g.
            // targets "[1,2,3]" and measurements "[0.9,2.1]" give two points with ids 0 and 1.
            int maxSize = Math.Min(targets.Count, measuremnts.Count);
            for (int i = 0; i < maxSize; i++)
            {
                CalibrationValues c = new CalibrationValues();
                c.calibrationId = i;
                c.targetValue = targets[i];
                c.measuredValue = measuremnts[i];
                temp.Add(c);
            }
            return temp;
        }

        public static string cleanBrakets(string input)
        {
            // Removes every bracket anywhere in the string, not only at the ends.
            string temp = input.Replace("[", "").Replace("]", "");
            return temp;
        }

        public static int count(string input)
        {
            int cpt = 0;
            // An empty string or "[]" counts 0.
            if (!cleanBrakets(input).Equals(string.Empty))
            {
                // Counts raw pieces without parsing them, so "[1.0,,x]" counts 3.
                cpt = cleanBrakets(input).Split(SEP_CALIB_ITEMS.ToArray()).Count();
            }
            return cpt;
        }

        public static List<object> getCalibrations(string input)
        {
            List<object> temp = new List<object>();
            string inputCleaned = cleanBrakets(input);
            // Unlike getCalibrationValues, values are parsed with the current culture and stored
            // boxed as double; pieces that fail to parse are skipped.
            string[] items = inputCleaned.Split(SEP_CALIB_ITEMS.ToArray());
            foreach (string s in items)
            {
                double value = 0;
                string tempValue = s;
                // When CultureToolbox reports a comma separator, dots are replaced first so that
                // "1.5" still parses as 1.5 in that culture.
                if (s.Contains(".") && CultureToolbox.getCultureSeparator().Equals(","))
                {
                    tempValue = s.Replace(".", CultureToolbox.getCultureSeparator());
                }
                if (double.TryParse(tempValue, out value))
                {
                    temp.Add(value);
                }
            }
            return temp;
        }

        /// <summary>
        /// Get double[] from Json input
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        private static double[] getDoubleArray(string array)
        {
            // If any single piece throws in CultureToolbox.getDouble, the whole result is an empty
            // array.
            try
            {
                List<double> resultList = new List<double>();
                string input = array.Replace("[", "").Replace("]", "");
                foreach (string s in input.Split(','))
                {
                    double value = CultureToolbox.getDouble(s);
                    resultList.Add(value);
                }
                return resultList.ToArray();
            }
            catch
            {
                return new double[] { };
            }
        }

        /// <summary>
        /// Number of valid targets, targets[] and measurements[] from UI format :
        /// "[target1,target2];[meas1,meas2]"
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static Tuple<int, double[], double[]> getFromFormattedUI(object o)
        {
            try
            {
                Tuple<int, double[], double[]> returnedTuple = new Tuple<int, double[], double[]>(0, new double[] { }, new double[] { }); //Will return 0 if no valid data
                if (o is string)
                {
                    // Only a string with exactly one ';' yields data. With no ';' parts[1] throws
                    // and the catch returns the zero tuple; with more than two parts the zero
                    // tuple is kept.
                    string[] parts = (o as string).Split(';');
                    if (parts.Length > 0 && parts.Length <= 2)
                    {
                        string firstPart = parts[0].Replace("[", "");
                        string secondPart = parts[1].Replace("[", "");
                        firstPart = firstPart.Replace("]", "");
                        secondPart = secondPart.Replace("]", "");
                        int targetSize = firstPart.Split(',').Length;
                        int measuredSize = secondPart.Split(',').Length;
                        // The count is the smaller of the raw piece counts, taken before parsing,
                        // while both arrays are returned in full; e.g. "[1,2,3];[1.1,2.2]" gives a
                        // count of 2 with arrays of 3 and 2 values.
                        returnedTuple = new Tuple<int, double[], double[]>(Math.Min(targetSize, measuredSize), getDoubleArray(parts[0]), getDoubleArray(parts[1]));
                    }
                }
                return returnedTuple;
            }
            catch
            {
                return new Tuple<int, double[], double[]>(0, new double[] { }, new double[] { });
            }
        }
    }
}

/*
 * Converts lists of polynomial coefficient/exponent pairs to and from bracketed comma-separated
 * text such as "[3,5]". The serialize overloads return a count plus one string for coefficients
 * and one for exponents. getPolynomialValues pairs two such strings back into PolynomialValues,
 * and getFromFormattedUI reads both from one string joined by ';'. Parsing keeps only tokens that
 * int.TryParse accepts, so blanks and non-integers are dropped instead of raising an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalriTix.TorbeRa.Bluetooth.Configuration.DataLogger
{
    public class PolynomialValuesTools
    {
        private const string SEP_CALIB_ITEMS = ",";

        /// <summary>
        /// Two items with coefficients 3,5 and exponents 1,2 give (2,"[3,5]","[1,2]"), and an empty
        /// list gives (0,"[]","[]"). The comma goes after every item except the last, checked
        /// against polies.Count.
        /// </summary>
        public static Tuple<int, string, string> serialize(List<PolynomialValues> polies)
        { 
            string coefficients = string.Empty;
            string exponents = string.Empty;
            int iCount = 0;

            foreach (var p in polies)
            {
                iCount++;
                coefficients += p.polynomialCoeff.ToString();
                exponents += p.polynomialExponent.ToString();

                if(iCount < polies.Count)
                {
                    coefficients += SEP_CALIB_ITEMS;
                    exponents += SEP_CALIB_ITEMS;                    
                }
            }
            coefficients = string.Format("[{0}]", coefficients);
            exponents = string.Format("[{0}]", exponents);

            return new Tuple<int, string, string>(iCount, coefficients, exponents);
        }

        public static Tuple<int, string, string> serialize(List<object> objects)
        {
            string coefficients = string.Empty;
            string exponents = string.Empty;
            int iCount = 0;

            foreach (var o in objects)
            {
                // Entries that are not PolynomialValues are skipped and not counted. The comma is
                // written before each counted item after the first, so skipped entries leave no
                // stray separators.
                if(o is PolynomialValues)
                {
                    iCount++;
                    PolynomialValues p = (o as PolynomialValues);

                    if (iCount > 1)
                    {
                        coefficients += SEP_CALIB_ITEMS;
                        exponents += SEP_CALIB_ITEMS;
                    }

                    coefficients += p.polynomialCoeff.ToString();
                    exponents += p.polynomialExponent.ToString();
                }
            }
            coefficients = string.Format("[{0}]", coefficients);
            exponents = string.Format("[{0}]", exponents);

            return new Tuple<int, string, string>(iCount, coefficients, exponents);
        }

        /// <summary>
        /// Dispatches on the runtime list type. Anything else, including null, gives (0,"","") with
        /// no brackets, unlike the "[]" an empty list produces.
        /// </summary>
        public static Tuple<int, string, string> serialize(object objs)
        {
            if (objs is List<object>)
            {
                return serialize(objs as List<object>);
            }
            else if(objs is List<PolynomialValues>)
            {
                return serialize(objs as List<PolynomialValues>);
            }
            else
            {
                return new Tuple<int, string, string>(0, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Pairs values by position and stops at the shorter list: "[3,5,7]" and "[1,2]" give (id
        /// 0, 3, 1) and (id 1, 5, 2), and the third coefficient is dropped.
        /// </summary>
        public static List<PolynomialValues> getPolynomialValues(string inputCoeff, string inputExponent)
        {
            List<PolynomialValues> polies = new List<PolynomialValues>();

            string coeff = inputCoeff.Replace("[", "").Replace("]", "");
            string exp = inputExponent.Replace("[", "");
            exp          = exp.Replace("]", "");

            List<int> coefficients = new List<int>();
            foreach (var c in coeff.Split(SEP_CALIB_ITEMS.ToArray()))
            {
                int iCoeff = 0;
                // int.TryParse also accepts surrounding spaces, so "[3, 5]" parses. A rejected
                // token is skipped, which shifts the later values left in the pairing.
                if (int.TryParse(c, out iCoeff))
                {
                    coefficients.Add(iCoeff);
                }
            }

            List<int> exponents = new List<int>();
            foreach (var e in exp.Split(SEP_CALIB_ITEMS.ToArray()))
            {
                int iExp = 0;
                if (int.TryParse(e, out iExp))
                {
                    exponents.Add(iExp);
                }
            }

           

            int itemsCount = Math.Min(coefficients.Count, exponents.Count);

            for (int i= 0; i < itemsCount; i++)
            {
                PolynomialValues p = new PolynomialValues();
                p.polynomialId = i;
                p.polynomialCoeff = coefficients[i];
                p.polynomialExponent = exponents[i];
                polies.Add(p);
            }

            return polies;
        }


        public static string cleanBrakets(string input)
        {
            return input.Replace("[", "").Replace("]", "");
        }

        /// <summary>
        /// Counts comma-separated tokens without parsing them, so "" gives 0, "[]" gives 1 and
        /// "[a,b]" gives 2.
        /// </summary>
        public static int count(string input)
        {
            int nbCount = 0;

            if (!input.Equals(String.Empty))
            {
                nbCount = cleanBrakets(input).Split(SEP_CALIB_ITEMS.ToArray()).Count();
            }
            return nbCount;
        }


        /// <summary>
        /// Returns the parsed integers as boxed ints, not PolynomialValues, so passing this result
        /// to serialize(List&lt;object&gt;) counts none of them.
        /// </summary>
        public static List<object> getPolynomial(string input)
        {
            List<object> objects = new List<object>();

            string p = cleanBrakets(input);
            foreach (var c in p.Split(SEP_CALIB_ITEMS.ToArray()))
            {
                int iCoeff = 0;
                if (int.TryParse(c, out iCoeff))
                {
                    objects.Add(iCoeff);
                }
            }

            return objects;
        }

        /// <summary>
        /// private method used by getFromFormattedUI
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        private static int[] getIntegerArray(string array)               
        {
            try
            {
                List<int> iArray = new List<int>();
                // Drops brackets and non-integer tokens. A null argument throws inside the try and
                // yields an empty array.
                string[] sArray = array.Replace("[", "").Replace("]", "").Split(',');
                foreach (var s in sArray)
                {
                    int val = 0;
                    if(int.TryParse(s, out val))
                    {
                        iArray.Add(val);
                    }
                }
                return iArray.ToArray();
            }
            catch
            {
                return new int[0];
            }
        }

        /// <summary>
        /// Tuple :
        /// .Item1 == nbItems
        /// .Item2 == coefficients array
        /// .Item3 == exponents array
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static Tuple<int, int[], int[]> getFromFormattedUI(object o)
        {
            try
            {
                // Returned unchanged when o is not a string or splits into more than two parts.
                Tuple<int, int[], int[]> array = new Tuple<int, int[], int[]>(0, new int[0], new int[0]);

                // Expects "coefficients;exponents", so "[3,5,7];[1,2]" gives (2, [3,5,7], [1,2]).
                if (o is string)
                {
                    string[] sUI = (o as string).Split(';');

                    if(sUI.Length > 0)
                    {
                        // A string without ';' makes sUI[1] throw, and the catch returns the same
                        // zero tuple.
                        if(sUI.Length <= 2)
                        {
                            string strPolCoef = sUI[0].Replace("[", "");
                            string strPolExp = sUI[1].Replace("[", "");
                            strPolCoef = strPolCoef.Replace("]", "");
                            strPolExp = strPolExp.Replace("]", "");

                            // These counts come from raw tokens, so a non-numeric token still
                            // counts toward Item1 although getIntegerArray drops it. The arrays
                            // keep every parsed integer and can be longer than Item1.
                            int polCoeffCount = strPolCoef.Split(',').Length;
                            int polExpCount = strPolExp.Split(',').Length;
                            int minPoly = Math.Min(polCoeffCount, polExpCount);

                            array = new Tuple<int, int[], int[]>(minPoly, getIntegerArray(sUI[0]), getIntegerArray(sUI[1]));
                        }
                    }                   
                }

                

                return array;
            }
            catch
            {
                return new Tuple<int, int[], int[]>(0, new int[0], new int[0]);
            }
        }
    }
}

/*
 * Converts sensor-format enum values between three forms: short firmware key strings, localized
 * display text, and the enum itself. getFirmwareKey and getEnuFromKey map to and from the key
 * constants declared in this class. getTranslated and getEnumeration do the same with text fetched
 * from the LorneLinLocalization singleton, so their results follow whatever that singleton
 * currently returns. Each conversion is an ordered chain of equality checks with a fallback when
 * nothing matches. getAvailableWleTags lists the formats other than Unknown, and getFromObject
 * recovers an enum from an untyped object.
 */
using System;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Synovio
{
    public class TagWleFormatTranslate
    {
        /// <summary>
        /// Returns the firmware key for the format.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string getFirmwareKey(EnuTagWleFormat type)
        {
            // Each Equals call boxes the argument and compares it by value, so it behaves like ==.
            // The checks are tried top to bottom and the first match wins.
            if (type.Equals(EnuTagWleFormat.Identification)) { return STR_OFFICIAL_FIRM_KEY_ID; }
            if (type.Equals(EnuTagWleFormat.Temperature)) { return STR_OFFICIAL_FIRM_KEY_T; }
            if (type.Equals(EnuTagWleFormat.Rht)) { return STR_OFFICIAL_FIRM_KEY_RHT; }
            if (type.Equals(EnuTagWleFormat.Mag)) { return STR_OFFICIAL_FIRM_KEY_MAG; }
            if (type.Equals(EnuTagWleFormat.DigiOut)) { return STR_OFFICIAL_FIRM_KEY_OUT_DO; }
            if (type.Equals(EnuTagWleFormat.DigiIn)) { return STR_OFFICIAL_FIRM_KEY_IN_DI; }
            if (type.Equals(EnuTagWleFormat.At)) { return STR_OFFICIAL_FIRM_KEY_AT; }
            if (type.Equals(EnuTagWleFormat.NA)) { return STR_OFFICIAL_FIRM_KEY_NA; }
            if (type.Equals(EnuTagWleFormat.Mov)) { return STR_OFFICIAL_FIRM_KEY_MOV; }
            if (type.Equals(EnuTagWleFormat.Ang)) { return STR_OFFICIAL_FIRM_KEY_ANG; }
            if (type.Equals(EnuTagWleFormat.AnalogIn)) { return STR_OFFICIAL_FIRM_KEY_AI; }
            // DigiIn200 and DigiOut200 get keys distinct from "DI" and "DO", so the firmware-key
            // round trip keeps the two pairs apart. The localized-text round trip merges them.
            if (type.Equals(EnuTagWleFormat.DigiIn200)) { return STR_OFFICIAL_FIRM_KEY_DI_200; }
            if (type.Equals(EnuTagWleFormat.DigiOut200)) { return STR_OFFICIAL_FIRM_KEY_DO_200; }
            if (type.Equals(EnuTagWleFormat.NoSensor)) { return STR_OFFICIAL_FIRM_KEY_NO_SENSOR; }
			if (type.Equals(EnuTagWleFormat.TProbe)) { return STR_OFFICIAL_FIRM_KEY_T_PROBE; }
			if (type.Equals(EnuTagWleFormat.Pir)) { return STR_OFFICIAL_FIRM_KEY_PIR; }
			if (type.Equals(EnuTagWleFormat.Touch)) { return STR_OFFICIAL_FIRM_KEY_TOUCH; }
			if (type.Equals(EnuTagWleFormat.Proxir)) { return STR_OFFICIAL_FIRM_KEY_PROXIR; }

			// Unknown has no branch and ends up here, as does any integer cast to the enum that
			// isn't listed. Both produce "ID", so
			// getEnuFromKey(getFirmwareKey(EnuTagWleFormat.Unknown)) yields Identification, not
			// Unknown.
			return STR_OFFICIAL_FIRM_KEY_ID;
        }

        /// <summary>
        /// These strings are the only source for both getFirmwareKey and getEnuFromKey, so editing
        /// one changes both directions together. They must stay pairwise distinct, because
        /// getEnuFromKey returns the first constant that matches.
        /// </summary>
        public static readonly string STR_OFFICIAL_FIRM_KEY_ID = "ID";
        public static readonly string STR_OFFICIAL_FIRM_KEY_T = "T";
        public static readonly string STR_OFFICIAL_FIRM_KEY_RHT = "RHT";
        public static readonly string STR_OFFICIAL_FIRM_KEY_MAG = "MAG";
        public static readonly string STR_OFFICIAL_FIRM_KEY_IN_DI = "DI";
        public static readonly string STR_OFFICIAL_FIRM_KEY_OUT_DO = "DO";
        public static readonly string STR_OFFICIAL_FIRM_KEY_AT = "AT";
        public static readonly string STR_OFFICIAL_FIRM_KEY_NA = "NA";
        public static readonly string STR_OFFICIAL_FIRM_KEY_MOV = "MOV";
        public static readonly string STR_OFFICIAL_FIRM_KEY_ANG = "ANG";
        public static readonly string STR_OFFICIAL_FIRM_KEY_AI = "AI";
        /// <summary>
        /// These four keys contain spaces and mixed case. getEnuFromKey compares ordinally and
        /// case-sensitively, so "digi in" or "Digi  IN" (two spaces) falls through to Unknown.
        /// </summary>
        public static readonly string STR_OFFICIAL_FIRM_KEY_DI_200 = "Digi IN";
        public static readonly string STR_OFFICIAL_FIRM_KEY_DO_200 = "Digi OUT";
        public static readonly string STR_OFFICIAL_FIRM_KEY_NO_SENSOR = "No Sensor";
        public static readonly string STR_OFFICIAL_FIRM_KEY_T_PROBE = "T Probe";
        public static readonly string STR_OFFICIAL_FIRM_KEY_PIR = "PIR";
        public static readonly string STR_OFFICIAL_FIRM_KEY_TOUCH = "Touch";
        public static readonly string STR_OFFICIAL_FIRM_KEY_PROXIR = "ProxIR";


        /// <summary>
        /// Returns the format Enumeration base on the firmware key type.
        /// </summary>
        /// <param name="key">firmware key type.</param>
        /// <returns></returns>
        public static EnuTagWleFormat getEnuFromKey(string key)
        {
            // The try block exists for a null key: key.Equals then throws NullReferenceException,
            // and the catch turns that into Unknown instead of propagating it.
            try
            {
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_ID)) { return EnuTagWleFormat.Identification; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_T)) { return EnuTagWleFormat.Temperature; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_RHT)) { return EnuTagWleFormat.Rht; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_MAG)) { return EnuTagWleFormat.Mag; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_OUT_DO)) { return EnuTagWleFormat.DigiOut; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_IN_DI)) { return EnuTagWleFormat.DigiIn; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_AT)) { return EnuTagWleFormat.At; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_NA)) { return EnuTagWleFormat.NA; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_MOV)) { return EnuTagWleFormat.Mov; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_ANG)) { return EnuTagWleFormat.Ang; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_AI)) { return EnuTagWleFormat.AnalogIn; }
				// An exact match of "Digi IN" is required to reach DigiIn200; "DI" at the DigiIn
				// check above resolves to the older DigiIn value.
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_DI_200)) { return EnuTagWleFormat.DigiIn200; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_DO_200)) { return EnuTagWleFormat.DigiOut200; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_NO_SENSOR)) { return EnuTagWleFormat.NoSensor; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_T_PROBE)) { return EnuTagWleFormat.TProbe; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_PIR)) { return EnuTagWleFormat.Pir; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_TOUCH)) { return EnuTagWleFormat.Touch; }
				if (key.Equals(STR_OFFICIAL_FIRM_KEY_PROXIR)) { return EnuTagWleFormat.Proxir; }

				// Unmatched text, including the empty string, gives Unknown here. This differs
				// from getFirmwareKey, whose fallback is a real format key.
				return EnuTagWleFormat.Unknown;
            }
            catch(Exception Exe)
            {
                return EnuTagWleFormat.Unknown;
            }
        }

        /// <summary>
        /// Returns the string Format from Enuneration.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string getTranslated(EnuTagWleFormat type)
        {
            // Every branch fetches the singleton and performs a fresh lookup, so the returned text
            // reflects the localization state at the moment of the call.
            if (type.Equals(EnuTagWleFormat.Unknown)) { return LorneLinLocalization.getInstance().getLocalizedParameter("Generic_Unknown"); }
			if (type.Equals(EnuTagWleFormat.Identification)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Identification"); }
			if (type.Equals(EnuTagWleFormat.Temperature)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Temperature"); }
			if (type.Equals(EnuTagWleFormat.Rht)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Rht"); }
			if (type.Equals(EnuTagWleFormat.Mag)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Mag"); }
			if (type.Equals(EnuTagWleFormat.DigiIn)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_DigiIn"); }
			if (type.Equals(EnuTagWleFormat.DigiOut)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_DigiOut"); }
			if (type.Equals(EnuTagWleFormat.At)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_At"); }
			if (type.Equals(EnuTagWleFormat.NA)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_NA"); }
			if (type.Equals(EnuTagWleFormat.Mov)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Mov"); }
			if (type.Equals(EnuTagWleFormat.Ang)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Ang"); }
			if (type.Equals(EnuTagWleFormat.AnalogIn)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_InAn"); }
			// DigiIn200 reuses the DigiIn resource, and DigiOut200 below reuses the DigiOut
			// resource. Both members of each pair therefore display identical text, and
			// getEnumeration cannot tell them apart.
			if (type.Equals(EnuTagWleFormat.DigiIn200)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_DigiIn"); }
			if (type.Equals(EnuTagWleFormat.DigiOut200)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_DigiOut"); }
			if (type.Equals(EnuTagWleFormat.NoSensor)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_NoSensor"); }
			if (type.Equals(EnuTagWleFormat.TProbe)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_T_Probe"); }
			if (type.Equals(EnuTagWleFormat.Pir)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Pir"); }
			if (type.Equals(EnuTagWleFormat.Touch)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Touch"); }
			if (type.Equals(EnuTagWleFormat.Proxir)) { return LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Proxir"); }

			// Values without a branch get the same text as Unknown. Feeding that text to
			// getEnumeration returns Unknown.
			return LorneLinLocalization.getInstance().getLocalizedParameter("Generic_Unknown");
        }


        /// <summary>
        /// Returns the Enumeration from the translated string Format.
        /// </summary>
        /// <param name="translated"></param>
        /// <returns></returns>
        public static EnuTagWleFormat getEnumeration(string translated)
        {
            // There is no catch here, so a null argument raises NullReferenceException, unlike
            // getEnuFromKey. Each failed check performs another localization lookup, up to 17
            // lookups before the fallback.
            if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("Generic_Unknown"))) { return EnuTagWleFormat.Unknown; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Identification"))) { return EnuTagWleFormat.Identification; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Temperature"))) { return EnuTagWleFormat.Temperature; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Rht"))) { return EnuTagWleFormat.Rht; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Mag"))) { return EnuTagWleFormat.Mag; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_At"))) { return EnuTagWleFormat.At; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_NA"))) { return EnuTagWleFormat.NA; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Mov"))) { return EnuTagWleFormat.Mov; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Ang"))) { return EnuTagWleFormat.Ang; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_InAn"))) { return EnuTagWleFormat.AnalogIn; }
			// The shared DigiIn text always resolves to DigiIn200, and the DigiOut text below
			// always resolves to DigiOut200. No branch returns DigiIn or DigiOut, so
			// getEnumeration(getTranslated(EnuTagWleFormat.DigiIn)) gives DigiIn200.
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_DigiIn"))) { return EnuTagWleFormat.DigiIn200; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_DigiOut"))) { return EnuTagWleFormat.DigiOut200; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_NoSensor"))) { return EnuTagWleFormat.NoSensor; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_T_Probe"))) { return EnuTagWleFormat.TProbe; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Pir"))) { return EnuTagWleFormat.Pir; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Touch"))) { return EnuTagWleFormat.Touch; }
			if (translated.Equals(LorneLinLocalization.getInstance().getLocalizedParameter("TagBleFormatTranslate_Proxir"))) { return EnuTagWleFormat.Proxir; }

			// Text matching no resource, or text produced under a language the singleton no longer
			// uses, comes back as Unknown.
			return EnuTagWleFormat.Unknown;
        }


        /// <summary>
        /// Returns all the available enumerated wle tags.
        /// </summary>
        /// <returns></returns>
        public static List<EnuTagWleFormat> getAvailableWleTags()
        {
            // A new list is built on every call, so callers may modify it without affecting one
            // another. It holds 18 entries in this order and leaves out Unknown. Passing each
            // entry through getTranslated yields the DigiIn and DigiOut texts twice.
            return new List<EnuTagWleFormat>() {
                EnuTagWleFormat.Identification,
                EnuTagWleFormat.Temperature,
                EnuTagWleFormat.Rht,
                EnuTagWleFormat.Mag,              
                EnuTagWleFormat.DigiIn,
                EnuTagWleFormat.DigiOut,
                EnuTagWleFormat.At,
                EnuTagWleFormat.NA,
                EnuTagWleFormat.Mov,
                EnuTagWleFormat.Ang,
                EnuTagWleFormat.AnalogIn,
                EnuTagWleFormat.DigiIn200,
                EnuTagWleFormat.DigiOut200,
                EnuTagWleFormat.NoSensor,
				EnuTagWleFormat.TProbe,
				EnuTagWleFormat.Pir,
				EnuTagWleFormat.Touch,
				EnuTagWleFormat.Proxir,
			};
        }


        /// <summary>
        /// Returns an Enumeration from the object.
        /// </summary>
        /// <param name="o">object to obtain the Enumeration.</param>
        /// <returns></returns>
        public static EnuTagWleFormat getFromObject(object o)
        {
            // A null o, or a boxed value of another type, fails this test. For example, the int 1
            // or the string "ID" returns Unknown even if its value matches a member.
            if(o is EnuTagWleFormat)
            {
				// o is the boxed enum and Equals compares it with each member by value, so the
				// result is the same enum value, now unboxed.
				if (o.Equals(EnuTagWleFormat.Identification)) { return EnuTagWleFormat.Identification; }
				if (o.Equals(EnuTagWleFormat.Temperature)) { return EnuTagWleFormat.Temperature; }
				if (o.Equals(EnuTagWleFormat.Rht)) { return EnuTagWleFormat.Rht; }
				if (o.Equals(EnuTagWleFormat.Mag)) { return EnuTagWleFormat.Mag; }
				if (o.Equals(EnuTagWleFormat.DigiIn)) { return EnuTagWleFormat.DigiIn; }
				if (o.Equals(EnuTagWleFormat.DigiOut)) { return EnuTagWleFormat.DigiOut; }
				if (o.Equals(EnuTagWleFormat.At)) { return EnuTagWleFormat.At; }
				if (o.Equals(EnuTagWleFormat.NA)) { return EnuTagWleFormat.NA; }
				if (o.Equals(EnuTagWleFormat.Mov)) { return EnuTagWleFormat.Mov; }
				if (o.Equals(EnuTagWleFormat.Ang)) { return EnuTagWleFormat.Ang; }
				if (o.Equals(EnuTagWleFormat.AnalogIn)) { return EnuTagWleFormat.AnalogIn; }
				if (o.Equals(EnuTagWleFormat.DigiIn200)) { return EnuTagWleFormat.DigiIn200; }
				if (o.Equals(EnuTagWleFormat.DigiOut200)) { return EnuTagWleFormat.DigiOut200; }
				if (o.Equals(EnuTagWleFormat.NoSensor)) { return EnuTagWleFormat.NoSensor; }
				if (o.Equals(EnuTagWleFormat.TProbe)) { return EnuTagWleFormat.TProbe; }
				if (o.Equals(EnuTagWleFormat.Pir)) { return EnuTagWleFormat.Pir; }
				if (o.Equals(EnuTagWleFormat.Touch)) { return EnuTagWleFormat.Touch; }
				if (o.Equals(EnuTagWleFormat.Proxir)) { return EnuTagWleFormat.Proxir; }

				// Reached for the boxed Unknown member and for enum values outside the listed
				// members.
				return EnuTagWleFormat.Unknown;
			}
            // This is the result for null and for every non-enum input.
            return EnuTagWleFormat.Unknown;
        }
    }
}

/*
 * Turns raw Bluetooth advertising strings into TagBase readings and picks a SegeoPictogram for
 * them, through one lazily created shared instance. Both get overloads send Bluetooth input to
 * wrapBluetooth, which asks AdvertisingTools to recognise and decode the data. Any other
 * technology yields a plain TagBase.
 */
using JalnotorSoftwareCommon.Icons;
using ZalriTix.TorbeRa.Bluetooth.Data;
using System.Collections.Generic;

namespace ZalriTix.TorbeRa.Common.Data
{
    public class TagDataFactory
    {
        private static TagDataFactory instance;

        private TagDataFactory()
        {
        }

        /// <summary>
        /// The instance is created on the first call, and that same one is returned on every later
        /// call.
        /// </summary>
        public static TagDataFactory getInstance()
        {
            if (instance == null)
            {
                instance = new TagDataFactory();
            }
            return instance;
        }

        /// <summary>
        /// returns data and associate picto
        /// </summary>
        /// <param name="techno"></param>
        /// <param name="datas"></param>
        public JalnotorSoftwareCommon.Icons.SegeoPictogram getAssociatedPictorgam(JalnotorTagTechno techno, List<string> datas)
        {
            if (techno.Equals(JalnotorTagTechno.Bluetooth))
            {
                TagBase t = get(JalnotorTagTechno.Bluetooth, datas);
                // TagHumidityTemperature derives from TagTemperature, so it must be tested first;
                // moving the TagTemperature check above it would give humidity readings the Frigid
                // icon.
                if (t is TagHumidityTemperature)
                {
                    return SegeoPictogram.Drop;
                }
                else if (t is TagTemperature)
                {
                    return SegeoPictogram.Frigid;
                }
                else if (t is TagMagnetic)
                {
                    return SegeoPictogram.Sensor;
                }
                else if (t is TagMovement)
                {
                    return SegeoPictogram.Streaming;
                }
                else if (t is TagAngular)
                {
                    return SegeoPictogram.Design;
                }
                // A Bluetooth reading that is none of the listed types, including the plain
                // TagBase returned for unrecognised data, gets ContactInfo.
                return SegeoPictogram.ContactInfo;
            }

            return SegeoPictogram.StatusCircleQuestionMark;
        }

        private TagBase wrapBluetooth(List<string> data)
        {
            // Unrecognised data leaves this empty TagBase as the result rather than null.
            TagBase entry = new TagBase();
            if (AdvertisingTools.isKnownInformations(data))
            {
                entry = AdvertisingTools.getTagbase(data);
            }
            return entry;
        }

        public TagBase get(JalnotorTagTechno techno, List<string> data)
        {
            TagBase entry = new TagBase();
            if (techno.Equals(JalnotorTagTechno.Bluetooth))
            {
                return wrapBluetooth(data);
            }
            return entry;
        }

        public TagBase get(JalnotorTagTechno techno, string data)
        {
            TagBase entry = new TagBase();
            if (techno.Equals(JalnotorTagTechno.Bluetooth))
            {
                // The single string is wrapped in a one-element list so it goes through the same
                // decoding path as the list overload.
                List<string> _li = new List<string>();
                _li.Add(data);
                return wrapBluetooth(_li);
            }
            return entry;
        }
    }
}

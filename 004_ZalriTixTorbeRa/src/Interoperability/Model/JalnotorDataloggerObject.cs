/*
 * Two optional datalogger state flags, with a copy constructor that throws ArgumentNullException
 * on a null source before reading it.
 */
using System;

namespace ZalriTix.TorbeRa.Interoperability.Model
{
    public class JalnotorDataloggerObject
    {
        /// <summary>
        /// Null marks a flag that was never set, which is distinct from false.
        /// </summary>
        public bool? downloadable { get; set; } = null;
        public bool? started { get; set; } = null;

        public JalnotorDataloggerObject()
        {
        }

        public JalnotorDataloggerObject(JalnotorDataloggerObject other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }
            downloadable = other.downloadable;
            started = other.started;
        }
    }
}

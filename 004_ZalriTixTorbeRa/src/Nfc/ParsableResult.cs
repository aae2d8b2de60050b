/*
 * Holds a single name/value pair of strings. Both fields start empty, and the properties read and
 * write them without any check.
 */
namespace ZalriTix.TorbeRa.Nfc
{
    public class ParsableResult

    {
        private string m_strResultName = string.Empty;
        private string m_strResultValue = string.Empty;


        public ParsableResult() { }

        /// <summary>
        /// Stores the arguments exactly as given; a null argument is kept as null.
        /// </summary>
        public ParsableResult(string name, string value)
        {
            m_strResultName = name;
            m_strResultValue = value;
        }

        public string StrResultName
        {
            get { return m_strResultName; }
            set { m_strResultName = value; }
        }

        public string StrResultValue
        {
            get { return m_strResultValue; }
            set { m_strResultValue = value; }
        }
    }
}

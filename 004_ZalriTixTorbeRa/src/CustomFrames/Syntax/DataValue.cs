using ZalriTix.TorbeRa.CustomFrames.Interface;

namespace ZalriTix.TorbeRa.CustomFrames.Syntax
{
    /// <summary>
    /// Describes how one value is read from a frame: its byte count, whether it is signed, and a
    /// label. A plain DataValue is one signed byte at index 1, labelled "data".
    /// </summary>
    public class DataValue
    {
        //
        // Fields
        //
        public int index = 1;

        public int length = 1;

        public bool signed = true;

        public string description = "data";
    }

    // DataValue16
    public class DataValue16 : DataValue
	{
		/// <summary>
		/// Two signed bytes at index 1.
		/// </summary>
		public DataValue16()
		{
            index = 1;
            length = 2;
            signed = true;
            description = "data 16";
		}

	}
		
	// DataValue32
	public class DataValue32 : DataValue
	{
        /// <summary>
        /// Four signed bytes at index 1.
        /// </summary>
        public DataValue32()
        {
            index = 1;
            length = 4;
            signed = true;
            description = "data 32";
        }
	}
		
    // DataValueFixedS78
	
	public class DataValueFixedS78 : DataValue
	{
		
        /// <summary>
        /// Two signed bytes at index 1, the same width and sign as DataValue16; only the label
        /// differs.
        /// </summary>
        public DataValueFixedS78()
        {
            index = 1;
            length = 2;
            signed = true;
            description = "data fixed s7.8";
        }
	}

	
	// Data value FP24
	public class DataValueFP24 : DataValue
	{
        /// <summary>
        /// Three bytes read as unsigned.
        /// </summary>
        public DataValueFP24()
        {
            index = 1;
            length = 3;
            signed = false;
            description = "data unsigned array 24 bits";
        }
    }

    // DataValueFP32
	
	public class DataValueFP32 : DataValue
	{
		/// <summary>
		/// Four bytes read as unsigned, the same width and sign as DataValueU32; only the label
		/// differs.
		/// </summary>
		public DataValueFP32()
		{
            index = 1;
            length = 4;
            signed = false;
            description = "data unsigned array 32 bits";
        }

	}

		
	// Data value U16
	
	public class DataValueU16 : DataValue
	{
        /// <summary>
        /// The label reads "unsigned", and signed is set to false here, so whatever reads the signed
        /// flag will treat these two bytes as unsigned.
        /// </summary>
        public DataValueU16()
        {
            index = 1;
            length = 2;
            signed = false;
            description = "data unsigned 16";
        }

    }

	
	// Data value U32
	
	public class DataValueU32 : DataValue
	{
        public DataValueU32()
        {
            index = 1;
            length = 4;
            signed = false;
            description = "data unsigned 32";
        }

    }

	
	// Data value U8
	public class DataValueU8 : DataValue
	{
        /// <summary>
        /// The label says 8-bit, and length is set to 1 and signed to false. Readers that use the
        /// fields take one unsigned byte.
        /// </summary>
        public DataValueU8()
        {
            index = 1;
            length = 1;
            signed = false;
            description = "data unsigned 8";
        }
	}
}

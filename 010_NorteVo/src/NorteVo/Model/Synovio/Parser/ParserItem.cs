using System;

namespace NorteVo.Model.Synovio.Parser
{
    /// <summary>
    /// Lớp này là định nghĩa 1 phần tử
    /// trong block parser
    /// Define relationship of 1 unit data.
    /// </summary>
    public class ParserItem
    {
        /// <summary>
        /// tên của 1 khối, ví dụ: count, mask, counttrig, install, first trig, last trig, 
        /// </summary>
        public String blockName { get; set; }

        /// <summary>
        /// số byte đại diện cho block này trong gói tin downlink
        /// </summary>
        public int blockSize { get; set; }

        /// <summary>
        /// kiểu dữ liệu mà phần tử này sẽ biểu diễn.
        /// có thể là int, char[], hoặc byte[]. có thể dữ liệu là Hex-Int, cần phải chú ý khi xem giá trị phần tử này
        /// </summary>
        public System.Type dataType { get; set; }

        /// <summary>
        /// Giá trị được rip libe tù gói tin
        /// </summary>
        public object result { get; set; }

        public ParserItem(String name, int size, System.Type t)
        {
            blockName = name;
            blockSize = size;
            dataType = t;
        }

        public ParserItem()
        {
        }

        /// <summary>
        /// Returns false only for null input. Any dataType other than Int32 or byte[] leaves result
        /// unchanged and still returns true.
        /// </summary>
        public Boolean ParseFromBytes(byte[] b)
        {
            if (b == null)
            {
                return false;
            }
            if (dataType == typeof(Int32))
            {
                // The boxed result type depends on the width: long for 5 bytes and up, int for 2
                // to 4 bytes, byte for 1 byte. The bytes are read in machine byte order.
                if (b.Length >= 8)
                {
                    result = BitConverter.ToInt64(b, 0);
                }
                else if (b.Length > 4)
                {
                    // 5 to 7 bytes are zero-padded to 8. For example, 01 00 00 00 00 gives 1 on a
                    // little-endian machine.
                    byte[] temp = new byte[8];
                    Buffer.BlockCopy(b, 0, temp, 0, b.Length);
                    result = BitConverter.ToInt64(temp, 0);
                }
                else if (b.Length == 4)
                {
                    result = BitConverter.ToInt32(b, 0);
                }
                else if (b.Length < 4 && b.Length >= 2)
                {
                    // lam xiec: copy vao day 4 byte
                    byte[] temp = new byte[4];
                    Buffer.BlockCopy(b, 0, temp, 0, b.Length);
                    result = BitConverter.ToInt32(temp, 0);
                }
                else
                        if (1 == b.Length)
                {
                    result = b[0];
                }
                else
                {
                    // Reached only for an empty array, and ToInt16 throws for an empty array.
                    result = BitConverter.ToInt16(b, 0);
                }

            } else
                if (dataType == typeof(byte[]))
            {
                // The bytes are copied, so later changes to the input do not show in result.
                byte[] result = new byte[b.Length];
                Buffer.BlockCopy(b, 0, result, 0, b.Length);
                this.result = result;
            }
            return true;
        }
    }
}

// Stand-in for the Windows byte buffers and their readers/writers (Windows.Storage.Streams), as the BLE
// API hands data over in them.
using System;
using System.Collections.Generic;

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }

    public class Buffer : IBuffer
    {
        internal readonly byte[] Bytes;

        internal Buffer(byte[] bytes)
        {
            Bytes = bytes;
        }

        public uint Length
        {
            get { return (uint)Bytes.Length; }
        }
    }

    public class DataReader : IDisposable
    {
        private readonly byte[] m_bytes;
        private int m_position;

        private DataReader(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public static DataReader FromBuffer(IBuffer buffer)
        {
            return new DataReader(((Buffer)buffer).Bytes);
        }

        // Fills value from the buffer; like the real reader, it throws when the buffer holds fewer bytes.
        public void ReadBytes(byte[] value)
        {
            if (value.Length > m_bytes.Length - m_position)
            {
                throw new InvalidOperationException("The buffer holds fewer bytes than requested");
            }
            Array.Copy(m_bytes, m_position, value, 0, value.Length);
            m_position += value.Length;
        }

        public void Dispose()
        {
        }
    }

    public class DataWriter : IDisposable
    {
        private readonly List<byte> m_bytes = new List<byte>();

        public void WriteBytes(byte[] value)
        {
            m_bytes.AddRange(value);
        }

        public IBuffer DetachBuffer()
        {
            IBuffer buffer = new Buffer(m_bytes.ToArray());
            m_bytes.Clear();
            return buffer;
        }

        public void Dispose()
        {
        }
    }
}

using System;
using System.IO;

namespace CommandDemo
{
    /// <summary>
    /// The byte buffer between ReceivePacket, which writes, and ReadPCS, which reads. The two run
    /// on their own threads, so every call holds the lock.
    /// </summary>
    internal class ProducerConsumerStream
    {
        private readonly object sync = new object();
        private MemoryStream buffer = new MemoryStream();
        private long readPosition = 0;

        public void Write(byte[] data, int offset, int count)
        {
            lock (sync)
            {
                buffer.Seek(0, SeekOrigin.End);
                buffer.Write(data, offset, count);
            }
        }

        public int ReadByte()
        {
            lock (sync)
            {
                buffer.Position = readPosition;
                int value = buffer.ReadByte();
                readPosition = buffer.Position;
                return value;
            }
        }

        public int Read(byte[] data, int offset, int count)
        {
            lock (sync)
            {
                buffer.Position = readPosition;
                int read = buffer.Read(data, offset, count);
                readPosition = buffer.Position;
                return read;
            }
        }

        /// <summary>
        /// The count of bytes written and not yet read.
        /// </summary>
        public int UnreadLength()
        {
            lock (sync)
            {
                return (int)(buffer.Length - readPosition);
            }
        }

        /// <summary>
        /// Drops the bytes already read, keeping the rest.
        /// </summary>
        public void DropReadBytes()
        {
            lock (sync)
            {
                byte[] rest = new byte[buffer.Length - readPosition];
                buffer.Position = readPosition;
                buffer.Read(rest, 0, rest.Length);
                buffer.SetLength(0);
                buffer.Write(rest, 0, rest.Length);
                readPosition = 0;
            }
        }

        public void Close()
        {
            lock (sync)
            {
                buffer.Close();
            }
        }
    }
}

namespace UNetPkg
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Binary row form of the templates: little-endian numbers, UTF8 strings after an int byte
    /// length (-1 for null). Several rows can be written one after the other.
    /// </summary>
    public class ByteStreamWriter : IDisposable
    {
        private MemoryStream mStream;
        private BinaryWriter mWriter;

        public ByteStreamWriter()
        {
            mStream = new MemoryStream();
            mWriter = new BinaryWriter(mStream, Encoding.UTF8);
        }

        public void WriteInt(int value)
        {
            mWriter.Write(value);
        }

        public void WriteShort(short value)
        {
            mWriter.Write(value);
        }

        public void WriteFloat(float value)
        {
            mWriter.Write(value);
        }

        public void WriteUTF8WithLength(string value)
        {
            if (value == null)
            {
                mWriter.Write(-1);
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            mWriter.Write(bytes.Length);
            mWriter.Write(bytes);
        }

        /// <summary>
        /// Exactly the bytes written so far.
        /// </summary>
        public byte[] GetBuffer()
        {
            mWriter.Flush();
            return mStream.ToArray();
        }

        public void Dispose()
        {
            if (mWriter != null)
            {
                mWriter.Close();
                mWriter = null;
                mStream = null;
            }
        }
    }
}

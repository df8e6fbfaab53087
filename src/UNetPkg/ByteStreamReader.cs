namespace UNetPkg
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Reads what ByteStreamWriter wrote; the position moves on with each read, so rows can be
    /// read one after the other from one buffer.
    /// </summary>
    public class ByteStreamReader : IDisposable
    {
        private MemoryStream mStream;
        private BinaryReader mReader;

        public ByteStreamReader(byte[] data)
        {
            mStream = new MemoryStream(data, false);
            mReader = new BinaryReader(mStream, Encoding.UTF8);
        }

        /// <summary>
        /// True once every byte has been read.
        /// </summary>
        public bool IsEnd
        {
            get
            {
                return mStream.Position >= mStream.Length;
            }
        }

        public int ReadInt()
        {
            return mReader.ReadInt32();
        }

        public short ReadShort()
        {
            return mReader.ReadInt16();
        }

        public float ReadFloat()
        {
            return mReader.ReadSingle();
        }

        public string ReadUTF8WithLength()
        {
            int length = mReader.ReadInt32();
            if (length < 0)
            {
                return null;
            }
            return Encoding.UTF8.GetString(mReader.ReadBytes(length));
        }

        public void Dispose()
        {
            if (mReader != null)
            {
                mReader.Close();
                mReader = null;
                mStream = null;
            }
        }
    }
}

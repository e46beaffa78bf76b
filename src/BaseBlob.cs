namespace selroRa.Core
{
    /// <summary>
    /// A blob of a code signature: a magic number, then its length and body.
    /// </summary>
    public abstract class BaseBlob
    {
        public BaseBlob(int offset, int length, byte[] blobData)
        {
            Offset = offset;
            Length = length;
            BlobData = blobData;
        }

        public int Offset { get; }

        public int Length { get; }

        public byte[] BlobData { get; }

        public abstract uint Magic { get; }

        public abstract byte[] GetFullData();

        /// <summary>
        /// The blob's body, without the magic and length header.
        /// </summary>
        protected abstract byte[] EmitBlob();
    }
}

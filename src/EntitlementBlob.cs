using System.Text;

namespace selroRa.Core
{
    /// <summary>
    /// The embedded-entitlements blob: the entitlements plist as XML.
    /// </summary>
    public class EntitlementBlob : EntitlementBaseBlob
    {
        public EntitlementBlob(int offset, int length, byte[] blobData) : base(offset, length, blobData)
        {
        }

        public override uint Magic => 0xfade7171;

        protected override byte[] EmitBlob()
        {
            return Encoding.UTF8.GetBytes(Plist.ToXml());
        }
    }
}

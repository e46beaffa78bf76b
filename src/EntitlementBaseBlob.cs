/*
 * Serializes an entitlement blob big-endian as magic, total length and the EmitBlob payload, while
 * ToString shows the plist as XML, or null when unset.
 */
using System.IO;

namespace selroRa.Core
{
	public abstract class EntitlementBaseBlob : BaseBlob
	{
		public EntitlementBaseBlob (int offset, int length, byte [] blobData) : base (offset, length, blobData)
		{
		}

		public PDictionary Plist { get; set; }

		public override byte[] GetFullData()
		{
			using (var writer = new EndianessAwareWriter(new MemoryStream(), Endianess.BigEndian, false))
			{
				writer.WriteUInt32(Magic);

				var bytes = EmitBlob();

				// The length counts the 4-byte magic and this 4-byte field, so a 100-byte payload
				// records 108.
				writer.WriteInt32(bytes.Length + 8);
				writer.WriteBytes(bytes, true);

				return (writer.BaseStream as MemoryStream).ToArray();
			}
		}

		public override string ToString()
		{
			return Plist?.ToXml();
		}
	}
}

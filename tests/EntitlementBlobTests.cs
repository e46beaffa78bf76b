/*
 * Checks that an entitlements blob serialises as the magic 0xfade7171 in big-endian order, then a
 * big-endian length counting the 8 header bytes plus the XML, then the same plist XML that
 * ToString returns.
 */
using System;
using System.Buffers.Binary;
using System.Linq;
using System.Text;
using selroRa.Core;

namespace selroRa.Core.Tests
{
    public class EntitlementBlobTests
    {
        [Fact]
        public void FullDataIsMagicLengthAndPlistXml()
        {
            var blob = new EntitlementBlob(0, 0, null) { Plist = new PDictionary { { "get-task-allow", new PBoolean(true) } } };
            var xml = Encoding.UTF8.GetBytes(blob.ToString());

            var data = blob.GetFullData();

            Assert.Contains("<key>get-task-allow</key>", blob.ToString());
            Assert.Equal(new byte[] { 0xfa, 0xde, 0x71, 0x71 }, data.Take(4));
            Assert.Equal(xml.Length + 8, BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(4)));
            Assert.Equal(xml, data.Skip(8));
        }
    }
}

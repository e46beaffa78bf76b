/*
 * Checks path rules and resource scanning. A rule's plist value, either a boolean or a dictionary,
 * sets its flags and weight. ResourceBuilder walks a temporary bundle and records a hash for each
 * file that the rules and the ignore list let through.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using selroRa.Core;

namespace selroRa.Core.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void PathRuleReadsFlagsAndWeightFromItsPlistValue()
        {
            // A false value is expected to mark the rule omitted, while true gives a plain rule
            // with no flags.
            var omitted = new PathRule("^a", new PBoolean(false));
            var plain = new PathRule("^a", new PBoolean(true));
            var nested = new PathRule("^a", new PDictionary { { "nested", new PBoolean(true) }, { "omit", new PBoolean(false) }, { "weight", new PReal(10) } });

            Assert.True(omitted.IsOmmited);
            Assert.False(plain.IsOmmited);
            Assert.True(nested.IsNested);
            Assert.False(nested.IsOmmited || nested.IsOptional);
            Assert.Equal(10, nested.Weight);
            // "^a" matching "A/b" means matching is expected to ignore case. The anchor makes
            // "b/a" fail.
            Assert.True(nested.Matches("A/b"));
            Assert.False(nested.Matches("b/a"));
        }

        [Fact]
        public void ScanHashesTheBundleFilesByTheRules()
        {
            var app = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "My.app");
            Directory.CreateDirectory(Path.Combine(app, "en.lproj"));
            Directory.CreateDirectory(Path.Combine(app, "_CodeSignature"));
            // Each file holds its own relative name, so the expected hash of icon.png is taken
            // over the eight bytes "icon.png".
            foreach (var file in new[] { "My", "Info.plist", "icon.png", "ignored.txt", "en.lproj/x.strings", "_CodeSignature/CodeResources" })
                File.WriteAllText(Path.Combine(app, file), file);

            var rules = new PDictionary();
            rules.Add("^.*", new PBoolean(true));
            rules.Add(@"^.*\.lproj/", new PDictionary { { "optional", new PBoolean(true) }, { "weight", new PReal(1000) } });
            rules.Add(@"^Info\.plist$", new PDictionary { { "omit", new PBoolean(true) }, { "weight", new PReal(20) } });
            var ignored = new[] { Path.Combine(app, "ignored.txt") };

            var files = new ResourceBuilder(app, rules).Scan(ignored);

            // My, ignored.txt and _CodeSignature/CodeResources must be absent. Ordinal order puts
            // "Info.plist" (I, 0x49) before "en.lproj/x.strings" (e, 0x65) and "icon.png" (i,
            // 0x69).
            Assert.Equal(new[] { "Info.plist", "en.lproj/x.strings", "icon.png" }, files.Select(e => e.Key).OrderBy(k => k, System.StringComparer.Ordinal));
            Assert.Equal(SHA1.HashData(Encoding.UTF8.GetBytes("icon.png")), ((PData)files["icon.png"]).Value);
            var strings = (PDictionary)files["en.lproj/x.strings"];
            Assert.True((PBoolean)strings["optional"]);
            Assert.Contains("<key>en.lproj/x.strings</key>", files.ToXml());

            // The second form drops the omitted Info.plist and wraps each hash in a dictionary
            // under "hash2".
            var files2 = new ResourceBuilder(app, rules, true).Scan(ignored);

            Assert.False(files2.ContainsKey("Info.plist"));
            var icon = (PDictionary)files2["icon.png"];
            Assert.Equal(SHA256.HashData(Encoding.UTF8.GetBytes("icon.png")), ((PData)icon["hash2"]).Value);
        }
    }
}

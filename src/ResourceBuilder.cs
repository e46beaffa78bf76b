/*
 * Builds a dictionary of file hashes for an app directory: each file below it gets a forward-slash
 * relative path, is matched against the supplied rules, and is recorded with its SHA-1 digest,
 * plus a SHA-256 digest and an optional flag when these apply. Excluded and ignored files, omitted
 * files when respectOmissions is set, the main executable and anything under _CodeSignature are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace selroRa.Core
{
    public class ResourceBuilder
    {
        private const string HashKey = "hash";
        private const string Hash2Key = "hash2";
        private const string OptionalKey = "optional";
        private const string CodeSignatureDir = "_CodeSignature";

        private readonly string sourceAppPath;
        private readonly bool respectOmissions;
        private readonly List<PathRule> pathRules;
        private readonly PathRule nullPathRule;
        private readonly string executableName;

        public ResourceBuilder(string sourceAppPath, PDictionary rules, bool respectOmissions = false)
        {
            if (string.IsNullOrEmpty(sourceAppPath)) throw new ArgumentException(sourceAppPath);
            this.sourceAppPath = sourceAppPath;

            // Takes the bundle's name without extension, e.g. "/tmp/Foo.app" gives "Foo"; Scan
            // skips a file whose relative path is exactly that name.
            executableName = Path.GetFileNameWithoutExtension(sourceAppPath);
            this.respectOmissions = respectOmissions;

            if (rules == null) throw new ArgumentNullException("rules");

            pathRules = new List<PathRule>();
            foreach (var rule in rules)
            {
                // Rules keep the dictionary's order, which decides FindRule when weights tie.
                pathRules.Add(new PathRule(rule.Key, rule.Value));
            }

            // Fallback returned by FindRule when no rule matches.
            nullPathRule = new PathRule();
        }

        public PDictionary Scan(IEnumerable<string> ignoreList)
        {
            var result = new PDictionary();
            // Ignore entries are compared with the full paths from Directory.GetFiles, not
            // relative paths.
            ignoreList = ignoreList ?? Enumerable.Empty<string>();

            foreach (var path in Directory.GetFiles(sourceAppPath, "*.*", SearchOption.AllDirectories))
            {
                var (rule, fullPath, relativePath) = GetRuleAndPaths(Path.GetFileName(sourceAppPath), path);

                if (rule.IsExclusion || Enumerable.Contains(ignoreList, path))
                { 
                    continue;
                }

                // Omitted files are still hashed unless respectOmissions is set, which also adds
                // the hash2 entry below.
                if (rule.IsOmmited && respectOmissions)
                {
                    continue;
                }

                if (executableName == relativePath) continue;
                if (relativePath.StartsWith(CodeSignatureDir + "/")) continue;

                var dict = new PDictionary();
                dict.Add(HashKey, new PData(GetHashBinary(fullPath)));
                if (respectOmissions) dict.Add(Hash2Key, new PData(GetHashBinary(fullPath, sha256: true)));
                if (rule.IsOptional) dict.Add(OptionalKey, new PBoolean(true));

                // A file with only a SHA-1 hash is stored as bare data rather than a one-key
                // dictionary, e.g. when respectOmissions is false and the rule is not optional.
                if (dict.Count == 1 && dict.ContainsKey(HashKey))
                {
                    dict.TryGetValue(HashKey, out PData data);
                    result[relativePath] = new PData(data.Value);
                }
                else {
                    result[relativePath] = dict;
                }
            }

            return result;
        }

        private (PathRule rule, string fullPath, string relativePath) GetRuleAndPaths(string root, string path)
        {
            // Builds the path relative to sourceAppPath through Uri, unescaping sequences such as
            // %20, then uses native separators.
            var relpath = Uri.UnescapeDataString(new Uri(sourceAppPath).MakeRelativeUri(new Uri(path)).ToString().Replace('/', Path.DirectorySeparatorChar));

            // Because the base has no trailing separator, MakeRelativeUri keeps its last segment,
            // e.g. "Foo.app/Info.plist"; this strips that "Foo.app" prefix to leave "Info.plist".
            var prefix = string.Format("{0}{1}", root, Path.DirectorySeparatorChar);
            if (relpath.StartsWith(prefix, StringComparison.Ordinal)) relpath = relpath.Substring(prefix.Length);
            relpath = relpath.Replace(Path.DirectorySeparatorChar, '/');

            var rule = FindRule(relpath);

            return (rule, path, relpath);
        }

        private PathRule FindRule(string path)
        {
            // An exclusion match replaces the current choice regardless of weight; otherwise only
            // a strictly higher weight wins, so with no positive-weight match the fallback is
            // returned.
            var rule = nullPathRule;

            foreach (var r in pathRules)
            {
                if (!r.Matches(path)) continue;

                if (r.IsExclusion)
                    rule = r;
                else if (r.Weight > rule.Weight)
                    rule = r;
            }

            return rule;
        }

        private string GetHashHex(string path, HashAlgorithm hasher)
        {
            var hash = hasher.ComputeHash(File.ReadAllBytes(path));
            // Formats the digest as lowercase hex without dashes, e.g. bytes 0xAB 0x01 become
            // "ab01".
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        }

        private byte[] GetHashBinary(string path, bool sha256 = false)
        {
            HashAlgorithm hasher;
            if (sha256) hasher = new SHA256CryptoServiceProvider();
            else hasher = new SHA1CryptoServiceProvider();

            // The hex string is turned back into bytes, and the using disposes the hasher after
            // hashing.
            using (hasher) return CryptoUtils.HexToBytes(GetHashHex(path, hasher));
        }
    }
}

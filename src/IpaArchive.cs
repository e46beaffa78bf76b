using System.Text.RegularExpressions;

namespace selroRa.Core
{
    /// <summary>
    /// An archive class that represents IPA files.
    /// </summary>
    public class IpaArchive : AppZipArchive
    {
        public override string Extension => ".ipa";

        /// <summary>
        /// Matches only a top-level Payload folder whose name ends in ".app", with or without a
        /// trailing slash.
        /// </summary>
        public override Regex AppDirPattern => new Regex(@"^(Payload/[^/]+\.app/?$)");

        public IpaArchive(string archivePath) : base(archivePath)
        {
        }
    }
}

using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

namespace selroRa.Core
{
    /// <summary>
    /// An archive class that represents zip files holding an .app folder at their top.
    /// </summary>
    public class AppZipArchive : BaseArchive
    {
        public virtual string Extension => ".zip";

        /// <summary>
        /// Matches only a top-level folder whose name ends in ".app", with or without a trailing
        /// slash.
        /// </summary>
        public virtual Regex AppDirPattern => new Regex(@"^([^/]+\.app/?$)");

        public AppZipArchive(string archivePath) : base(archivePath)
        {
        }

        /// <summary>
        /// The first entry that AppDirPattern matches, without its trailing slash; a zip with no
        /// such entry throws.
        /// </summary>
        protected override string FindBundleDirectory()
        {
            using (var zip = ZipFile.OpenRead(ArchivePath))
            {
                var entry = zip.Entries.First(e => AppDirPattern.IsMatch(e.FullName));

                return entry.FullName.TrimEnd('/');
            }
        }
    }
}

using System.IO;
using System.IO.Compression;

namespace selroRa.Core
{
    /// <summary>
    /// An archive held in a zip file at ArchivePath.
    /// </summary>
    public abstract class BaseArchive : IArchive
    {
        public BaseArchive(string archivePath)
        {
            ArchivePath = archivePath;
        }

        public string ArchivePath { get; }

        /// <summary>
        /// The bundle folder's path inside the unpacked archive.
        /// </summary>
        protected abstract string FindBundleDirectory();

        public virtual ApplicationBundle UnarchiveToTemporaryDirectory()
        {
            var tempDir = MakeTempDirectory();

            ZipFile.ExtractToDirectory(ArchivePath, tempDir);

            return new ApplicationBundle(Path.Combine(tempDir, FindBundleDirectory()));
        }

        /// <summary>
        /// Creates a new empty folder named like the archive file, inside a fresh random folder
        /// under the temporary path.
        /// </summary>
        protected string MakeTempDirectory()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), Path.GetFileName(ArchivePath));
            Directory.CreateDirectory(path);

            return path;
        }
    }
}

/*
 * Treats an already unpacked bundle directory as an archive, so the same archive handling covers
 * it as well as zipped inputs.
 */
using System.IO;

namespace selroRa.Core
{
    /// <summary>
    /// An archive object that represents unpacked .app bundle directories.
    /// </summary>
    public class AppArchive : BaseArchive
    {
        public AppArchive(string archivePath) : base(archivePath)
        {
        }

        protected override string FindBundleDirectory()
        {
            // No extraction is needed, so the path given to the constructor is already the bundle
            // directory.
            return ArchivePath;
        }

        public override ApplicationBundle UnarchiveToTemporaryDirectory()
        {
            var sourceDirInfo = new DirectoryInfo(ArchivePath);

            string tempDir = MakeTempDirectory();

            // The returned bundle points at the temporary copy rather than at the source
            // directory.
            sourceDirInfo.CopyToRecursively(tempDir);

            return new ApplicationBundle(tempDir);
        }
    }
}

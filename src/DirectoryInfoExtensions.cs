using System.IO;

namespace selroRa.Core
{
    public static class DirectoryInfoExtensions
    {
        /// <summary>
        /// Copies every file and subfolder of source into destination, creating it if needed.
        /// </summary>
        public static void CopyToRecursively(this DirectoryInfo source, string destination)
        {
            Directory.CreateDirectory(destination);

            foreach (var file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(destination, file.Name));
            }

            foreach (var dir in source.GetDirectories())
            {
                dir.CopyToRecursively(Path.Combine(destination, dir.Name));
            }
        }
    }
}

/*
 * Picks an archive type from the file extension of a path: .zip, .ipa and .app map to their
 * archive classes, and anything else yields null rather than an exception.
 */
using System;
using System.IO;

namespace selroRa.Core
{
    public class ArchiveFactory
    {
        public IArchive GetArchiveFromPath(string path)
        {
            // Only null or empty paths throw; whether the path exists is never checked here.
            if (string.IsNullOrEmpty(path)) throw new ArgumentException("path");

            var extension = Path.GetExtension(path);
            IArchive result = null;

            // Matching is exact and case-sensitive, so "App.IPA" gives ".IPA" and falls to the
            // default, returning null.
            switch (extension)
            {
                case ".zip":
                    result = new AppZipArchive(path);
                    break;
                case ".ipa":
                    result = new IpaArchive(path);
                    break;
                case ".app":
                    result = new AppArchive(path);
                    break;
                default:
                    break;
            }

            return result;
        }
    }
}

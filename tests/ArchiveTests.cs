/*
 * Checks with xUnit how packages are picked and unpacked. The factory chooses an archive class
 * from the extension alone. Zips built on the fly in fresh temporary folders are extracted and
 * their bundle folder is found. An .app folder is copied, not used in place, and bundles report
 * their type and special-slot count.
 */
using System;
using System.IO;
using System.IO.Compression;
using selroRa.Core;

namespace selroRa.Core.Tests
{
    public class ArchiveTests
    {
        private static string NewDirectory()
        {
            // Each call makes a randomly named folder under the temporary path, so zips with the
            // same file name never collide.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        /// <summary>
        /// Writes a zip holding the given folder entries (ending in "/") and text files.
        /// </summary>
        private static string MakeZip(string name, params string[] entries)
        {
            var path = Path.Combine(NewDirectory(), name);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var entry in entries)
                {
                    var created = zip.CreateEntry(entry);
                    // A name ending in a slash stays an empty folder entry. Every other entry
                    // holds "content of " plus its name, so a test can see where each file landed.
                    if (entry.EndsWith("/")) continue;
                    using (var writer = new StreamWriter(created.Open()))
                        writer.Write("content of " + entry);
                }
            }

            return path;
        }

        [Fact]
        public void FactoryPicksTheArchiveByExtension()
        {
            var factory = new ArchiveFactory();

            // None of these paths exists. Each known extension still gives its class, an unknown
            // one gives null and an empty path must throw ArgumentException.
            Assert.IsType<IpaArchive>(factory.GetArchiveFromPath("a/My.ipa"));
            Assert.IsType<AppZipArchive>(factory.GetArchiveFromPath("a/My.zip"));
            Assert.IsType<AppArchive>(factory.GetArchiveFromPath("a/My.app"));
            Assert.Null(factory.GetArchiveFromPath("a/My.txt"));
            Assert.Throws<ArgumentException>(() => factory.GetArchiveFromPath(""));
        }

        [Fact]
        public void IpaUnpacksToThePayloadBundle()
        {
            var ipa = MakeZip("My.ipa", "Payload/", "Payload/My.app/", "Payload/My.app/My", "Payload/My.app/en.lproj/", "Payload/My.app/en.lproj/x.strings");

            var bundle = new ArchiveFactory().GetArchiveFromPath(ipa).UnarchiveToTemporaryDirectory();

            Assert.EndsWith(Path.Combine("Payload", "My.app"), bundle.BundlePath);
            Assert.Equal("content of Payload/My.app/en.lproj/x.strings", File.ReadAllText(Path.Combine(bundle.BundlePath, "en.lproj", "x.strings")));
        }

        [Fact]
        public void ZipUnpacksToItsTopAppFolderAndThrowsWithoutOne()
        {
            // "Other/My.app/" comes first, but the pattern's [^/]+ allows no slash before ".app".
            // So the first match is "My.app/", and trimming leaves "My.app".
            var zip = MakeZip("My.zip", "Other/", "Other/My.app/", "My.app/", "My.app/My");
            var bundle = new AppZipArchive(zip).UnarchiveToTemporaryDirectory();

            Assert.Equal("My.app", Path.GetFileName(bundle.BundlePath));
            Assert.True(File.Exists(Path.Combine(bundle.BundlePath, "My")));

            var noApp = MakeZip("None.zip", "Other/", "Other/My.app/", "Other/My.app/My");
            // With no top-level .app, First finds no entry and throws; ThrowsAny accepts any
            // exception type.
            Assert.ThrowsAny<Exception>(() => new AppZipArchive(noApp).UnarchiveToTemporaryDirectory());
        }

        [Fact]
        public void AppFolderIsCopiedIntoAFolderOfTheSameName()
        {
            var source = Path.Combine(NewDirectory(), "My.app");
            Directory.CreateDirectory(Path.Combine(source, "en.lproj"));
            File.WriteAllText(Path.Combine(source, "en.lproj", "x.strings"), "x");

            var bundle = new ArchiveFactory().GetArchiveFromPath(source).UnarchiveToTemporaryDirectory();
            Assert.NotEqual(source, bundle.BundlePath);
            Assert.Equal("My.app", Path.GetFileName(bundle.BundlePath));
            Assert.Equal("x", File.ReadAllText(Path.Combine(bundle.BundlePath, "en.lproj", "x.strings")));

            // Deleting from the copy leaves the source file, proving the bundle is a separate
            // copy.
            File.Delete(Path.Combine(bundle.BundlePath, "en.lproj", "x.strings"));
            Assert.True(File.Exists(Path.Combine(source, "en.lproj", "x.strings")));
        }

        [Fact]
        public void BundlesTellTheirTypeAndSpecialSlots()
        {
            var app = new ApplicationBundle("My.app");
            var framework = new Framework("My.framework");

            Assert.Equal((BundleType.Application, 5), (app.BundleType, app.NumberOfSpecialSlots));
            // Framework is expected to report 3 special slots instead of Bundle's 5.
            Assert.Equal((BundleType.Framework, 3), (framework.BundleType, framework.NumberOfSpecialSlots));
        }
    }
}

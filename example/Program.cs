/*
 * Unpacks the package into a temporary folder, prints the bundle's path, type and special-slot
 * count, then builds two resource dictionaries from the same rules and prints both as one XML
 * plist.
 */
using System;
using selroRa.Core;

// Unpacks the app package given as the only argument and prints its resource dictionaries.
var archive = new ArchiveFactory().GetArchiveFromPath(args.Length > 0 ? args[0] : null);
if (archive == null)
{
    Console.WriteLine($"{args[0]} is not an app package (.ipa, .zip or .app).");
    return 1;
}

var bundle = archive.UnarchiveToTemporaryDirectory();
Console.WriteLine($"{bundle.BundlePath}: {bundle.BundleType}, {bundle.NumberOfSpecialSlots} special slots");

var rules = new PDictionary();
rules.Add("^.*", new PBoolean(true));
rules.Add(@"^.*\.lproj/", new PDictionary { { "optional", new PBoolean(true) }, { "weight", new PReal(1000) } });
rules.Add(@"^Info\.plist$", new PDictionary { { "omit", new PBoolean(true) }, { "weight", new PReal(20) } });

var resources = new PDictionary();
resources.Add("files", new ResourceBuilder(bundle.BundlePath, rules).Scan(null));
// The third argument asks for the second form, which the tests expect to leave out omitted files
// such as Info.plist and to keep SHA-256 hashes under "hash2".
resources.Add("files2", new ResourceBuilder(bundle.BundlePath, rules, true).Scan(null));
Console.WriteLine(resources.ToXml());
return 0;

/*
 * Marks a bundle as a framework, reporting the framework bundle type and three special slots.
 */
namespace selroRa.Core
{
    public class Framework : Bundle
    {
        public Framework(string frameworkBundlePath) : base(frameworkBundlePath)
        {
        }

        public override BundleType BundleType => BundleType.Framework;

        public override int NumberOfSpecialSlots => 3;
    }
}

/*
 * Marks a bundle as an application, keeping Bundle's five special slots.
 */
namespace selroRa.Core
{
    public class ApplicationBundle : Bundle
    {
        public ApplicationBundle(string bundlePath) : base(bundlePath)
        {
        }

        public override BundleType BundleType => BundleType.Application;
    }
}

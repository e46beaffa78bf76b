/*
 * Kinds of bundle a Bundle reports: application or framework.
 */
namespace selroRa.Core
{
    public enum BundleType
    {
        Application,
        Framework
    }
}

namespace selroRa.Core
{
    /// <summary>
    /// A bundle folder to be signed.
    /// </summary>
    public abstract class Bundle
    {
        public Bundle(string bundlePath)
        {
            BundlePath = bundlePath;
        }

        public string BundlePath { get; }

        public abstract BundleType BundleType { get; }

        /// <summary>
        /// An application's code directory reaches the entitlements slot, 5.
        /// </summary>
        public virtual int NumberOfSpecialSlots => 5;
    }
}

using System;

namespace selroRa.Core
{
    public static class CryptoUtils
    {
        /// <summary>
        /// Turns a hex digest into its raw bytes.
        /// </summary>
        public static byte[] HexToBytes(string hex)
        {
            return Convert.FromHexString(hex);
        }
    }
}

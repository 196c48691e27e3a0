using System;
using System.Security.Cryptography;

namespace MD5COMPUTE
{
    public class MD5Comp
    {
        /// <summary>
        /// True when the MD5 of data (hex, any case) differs from md5, i.e. an update is needed.
        /// </summary>
        public bool Compare(byte[] data, string md5)
        {
            using (MD5 hasher = MD5.Create())
            {
                string hash = BitConverter.ToString(hasher.ComputeHash(data)).Replace("-", "");
                return !hash.Equals(md5, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}

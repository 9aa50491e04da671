using System;

namespace ZalroRix.Shared.Core
{
    public static class ByteArray
    {
        #region public methods

        /// <summary>
        /// An instance method wins over an extension method, so a.Equals(b) calls object.Equals and
        /// compares references. Call ByteArray.Equals(a, b) to compare contents.
        /// </summary>
        public static Boolean Equals(this Byte[] a, Byte[] b)
        {
            // If both are null, or both are same instance, return true.
            if (a == b) { return true; }

            // If one is null, but not both, return false.
            if (a == null || b == null) { return false; }

            // check length
            if (a.Length != b.Length) { return false; }

            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }

            return true;
        }        
        #endregion
    }
}

/*
 * Converts a Guid array into a new string array of the same length using Guid.ToString(); null or
 * empty input returns null rather than an empty array.
 */
using System;

namespace ZalroRix.Shared.DAL.DalUserData.Extensions
{
    public static class GuidArrayExtensions
    {
        public static string[] ToStrings(this Guid[] guids)
        {
            if (guids != null && guids.Length > 0)
            {
                var result = new string[guids.Length];
                for (int i = 0; i < guids.Length; i++)
                {
                    result[i] = guids[i].ToString();
                }
                return result;
            }
            return null;
        }
    }
}

using System;
using System.Net;

namespace TrackIt.Utility.Common
{
    /// <summary>
    /// Checks on values, callable as static methods or as extensions on a string.
    /// </summary>
    public static class ValueUtility
    {
        public static bool IsEmptyOrNullString(this string value)
        {
            return String.IsNullOrEmpty(value);
        }

        public static bool IsNotEmptyOrNullString(this string value)
        {
            return !String.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Throws an ArgumentNullException naming the value when it is null.
        /// </summary>
        public static void AssertNotNullObject(string name, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }

    public static class SystemUtility
    {
        public static string GetHostName()
        {
            return Dns.GetHostName();
        }
    }
}

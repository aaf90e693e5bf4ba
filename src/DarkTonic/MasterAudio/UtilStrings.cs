using System;
using UnityEngine;

namespace DarkTonic.MasterAudio {
    /// <summary>
    /// This class is used to store commonly used String utility methods used for Master Audio
    /// </summary>
    public static class UtilStrings {
        /// <summary>
        /// Trims whitespace around a string and ensures it's not null
        /// </summary>
        /// <param name="untrimmed">What the source string is.</param>
        /// <returns>a usable string no matter what if it's null to start with.</returns>
        public static String TrimSpace(string untrimmed) {
            // Null and empty both return String.Empty, so callers never receive null;
            // whitespace-only input still reaches Trim and comes back empty.
            if (String.IsNullOrEmpty(untrimmed)) {
                return String.Empty;
            }

            return untrimmed.Trim();
        }

        public static string ReplaceUnsafeChars(string source) {
            source = source.Replace("&", "&amp;");
            source = source.Replace("'", "&apos;");
            source = source.Replace("\"", "&quot;");

            return source;
        }
    }
}

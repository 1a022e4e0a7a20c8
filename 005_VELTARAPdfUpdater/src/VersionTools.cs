using System;

namespace VELTARA.PdfUpdater
{
    public static class VersionTools
    {
        /// <summary>
        /// Compares two dotted version numbers part by part ("1.10" is newer than "1.9"; a missing part counts as 0).
        /// </summary>
        /// <returns>&gt; 0 when a is newer than b, 0 when they are equal, &lt; 0 when a is older.</returns>
        public static int Compare(string a, string b)
        {
            string[] partsA = (a ?? string.Empty).Trim().Split('.');
            string[] partsB = (b ?? string.Empty).Trim().Split('.');
            for (int i = 0; i < Math.Max(partsA.Length, partsB.Length); i++)
            {
                int result = Part(partsA, i).CompareTo(Part(partsB, i));
                if (result != 0)
                {
                    return result;
                }
            }
            return 0;
        }

        private static long Part(string[] parts, int index)
        {
            long value;
            return index < parts.Length && long.TryParse(parts[index], out value) ? value : 0;
        }
    }
}

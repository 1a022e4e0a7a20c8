namespace App.ErrorLogging
{
    /// <summary>
    /// Reads the viewer's packed string table. The table is not part of the sources, so every
    /// string reads as empty.
    /// </summary>
    internal static class EmbeddedResources
    {
        public static string ReadPackedString(int offset)
        {
            return string.Empty;
        }
    }
}

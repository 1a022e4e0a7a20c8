namespace VELTARA.Pki {
	/// <summary>
	/// Reads the product's packed string table. The table is not part of the sources, so every
	/// string reads as empty.
	/// </summary>
	internal static class ResourceStrings {
		public static string ReadString (int offset) {
			return string.Empty;
		}
	}
}

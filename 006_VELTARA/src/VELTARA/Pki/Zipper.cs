using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace VELTARA.Pki {
	/// <summary>A zip file of documents, as signed files carry them.</summary>
	public class Zipper {
		private readonly string path;

		public Zipper (string path) {
			this.path = path;
		}

		public static void WriteFileContent (byte[] content, string path) {
			File.WriteAllBytes (path, content);
		}

		/// <summary>Writes the zip with each file under its own name.</summary>
		public void Zip (IEnumerable<string> files) {
			using (ZipArchive archive = ZipFile.Open (path, ZipArchiveMode.Create)) {
				foreach (string file in files)
					archive.CreateEntryFromFile (file, Path.GetFileName (file));
			}
		}

		public void UnZip (string directory) {
			ZipFile.ExtractToDirectory (path, directory);
		}
	}
}

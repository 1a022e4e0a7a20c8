using System.IO;

namespace VELTARA.PdfViewer
{
    /// <summary>
    /// The viewer showing one revision of a signed document, kept in a file of its own, read-only
    /// with its signatures listed.
    /// </summary>
    public class RevisionViewer : PdfViewer
    {
        /// <summary>The revision's file.</summary>
        public string AbsolutePath { get; set; }

        /// <summary>Opens the revision's file, if there is one, without the add-signature button.</summary>
        public void RevisionShow()
        {
            if (!string.IsNullOrEmpty(AbsolutePath) && File.Exists(AbsolutePath))
                OpenFile(AbsolutePath, false);
        }
    }
}

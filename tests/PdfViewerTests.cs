/*
 * Builds a small PDF by hand and drives the viewer control through it inside a Form. The test
 * opens the file, moves between pages, types page numbers by firing the text box handlers, fits to
 * width, rotates, and clicks in comment mode. MakePdf writes every object, the cross-reference
 * table and the trailer itself, so each recorded byte offset must match the file exactly. All
 * steps share one viewer, so each assertion depends on the page and mode left by the step before
 * it.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VELTARA.PdfViewer;
using Xunit;

namespace Tests
{
    /// <summary>The PDF viewer controls (002) open and page through a PDF with mixed page sizes.</summary>
    [Collection("CA")]
    public class PdfViewerTests
    {
        private readonly CaFixture ca;

        public PdfViewerTests(CaFixture ca) { this.ca = ca; }

        /// <summary>A PDF whose pages have the given sizes, each with a line of text.</summary>
        internal static string MakePdf(string path, params int[] sizes)
        {
            // Objects are numbered from 1 by list position: 1 is the catalog, 2 the page tree and
            // 3 the font. Slot 2 stays null until the loop has collected the page numbers it must
            // list.
            List<string> objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            List<string> kids = new List<string>();
            // sizes must hold width, height pairs. For example (595, 842, 842, 595, 612, 792)
            // gives three pages: portrait, landscape, then portrait again.
            for (int i = 0; i < sizes.Length; i += 2)
            {
                // The text baseline sits 100 points below the top edge, and i / 2 + 1 numbers the
                // pages from 1, so the pair at i = 4 prints "Page 3".
                string content = string.Format("BT /F1 24 Tf 72 {0} Td (Page {1}) Tj ET", sizes[i + 1] - 100, i / 2 + 1);
                objects.Add(string.Format("<< /Length {0} >>\nstream\n{1}\nendstream", content.Length, content));
                // At this point objects.Count equals the object number of the stream just added,
                // so /Contents refers to it. For the first page the stream is object 4.
                objects.Add(string.Format("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>",
                    sizes[i], sizes[i + 1], objects.Count));
                // After the page object is added, Count is that page's own number: 5 for the first
                // page, then 7, then 9.
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", string.Join(" ", kids), kids.Count);
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                // The offset is taken before the "n 0 obj" header is written, because each xref
                // entry must point at the header.
                offsets.Add(pdf.Length);
                pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
            }
            int xref = pdf.Length;
            // Entry 0 is the head of the free list, so the section and /Size both count
            // objects.Count + 1.
            pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1);
            foreach (int offset in offsets)
                pdf.AppendFormat("{0:D10} 00000 n \n", offset);
            pdf.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Count + 1, xref);
            // Everything written is ASCII, so character counts equal byte counts. This keeps the
            // /Length values and the recorded offsets correct.
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
            return path;
        }

        [Fact]
        public void OpenAndNavigateMixedPageSizes()
        {
            // Three pages: 595 x 842 portrait, 842 x 595 landscape and 612 x 792 portrait.
            string file = MakePdf(ca.File("mixed.pdf"), 595, 842, 842, 595, 612, 792);
            using (Form form = new Form { Tag = "" })
            {
                PdfViewer viewer = new PdfViewer();
                form.Controls.Add(viewer);
                viewer.OpenFile(file);
                Assert.Equal(3, viewer.TotalPages);
                viewer.GotoLastPage();
                // Page indexes are 1-based here: the last of three pages is 3.
                Assert.Equal(3, viewer.CurrentPageIndex);
                viewer.GotoPreviousPage();
                Assert.Equal(2, viewer.CurrentPageIndex);

                // typing the page left before shows it again: page 3 is portrait, page 2 landscape
                VSignTests.Get<Control>(viewer, "txtPageNumber").Text = "3";
                // The Enter key and then the Leave event are fired, as a user who types a number
                // and moves on would do.
                VSignTests.Call(viewer, "txtPageNumber_KeyPress", null, new KeyPressEventArgs('\r'));
                VSignTests.Call(viewer, "txtPageNumber_Leave", null, System.EventArgs.Empty);
                PictureBox picture = (PictureBox)viewer.Controls.Find("picImage", true)[0];
                // A picture taller than it is wide shows that the portrait size of page 3 was
                // applied, not the landscape size of page 2.
                Assert.True(picture.Height > picture.Width);

                // a typed page above the count keeps the index on a page: fitting to the width still works
                VSignTests.Get<Control>(viewer, "txtPageNumber").Text = "9";
                // 9 is above the 3 pages. The assertion after ZoomToWidth shows the index ends on
                // page 3.
                VSignTests.Call(viewer, "txtPageNumber_KeyPress", null, new KeyPressEventArgs('\r'));
                VSignTests.Call(viewer, "txtPageNumber_Leave", null, System.EventArgs.Empty);
                viewer.ZoomToWidth();
                Assert.Equal(3, viewer.CurrentPageIndex);

                // four turns of 90° come back to the start
                for (int i = 0; i < 4; i++)
                    VSignTests.Call(viewer, "btnRotate_Click", null, System.EventArgs.Empty);
                Assert.Equal(ImageRotation.None, viewer.Rotation);

                // a press in comment mode without a drag adds no comment
                int comments = 0;
                viewer.CommentAdded += (s, e) => comments++;
                picture = (PictureBox)viewer.Controls.Find("picImage", true)[0];
                // The press and the release use the same point, so there is no drag distance from
                // which to form a comment area.
                MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 50, 50, 0);
                VSignTests.Call(viewer, "btnAddComment_Click", null, System.EventArgs.Empty);
                VSignTests.Call(viewer, "picImage_MouseDown", picture, press);
                VSignTests.Call(viewer, "picImage_MouseUp", picture, press);
                Assert.Equal(0, comments);
            }
        }
    }
}

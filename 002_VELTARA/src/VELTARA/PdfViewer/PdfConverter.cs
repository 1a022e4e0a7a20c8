/*
 * Converts Word, PowerPoint and Excel files to PDF by starting the matching Office application
 * through COM interop, opening the source file and exporting it. Each converter follows the same
 * order: create the application, open the file, export, then in a finally block close the file,
 * quit the application and force garbage collection. Failures are caught and rethrown as plain
 * Exception objects that carry only a fixed Vietnamese message. The original exception is not
 * attached, so callers see just that message.
 */
using System;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System.Runtime.InteropServices;
using System.IO;


namespace VELTARA.PdfViewer
{
    /// <summary>
    /// Every converter is static, so callers never need an instance of this class.
    /// </summary>
    public class PdfConverter
    {
        public PdfConverter()
        {
        }

        /// <summary>
        /// Builds the PDF path from the source path and hands off to the two-argument overload. For
        /// example, C:\docs\report.docx becomes C:\docs\report.pdf, in the same folder with the
        /// same base name.
        /// </summary>
        public static void Word2PDF(string fileName)
        {
            string destFileName = string.Format(@"{0}\{1}.pdf", Path.GetDirectoryName(fileName), 
                                                                 Path.GetFileNameWithoutExtension(fileName));
            Word2PDF(fileName, destFileName);
        }

        public static void Word2PDF(string fileName, string destFilename)
        {
            // Word is started before the try, so a failure here skips the message-wrapping catches
            // and the finally cleanup.
            Microsoft.Office.Interop.Word.ApplicationClass wordApplication = new Microsoft.Office.Interop.Word.ApplicationClass();
            Document aDoc = null;
            // Type.Missing, passed by ref, makes COM use the default for each optional parameter
            // it fills.
            object missingValue = System.Type.Missing;
            try
            {
                object documentName = fileName;
                
                aDoc = wordApplication.Documents.Open(ref documentName, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue);

                if (aDoc != null)
                {
                    // In order, the arguments are: do not open after export, optimize for print
                    // and export the whole document's content. They then include document
                    // properties, keep IRM, create bookmarks from Word bookmarks, add structure
                    // tags, bitmap missing fonts and skip PDF/A.
                    aDoc.ExportAsFixedFormat(destFilename,
                                             WdExportFormat.wdExportFormatPDF,
                                             false,
                                             WdExportOptimizeFor.wdExportOptimizeForPrint,
                                             WdExportRange.wdExportAllDocument, 0, 0,
                                             WdExportItem.wdExportDocumentContent,
                                             true, true,
                                             WdExportCreateBookmarks.wdExportCreateWordBookmarks,
                                             true, true, false, ref missingValue);
                }
            }
            catch (InvalidCastException)
            {
                throw new Exception("Không thể chuyển đổi được tập tin trong vùng đệm");
            }
            catch (COMException cex)
            {
                // One specific COM error code gets its own message; every other COM error gets the
                // generic message.
                if (cex.ErrorCode == -2147467259)
                {
                    throw new Exception("Tập tin không tồn tại hoặc tập tin bị hỏng hoặc không có đuôi .doc hay đuôi tập tin không hợp lệ");
                }
                else
                {
                    throw new Exception("Không thể chuyển đổi được tập tin. Vui lòng kiểm tra lại.");
                }
            }
            catch (Exception)
            {
                throw new Exception("Không thể chuyển đổi được tập tin. Vui lòng kiểm tra lại.");
            }
            finally
            {
                // This runs after a rethrow as well, so Word is cleaned up on success and on
                // failure. The document is closed before Word is quit.
                if (aDoc != null)
                {
                    aDoc.Close(ref missingValue, ref missingValue, ref missingValue);
                    aDoc = null;   
                }
                if (wordApplication != null)
                {
                    wordApplication.Quit(ref missingValue, ref missingValue, ref missingValue);
                    wordApplication = null;
                }

                // Collecting, waiting for finalizers and collecting again lets the
                // runtime-callable wrappers of the released COM objects be finalized. That drops
                // their references so the Office process can end.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }


        public static void PowerPoint2PDF(string fileName, string destFilename)
        {
            PpSaveAsFileType format = PpSaveAsFileType.ppSaveAsPDF;
            string source = fileName;
            string dest = destFilename;

            Microsoft.Office.Interop.PowerPoint.ApplicationClass powerPoint = null;
            Microsoft.Office.Interop.PowerPoint.Presentation oPresentation = null;
            try
            {
                // Unlike Word2PDF, the application is created inside the try, so a startup failure
                // is wrapped and still reaches the finally.
                powerPoint = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
                // The presentation opens read-only, not as untitled, and without a window, so
                // nothing is shown on screen.
                oPresentation = powerPoint.Presentations.Open(source, MsoTriState.msoCTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
                // The third argument embeds TrueType fonts in the PDF.
                oPresentation.SaveAs(dest, format, MsoTriState.msoCTrue);
            }
            catch (InvalidCastException)
            {
                throw new Exception("Không thể chuyển đổi được tập tin trong vùng đệm");
            }
            catch (COMException cex)
            {
                if (cex.ErrorCode == -2147467259)
                {
                    throw new Exception("Tập tin không tồn tại hoặc tập tin bị hỏng hoặc không có đuôi .doc hay đuôi tập tin không hợp lệ");
                }
                else
                {
                    throw new Exception("Không thể chuyển đổi được tập tin. Vui lòng kiểm tra lại.");
                }
            }
            catch (Exception)
            {
                throw new Exception("Không thể chuyển đổi được tập tin. Vui lòng kiểm tra lại.");
            }
            finally
            {
                if (oPresentation != null)
                {
                    oPresentation.Close();
                    oPresentation = null;
                }
                if (powerPoint != null)
                {
                    powerPoint.Quit();
                    powerPoint = null;
                }

                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// There is no one-argument overload here, so the caller must always supply the destination
        /// path.
        /// </summary>
        public static void Excel2PDF(string fileName, string destFilename)
        {
            Microsoft.Office.Interop.Excel.XlFixedFormatType paramExportFormat = Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF;
            
            string source = fileName;
            bool paramIncludeDocProps = false;
            object missingValue = System.Type.Missing;
            object dest = destFilename;
            Microsoft.Office.Interop.Excel.ApplicationClass excel= null;
            Microsoft.Office.Interop.Excel.Workbook workBook = null;
            try
            {
                excel = new Microsoft.Office.Interop.Excel.ApplicationClass();
                workBook = excel.Workbooks.Open(source, missingValue, missingValue, missingValue, missingValue, missingValue, missingValue, missingValue, missingValue, missingValue, missingValue, missingValue, missingValue, missingValue, missingValue);
                // The arguments map by position. The literal true fills IncludeDocProperties and
                // paramIncludeDocProps fills IgnorePrintAreas, so document properties are included
                // and the workbook's print areas are respected.
                workBook.ExportAsFixedFormat(paramExportFormat, dest, Microsoft.Office.Interop.Excel.XlFixedFormatQuality.xlQualityStandard, true, paramIncludeDocProps, missingValue, missingValue, missingValue, missingValue);
            }
            catch (InvalidCastException)
            {
                throw new Exception("Không thể chuyển đổi được tập tin trong vùng đệm");
            }
            catch (COMException cex)
            {
                if (cex.ErrorCode == -2147467259)
                {
                    throw new Exception("Tập tin không tồn tại hoặc tập tin bị hỏng hoặc không có đuôi .doc hay đuôi tập tin không hợp lệ");
                }
                else
                {
                    throw new Exception("Không thể chuyển đổi được tập tin. Vui lòng kiểm tra lại.");
                }
            }
            catch (Exception)
            {
                throw new Exception("Không thể chuyển đổi được tập tin. Vui lòng kiểm tra lại.");
            }
            finally
            {
                if (workBook != null)
                {
                    // Passing false closes the workbook without saving changes and without a save
                    // prompt.
                    workBook.Close(false, missingValue, missingValue);
                    workBook = null;
                }
                if (excel != null)
                {
                    // The workbook is closed before Quit, matching the order used in the other
                    // converters.
                    excel.Quit();
                    excel = null;
                }

                // This is the same double collection as in Word2PDF; it releases the Excel COM
                // wrappers.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

    }
}

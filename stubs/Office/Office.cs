// Stand-in for the Microsoft Office interop assemblies (Word, Excel, PowerPoint, Office.Core), written from
// the callers: Office is a host program, so opening a document records its path and exporting it as PDF
// hands the conversion to LibreOffice's headless converter (soffice --convert-to pdf).
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1 }

    /// <summary>A document opened by path; Export converts it to a PDF with LibreOffice.</summary>
    public class OfficeDocument
    {
        private const int E_FAIL = -2147467259;
        private readonly string path;

        public OfficeDocument(object path)
        {
            this.path = Path.GetFullPath((string)path);
            if (!File.Exists(this.path))
                throw new COMException("File not found: " + this.path, E_FAIL);
        }

        protected void Export(object destination)
        {
            string outDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(outDir);
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("soffice",
                    string.Format("--headless --norestore --convert-to pdf --outdir \"{0}\" \"{1}\"", outDir, path)) { UseShellExecute = false };
                info.EnvironmentVariables["HOME"] = outDir;
                using (Process soffice = Process.Start(info))
                    soffice.WaitForExit();
                string pdf = Path.Combine(outDir, Path.GetFileNameWithoutExtension(path) + ".pdf");
                if (!File.Exists(pdf))
                    throw new COMException("The document could not be converted: " + path, E_FAIL);
                File.Copy(pdf, (string)destination, true);
            }
            finally
            {
                Directory.Delete(outDir, true);
            }
        }
    }
}

namespace Microsoft.Office.Interop.Word
{
    public enum WdExportFormat { wdExportFormatPDF = 17, wdExportFormatXPS = 18 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0, wdExportOptimizeForOnScreen = 1 }
    public enum WdExportRange { wdExportAllDocument = 0 }
    public enum WdExportItem { wdExportDocumentContent = 0 }
    public enum WdExportCreateBookmarks { wdExportCreateNoBookmarks = 0, wdExportCreateHeadingBookmarks = 1, wdExportCreateWordBookmarks = 2 }

    public class ApplicationClass
    {
        public readonly Documents Documents = new Documents();

        /// <summary>
        /// Does nothing in this stub, whereas Word's Quit ends the Word application.
        /// </summary>
        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument) { }
    }

    public class Documents
    {
        public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
            ref object passwordDocument, ref object passwordTemplate, ref object revert, ref object writePasswordDocument,
            ref object writePasswordTemplate, ref object format, ref object encoding, ref object visible,
            ref object openAndRepair, ref object documentDirection, ref object noEncodingDialog, ref object xmlTransform)
        {
            // Every argument but fileName is ignored in this stub, so readOnly and the passwords
            // have no effect, unlike Word, which applies them.
            return new Document(fileName);
        }
    }

    public class Document : Microsoft.Office.Core.OfficeDocument
    {
        public Document(object path) : base(path) { }

        public void ExportAsFixedFormat(string outputFileName, WdExportFormat exportFormat, bool openAfterExport,
            WdExportOptimizeFor optimizeFor, WdExportRange range, int from, int to, WdExportItem item,
            bool includeDocProps, bool keepIRM, WdExportCreateBookmarks createBookmarks, bool docStructureTags,
            bool bitmapMissingFonts, bool useISO19005_1, ref object fixedFormatExtClassPtr)
        {
            // Always writes a PDF, ignoring exportFormat, range, openAfterExport and the other
            // options, whereas Word honours them and writes XPS for wdExportFormatXPS.
            Export(outputFileName);
        }

        public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument) { }
    }
}

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFixedFormatType { xlTypePDF = 0, xlTypeXPS = 1 }
    public enum XlFixedFormatQuality { xlQualityStandard = 0, xlQualityMinimum = 1 }

    public class ApplicationClass
    {
        public readonly Workbooks Workbooks = new Workbooks();

        public void Quit() { }
    }

    public class Workbooks
    {
        public Workbook Open(string filename, object updateLinks, object readOnly, object format, object password,
            object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
            object notify, object converter, object addToMru, object local, object corruptLoad)
        {
            return new Workbook(filename);
        }
    }

    public class Workbook : Microsoft.Office.Core.OfficeDocument
    {
        public Workbook(object path) : base(path) { }

        public void ExportAsFixedFormat(XlFixedFormatType type, object filename, XlFixedFormatQuality quality,
            bool includeDocProperties, bool ignorePrintAreas, object from, object to, object openAfterPublish, object fixedFormatExtClassPtr)
        {
            // Always writes a PDF, ignoring type, quality and the print-area settings, whereas
            // Excel writes XPS for xlTypeXPS and applies those settings.
            Export(filename);
        }

        public void Close(object saveChanges, object filename, object routeWorkbook) { }
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSaveAsFileType { ppSaveAsPDF = 32 }

    public class ApplicationClass
    {
        public readonly Presentations Presentations = new Presentations();

        public void Quit() { }
    }

    public class Presentations
    {
        public Presentation Open(string fileName, Microsoft.Office.Core.MsoTriState readOnly,
            Microsoft.Office.Core.MsoTriState untitled, Microsoft.Office.Core.MsoTriState withWindow)
        {
            return new Presentation(fileName);
        }
    }

    public class Presentation : Microsoft.Office.Core.OfficeDocument
    {
        public Presentation(object path) : base(path) { }

        public void SaveAs(string fileName, PpSaveAsFileType fileFormat, Microsoft.Office.Core.MsoTriState embedTrueTypeFonts)
        {
            Export(fileName);
        }

        public void Close() { }
    }
}

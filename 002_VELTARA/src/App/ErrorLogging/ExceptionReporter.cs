/*
 * Builds a plain-text report of an exception and appends it, with a timestamp, to a crash log file
 * under the user's roaming application data folder. LogException calls BuildReport, so the report
 * layout is defined in one place. Both methods are static and share no state, and the constructor
 * does nothing.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace App.ErrorLogging
{
    internal class ExceptionReporter
    {
        public ExceptionReporter()
        {
        }

        //Retrives all the Exception information that need to be logged.
        public static string BuildReport(Exception exceptionToReport)
        {
            // A null exception gives an empty string. Otherwise the sections are written in a
            // fixed order: messages, data, trace, source, target site and base exception.
            StringBuilder builder = new StringBuilder();
            if (exceptionToReport != null)
            {
                Exception exception = exceptionToReport;
                builder.Append("Exception Message");
                builder.Append(Environment.NewLine);
                // Walks the InnerException chain from the outermost exception inward, one message
                // per line, so an exception wrapping two others gives three message lines.
                while (exception != null)
                {
                    builder.Append(exception.Message);
                    builder.Append(Environment.NewLine);
                    exception = exception.InnerException;
                }
                if (exceptionToReport.Data != null)
                {
                    // Only the outermost exception's Data entries are listed, one "key: value"
                    // line each.
                    foreach (DictionaryEntry obj2 in exceptionToReport.Data)
                    {
                        builder.Append("Exception Data:     ");
                        builder.Append(obj2.Key + ": " + obj2.Value);
                        builder.Append(Environment.NewLine);
                    }
                }
                if (exceptionToReport.StackTrace != null)
                {
                    builder.Append("Exception Trace:     ");
                    builder.Append(Environment.NewLine);
                    builder.Append(exceptionToReport.StackTrace.ToString());
                    builder.Append(Environment.NewLine);
                }
                if (exceptionToReport.Source != null)
                {
                    builder.Append("Exception Source:     ");
                    builder.Append(Environment.NewLine);
                    builder.Append(exceptionToReport.Source);
                    builder.Append(Environment.NewLine);
                }
                if (exceptionToReport.TargetSite != null)
                {
                    builder.Append("Exception Target Site:");
                    builder.Append(Environment.NewLine);
                    builder.Append(exceptionToReport.TargetSite.ToString());
                    builder.Append(Environment.NewLine);
                }
                // GetBaseException returns the innermost exception, or this one when there is no
                // inner exception. It is written via its ToString with no trailing newline.
                if (exceptionToReport.GetBaseException() != null)
                {
                    builder.Append("Exception Base Exception:");
                    builder.Append(Environment.NewLine);
                    builder.Append(exceptionToReport.GetBaseException());
                }
            }
            return builder.ToString();
        }

        //Logs the Exception in Application Data folder
        public static void LogException(Exception exceptionToReport)
        {
            // Any exception from the folder lookup, directory creation or file write is caught and
            // discarded, so a failed log never reaches the caller.
            try
            {
                string path = string.Format(@"{0}\PdfViewer\PdfReader\Error\CrashLog.txt", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                DirectoryInfo info = new DirectoryInfo(Path.GetDirectoryName(path));
                if (!info.Exists)
                {
                    //Create Directory
                    info.Create();
                }
                // The directory is checked again after creation, so text is only written once the
                // folder is present.
                info = new DirectoryInfo(Path.GetDirectoryName(path));
                if (info.Exists)
                {
                    // Each entry starts with two newlines, then the local time, a newline and the
                    // report. AppendAllText creates the file when it is missing and appends to it
                    // otherwise.
                    string text = string.Format("{0}{0}{1}{0}{2}", Environment.NewLine, DateTime.Now.ToString(), ExceptionReporter.BuildReport(exceptionToReport));
                    File.AppendAllText(path, text);
                }
            }
            catch
            {
            }
        }
    }
}

/*
 * Static helpers for the whole program: a Windows shell call that shows the "Open with" dialog,
 * hex and file-size formatting, hashing, and an HTTP file download. The static fields Action,
 * FileArgs and WorkingDir start null and are shared across the program. None of the methods keep
 * state of their own.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Collections.Generic;

namespace vSign
{
    public class _Global
    {
        
        /// <summary>
        /// Managed copy of the shell's SHELLEXECUTEINFO. The field order and sequential layout must
        /// match the native structure for ShellExecuteEx to read it correctly.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct ShellExecuteInfo
        {
            public int Size;
            public uint Mask;
            public IntPtr hwnd;
            public string Verb;
            public string File;
            public string Parameters;
            public string Directory;
            public uint Show;
            public IntPtr InstApp;
            public IntPtr IDList;
            public string Class;
            public IntPtr hkeyClass;
            public uint HotKey;
            public IntPtr Icon;
            public IntPtr Monitor;
        }
        public const uint SW_NORMAL = 1;
        
        [DllImport("shell32.dll", SetLastError = true)]
        public static extern bool ShellExecuteEx(ref ShellExecuteInfo lpExecInfo);
        public static void OpenAs(string file)
        {
            ShellExecuteInfo sei = new ShellExecuteInfo();
            // The shell checks Size against the structure it expects, so Size must be set from the
            // marshalled size before the call.
            sei.Size = Marshal.SizeOf(sei);
            // The "openas" verb asks the shell to show the Open With dialog for the file.
            sei.Verb = "openas";
            sei.File = file;
            sei.Show = SW_NORMAL;
            // SetLastError on the import lets the parameterless Win32Exception pick up the shell's
            // error code.
            if (!ShellExecuteEx(ref sei))
                throw new Win32Exception();
        }

        public static string Action = null;

        public static List<string> FileArgs = null;

        public static string WorkingDir = null;

        /// <summary>
        /// Writes two-digit lowercase hex per byte, separated by spaces: {0x0A, 0xFF} gives "0a
        /// ff". A null array gives "".
        /// </summary>
        public static string BytesToHexString(byte[] bytes) 
            {
                if (bytes == null)
                    return string.Empty;
                string str = string.Empty;
                for (int i = 0; i <= bytes.Length - 1; i++)
                {
                    str = str + string.Format("{0} ", bytes[i].ToString("x2"));
                }
                return str.Trim();
            }

        public static bool DownloadFile(string fileUrl, string destFile, System.Net.WebProxy proxy)
        {
            bool result = false;
            using (WebClient wc = new WebClient())
            {
                Stream fileStream = null;
                Stream outStream = null;
                try
                {
                    // A first request with a 30-second timeout is sent and its response closed
                    // before the download starts. A failure here, as in the copy loop, ends in
                    // false.
                    HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(fileUrl);
                    webRequest.Credentials = CredentialCache.DefaultCredentials;
                    wc.Credentials = CredentialCache.DefaultCredentials;
                    if (proxy != null)
                    {
                        webRequest.Proxy = proxy;
                        wc.Proxy = proxy;
                    }
                    webRequest.Timeout = 30000;
                    HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
                    long fileSize = webResponse.ContentLength;
                    webResponse.Close();

                    // The body is read through WebClient and copied in 2 KB blocks.
                    // FileMode.Create replaces any existing destination file.
                    fileStream = wc.OpenRead(fileUrl);
                    outStream = new FileStream(destFile, FileMode.Create, FileAccess.Write , FileShare.None);
                    int len = 0;
                    byte[] buffer = new byte[2048];
                    while ((len = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        outStream.Write(buffer, 0, len);
                    }
                    // Set to true only after the whole stream has been copied without an
                    // exception.
                    result = true;
                }
                catch 
                {
                    result = false;
                }
                finally
                {
                    if (fileStream != null)
                        fileStream.Close();
                    if (outStream != null)
                        outStream.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// The caller's format is applied to each byte, so "X2" gives "0A FF".
        /// </summary>
        public static string BytesToHexString(byte[] bytes, string format)
        {
            if (bytes == null)
                return string.Empty;

            string result = string.Empty;
            for (int i = 0; i <= bytes.Length - 1; i++)
            {
                result += string.Format("{0} ", bytes[i].ToString(format));
            }
            return result.Trim();
        }

        public static string BytesToHexString(byte[] bytes, string format, bool hasSpace)
        {
            if (bytes == null)
                return string.Empty;

            string result = string.Empty;
            for (int i = 0; i <= bytes.Length - 1; i++)
            {
                // With hasSpace false the bytes are concatenated, so "x2" gives "0aff".
                if (hasSpace)
                    result += string.Format("{0} ", bytes[i].ToString(format));
                else
                    result += string.Format("{0}", bytes[i].ToString(format));
            }
            return result.Trim();
        }

        public static string Hash(byte[] hashingContent, string hashName)
        {
            string str = string.Empty;
            // HashAlgorithm.Create returns null for an unknown name. The exception that
            // ComputeHash then throws is swallowed, as is any other, and "" is returned.
            using (HashAlgorithm alg = HashAlgorithm.Create(hashName))
            {
                try
                {
                    byte[] hashed = alg.ComputeHash(hashingContent);
                    // BitConverter produces uppercase hex pairs joined by hyphens, such as
                    // "0A-FF".
                    str = BitConverter.ToString(hashed);
                }
                catch { }
            }
            return str;
        }

        public static string FormatFileSize(long Length)
        {
            // The size is divided by 1024 step by step with two-decimal rounding, and the first
            // step whose rounded value falls below 1 picks the unit before it. For example, 500
            // gives "500 bytes" and 1536 gives "1.5 Kb".
            decimal retval = decimal.Round(((decimal)Length / (decimal)1024), 2, MidpointRounding.AwayFromZero);
            // Rounding happens before this test, so 1023 bytes rounds to 1 and is reported in Kb
            // rather than bytes.
            if (retval.CompareTo((decimal)1) < 0)
                return string.Format("{0} bytes", Length);
            else
            {
                var MB = decimal.Round(retval / (decimal)1024, 2, MidpointRounding.AwayFromZero);
                if(MB.CompareTo((decimal)1) < 0)
                    return string.Format("{0} Kb", retval);
                else 
                {
                    var GB = decimal.Round(MB/(decimal)1024, 2, MidpointRounding.AwayFromZero);
                    if(GB.CompareTo((decimal)1) < 0)
                        return string.Format("{0} Mb", MB);

                    // Gb is the largest unit, so bigger sizes are still shown in Gb.
                    return string.Format("{0} Gb", GB);
                }
            }
        }
    }
}

/*
 * Asks Windows whether a file's Authenticode signature is valid. The public WinVerifyTrust(string)
 * copies the path into a native file-info block in unmanaged memory, points a WinTrustData object
 * at it and calls wintrust.dll. It returns the raw result: only Success is named, and any other
 * value is a failure code passed through as a number.
 */
using System;
using System.Runtime.InteropServices;

namespace VELTARA.PdfUpdater
{
    public enum WinVerifyTrustResult : uint
    {
        Success = 0
    }

    /// <summary>
    /// Authenticode check of a file by Windows (wintrust.dll, WINTRUST_ACTION_GENERIC_VERIFY_V2, no UI).
    /// </summary>
    public static class WinTrust
    {
        private static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
        private const uint WTD_UI_NONE = 2;
        private const uint WTD_REVOKE_NONE = 0;
        private const uint WTD_CHOICE_FILE = 1;

        /// <summary>
        /// Field order and types mirror the native structure. cbStruct carries the marshalled size,
        /// which the native side reads to know the layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class WinTrustFileInfo
        {
            public uint cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
            public string pcwszFilePath;
            public IntPtr hFile = IntPtr.Zero;
            public IntPtr pgKnownSubject = IntPtr.Zero;
        }

        [StructLayout(LayoutKind.Sequential)]
        private class WinTrustData
        {
            public uint cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData));
            public IntPtr pPolicyCallbackData = IntPtr.Zero;
            public IntPtr pSIPClientData = IntPtr.Zero;
            public uint dwUIChoice = WTD_UI_NONE;
            /// <summary>
            /// Revocation is not checked and no UI is shown. The union choice selects the file
            /// form, so pFile must point at a marshalled WinTrustFileInfo.
            /// </summary>
            public uint fdwRevocationChecks = WTD_REVOKE_NONE;
            public uint dwUnionChoice = WTD_CHOICE_FILE;
            public IntPtr pFile;
            public uint dwStateAction = 0;
            public IntPtr hWVTStateData = IntPtr.Zero;
            public IntPtr pwszURLReference = IntPtr.Zero;
            public uint dwProvFlags = 0;
            public uint dwUIContext = 0;
        }

        [DllImport("wintrust.dll", ExactSpelling = true, SetLastError = false, CharSet = CharSet.Unicode)]
        private static extern WinVerifyTrustResult WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, WinTrustData pWVTData);

        /// <summary>
        /// The file info goes into unmanaged memory because WinTrustData holds it as a pointer. The
        /// try/finally frees that memory even when the native call throws.
        /// </summary>
        public static WinVerifyTrustResult WinVerifyTrust(string fileName)
        {
            WinTrustFileInfo fileInfo = new WinTrustFileInfo { pcwszFilePath = fileName };
            IntPtr pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
            Marshal.StructureToPtr(fileInfo, pFile, false);
            try
            {
                WinTrustData data = new WinTrustData { pFile = pFile };
                return WinVerifyTrust(IntPtr.Zero, WINTRUST_ACTION_GENERIC_VERIFY_V2, data);
            }
            finally
            {
                // DestroyStructure releases the unmanaged copy of the path string before the block
                // itself is freed.
                Marshal.DestroyStructure(pFile, typeof(WinTrustFileInfo));
                Marshal.FreeHGlobal(pFile);
            }
        }
    }
}

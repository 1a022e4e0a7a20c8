using System.Runtime.InteropServices;

namespace VELTARA.PdfUpdater
{
    public static class VistaTools
    {
        /// <summary>
        /// Whether the current user runs with administrator rights (shell32).
        /// </summary>
        [DllImport("shell32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsUserAnAdmin();
    }
}

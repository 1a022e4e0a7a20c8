using System.Collections.Generic;

namespace VELTARA.PdfUpdater
{
    /// <summary>
    /// A version and the addresses to fetch from: for the installed program, where its update.json
    /// is published; in update.json, where the new setup file is.
    /// </summary>
    public class ClientInfo
    {
        public string Version { get; set; }

        public List<string> UpdateUrls { get; set; }
    }
}

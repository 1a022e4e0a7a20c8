using System;
using System.Text.RegularExpressions;

namespace VELTARA.PdfUpdater
{
    public static class CACertInfo
    {
        /// <summary>
        /// The DER bytes of a PEM certificate ("-----BEGIN CERTIFICATE-----base64-----END CERTIFICATE-----").
        /// </summary>
        public static byte[] GetRawData(string pem)
        {
            string base64 = Regex.Replace(pem, "-----(BEGIN|END) [A-Z ]+-----|\\s", string.Empty);
            return Convert.FromBase64String(base64);
        }
    }
}

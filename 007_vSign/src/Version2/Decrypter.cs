/*
 * Decrypts an encrypted message file into an output file using one certificate. The constructor
 * takes only the input path and the certificate, so DecryptedFile must be assigned before
 * DecryptFile is called. DecryptFile puts the certificate in an in-memory store for the message
 * decryptor and streams the input file to the output file. Every failure becomes a
 * VELTARAException with a numeric code.
 */
using VELTARA.Pki;
using SBX509;
using vSign.Version2;
using SBCustomCertStorage;

namespace vSign.Version2
{
    public class Decrypter
    {
        private string decryptedFile, encryptedFile;
        private SBX509.TElX509Certificate certificate;

        public string DecryptedFile
        {
            get { return this.decryptedFile; }
            set { this.decryptedFile = value; }
        }

        public string EncryptedFile
        {
            get { return this.encryptedFile; }
            set { this.encryptedFile = value; }
        }

        public TElX509Certificate DecryptingCert
        {
            get { return this.certificate; }
            set { this.certificate = value; }
        }

        public Decrypter(string encFilePath, TElX509Certificate decryptingCert)
        {
            this.encryptedFile = encFilePath;
            this.certificate = decryptingCert;
        }

        public void DecryptFile()
        {
            TElMemoryCertStorage store = new TElMemoryCertStorage();
            // The decryptor finds the decrypting certificate through CertStorage, so the
            // certificate has to be added to the store before Decrypt runs.
            store.Add(this.certificate, true);

            SBMessages.TElMessageDecryptor decrypter = new SBMessages.TElMessageDecryptor();
            decrypter.CertStorage = store;

            System.IO.FileStream inStream = null, outStream = null;
            // This is set only after Decrypt returns 0. The finally block reads it to decide
            // whether to delete the output file.
            bool completed = false;
            try
            {
                try
                {
                    inStream = new System.IO.FileStream(this.encryptedFile, System.IO.FileMode.Open);
                }
                catch
                {
                    // Any failure to open the input, such as a missing file, is replaced by code
                    // 4.
                    throw new VELTARAException("Không đọc được nội dung tệp mã hóa", 4);
                }

                try
                {
                    // FileMode.Create truncates an existing file. A null DecryptedFile also fails
                    // here and becomes code 3.
                    outStream = new System.IO.FileStream(this.decryptedFile, System.IO.FileMode.Create);
                }
                catch
                {
                    throw new VELTARAException("Không lưu được nội dung giải mã", 3);
                }

                int result = decrypter.Decrypt(inStream, outStream, 0);
                // Pairs of result values map to exception codes 1, 2 and 5, one value maps to 6,
                // and any other nonzero value maps to 7.
                switch (result)
                {
                    case 0:
                        break;
                    case 8193:
                    case 8198:
                        throw new VELTARAException("Không đúng định dạng pkcs7", 1);
                    case 8194:
                    case 8199:
                        throw new VELTARAException("Chứng thư số giải mã không hợp lệ", 2);
                    case 8195:
                    case 8197:
                        throw new VELTARAException("Nội dung mã hóa đã bị hỏng", 5);
                    case 8213:
                        throw new VELTARAException("Quá trình giải mã bị hủ bỏ", 6);
                    default:
                        throw new VELTARAException("Quá trình giải mã thất bại", 7);
                }
                completed = true;
            }
            finally
            {
                if (inStream != null) inStream.Close();
                if (outStream != null)
                {
                    outStream.Close();
                    // This runs only when the output was opened but decryption failed or threw,
                    // and it removes the truncated or partial file.
                    if (!completed) System.IO.File.Delete(this.decryptedFile);
                }
            }
        }
    }
}

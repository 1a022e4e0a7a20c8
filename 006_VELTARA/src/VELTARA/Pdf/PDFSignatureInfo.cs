/*
 * Holds the result of checking one PDF signature: signer and timestamp data, where the signature
 * appears, and which checks failed, keyed by SignatureValidity flags. ValidityProccess names the
 * verification stages.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Org.BouncyCastle.X509.Store;
using Org.BouncyCastle.X509;

namespace VELTARA.Pdf {
	public struct PDFSignatureInfo {
		public string SignatureName;
		public bool SignatureCoversWholeDocument;
		public DateTime SigningTime;
		public DateTime TimeStampDate;
		public byte[] SigningCertificate;
		public byte[] TimeStampCertificate;
		public Rectangle Position;
		public int PageIndex;
		public Dictionary<SignatureValidity, string> ValidityErrors;
		public bool IsTsp;
	}

	/// <summary>
	/// Each flag is its own bit, so several failures can be combined with bitwise OR; None is zero
	/// and means no bit is set.
	/// </summary>
	[FlagsAttribute]
		public enum SignatureValidity {None = 0x00, NotSigned = 0x0001, DocumentModified = 0x0002, NotTimestamped = 0x0004,
		InvalidTimestampImprint = 0x0008, InvalidTSACertificate = 0x0010, InvalidSigningCertificate = 0x0020,
		ErrorCheckingSigningCertificate = 0x0040, ErrorCheckingTSACertificate = 0x0080,
		NonCheckingRevokedSigningCert = 0x0100, NonCheckingRevokedTSACert = 0x0200,
		NonCoversWholeDocument = 0x0400, ErrorCheckingSignature = 0x0800, FatalError = 0x1000};

	public enum ValidityProccess {VerifyDocument, CheckingSigningCert, VerifyTimeStamp, CheckingTimeStampCert};
}

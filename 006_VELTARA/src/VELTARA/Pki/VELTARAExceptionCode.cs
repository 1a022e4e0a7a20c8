/*
 * Codes attached to VELTARAException to tell failure kinds apart; counting starts at zero with
 * IncorrectFormat.
 */
namespace VELTARA.Pki {
	public enum VELTARAExceptionCode {
		IncorrectFormat = 0,
		ContentModified,
		NotTimestamped,
		InvalidTimestamp,
		InvalidTSACertificate,
		InvalidSigningCertificate,
		NonCheckingRevokedSigningCert,
		NonCheckingRevokedTSACert
	}
}

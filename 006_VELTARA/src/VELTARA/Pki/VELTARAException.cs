/*
 * Exception carrying a numeric code; the enum constructor stores the enum's integer value, which
 * Code returns.
 */
using System;

namespace VELTARA.Pki {
	public class VELTARAException : Exception {
		private readonly int code;

		public VELTARAException (string message, int code) : base (message) {
			this.code = code;
		}

		public VELTARAException (string message, VELTARAExceptionCode code) : this (message, (int)code) {
		}

		public int Code {
			get { return code; }
		}
	}
}

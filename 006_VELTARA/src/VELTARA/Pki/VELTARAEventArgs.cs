using System;

namespace VELTARA.Pki {
	/// <summary>A progress message of VELTARASigner.</summary>
	public class VELTARAEventArgs : EventArgs {
		public VELTARAEventArgs (string msg) {
			Msg = msg;
		}

		public string Msg { get; private set; }
	}
}

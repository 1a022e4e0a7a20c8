using System;
using Microsoft.Win32;

namespace VELTARA.Pki {
	/// <summary>
	/// Settings stored as text values of a registry key (CurrentUser unless another root is given).
	/// </summary>
	public class XRegistry : IDisposable {
		private readonly RegistryKey root;
		private readonly string subKey;

		public XRegistry (string subKey) : this (subKey, Registry.CurrentUser) {
		}

		public XRegistry (string subKey, RegistryKey root) {
			this.subKey = subKey;
			this.root = root;
		}

		/// <summary>The stored text, or null when the key or value is missing.</summary>
		public string Read (string name) {
			using (RegistryKey key = root.OpenSubKey (subKey)) {
				object value = key == null ? null : key.GetValue (name);
				return value == null ? null : value.ToString ();
			}
		}

		/// <summary>Stores the value as text (a bool as "True"/"False"); null stores an empty string.</summary>
		public void Write (string name, object value) {
			using (RegistryKey key = root.CreateSubKey (subKey)) {
				key.SetValue (name, value == null ? string.Empty : value.ToString ());
			}
		}

		public void Dispose () {
		}
	}
}

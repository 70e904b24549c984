#region Imports

using System;
using System.ComponentModel;

#endregion

namespace QuaneniaSoftware.Products {

	/// <summary>
	/// Represents the licence a <see cref="QuaneniaLicenseProvider"/> grants, with the status its check gave.
	/// </summary>
	public class QuaneniaLicense : License {

		private AssemblyInfo assemblyInfo;
		private string licensee;
		private string licenseKey;
		private QuaneniaLicenseSourceLocation sourceLocation;
		private int status;
		private byte edition;
		private byte versionMajor;
		private byte versionMinor;
		private AssemblyLicenseType licenseType;
		private byte code;
		private AssemblyPlatform platform;
		private int remainingDays;
		private DateTime expiryDate;
		private byte flags;

		/// <summary>
		/// Initializes a new instance of the <see cref="QuaneniaLicense"/> class.
		/// </summary>
		/// <param name="assemblyInfo">The product the licence is for.</param>
		/// <param name="licensee">The licensee.</param>
		/// <param name="licenseKey">The licence key.</param>
		/// <param name="sourceLocation">Where the licensee and key were found.</param>
		/// <param name="status">The status of the check; 0 for a good key.</param>
		/// <param name="edition">The edition the key grants.</param>
		/// <param name="versionMajor">The major product version the key grants.</param>
		/// <param name="versionMinor">The minor product version the key grants.</param>
		/// <param name="licenseType">The kind of licence.</param>
		/// <param name="code">The code stored in the key.</param>
		/// <param name="platform">The platform the key grants.</param>
		/// <param name="remainingDays">The days a trial has left.</param>
		/// <param name="expiryDate">The expiry date.</param>
		/// <param name="flags">The flags stored in the key.</param>
		internal QuaneniaLicense(AssemblyInfo assemblyInfo, string licensee, string licenseKey, QuaneniaLicenseSourceLocation sourceLocation, int status,
			byte edition, byte versionMajor, byte versionMinor, AssemblyLicenseType licenseType, byte code, AssemblyPlatform platform,
			int remainingDays, DateTime expiryDate, byte flags) {
			this.assemblyInfo = assemblyInfo;
			this.licensee = licensee;
			this.licenseKey = licenseKey;
			this.sourceLocation = sourceLocation;
			this.status = status;
			this.edition = edition;
			this.versionMajor = versionMajor;
			this.versionMinor = versionMinor;
			this.licenseType = licenseType;
			this.code = code;
			this.platform = platform;
			this.remainingDays = remainingDays;
			this.expiryDate = expiryDate;
			this.flags = flags;
		}

		/// <summary>
		/// Gets the product the licence is for.
		/// </summary>
		public AssemblyInfo AssemblyInfo {
			get { return assemblyInfo; }
		}

		/// <summary>
		/// Gets whether the licence is valid, which is only so for status 0, the status a good key gets.
		/// </summary>
		public bool IsValid {
			get { return (status == 0); }
		}

		/// <summary>
		/// Gets the licence key.
		/// </summary>
		public override string LicenseKey {
			get { return licenseKey; }
		}

		/// <summary>
		/// Gets the licensee.
		/// </summary>
		public string Licensee {
			get { return licensee; }
		}

		/// <summary>
		/// Gets the status of the check; 0 for a good key, otherwise the reason the key failed.
		/// </summary>
		public int Status {
			get { return status; }
		}

		/// <summary>
		/// Releases the licence; it holds no resources.
		/// </summary>
		public override void Dispose() {
		}

	}

}

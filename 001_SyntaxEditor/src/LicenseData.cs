using System;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Products;

/// <summary>
/// Provides internal functionality for the decoding and validation of license keys.
/// </summary>
internal class LicenseData {
	#region LicenseException

	/// <summary>
	/// Represents a <see cref="LicenseData"/> exception.
	/// </summary>
	internal class LicenseException : ExceptionBase {

		private int errorCode;

		/// <summary>
		/// Creates a new instance of the <see cref="LicenseException"/> class with an error code.
		/// </summary>
		/// <param name="errorCode">The error code.</param>
		internal LicenseException(int errorCode) {
			this.errorCode = errorCode;
		}

		/// <summary>
		/// Returns the error code of the exception.
		/// </summary>
		/// <returns>The error code of the exception.</returns>
		internal int GetErrorCode() {
			return errorCode;
		}

	}

	#endregion

	#region LicenseEdition

	/// <summary>
	/// Represents the edition of a license.
	/// </summary>
	internal enum LicenseEdition {
		Unset = 0,
		Basic = 1,
		Standard = 2,
		Professional = 3,
		Enterprise = 4
	}

	#endregion

	#region LicenseStatus

	/// <summary>
	/// Represents the status that results from checking a license.
	/// </summary>
	internal enum LicenseStatus {
		Unlicensed = 0,
		Failure = 1,
		InvalidLength = 2,
		InvalidSeparator = 3,
		InvalidCharacter = 4,
		ChecksumMismatch = 5,
		MissingName = 6,
		MissingKey = 7,
		Expired = 8,
		ExpiryWarning = 20,
		InvalidSignature = 21,
		KeyMismatch = 30,
		LockedOut = 40,
		TrialExpired = 41,
		Revoked = 42
	}

	#endregion

	#region LockState

	/// <summary>
	/// Represents the lock state of a license.
	/// </summary>
	internal enum LockState {
		Unlocked = 0,
		Warning = 1,
		Restricted = 2,
		Locked = 3
	}

	#endregion

	private const byte KeyBitCount = 90;
	private const byte BlockSize = 5;
	private const int KeyLength = 25;
	private const string CheckCharacter = "D";
	private const byte MaxMajorVersion = 1;
	private const byte MaxProductCode = 4;
	private const byte TrialEnabled = 1;
	private const byte ModeCount = 6;
	private const byte SystemCount = 1;
	private const byte MinorVersion = 4;
	private const string KeyCharacters = "6HC3QBW9K2FUL8XJ4P0TN5DEAZ1YR7VG";

	private DateTime expiryDate;
	private byte code;
	private string ownerName;
	private string licenseKey;
	private AssemblyLicenseType licenseType;
	private byte versionMajor;
	private byte versionMinor;
	private ushort remainingDays;
	private AssemblyPlatform platform;
	private LicenseEdition edition;
	private byte flags;
	private LockState lockState;

	private static byte[] EDITION;
	private static byte[] PRODUCTCODE;
	private static byte[] LICENSETYPE;
	private static byte[] FLAGS;
	private static byte[] SIGNATURE;
	private static byte[] CODE;
	private static byte[] PLATFORM;
	private static byte[] LICENSEEXPDAYS;
	private static byte[] REMAININGDAYS;
	private static byte[] CHECKSUM;
	private static byte[] LOCKSTATE;
	private static byte[] RESERVED;

	/// <summary>
	/// Initializes a new instance of the <see cref="LicenseData"/> class.
	/// </summary>
	internal LicenseData(string ownerName, string licenseKey) {
		this.ownerName = ownerName;
		this.licenseKey = FixLicenseKeyStructure(licenseKey);
		this.Init();
	}

	/// <summary>
	/// Fixes the structure of the specified license key.
	/// </summary>
	/// <param name="licenseKey">The license key to fix.</param>
	/// <returns>The fixed license key.</returns>
	private string FixLicenseKeyStructure(string licenseKey) {
		string result;

		if (licenseKey == null) {
			this.Raise(LicenseStatus.InvalidLength);
		}

		// Copy the key without spaces and separators
		result = string.Empty;
		for (int i = 0; i < licenseKey.Length; i++) {
			char c = licenseKey[i];
			if ((c == ' ') || (c == '-')) continue;
			result += c;
		}

		// Test if key is invalid
		if (result.Length + 1 != KeyLength) {
			this.Raise(LicenseStatus.InvalidLength);
		}
		if (!result.EndsWith("-")) {
			this.Raise(LicenseStatus.InvalidSeparator);
		}

		return result;
	}

	/// <summary>
	/// Decodes the specified data.
	/// </summary>
	/// <param name="originalHashValue">The current hash value.</param>
	/// <param name="data">The data to decode.</param>
	/// <param name="length">The number of bytes to use in the uninitialized <paramref name="data"/> array.</param>
	/// <returns>The new hash value.</returns>
	private uint DecodeData(uint originalHashValue, byte[] data, uint length) {
		uint localHashValue = originalHashValue & 0xFFFF;
		uint localHashValueHigh = (originalHashValue >> 16) & 0xFFFF;
		uint localLength;
		uint index = 0;

		if (data == null) {
			return 1; // Initialize the hash value.
		}

		while (length > 0) {
			// Set the length to the number of bytes to process.
			if (length < 5552) {
				localLength = length;
			}
			else {
				localLength = 5552;
			}
			length -= localLength;

			while (localLength >= 16) {
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localHashValue += data[index++];
				localHashValueHigh += localHashValue;
				localLength -= 16;
			}

			if (localLength > 0) {
				while (localLength-- > 0) {
					localHashValue += data[index++];
					localHashValueHigh += localHashValue;
				}
			}
			
			// Reduce by OxFFF1.
			localHashValue %= 0xFFF1;
			localHashValueHigh %= 0xFFF1;

		}

		return ((localHashValueHigh << 16) | localHashValue);
	}

	/// <summary>
	/// Initializes this instance.
	/// </summary>
	private void Init() {
		// Reset all the values to their defaults
		this.Reset();

		DateTime baseDateTime = new DateTime(2002, 1, 1);

		// Decode the license key
		byte[] decodeArray = new byte[12];
		this.DecodeLicenseKey(this.licenseKey, decodeArray);

		// Check the license key
		uint dwTemp = this.GetLicenseKeyValue(decodeArray, CHECKSUM);
		this.SetLicenseKeyValue(decodeArray, CHECKSUM, 0);

		if (dwTemp != this.GenerateLicenseKeyChecksum(this.GetLicenseKey(), decodeArray)) {
			this.Raise(LicenseStatus.KeyMismatch);
		}

		// Set key values
		dwTemp = this.GetLicenseKeyValue(decodeArray, EDITION);
		this.edition = (LicenseEdition)dwTemp;

		dwTemp = this.GetLicenseKeyValue(decodeArray, PRODUCTCODE);
		this.versionMajor = (byte)(dwTemp / 10);
		this.versionMinor = (byte)(dwTemp % 10);

		dwTemp = this.GetLicenseKeyValue(decodeArray, LICENSETYPE);
		this.licenseType = (AssemblyLicenseType)dwTemp;

		dwTemp = this.GetLicenseKeyValue(decodeArray, FLAGS);
		this.flags = (byte)dwTemp;

		dwTemp = this.GetLicenseKeyValue(decodeArray, SIGNATURE);
		char signature = (char)dwTemp;

		dwTemp = this.GetLicenseKeyValue(decodeArray, CODE);
		this.code = (byte)dwTemp;

		dwTemp = this.GetLicenseKeyValue(decodeArray, PLATFORM);
		this.platform = (AssemblyPlatform)dwTemp;

		dwTemp = this.GetLicenseKeyValue(decodeArray, REMAININGDAYS);
		this.remainingDays = (ushort)dwTemp;

		dwTemp = this.GetLicenseKeyValue(decodeArray, LICENSEEXPDAYS);
		this.expiryDate = baseDateTime.AddDays((double)dwTemp);

		dwTemp = this.GetLicenseKeyValue(decodeArray, LOCKSTATE);
		this.lockState = (LockState)dwTemp;

		// Validate the key values
		if (((byte)this.edition < 1) || ((byte)this.edition > 6)) {
			this.Raise(LicenseStatus.InvalidCharacter);
		}
		if ((this.versionMajor > 9) || (this.versionMinor > 9)) {
			this.Raise(LicenseStatus.Expired);
		}
		if (((byte)this.licenseType < 1) || ((byte)this.licenseType > 4)) {
			this.Raise(LicenseStatus.ChecksumMismatch);
		}
		if (((byte)this.platform < 1) || ((byte)this.platform > 4)) {
			this.Raise(LicenseStatus.MissingKey);
		}
		if (!this.licenseKey.StartsWith(this.GetLicenseTypeString(this.edition))) {
			this.Raise(LicenseStatus.ExpiryWarning);
		}
		if (this.licenseKey.Substring(3, 2) != (this.versionMajor.ToString() + this.versionMinor.ToString())) {
			this.Raise(LicenseStatus.InvalidSignature);
		}

		// Licenses of this type must match the owner name
		if (this.licenseType == AssemblyLicenseType.Full) {
			if ((this.ownerName == null) || (this.ownerName.Length == 0) || (!this.ownerName.StartsWith(signature.ToString()))) {
				this.Raise(LicenseStatus.MissingName);
			}
		}
	}

	/// <summary>
	/// Gets a value in the license key.
	/// </summary>
	/// <param name="data">A byte array that represents the license key.</param>
	/// <param name="map">Byte array that represents the bits in the license key we are interested in extracting.</param>
	/// <returns>An unsigned integer that represents the value contained in the license key.</returns>
	private uint GetLicenseKeyValue(byte[] data, byte[] map) {
		uint result = 0;
		byte mapItem;

		// Cycle through the bits
		for (int i = 0; i < map.Length; i++) {
			// Find the bit we are interested in
			mapItem = map[i];
			byte nMask = (byte)(1 << (7 - (mapItem % 8)));
			if ((data[mapItem / 8] & nMask) != 0) {
				result |= (uint)(1 << i);
			}
		}

		return result;
	}

	/// <summary>
	/// Sets a value in the license key.
	/// </summary>
	/// <param name="data">An array of bytes that represents the license key.</param>
	/// <param name="map">An array of bytes that represents the bits in the license key we are interested in setting.</param>
	/// <param name="value">An unsigned integer to specify the value to set in the license key.</param>
	private void SetLicenseKeyValue(byte[] data, byte[] map, uint value) {
		// Get the number of bits we are dealing with
		int bitCount = map.Length;

		// Throw an exception if the value exceeds the capable number of bits in the data
		if ((long)value >= (1 << bitCount)) {
			this.Raise(LicenseStatus.Failure);
		}

		// Find the highest bit position
		byte mapItem = 0;
		for (int mapIndex = 0; mapIndex < bitCount; mapIndex++) {
			if (mapItem < map[mapIndex]) {
				mapItem = map[mapIndex];
			}
		}

		// Throw an exception if the bit positions exceed the data
		if (data.Length * 8 <= mapItem) {
			this.Raise(LicenseStatus.Failure);
		}

		// Cycle through the bits
		for (int bit = 0; bit < bitCount; bit++) {
			// Determine if the current bit is on or off
			bool currentBitSet = (((long)value) & (1 << bit)) != 0;

			// Determine where the bit belongs in the output array
			byte position = map[bit];
			byte nMask = (byte)(1 << (7 - (position % 8)));

			// Set or clear the bit in the output array
			if (currentBitSet) {
				data[position / 8] |= nMask;
			}
			else {
				data[position / 8] &= (byte)~nMask;
			}
		}
	}

	/// <summary>
	/// Inserts the separators into the specified license key.
	/// </summary>
	/// <param name="licenseKey">The license key.</param>
	/// <returns>The license key with separators.</returns>
	private string FormatLicenseKey(string licenseKey) {
		return licenseKey.Substring(0, 5) + '-' + licenseKey.Substring(5, 5) + '-' + licenseKey.Substring(10, 5) + '-' +
			licenseKey.Substring(15, 5) + '-' + licenseKey.Substring(20);
	}

	/// <summary>
	/// Find the position of the key
	/// </summary>
	/// <param name="c">key to find</param>
	/// <returns>Position of the key or UInt16.MaxValue if not found</returns>
	private ushort FindLicenseCharPosition(char c) {
		for (ushort i = 0; i < Module.DecryptString("", 10).Length; i++) {
			if (Module.DecryptString("", 10)[i] == c) {
				return i;
			}
		}

		return 0xFFFF;
	}

	/// <summary>
	/// Generates the checksum for the specified license key and data.
	/// </summary>
	/// <param name="licenseKey">The license key whose first characters are included in the checksum.</param>
	/// <param name="data">The data to checksum.</param>
	/// <returns>The checksum.</returns>
	private byte GenerateLicenseKeyChecksum(string licenseKey, byte[] data) {
		byte[] zTemp = new byte[5];

		for (int index = 0; index < zTemp.Length; index++) {
			zTemp[index] = (byte)licenseKey[index];
		}

		uint dwResult = this.DecodeData(0, zTemp, 5);
		dwResult = this.DecodeData(dwResult, data, (uint)data.Length);

		ushort folded = (ushort)(((dwResult & 0xFFFF0000) >> 16) ^ (dwResult & 0xFFFF));
		return (byte)(((folded & 0xFF00) >> 8) ^ (folded & 0xFF));
	}

	/// <summary>
	/// Converts the specified edition into its string representation.
	/// </summary>
	/// <param name="licenseEdition">The edition to convert.</param>
	/// <returns>A string representation of the specified edition.</returns>
	private string GetLicenseTypeString(LicenseEdition licenseEdition) {
		switch (licenseEdition) {
			case LicenseEdition.Professional : return "Enterprise";
			case LicenseEdition.Standard : return "Professional";
			case LicenseEdition.Enterprise : return "Architect";
			case LicenseEdition.Basic : return "Standard";
		}
		return "Evaluation";
	}

	/// <summary>
	/// Attempts to decode the specified license key.
	/// </summary>
	/// <param name="licenseKey">The license key.</param>
	/// <param name="decodeArray">The array to fill.</param>
	private void DecodeLicenseKey(string licenseKey, byte[] decodeArray) {
		ushort dwBits = 11;
		uint resultCounter = 0;
		uint bitCount = 0;
		int index = 5;

		// Loop through the data in the license key
		while (resultCounter < decodeArray.Length) {
			if (bitCount >= KeyBitCount) {
				return;
			}

			ushort b = this.FindLicenseCharPosition(licenseKey[index++]);

			// Ensure that we have a valid character
			if (b == 0xFFFF) {
				this.Raise(LicenseStatus.Failure);
			}

			// Shift the data
			b <<= (dwBits & 31);

			// Write out the decoded data
			decodeArray[resultCounter] = (byte)(decodeArray[resultCounter] | (byte)((b & 0xFF00) >> 8));
			decodeArray[resultCounter + 1] = (byte)(decodeArray[resultCounter + 1] | (byte)(b & 0xFF));

			if (dwBits >= 8) {
				dwBits -= 5;
			}
			else {
				dwBits += 3;
				resultCounter += 1;
			}

			bitCount += 5;
		}
	}
	
	/// <summary>
	/// Encodes the license key.
	/// </summary>
	/// <param name="decodeArray">The array to encode.</param>
	private void EncodeLicenseKey(byte[] decodeArray) {
	
		// Generate new checksum
		this.SetLicenseKeyValue(decodeArray, CHECKSUM, 0);
		this.SetLicenseKeyValue(decodeArray, CHECKSUM, this.GenerateLicenseKeyChecksum(this.licenseKey, decodeArray));

		// Write the data into the license key
		string encryptedKey = string.Empty;
		int bitIndex = 0;
		byte mask;
		int tmp;
		byte nHigh;
		byte nLow;
		const int DataLength = BlockSize;
		for (int i = 0; i < 18; i++) {
				
			// Set all block bits to low (5 bits each)
			nHigh = 0;
			nLow = 0;
			
			// Set the current block bits accordingly
			while (nLow < DataLength) {
				tmp = bitIndex * DataLength + nLow;
				mask = (byte)(1 << (7 - (tmp % 8)));
				if ((decodeArray[tmp / 8] & mask) != 0) {
					nHigh |= (byte)Math.Pow(2, 4 - nLow);
				}
				nLow++;
			}
			
			// Append the new 5-bit block conversion to the license key
			encryptedKey += Module.DecryptString("", 5)[nHigh];
			
			// Increment the index number on the license
			bitIndex++;
		}
	
		// Set license key
		this.licenseKey = this.licenseKey.Substring(0, 5) + encryptedKey + this.licenseKey.Substring(this.licenseKey.Length - 1, 1);
	}

	/// <summary>
	/// Resets the license data to default values.
	/// </summary>
	private void Reset() {
		this.edition = LicenseEdition.Unset;
		this.versionMajor = 0;
		this.versionMinor = 0;
		this.licenseType = 0;
		this.flags = 0;
		this.code = 0;
		this.platform = 0;
		this.remainingDays = 0;
		this.expiryDate = DateTime.Now;
	}

	/// <summary>
	/// Raises the specified status as an exception.
	/// </summary>
	/// <param name="status">The status to raise.</param>
	private void Raise(LicenseStatus status) {
		throw new LicenseException((int)status);
	}
	
	#region Accessors

	/// <summary>
	/// Gets the expiration date of this license.
	/// </summary>
	internal DateTime GetExpiryDate() {
		return this.expiryDate;
	}

	/// <summary>
	/// Sets the expiration date of this license and regenerates the license key.
	/// </summary>
	internal void SetExpiryDate(DateTime value) {
		this.expiryDate = value;

		// Write the new expiration date, recalculate checksum, regenerate license key
		DateTime dtBase = new DateTime(2002, 1, 1);
		byte[] decodeArray = new byte[12];
		DecodeLicenseKey(this.licenseKey, decodeArray);

		SetLicenseKeyValue(decodeArray, LICENSEEXPDAYS, (uint)((this.expiryDate - dtBase).Days));
		EncodeLicenseKey(decodeArray);
	}

	/// <summary>
	/// Gets the license key with separators.
	/// </summary>
	internal string GetFormattedKey() {
		return this.FormatLicenseKey(this.licenseKey);
	}

	/// <summary>
	/// Gets a value indicating whether the license is locked.
	/// </summary>
	internal bool IsLocked() {
		return this.code == 0xFF;
	}

	/// <summary>
	/// Gets the code stored in the license key.
	/// </summary>
	internal byte GetCode() {
		return this.code;
	}

	/// <summary>
	/// Gets the owner name.
	/// </summary>
	internal string GetOwnerName() {
		return this.ownerName;
	}

	/// <summary>
	/// Gets the license key.
	/// </summary>
	internal string GetLicenseKey() {
		return this.licenseKey;
	}

	/// <summary>
	/// Gets the type of the license.
	/// </summary>
	internal AssemblyLicenseType GetLicenseType() {
		return this.licenseType;
	}

	/// <summary>
	/// Gets the major product version this license activates.
	/// </summary>
	internal byte GetVersionMajor() {
		return this.versionMajor;
	}

	/// <summary>
	/// Gets the minor product version this license activates.
	/// </summary>
	internal byte GetVersionMinor() {
		return this.versionMinor;
	}
	
	/// <summary>
	/// Gets the number of days remaining.
	/// </summary>
	internal ushort GetRemainingDays() {
		return this.remainingDays;
	}

	/// <summary>
	/// Sets the number of days remaining and regenerates the license key.
	/// </summary>
	internal void SetRemainingDays(ushort value) {
		this.remainingDays = value;
		
		// Write the new days remaining, recalculate checksum, regenerate license key
		byte[] decodeArray = new byte[12];
		DecodeLicenseKey(this.licenseKey, decodeArray);
		
		SetLicenseKeyValue(decodeArray, REMAININGDAYS, (uint)this.remainingDays);
		EncodeLicenseKey(decodeArray);
	}

	/// <summary>
	/// Gets the license platform.
	/// </summary>
	internal AssemblyPlatform GetPlatform() {
		return this.platform;
	}

	/// <summary>
	/// Gets the license edition.
	/// </summary>
	internal LicenseEdition GetEdition() {
		return this.edition;
	}

	/// <summary>
	/// Gets the license flags.
	/// </summary>
	internal byte GetFlags() {
		return this.flags;
	}

	/// <summary>
	/// Gets the lock state.
	/// </summary>
	internal LockState GetLockState() {
		return this.lockState;
	}

	/// <summary>
	/// Sets the lock state and regenerates the license key.
	/// </summary>
	internal void SetLockState(LockState value) {
		this.lockState = value;

		byte[] decodeArray = new byte[12];
		DecodeLicenseKey(this.licenseKey, decodeArray);

		SetLicenseKeyValue(decodeArray, LOCKSTATE, (uint)this.lockState);
		EncodeLicenseKey(decodeArray);
	}
	
	#endregion
}

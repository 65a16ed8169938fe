/*
 * Tracks a trial period and license registration for one product name and version under the
 * current user's registry key Software\<product>\<version>. GetExpirationDate reads an encrypted
 * tick count there, creating one 61 days ahead when it is missing or unreadable. RegisterLibrary
 * stores an encrypted serial and user name after IsValidLicenseCode accepts the serial, and
 * IsRegistered later decrypts and rechecks that serial and fills RegisteredTo. Encrypt and Decrypt
 * derive the same AES key and IV from one password.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PdfSigner {
	internal class Registration {
		/// <summary>
		/// Trial length, counted from when the expiration value is first written.
		/// </summary>
		private const int _DAYS_UNITL_EXPIRATION_ = 61;
		private const string _APP_CODE_NAME_ = "PDFServer5";
		/// <summary>
		/// Registry value names for the encrypted expiration ticks, license code and licensed user.
		/// </summary>
		private const string _REGISTRATION_TIME_KEY_ = "configApp";
		private const string _REGISTRATION_LICENSE_KEY_ = "configSl";
		private const string _REGISTRATION_LICENSE_USER_ = "configSu";

		//If true, libraries are considered to be registered and the trial mode will never start.
		public static bool _IS_DEFAULT_REGISTERED_ = false;

		private string _productName = string.Empty;
		private string _productVersion = string.Empty;

		public Registration(string productName, string productVersion) {
			_productName = productName;
			_productVersion = productVersion;
			RegisteredTo = string.Empty;
		}

		/// <summary>
		/// A code is valid if, trimmed and lowercased, it equals the first 20 hex characters of the
		/// SHA-1 of a counter from 0 to 2500 followed by the lowercased app code name, for example
		/// "7" plus that name, so 2501 codes pass. The length is checked before trimming, so
		/// exactly 20 characters must be supplied.
		/// </summary>
		public bool IsValidLicenseCode(string licenseCode) {
			try {
				if ((licenseCode != null) && (licenseCode.Length == 20)) {
					for (int i = 0; i <= 2500; i++) {
						if (licenseCode.Trim().ToLower() == getLicenseCode(i.ToString() + _APP_CODE_NAME_.ToLower()).Substring(0, 20).ToLower()) {
							return true;
						}
					}
				}
				return false;
			}
			catch {
				return false;
			}
		}

		/// <summary>
		/// Returns now plus 61 days even when the write fails, so until a write succeeds each call
		/// starts a fresh period.
		/// </summary>
		private DateTime createExpirationDate() {
			try {
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);

				key.CreateSubKey(_productName);
				key = key.OpenSubKey(_productName, true);
				key.CreateSubKey(_productVersion);
				key = key.OpenSubKey(_productVersion, true);
				key.SetValue(_REGISTRATION_TIME_KEY_, Encrypt(DateTime.Now.AddDays(_DAYS_UNITL_EXPIRATION_).Ticks.ToString()));
			}
			catch {
				//No matter if there was an error we return expiration date.
			}
			return DateTime.Now.AddDays(_DAYS_UNITL_EXPIRATION_);
		}

		public DateTime GetExpirationDate() {
			DateTime expirationDate = DateTime.Now.AddDays(_DAYS_UNITL_EXPIRATION_);
			Microsoft.Win32.RegistryKey key;
			try {
				// A missing key leaves key null and GetValue throws; that, a missing value, failed
				// decryption or non-numeric text all lead to createExpirationDate.
				key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\" + _productName + "\\" + _productVersion + "\\");
				expirationDate = new DateTime(long.Parse(Decrypt(key.GetValue(_REGISTRATION_TIME_KEY_).ToString())));
			}
			catch {
				expirationDate = createExpirationDate();
			}

			return expirationDate;
		}

		public string RegisteredTo { get; private set; }

		/// <summary>
		/// Rechecks the decrypted code on every read rather than storing a flag; a missing key,
		/// empty value or any error gives false.
		/// </summary>
		public bool IsRegistered {
			get {
				//Library was forced to registered, no need to check the status.
				if (_IS_DEFAULT_REGISTERED_) {
					return true;
				}

				try {
					using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\" + this._productName + "\\" + _productVersion + "\\")) {
						if ((key != null) && (!string.IsNullOrEmpty((string)key.GetValue(_REGISTRATION_LICENSE_KEY_)))) {
							if (IsValidLicenseCode(Decrypt((string)key.GetValue(_REGISTRATION_LICENSE_KEY_)))) {
								//Before returning TRUE, attempt to load the licensed user's name.
								//This is not critical and no error handling is required.
								try {
									RegisteredTo = Decrypt((string)key.GetValue(_REGISTRATION_LICENSE_USER_));
								}
								catch {
									RegisteredTo = string.Empty;
								}
								return true;
							}
						}
					}
					return false;
				}
				catch {
					return false;
				}
			}
		}

		//Register library with given serial number
		public bool RegisterLibrary(string serialNumber, string user) {
			// An invalid serial returns before the registry is touched. An empty user name is
			// stored as empty text because Encrypt returns empty input unchanged.
			try {
				if (!IsValidLicenseCode(serialNumber)) {
					return false;
				}
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);

				key.CreateSubKey(_productName);
				key = key.OpenSubKey(_productName, true);
				key.CreateSubKey(_productVersion);
				key = key.OpenSubKey(_productVersion, true);
				key.SetValue(_REGISTRATION_LICENSE_KEY_, Encrypt(serialNumber));
				key.SetValue(_REGISTRATION_LICENSE_USER_, Encrypt(user));

				return true;
			}
			catch {
				return false;
			}
		}

		/// <summary>
		/// Hashes the text in the machine's default encoding and returns 40 hex characters without
		/// dashes; the inputs here are digits and a lowercased name, and callers compare only the
		/// first 20 characters.
		/// </summary>
		private string getLicenseCode(string source) {
			return BitConverter.ToString((new SHA1CryptoServiceProvider()).ComputeHash(Encoding.Default.GetBytes(source))).Replace("-", string.Empty);
		}
		/// <summary>
		/// Symmetric decryption.
		/// </summary>
		/// <param name="cipherText">Encrypted cipher text.</param>
		/// <returns>Decrypted text string.</returns>
		/// <remarks>IMPORTANT: This method must be an EXACT opposite on the Encrypt() method.</remarks>
		private string Decrypt(string cipherText) {
			// Key and IV come from consecutive GetBytes calls, 32 bytes then 16, so Encrypt must
			// call them in the same order to get the same values.
			try {
				PasswordDeriveBytes key = new PasswordDeriveBytes(Txt.encryptionPassword, new byte[] {
					0x00,
					0x00
				});

				byte[] cipherBytes = Convert.FromBase64String(cipherText);
				MemoryStream ms = new MemoryStream();
				AesCryptoServiceProvider AES = new AesCryptoServiceProvider();

				AES.Key = key.GetBytes(32);
				AES.IV = key.GetBytes(16);
				CryptoStream cs = new CryptoStream(ms, AES.CreateDecryptor(), CryptoStreamMode.Write);

				cs.Write(cipherBytes, 0, cipherBytes.Length);
				// Closing the stream flushes the final padded block into ms, which must happen
				// before ms is read.
				cs.Close();

				return Encoding.Unicode.GetString(ms.ToArray());
			}
			catch {
				throw;
			}
		}
		/// <summary>
		/// Symmetric encryption.
		/// </summary>
		/// <param name="clearText">Text to encrypt.</param>
		/// <returns>Base64 encoded encrypted string of the given text.</returns>
		private string Encrypt(string clearText) {
			// The text is encoded as UTF-16, encrypted with AES in the provider's default CBC mode
			// and PKCS7 padding, and returned as Base64 for Decrypt to reverse.
			try {
				if (clearText == string.Empty) {
					return string.Empty;
				}

				PasswordDeriveBytes key = new PasswordDeriveBytes(Txt.encryptionPassword, new byte[] {
					0x00,
					0x00
				});
				byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
				MemoryStream ms = new MemoryStream();
				AesCryptoServiceProvider AES = new AesCryptoServiceProvider();

				AES.Key = key.GetBytes(32);
				AES.IV = key.GetBytes(16);
				CryptoStream cs = new CryptoStream(ms, AES.CreateEncryptor(), CryptoStreamMode.Write);

				cs.Write(clearBytes, 0, clearBytes.Length);
				cs.Close();

				return Convert.ToBase64String(ms.ToArray());
			}
			catch {
				throw;
			}
		}
	}
}

/*
 * Manages an activation flag for a feature, kept under HKEY_CURRENT_USER at Gsubkey. The OS serial
 * number from WMI is DES-encrypted and saved as ActProductID. AA reports the feature as on when
 * the live serial matches the decrypted stored one. BB asks the server at FormMainWindow.BaseURL
 * whether a license key is valid and unexpired, then calls Activate or DeActivate; CC only reports
 * usage. Every registry value goes through Encrypt and Decrypt with FormMainWindow.straf as both
 * key and IV, so that value must be the same for every write and read.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.IO;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.NetworkInformation;

namespace Valvador
{
	class Act
	{
		/// <summary>
		/// Registry path shared by every read and write in this class; CreateDefaultKeyValue treats
		/// its absence as a first run.
		/// </summary>
		public static string Gsubkey = @"Software\STSoul\Wyvern";


		/// <summary>
		/// Posts the license key, OS serial, version and kinou to dl2.php and discards the reply,
		/// so it changes no local state.
		/// </summary>
		internal static void CC(string kinou )
		{
			System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
			try
			{
				//タイムアウトを５秒に指定
				client.Timeout = System.TimeSpan.FromMilliseconds(5000);

				//NWが正常に機能しているかチェック
				if (!NetworkInterface.GetIsNetworkAvailable())
				{
					// Returns without posting when no network is up; the finally block still runs.
					client.Dispose();
					return;
				}


				//postする先のURL
				string url = FormMainWindow.BaseURL + "Util_1/dl2.php";

				//POTのデータ
				Dictionary<string, string> postData = new Dictionary<string, string>{
					{ "LicenseKey",GetLicenseKeyFromReg()},
					{ "ProductID",GetProductIDFromOS()},
					{ "version",FormMainWindow.VersionNumber},
					{ "kinou",kinou}
				 };

				//エンコードの指定
				FormUrlEncodedContent content = new FormUrlEncodedContent(postData);

				//POST送信
				string result = client.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result;

			}
			catch (Exception ex)
			{
				// A timeout, network failure or server error ends here and is only written to the
				// console, so callers never see it.
				Console.WriteLine(ex.Message);
			}
			finally
			{
				client.Dispose();
			}

			return;
		}


		/// <summary>
		/// Checks licenseKey against dl1.php and sets the activation flag from the reply. A reply
		/// starting with "null" deactivates; otherwise the JSON field expDate is parsed, saved and
		/// compared with the current time.
		/// </summary>
		internal static void BB(string licenseKey)
		{
			System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
			try
			{
				//タイムアウトを５秒に指定
				client.Timeout = System.TimeSpan.FromMilliseconds(5000);

				//NWが正常に機能しているかチェック
				if (!NetworkInterface.GetIsNetworkAvailable())
				{
					client.Dispose();
					return;
				}



				//POTのデータ
				Dictionary<string, string> postData = new Dictionary<string, string>{
					{ "uKey",licenseKey}
				 };

				//エンコードの指定
				FormUrlEncodedContent content = new FormUrlEncodedContent(postData);

				//postする先のURL
				string url = FormMainWindow.BaseURL + "Util_1/dl1.php";

				//POST送信
				string result = client.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result;

				// The blocking .Result waits up to the five-second timeout, and a timeout throws
				// into the catch below with the flag unchanged.
				if (result.StartsWith("null"))
				{
					// 無効なキーなのでレジストリを更新して受信強化を無効にする
					Console.WriteLine("invalid User");

					DeActivate();// データベースで認証されていない場合には受信強化が無効になる

				}
				else
				{
					// 有効なキーなので有効期限を確認　
					Dictionary<string, string> rData = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
					// A missing or unparsable expDate throws before the save, so both the stored
					// date and the flag keep their previous values.
					DateTime expDate = DateTime.Parse(rData["expDate"].ToString());

					// 有効期限切れならば受信強化を無効にする
					SaveExpDate2Reg(expDate);

					// A date-only expDate parses as midnight, so a key expiring today already
					// counts as expired once that day has begun.
					if (expDate < DateTime.Now)
					{
						/// has a user with valid license, but EXPIRING ///
						DeActivate();
					}
					else
					{
						/// has a user with valid license ///
						Activate(); //認証されたので受信強化を有効にする

					}
				}

			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			finally
			{
				client.Dispose();
			}

			return;
		}
		/// <summary>
		/// 受信強化スイッチが入っているか確認する
		/// </summary>
		public static Boolean AA()
		{
			// A missing key or value makes actID null, which differs from any non-null serial, so
			// the feature reads as off.
			string osID = GetProductIDFromOS();
			string actID = GetProductIDFromReg();

			return (osID == actID);
		}


		/// <summary>
		/// 受信強化をActivateする
		/// </summary>
		internal static void Activate()
		{
			// Stores the current OS serial, so AA stays true only while that serial is unchanged.
			string osID = GetProductIDFromOS();
			RegistryKey key = Registry.CurrentUser.CreateSubKey(Gsubkey);
			Byte[] encKeyByte = Encrypt(osID, FormMainWindow.straf);
			key.SetValue("ActProductID", encKeyByte, RegistryValueKind.Binary);

		}

		/// <summary>
		/// 受信強化をDeActivateする
		/// </summary>
		internal static void DeActivate()
		{

			RegistryKey key = Registry.CurrentUser.CreateSubKey(Gsubkey);
			// Writes a fixed string in place of the serial, so AA returns false while the OS
			// serial differs from it.
			Byte[] encKeyByte = Encrypt("12345-XXXXX-ABCDE-98765", FormMainWindow.straf);
			key.SetValue("ActProductID", encKeyByte, RegistryValueKind.Binary);


		}

		/// <summary>
		/// レジストリからActProductIDを取得する
		/// </summary>
		internal static String GetProductIDFromReg()
		{
			// Unlike the other getters, this one does not catch a Decrypt failure, so the
			// exception reaches AA.
			RegistryKey key = Registry.CurrentUser.OpenSubKey(Gsubkey, false);

			if (key == null)
			{
				return null;
			}

			Byte[] encodedValue = (Byte[])key.GetValue("ActProductID");

			if (encodedValue == null)
			{
				return null;
			}

			return Decrypt(encodedValue, FormMainWindow.straf);
		}

		/// <summary>
		/// 受信強化用のキーを取得する
		/// </summary>
		internal static String GetProductIDFromOS()
		{
			string wmiID = "";

			//handleの取得
			ManagementClass handle = new ManagementClass(
												 "Win32_OperatingSystem"
												 );

			// If several instances come back, the last serial is kept; if none come back, the
			// result is "".
			foreach (ManagementObject handle1 in handle.GetInstances())
			{
				wmiID = (string)handle1["SerialNumber"];
			}

			return wmiID;

		}


		internal static String GetUserIDFromReg()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(Gsubkey, false);

			if (key == null)
			{
				return "";
			}

			Byte[] encodedValue = (Byte[])key.GetValue("ActUserID");

			if (encodedValue == null)
			{
				return "";
			}

			// A missing key, a missing value or a decryption error all yield "".
			try
			{
				return Decrypt(encodedValue, FormMainWindow.straf);
			}
			catch
			{
				return "";
			}
		}


		//登録したライセンスキーを保存する
		internal static void SaveUIDandKey2Reg(String userKey)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(Gsubkey);
			Byte[] encKeyByte = Encrypt(userKey, FormMainWindow.straf);
			// Stored as ActUserKey, the value GetLicenseKeyFromReg reads back and CC sends.
			key.SetValue("ActUserKey", encKeyByte, RegistryValueKind.Binary);
		}

		//登録したライセンスキーの有効期限を保存する
		internal static void SaveExpDate2Reg(DateTime date)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(Gsubkey);
			// In a custom format "/" is the culture's date separator, so the stored text can
			// differ by locale, e.g. 2030.01.15 instead of 2030/01/15.
			Byte[] encKeyByte = Encrypt(date.ToString("yyyy/MM/dd"), FormMainWindow.straf);
			key.SetValue("ExpDate", encKeyByte, RegistryValueKind.Binary);
		}

		/// <summary>
		/// Runs only when the subkey is absent. The first Save call creates it, so later runs skip
		/// this block.
		/// </summary>
		internal static void CreateDefaultKeyValue()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(Gsubkey, false);
			if (key == null)
			{
				SaveUIDandKey2Reg("default_Key");
				SaveExpDate2Reg(new DateTime(3000, 1, 1));
				Activate();
			}
		}


		/// <summary>
		/// レジストリからExpDateを取得する
		/// </summary>
		internal static String GetExpDateFromReg()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(Gsubkey, false);

			if (key == null)
			{
				return "";
			}

			try
			{
				Byte[] encodedValue = (Byte[])key.GetValue("ExpDate");

				if (encodedValue == null)
				{
					return "";
				}


				// Returns the date text exactly as SaveExpDate2Reg stored it.
				return Decrypt(encodedValue, FormMainWindow.straf);
			}
			catch
			{
				return "";
			}
		}


		/// <summary>
		/// レジストリからActUserKeyを取得する
		/// </summary>
		internal static String GetLicenseKeyFromReg()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(Gsubkey, false);

			if (key == null)
			{
				return "";
			}

			Byte[] encodedValue = (Byte[])key.GetValue("ActUserKey");

			if (encodedValue == null)
			{
				return "";
			}

			try
			{
				return Decrypt(encodedValue, FormMainWindow.straf);
			}
			catch
			{
				return "";
			}
		}



		/// <summary>
		/// DES needs an 8-byte key and IV, so straf must be exactly 8 ASCII characters or the Key
		/// setter throws. WriteLine appends a newline that Decrypt's ReadLine strips.
		/// </summary>
		private static Byte[] Encrypt(String str, String key)
		{
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			des.Key = System.Text.Encoding.ASCII.GetBytes(key);
			des.IV = System.Text.Encoding.ASCII.GetBytes(key);

			MemoryStream memoryStream = new MemoryStream();
			ICryptoTransform encryptor = des.CreateEncryptor();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

			StreamWriter writer = new StreamWriter(cryptoStream);
			writer.WriteLine(str);
			// Closing the writer flushes it and closes the CryptoStream, which writes the final
			// padded block. ToArray still works on the closed MemoryStream.
			writer.Close();
			cryptoStream.Close();

			Byte[] result = memoryStream.ToArray();

			memoryStream.Close();

			return result;
		}

		/// <summary>
		/// Reverses Encrypt with the same key and IV; a wrong key or damaged bytes usually fail the
		/// padding check and throw. Only the first line is returned, so stored text cannot hold a
		/// line break.
		/// </summary>
		private static String Decrypt(Byte[] str, String key)
		{
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			des.Key = System.Text.Encoding.ASCII.GetBytes(key);
			des.IV = System.Text.Encoding.ASCII.GetBytes(key);

			MemoryStream memoryStream = new MemoryStream(str);
			ICryptoTransform decryptor = des.CreateDecryptor();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

			StreamReader reader = new StreamReader(cryptoStream);
			String result = reader.ReadLine();
			reader.Close();
			cryptoStream.Close();
			memoryStream.Close();

			return result;
		}

	}
}

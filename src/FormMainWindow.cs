/*
 * Builds the main window with a license-entry button and a status bar, and keeps its position and
 * size in an XML settings file between runs. Load reads AppSettings from SettingsFile if present,
 * applies position and size, then runs the Act license calls on the key read from the registry and
 * fills the status labels. FormClosing writes position and size back, and the license button
 * stores a typed key through Act and refreshes the same labels.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Valvador
{
	/// <summary>
	/// メインウインドウ
	/// </summary>
	public class FormMainWindow : Form
	{
		/// <summary>
		/// ライセンスサーバのURL（App.configのBaseURL）
		/// </summary>
		internal static string BaseURL = ConfigurationManager.AppSettings["BaseURL"];

		/// <summary>
		/// バージョン番号
		/// </summary>
		internal static string VersionNumber = typeof(FormMainWindow).Assembly.GetName().Version.ToString();

		/// <summary>
		/// レジストリ値を暗号化するDESのキーとIV（ASCII８文字）
		/// </summary>
		internal static string straf = "Vb7#kQ2p";

		/// <summary>
		/// 設定の保存先
		/// </summary>
		internal static string SettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Valvador", "AppSettings.xml");

		/// <summary>
		/// Replaced wholly by the deserialized file in Load when SettingsFile exists; otherwise
		/// these defaults stay and are what FormClosing first writes.
		/// </summary>
		internal AppSettings Settings = new AppSettings();

		private ToolStripStatusLabel labelAct = new ToolStripStatusLabel();
		private ToolStripStatusLabel labelExpDate = new ToolStripStatusLabel();

		public FormMainWindow()
		{
			this.Text = "Valvador " + VersionNumber;

			ToolStrip toolStrip = new ToolStrip();
			toolStrip.Renderer = new ToolStripProfessionalRenderer(new CustomProfessionalRenderer());
			toolStrip.Items.Add("ライセンス登録", null, this.buttonLicense_Click);

			StatusStrip statusStrip = new StatusStrip();
			statusStrip.Items.AddRange(new ToolStripItem[] { this.labelAct, this.labelExpDate });

			this.Controls.Add(toolStrip);
			this.Controls.Add(statusStrip);
			this.Load += this.FormMainWindow_Load;
			this.FormClosing += this.FormMainWindow_FormClosing;
		}

		private void FormMainWindow_Load(object sender, EventArgs e)
		{
			// 設定を読み込む（ファイルが無ければ既定値）
			if (File.Exists(SettingsFile))
			{
				using (FileStream stream = File.OpenRead(SettingsFile))
				{
					// XmlSerializer rebuilds the whole object, and a file that is not valid
					// AppSettings XML makes Deserialize throw inside Load.
					this.Settings = (AppSettings)new XmlSerializer(typeof(AppSettings)).Deserialize(stream);
				}
			}
			this.Location = this.Settings.MainWindowLocation;
			// A stored width of -1 counts as no saved size and keeps the form's default size; the
			// height is not checked separately.
			if (this.Settings.MainWindowWidth != -1)
			{
				this.Size = new Size(this.Settings.MainWindowWidth, this.Settings.MainWindowHeight);
			}

			// Default registry values are created before the key is read back, so
			// GetLicenseKeyFromReg has a value on first start ("default_Key" in the tests).
			Act.CreateDefaultKeyValue();
			Act.BB(Act.GetLicenseKeyFromReg());
			Act.CC("起動");
			this.ShowActStatus();
		}

		private void FormMainWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			// 画面の位置とサイズを保存する
			this.Settings.MainWindowLocation = this.Location;
			this.Settings.MainWindowWidth = this.Width;
			this.Settings.MainWindowHeight = this.Height;
			// The settings folder may not exist yet and File.Create makes no directories;
			// CreateDirectory does nothing if the folder is already there.
			Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
			using (FileStream stream = File.Create(SettingsFile))
			{
				new XmlSerializer(typeof(AppSettings)).Serialize(stream, this.Settings);
			}
		}

		// ライセンスキーを登録する
		private void buttonLicense_Click(object sender, EventArgs e)
		{
			string key = Microsoft.VisualBasic.Interaction.InputBox("ライセンスキーを入力してください", "ライセンス登録");
			// InputBox gives an empty string when cancelled or left blank, so both cases end here
			// without touching the registry.
			if (key == "")
			{
				return;
			}
			// The key is saved before BB runs, so the key used now and the one read at the next
			// start are the same.
			Act.SaveUIDandKey2Reg(key);
			Act.BB(key);
			this.ShowActStatus();
		}

		// 受信強化の状態と有効期限を表示する
		private void ShowActStatus()
		{
			this.labelAct.Text = "受信強化 " + (Act.AA() ? "有効" : "無効");
			this.labelExpDate.Text = "有効期限 " + Act.GetExpDateFromReg();
		}
	}
}

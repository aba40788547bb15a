/*
 * Checks the first-start license state against a local license server on a free loopback port, and
 * that window position and size survive a close and reopen. Parallel runs are off because both
 * tests change static fields and the same registry key.
 */
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Valvador.Tests
{
	public class MainWindowTests
	{
		// ライセンスサーバのスタンドインを空いているループバックのポートで一度だけ起動する
		static readonly string StandIn = StartStandIn();

		static string StartStandIn()
		{
			// Port 0 lets the OS pick a free port, which is released and then given to
			// LicenseServer.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			string url = "http://127.0.0.1:" + port + "/";
			LicenseServer.Start(url);
			return url;
		}

		public MainWindowTests()
		{
			FormMainWindow.BaseURL = StandIn;
			Act.Gsubkey = @"Software\STSoul\WyvernTest";
			// Runs before each test; false means no error when the key is absent, so every test
			// starts with no stored values.
			Registry.CurrentUser.DeleteSubKeyTree(Act.Gsubkey, false);
		}

		[Fact]
		public void FirstStartIsActiveUntilTheServerRefusesTheKey()
		{
			Act.CreateDefaultKeyValue();
			Assert.True(Act.AA());
			Assert.Equal("default_Key", Act.GetLicenseKeyFromReg());
			Assert.Equal("3000/01/01", Act.GetExpDateFromReg());

			Act.BB(Act.GetLicenseKeyFromReg());
			Assert.False(Act.AA());
		}

		[Fact]
		public void WindowPlaceWrittenAtClosingComesBackAtNextLoad()
		{
			FormMainWindow.SettingsFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "AppSettings.xml");
			FormMainWindow form = new FormMainWindow();
			form.Show();
			form.Location = new Point(123, 45);
			form.Size = new Size(480, 360);
			form.Close();

			FormMainWindow again = new FormMainWindow();
			again.Show();
			Assert.Equal(new Point(123, 45), again.Location);
			Assert.Equal(new Size(480, 360), again.Size);
			again.Close();
		}
	}
}

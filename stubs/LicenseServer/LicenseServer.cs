// Stand-in for the licence server that Act posts to. It refuses every key: Util_1/dl1.php always answers null.
// Util_1/dl2.php, the use report, prints the posted fields on one line and answers empty.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class LicenseServer
{
	/// <summary>
	/// prefix (http://127.0.0.1:18080/ の形) で待ち受けを始め、バックグラウンドで応答する
	/// </summary>
	public static void Start(string prefix)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		new Thread(() => { while (true) Answer(listener.GetContext()); }) { IsBackground = true }.Start();
	}

	static void Answer(HttpListenerContext context)
	{
		string body = new StreamReader(context.Request.InputStream).ReadToEnd();
		string path = context.Request.Url.AbsolutePath;
		string answer = "";
		if (path == "/Util_1/dl1.php")
		{
			answer = "null";
		}
		else if (path == "/Util_1/dl2.php")
		{
			Console.WriteLine("dl2.php: " + Uri.UnescapeDataString(body.Replace('+', ' ')));
		}
		else
		{
			context.Response.StatusCode = 404;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(answer);
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	static void Main(string[] args)
	{
		string address = args.Length > 0 ? args[0] : "127.0.0.1:18080";
		Start("http://" + address + "/");
		Console.WriteLine("LicenseServer: listening at " + address);
		Thread.Sleep(Timeout.Infinite);
	}
}

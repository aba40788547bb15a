/*
 * Starts the main window on an STA thread unless MyProcess reports an earlier running instance.
 */
using System;
using System.Windows.Forms;

namespace Valvador
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイント
		/// </summary>
		[STAThread]
		static void Main()
		{
			// 既に起動していれば、そのウインドウを前面に出して終了する
			if (MyProcess.ShowPrevProcess())
			{
				return;
			}
			Application.EnableVisualStyles();
			Application.Run(new FormMainWindow());
		}
	}
}

/*
 * Brings an already running copy of this program to the front. It looks up processes by the
 * current process's name and picks the first match whose ID differs from its own. That process's
 * main window is restored to normal size and made the foreground window.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Management;
using Microsoft.VisualBasic;
using System.Security.Cryptography;
using System.Net.Http;

namespace Valvador
{
    class MyProcess
    {
        // ShowWindowの用途を決めるパラメータ 
        const int SW_NORMAL = 1;

        // ShowWindowで使用する関数で使用しているコード 
        [System.Runtime.InteropServices.DllImport("USER32.DLL", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        // アクティブにするウインドウを決めるコード 
        [System.Runtime.InteropServices.DllImport("USER32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        // 既存ウインドウをアクティブ化 
        internal static bool ShowPrevProcess()
        {
            System.Diagnostics.Process myProcess = System.Diagnostics.Process.GetCurrentProcess();
            // The result also contains the current process itself, which is why each entry's ID is
            // compared with myPID below.
            System.Diagnostics.Process[] prevProcesses = System.Diagnostics.Process.GetProcessesByName(myProcess.ProcessName);
            int myPID = myProcess.Id;
            foreach (System.Diagnostics.Process prevProcess in prevProcesses)
            {
                if (prevProcess.Id != myPID)
                {
                    ShowWindow(prevProcess.MainWindowHandle, SW_NORMAL);
                    SetForegroundWindow(prevProcess.MainWindowHandle);
                    // Returns at the first other instance, so at most one window is activated;
                    // false means no other copy was found.
                    return true;
                }
            }
            return false;
        }
    }
}

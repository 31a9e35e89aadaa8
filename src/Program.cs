/*
 * Starts Form1 on an STA thread unless another process with the same process name is already
 * running. In that case it shows a message and exits.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace MellaRix
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
          Process currentProc=   Process.GetCurrentProcess();
          Process[] allProc = Process.GetProcessesByName(currentProc.ProcessName);

          // The list includes this process, so a count above one means another instance is
          // running.
          if (allProc.Length > 1)
          {

              MessageBox.Show("多重起動はできません。");
              return;
          }
                
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}

/*
 * Opens the Patcher form only if this process gets the named mutex within two seconds, and
 * releases that mutex once the form closes.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Patcher
{
    static class Program
    {
        private static readonly Mutex mutex = new Mutex(false, "7f3f621809043c6f59e2ec85d6b3c48d");

        /// <summary>
        /// Punto di ingresso principale dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // If another process still holds the mutex after the wait, a message is shown and Main
            // returns without starting the form.
            if (!mutex.WaitOne(TimeSpan.FromSeconds(2), false))
            {
                MessageBox.Show("Another instance is already running.", "", MessageBoxButtons.OK);
                return;
            }
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Patcher());
            }
            finally { mutex.ReleaseMutex(); }
        }
    }
}

/*
 * Starts the application as a single instance. A mutex named after the product name decides the
 * path. The first process opens the main form. A later launch tries to restore the running copy's
 * window and then exits.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Easy_Disk_Catalog_Maker.Properties;

namespace Easy_Disk_Catalog_Maker
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // The using block holds the owned mutex until Application.Run returns. Until the main
            // form closes, a second launch gets createdNew false.
            using (var mutex = new Mutex(true, Application.ProductName, out var createdNew))
            {
                if (!createdNew)
                {
                    // Another instance holds the mutex: its window is brought back instead.
                    var current = Process.GetCurrentProcess();
                    // The match is by process name, skipping this process's own id. When no other
                    // process is found, the handle passed on is IntPtr.Zero.
                    var other = Process.GetProcessesByName(current.ProcessName).FirstOrDefault(p => p.Id != current.Id);
                    try
                    {
                        NativeMethods.ShowWindow(other?.MainWindowHandle ?? IntPtr.Zero, NativeMethods.SW_RESTORE);
                    }
                    catch (Exception)
                    {
                        // Shown only when the ShowWindow call throws.
                        MessageBox.Show(Resources.Another_instance_of_an_application_is_running,
                            Resources.Application_already_running, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    return;
                }

                // Visual styles and the text rendering default must be set before the first window
                // exists, so both precede Application.Run.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FormMain());
            }
        }
    }
}

using System;
using System.IO;
using System.Windows.Forms;

using torneTec.SessionManager.Initialization;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must come before anything that loads session-manager assemblies, including the forms
            // below. Otherwise those types cannot be resolved.
            AssemblyResolve.AddSessionManagerDirectory();
            try
            {
                // activate standard Windows colors and controls
                Application.EnableVisualStyles();
                // These settings must be applied before the first window is created, or WinForms
                // throws. System-aware DPI is declared in app.manifest on this framework.
                Application.SetCompatibleTextRenderingDefault(false);

                // show disclaimer
                if (ShowDisclaimer())
                {
                    // If the disclaimer is declined, the main window never opens and the process
                    // exits.
                    Application.Run(new MainFrame());
                }
            }
            catch (FileNotFoundException ex)
            {
                // Assembly load failures are reported in a plain message box, because the message
                // service may itself be what failed to load.
                MessageBox.Show(Properties.Resources.ERR_LOAD_RTTM + ex.Message, Properties.Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (FileLoadException ex)
            {
                MessageBox.Show(Properties.Resources.ERR_LOAD_RTTM + ex.Message, Properties.Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.ERR_LOAD_RTTM + ex.Message, Properties.Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static bool ShowDisclaimer()
        {
            DisclaimerForm disclaimerForm = new DisclaimerForm();
            return disclaimerForm.ShowDialog(false);
        }
    }
}

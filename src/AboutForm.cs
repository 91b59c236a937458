/*
 * Builds a fixed-size modal about dialog in code. The given control fills the middle. A label at
 * the top shows the long product name with the release and version. A button row at the bottom
 * holds OK and a button that opens the disclaimer again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    /// <summary>
    /// About dialog: the plugin's about control, the product's version and release, and the
    /// disclaimer to read again.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm(UserControl aboutControl)
        {
            this.Text = "About " + Properties.Resources.RTTM_LONG_NAME;
            this.Icon = Properties.Resources.RTT_MANAGER_ICON;
            this.ClientSize = new Size(400, 200);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;

            Label labelVersion = new Label { Dock = DockStyle.Top, Height = 50, Padding = new Padding(10), Name = "labelVersion" };
            // The release string is passed to the format as its first argument and the version as
            // its second.
            labelVersion.Text = Properties.Resources.RTTM_LONG_NAME + Environment.NewLine
                + string.Format(Properties.Resources.SPLASH_VERSION, Information.GetReleaseStringFromInstallationSet(), Information.GetVersion());

            Button buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button buttonDisclaimer = new Button { Text = "&Disclaimer...", AutoSize = true };
            buttonDisclaimer.Click += new EventHandler(this.buttonDisclaimer_Click);
            // With right-to-left flow, the first control added sits at the right edge, so OK ends
            // up rightmost and Disclaimer to its left.
            FlowLayoutPanel panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            panelButtons.Controls.Add(buttonOk);
            panelButtons.Controls.Add(buttonDisclaimer);
            this.AcceptButton = buttonOk;

            // Docked controls are laid out from the end of the collection backwards. The button
            // row, added last, takes the bottom first; the label then takes the top; and the about
            // control, added first, fills what is left. Reordering these Add calls changes the
            // layout.
            aboutControl.Dock = DockStyle.Fill;
            this.Controls.Add(aboutControl);
            this.Controls.Add(labelVersion);
            this.Controls.Add(panelButtons);
        }

        /// <summary>
        /// Shows the disclaimer in its about mode; its checkbox decides whether it shows at the next start.
        /// </summary>
        private void buttonDisclaimer_Click(object sender, EventArgs e)
        {
            // ShowDialog does not dispose a form when it closes, so the using block releases it.
            using (DisclaimerForm disclaimerForm = new DisclaimerForm())
            {
                disclaimerForm.ShowDialog(true);
            }
        }
    }
}

/*
 * Wraps any plugin control in a modal dialog sized to it, with Close and Help buttons at the
 * bottom. The Help button and F1 both open the same help topic. That topic comes from HelpId,
 * which has to be set after construction and before the user asks for help.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    /// <summary>
    /// Dialog around a plugin control. Its help button and F1 open the topic HelpId of the RTT help.
    /// </summary>
    public class BlankForm : Form
    {
        public BlankForm(UserControl control, UserControlType type)
        {
            this.Name = "BlankForm" + type;
            this.Icon = Properties.Resources.RTT_MANAGER_ICON;
            // The client area is the control's size plus 20 in width and 55 in height, of which
            // the button row takes 35; a 300 by 200 control gives 320 by 255.
            this.ClientSize = new Size(control.Width + 20, control.Height + 55);
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;

            Button buttonClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            Button buttonHelp = new Button { Text = "Help" };
            buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            FlowLayoutPanel panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            panelButtons.Controls.Add(buttonClose);
            panelButtons.Controls.Add(buttonHelp);
            // Esc presses Close, whose Cancel result ends the modal dialog.
            this.CancelButton = buttonClose;

            control.Dock = DockStyle.Fill;
            this.Controls.Add(control);
            this.Controls.Add(panelButtons);
            this.HelpRequested += new HelpEventHandler(this.BlankForm_HelpRequested);
        }

        /// <summary>
        /// Topic of the RTT help for this dialog.
        /// </summary>
        public int HelpId { get; set; }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpAdapter.ShowHelp(Properties.Resources.HELP_FILE_RTT, this.HelpId);
        }

        private void BlankForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp(Properties.Resources.HELP_FILE_RTT, this.HelpId);
            // Marking the event handled keeps it from being passed on to the parent control.
            hlpevent.Handled = true;
        }
    }
}

/*
 * Hosts the plugin's sequence creation control in a fixed modal dialog, above it a drop-down of
 * the recent files read from configuration slots 1 to 10. Picking an entry loads that slot's file,
 * missing-module flag, channel, priority and description into the control. OK runs the creation as
 * a LongLastingJob behind a progress dialog. Only when that succeeds does it shift the stored
 * slots down, write the control's current options into slot 1 and close with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    /// <summary>
    /// Dialog around the plugin's create-sequence control for one board. It offers the recent
    /// files and stores a created sequence as the most recent one.
    /// </summary>
    public class CreateSequenceForm : Form
    {
        /// <summary>
        /// Number of recent files kept in the torneTec configuration file.
        /// </summary>
        private const int RecentFileCount = 10;

        private readonly CreateSequenceControl createSequenceControl;
        private readonly string boardName;
        private readonly BoardType boardType;
        private readonly string[] modulePaths;
        private readonly ComboBox comboBoxRecentFiles = new ComboBox();

        /// <summary>
        /// The recent file index (1-10) of each entry of the combo box.
        /// </summary>
        private readonly List<int> recentFileIndexes = new List<int>();

        public CreateSequenceForm(UserControl createSequenceControl, string boardName, BoardType boardType, string[] modulePaths)
        {
            // The cast throws InvalidCastException when the given control is not a
            // CreateSequenceControl.
            this.createSequenceControl = (CreateSequenceControl)createSequenceControl;
            this.boardName = boardName;
            this.boardType = boardType;
            this.modulePaths = modulePaths;

            this.Text = "Create Sequence - " + boardName;
            this.Icon = Properties.Resources.RTT_MANAGER_ICON;
            this.ClientSize = new Size(460, 290);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;

            // recent files
            this.comboBoxRecentFiles.Dock = DockStyle.Top;
            this.comboBoxRecentFiles.DropDownStyle = ComboBoxStyle.DropDownList;
            // Slots that can't be read or hold an empty file name are skipped, so combo positions
            // and slot numbers can differ. With slot 2 empty, combo entry 1 is slot 3, which
            // recentFileIndexes records.
            for (int i = 1; i <= RecentFileCount; i++)
            {
                string recentFile, channel, description;
                bool ignoreMissingModule;
                int priority;
                if (ConfigurationAdapter.ReadRecentFile(i, out recentFile, out ignoreMissingModule, out channel, out priority, out description) && recentFile != string.Empty)
                {
                    this.comboBoxRecentFiles.Items.Add(recentFile);
                    this.recentFileIndexes.Add(i);
                }
            }
            this.comboBoxRecentFiles.SelectedIndexChanged += new EventHandler(this.comboBoxRecentFiles_SelectedIndexChanged);

            // OK has no DialogResult, so the dialog stays open unless buttonOk_Click closes it
            // after a successful creation.
            Button buttonOk = new Button { Text = "OK" };
            buttonOk.Click += new EventHandler(this.buttonOk_Click);
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Controls.Add(buttonOk);
            this.AcceptButton = buttonOk;
            this.CancelButton = buttonCancel;

            // Docking runs from the last added control back. The button row takes the bottom, the
            // label the top, the combo box the strip under the label, and the creation control
            // fills the rest.
            this.createSequenceControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.createSequenceControl);
            this.Controls.Add(this.comboBoxRecentFiles);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = "Recent files:", Height = 18 });
            this.Controls.Add(panelButtons);
        }

        /// <summary>
        /// Fills the control with the options stored for the chosen recent file.
        /// </summary>
        private void comboBoxRecentFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            string recentFile, channel, description;
            bool ignoreMissingModule;
            int priority;
            // The slot number comes from the list built in the constructor, and the result of this
            // read is not checked.
            ConfigurationAdapter.ReadRecentFile(this.recentFileIndexes[this.comboBoxRecentFiles.SelectedIndex], out recentFile, out ignoreMissingModule, out channel, out priority, out description);
            this.createSequenceControl.SequenceFile = recentFile;
            this.createSequenceControl.IgnoreMissingModule = ignoreMissingModule;
            this.createSequenceControl.SequenceChannel = channel;
            this.createSequenceControl.Priority = priority;
            this.createSequenceControl.Description = description;
        }

        /// <summary>
        /// Without a file the dialog stays open. Otherwise the sequence is created, and once created
        /// it becomes recent file 1 and the older ones move down one.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.createSequenceControl.SequenceFile))
            {
                MessageBox.Show(this, Properties.Resources.ERR_NO_FILE_SELECTED, Properties.Resources.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // created is set on the worker thread but read only after Start, which joins that
            // thread, so its value is final by then. If CreateSequence throws, created stays
            // false, Start reports the exception, and the dialog stays open for another try.
            bool created = false;
            LongLastingJob job = new LongLastingJob(() =>
            {
                this.createSequenceControl.CreateSequence(this.boardName, this.boardType, this.modulePaths);
                created = true;
            }, LongLastingJob.NoOp, true, Properties.Resources.PROGRESS_PLEASE_WAIT, Properties.Resources.PROGRESS_CREATING_SEQ);
            job.Start();

            if (created)
            {
                // Going from slot 9 down to slot 1 copies each slot into the next before that slot
                // is overwritten, so slot 10's old entry drops out. With slots 1 to 10 holding A
                // to J, slots 2 to 10 end up holding A to I. A slot that can't be read leaves the
                // next one unchanged. A file already in the list is not removed, so it can then
                // occupy two slots.
                for (int i = RecentFileCount - 1; i >= 1; i--)
                {
                    string recentFile, channel, description;
                    bool ignoreMissingModule;
                    int priority;
                    if (ConfigurationAdapter.ReadRecentFile(i, out recentFile, out ignoreMissingModule, out channel, out priority, out description))
                    {
                        ConfigurationAdapter.WriteRecentFile(i + 1, recentFile, ignoreMissingModule, channel, priority, description);
                    }
                }
                ConfigurationAdapter.WriteRecentFile(1, this.createSequenceControl.SequenceFile, this.createSequenceControl.IgnoreMissingModule,
                    this.createSequenceControl.SequenceChannel, this.createSequenceControl.Priority, this.createSequenceControl.Description);
                // Setting DialogResult on a modal form already ends it; Close follows.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
    }
}

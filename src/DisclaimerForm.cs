using System;
using System.Drawing;
using System.Windows.Forms;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    /// <summary>
    /// DisclaimerForm window
    /// </summary>
    public class DisclaimerForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Button to accept the disclaimer
        /// </summary>
        private Button buttonAccept;

        /// <summary>
        /// Button to decline the disclaimer
        /// </summary>
        private Button buttonDecline;

        /// <summary>
        /// CheckBox to show the disclaimer during start-up
        /// </summary>
        private CheckBox checkBox;

        /// <summary>
        /// RichTextBox with the disclaimer text
        /// </summary>
        private RichTextBox richTextBox;

        /// <summary>
        /// PictureBox with the disclaimer icon
        /// </summary>
        private PictureBox pictureBox;

        /// <summary>
        /// Default constructor method
        /// </summary>
        public DisclaimerForm()
        {
            // Required for designer support.
            this.InitializeComponent();

            // Set the icon and the disclaimer text.
            this.Icon = Properties.Resources.RTT_MANAGER_ICON;
            this.richTextBox.Rtf = Properties.Resources.RealTimeTesting_Disclaimer;

            // Accept and the checkbox stay disabled until the text has been scrolled to the end,
            // or fits without scrolling.
            this.checkBox.Enabled = false;
            this.buttonAccept.Enabled = false;
        }

        /// <summary>
        /// Event handler for the Accept button. Set the CheckBox checked state to be stored and allows the Plugin to be loaded.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">Event data.</param>
        private void buttonAccept_Click(object sender, System.EventArgs e)
        {
            // An unchecked "always show" box returns Yes, and ShowDialog then stores acceptance
            // for this version. A checked box returns Ignore, so startup continues but nothing is
            // stored.
            if (!this.checkBox.Checked)
            {
                this.DialogResult = DialogResult.Yes;
            }
            else
            {
                this.DialogResult = DialogResult.Ignore;
            }

            this.Close();
        }

        /// <summary>
        /// Event handler for the Decline button. Did not allow the Plugin to be started.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">Event data.</param>
        private void buttonDecline_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        /// <summary>
        /// Fires if this windows has been resized. Windows toggled to or from maximize or minimize
        /// results into a resized window.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">Event data.</param>
        private void DisclaimerForm_Resize(object sender, System.EventArgs e)
        {
            SCROLLINFO vScrollInfo = NativeMethods.GetScrollInfo(this.richTextBox, NativeMethods.SB_VERT);
            // A maximized window, or a scroll range smaller than the box height, enables
            // acceptance without any scrolling.
            if (FormWindowState.Maximized == this.WindowState || vScrollInfo.Max < this.richTextBox.Height)
            {
                this.checkBox.Enabled = true;
                this.buttonAccept.Enabled = true;
            }
        }

        /// <summary>
        /// Fires if vertical scroll was taken.
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">Event data.</param>
        private void richTextBox_VScroll(object sender, EventArgs e)
        {
            SCROLLINFO vScrollInfo = NativeMethods.GetScrollInfo(this.richTextBox, NativeMethods.SB_VERT);
            // Any position within one control height of the scroll maximum counts as the end. For
            // example, with Max 900 and Height 311, any Pos of 589 or more enables Accept.
            if (vScrollInfo.Pos >= (vScrollInfo.Max - this.richTextBox.Height))
            {
                this.checkBox.Enabled = true;
                this.buttonAccept.Enabled = true;
            }
        }

        /// <summary>
        /// This method returns true if this form should be opened.
        /// </summary>
        /// <param name="aboutDialog">If true, this is called from about dialog</param>
        /// <returns>Should this form be opened?</returns>
        public bool ShowDialog(bool aboutDialog = false)
        {
            bool success = false;

            bool userHadAccepted = false;
            System.Version rttVersion = Information.GetVersion();
            // Without a version the form is never shown and the method returns false.
            if (rttVersion != null)
            {
                // check if the disclaimer has been accepted before
                userHadAccepted = ConfigurationAdapter.CheckDisclaimerAccept(rttVersion);

                if (aboutDialog)
                {
                    // show this form at least once
                    this.ShowInTaskbar = false;
                    this.StartPosition = FormStartPosition.CenterParent;
                    this.buttonAccept.Enabled = false;
                    this.buttonAccept.Visible = false;
                    this.checkBox.Enabled = true;
                    // In about mode the decline button only closes the form. Its No result is
                    // ignored, and the method returns true.
                    this.buttonDecline.Text = "OK";

                    // toggle checkbox depending on the setting, but always show the warning after the about dialogs opens
                    if (userHadAccepted)
                    {
                        // In about mode the checkbox shows the inverse of the stored acceptance:
                        // an accepted version starts unchecked.
                        this.checkBox.Checked = false;
                    }
                    else
                    {
                        this.checkBox.Checked = true;
                    }

                    base.ShowDialog();

                    // After closing, an unchecked box stores the current version. A checked box
                    // stores an empty Id, so the warning appears again at the next start.
                    if (!this.checkBox.Checked)
                    {
                        // write the new value to disclaimer registry settings
                        ConfigurationAdapter.WriteCurrentRTTMInstallation(rttVersion);
                    }
                    else
                    {
                        // write the new value to disclaimer registry settings
                        ConfigurationAdapter.WriteCurrentRTTMInstallation(null);
                    }

                    success = true;
                }
                else if (!userHadAccepted)
                {
                    // Decline returns No, and that result, like any other besides Yes or Ignore,
                    // stops startup.
                    switch (base.ShowDialog())
                    {
                        case DialogResult.Yes:
                        {
                            // write the new value to disclaimer registry settings
                            ConfigurationAdapter.WriteCurrentRTTMInstallation(rttVersion);
                            success = true;
                            break;
                        }

                        case DialogResult.Ignore:
                        {
                            // continue startup
                            success = true;
                            break;
                        }

                        default:
                        {
                            // stop and kill startup
                            success = false;
                            break;
                        }
                    }
                }
                else
                {
                    // the disclaimer has been accepted before
                    success = true;
                }
            }

            return success;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonAccept = new Button();
            this.buttonDecline = new Button();
            this.checkBox = new CheckBox();
            this.richTextBox = new RichTextBox();
            this.pictureBox = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox).BeginInit();
            this.SuspendLayout();

            // buttonAccept
            this.buttonAccept.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonAccept.Enabled = false;
            this.buttonAccept.Location = new Point(354, 329);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new Size(75, 23);
            this.buttonAccept.TabIndex = 2;
            this.buttonAccept.Text = "&Accept";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);

            // buttonDecline
            this.buttonDecline.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonDecline.Location = new Point(435, 329);
            this.buttonDecline.Name = "buttonDecline";
            this.buttonDecline.Size = new Size(75, 23);
            this.buttonDecline.TabIndex = 1;
            this.buttonDecline.Text = "&Decline";
            this.buttonDecline.UseVisualStyleBackColor = true;
            this.buttonDecline.Click += new System.EventHandler(this.buttonDecline_Click);

            // checkBox
            this.checkBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkBox.AutoSize = true;
            this.checkBox.Checked = true;
            this.checkBox.CheckState = CheckState.Checked;
            this.checkBox.Enabled = false;
            this.checkBox.Location = new Point(12, 333);
            this.checkBox.Name = "checkBox";
            this.checkBox.Size = new Size(216, 17);
            this.checkBox.TabIndex = 3;
            this.checkBox.Text = "Always &show this warning during start-up";
            this.checkBox.UseVisualStyleBackColor = true;

            // richTextBox
            this.richTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.richTextBox.BackColor = Color.White;
            this.richTextBox.Location = new Point(53, 12);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.richTextBox.Size = new Size(457, 311);
            this.richTextBox.TabIndex = 0;
            this.richTextBox.Text = "";
            this.richTextBox.VScroll += new System.EventHandler(this.richTextBox_VScroll);

            // pictureBox
            this.pictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.pictureBox.Image = Properties.Resources.DISCLAIMER_ICON;
            this.pictureBox.Location = new Point(12, 140);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(35, 34);
            this.pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox.TabIndex = 4;
            this.pictureBox.TabStop = false;

            // DisclaimerForm
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(522, 386);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.buttonDecline);
            this.Controls.Add(this.buttonAccept);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(538, 402);
            this.Name = "DisclaimerForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Real-Time Test Manager Disclaimer";
            this.Resize += new System.EventHandler(this.DisclaimerForm_Resize);
            ((System.ComponentModel.ISupportInitialize)this.pictureBox).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

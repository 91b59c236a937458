using DevExpress.XtraSplashScreen;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    public class SplashscreenForm : SplashScreen
    {
        private IContainer? components = null;
        private Panel panel;
        private Label labelVersion;
        private Label labelBuild;
        private Label labelCopyright;
        private Label labelLoading;

        public SplashscreenForm()
        {
            InitializeComponent();
            this.Icon = Properties.Resources.RTT_MANAGER_ICON;

            String version = Information.GetVersionStringFromInstallationSet();
            String release = Information.GetReleaseStringFromInstallationSet();

            // SPLASH_VERSION is used as a format string, with release as argument {0} and version
            // as {1}.
            this.labelVersion.Text = String.Format(Properties.Resources.SPLASH_VERSION, release, version);
            this.labelCopyright.Text = Properties.Resources.SPLASH_COPYRIGHT;
            // The build label is blanked at run time, whatever text the resources gave it.
            this.labelBuild.Text = String.Empty;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, and only if it exists; the
            // base class is always called.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashscreenForm));
            this.panel = new System.Windows.Forms.Panel();
            this.labelLoading = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelBuild = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.panel, "panel");
            this.panel.BackgroundImage = Properties.Resources.SPLASHSCREEN_IMAGE;
            this.panel.Controls.Add(this.labelLoading);
            this.panel.Controls.Add(this.labelCopyright);
            this.panel.Controls.Add(this.labelBuild);
            this.panel.Controls.Add(this.labelVersion);
            this.panel.Name = "panel";

            this.labelLoading.BackColor = Color.Transparent;
            resources.ApplyResources(this.labelLoading, "labelLoading");
            this.labelLoading.ForeColor = Color.White;
            this.labelLoading.Name = "labelLoading";

            resources.ApplyResources(this.labelCopyright, "labelCopyright");
            this.labelCopyright.BackColor = Color.Transparent;
            this.labelCopyright.ForeColor = Color.FromArgb(114, 151, 206);
            this.labelCopyright.Name = "labelCopyright";

            this.labelBuild.BackColor = Color.Transparent;
            resources.ApplyResources(this.labelBuild, "labelBuild");
            this.labelBuild.ForeColor = Color.White;
            this.labelBuild.Name = "labelBuild";

            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.BackColor = Color.Transparent;
            this.labelVersion.ForeColor = Color.White;
            this.labelVersion.Name = "labelVersion";

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashscreenForm";
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}

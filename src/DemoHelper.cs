using System;
using System.IO;
using System.Windows.Forms;
using System.IO.Compression;
using torneTec.Common.Configuration;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    /// <summary>
    /// This is a helper class for the unzipping of the demo content.
    /// </summary>
    public class DemoHelper
    {
        /// <summary>
        /// The demos directory of the installation
        /// </summary>
        private DirectoryInfo sourceDirectory;

        /// <summary>
        /// The default Real-Time Testing demos directory resp. sample experiments directory
        /// </summary>
        private DirectoryInfo targetDirectory;

        /// <summary>
        /// RTT-Manager Plugin instance
        /// </summary>
        private Plugin.Implementation.Plugin plugin;

        /// <summary>
        /// Constructor method of DemoHelper that encapsulates unzip demo functionality that is required for Real-Time Testing
        /// </summary>
        public DemoHelper(Plugin.Implementation.Plugin plugin)
        {
            this.plugin = plugin;
            EnvironmentAccessor env = new EnvironmentAccessor();
            // The demos folder is resolved relative to the product root, one level up.
            string sourcePath = Path.Combine(env.ProductRoot, @"..\Demos"); // we'll get the file from ProductRoot.
            sourceDirectory = new DirectoryInfo(sourcePath);

            string pathWithDemos = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            // The release string is part of the path, so each release gets its own demos folder.
            // When no release is found, the fallback value from Information is used here.
            pathWithDemos = Path.Combine(pathWithDemos, @"torneTec\Real-Time Testing", Information.GetReleaseStringFromInstallationSet());
            targetDirectory = new DirectoryInfo(pathWithDemos);
        }

        /// <summary>
        /// Gets the demos directory of the installation
        /// </summary>
        public DirectoryInfo SourceDirectory
        {
            get
            {
                return sourceDirectory;
            }
        }

        /// <summary>
        /// Gets the default Real-Time Testing demos directory resp. sample experiments directory
        /// </summary>
        public DirectoryInfo TargetDirectory
        {
            get
            {
                return targetDirectory;
            }
        }

        /// <summary>
        /// Shows a dialog for unzipping the demos in the target directory and starts unzipping action.
        /// </summary>
        /// <returns>True if the demos should be unzipped. False if the unzip action was aborted.</returns>
        public bool UnzipDemos()
        {
            bool experimentsExist = false;
            DialogResult zipDemosResult = DialogResult.None;
            if (Directory.Exists(this.TargetDirectory.FullName))
            {
                string[] files = System.IO.Directory.GetFiles(this.TargetDirectory.FullName);
                string[] dirs = System.IO.Directory.GetDirectories(this.TargetDirectory.FullName);
                // Any file or subfolder counts as existing content, and that selects the
                // Yes/No/Cancel prompt instead of OK/Cancel.
                if ((files.Length > 0) || (dirs.Length > 0))
                {
                    experimentsExist = true;
                }
            }

            if (experimentsExist)
            {
                zipDemosResult = MessageBox.Show(string.Format(Properties.Resources.DLG_UNZIP_DEMOS_3, Environment.NewLine, this.TargetDirectory.FullName),
                                                 Properties.Resources.RTTM_LONG_NAME, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            }
            else
            {
                zipDemosResult = MessageBox.Show(string.Format(Properties.Resources.DLG_UNZIP_DEMOS_2, Environment.NewLine, this.TargetDirectory.FullName),
                                                 Properties.Resources.RTTM_LONG_NAME, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            }

            // No, Cancel and a closed box all fall through and return false.
            switch (zipDemosResult)
            {
                case DialogResult.Yes:
                case DialogResult.OK:
                    {
                        LongLastingJob longLastingJob = new LongLastingJob(new LongLastingJob.VoidMethod(this.StartUnzip), new LongLastingJob.VoidMethod(LongLastingJob.NoOp), true, Properties.Resources.PROGRESS_PLEASE_WAIT, Properties.Resources.PROGRESS_EXTRACTING_DEMOS);
                        longLastingJob.Start();
                        // True means the job was started, not that the copy succeeded. Copy errors
                        // are only logged.
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Shows a dialog for confirmation, if upzip demos should be done during start-up and starts unzipping action.
        /// </summary>
        /// <returns>True if the demos should be unzipped on startup. False if the unzip action was aborted.</returns>
        public bool UnzipDemosOnStartup()
        {
            bool success = false;
            bool experimentsExist = false;
            DialogResult zipDemosResult = DialogResult.None;
            // The startup prompt appears only while the stored configuration flag is set.
            if (ConfigurationAdapter.ReadUnzipDemosOnStart())
            {
                if (Directory.Exists(this.TargetDirectory.FullName))
                {
                    string[] files = System.IO.Directory.GetFiles(this.TargetDirectory.FullName);
                    string[] dirs = System.IO.Directory.GetDirectories(this.TargetDirectory.FullName);
                    if ((files.Length > 0) || (dirs.Length > 0))
                    {
                        experimentsExist = true;
                    }
                }

                if (experimentsExist)
                {
                    zipDemosResult = MessageBox.Show(string.Format(Properties.Resources.DLG_UNZIP_DEMOS_3, Environment.NewLine, this.TargetDirectory.FullName),
                                                     Properties.Resources.RTTM_LONG_NAME, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                else
                {
                    // This message takes the version as an extra format argument, so its
                    // placeholders differ from the prompt in UnzipDemos.
                    zipDemosResult = MessageBox.Show(string.Format(Properties.Resources.DLG_UNZIP_DEMOS, Properties.Resources.VERSION, Environment.NewLine, this.TargetDirectory.FullName),
                                                     Properties.Resources.RTTM_LONG_NAME, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                }

                if ((DialogResult.Yes == zipDemosResult) || (DialogResult.OK == zipDemosResult))
                {
                    LongLastingJob longLastingJob = new LongLastingJob(new LongLastingJob.VoidMethod(this.StartUnzip), new LongLastingJob.VoidMethod(LongLastingJob.NoOp), true, Properties.Resources.PROGRESS_PLEASE_WAIT, Properties.Resources.PROGRESS_EXTRACTING_DEMOS);
                    longLastingJob.Start();
                    success = true;
                }

                // The flag is cleared whatever the user answered, so the startup prompt is offered
                // only once.
                ConfigurationAdapter.WriteUnzipDemosOnStart(false);
            }

            return success;
        }

        /// <summary>
        /// Starts unzipping action.
        /// </summary>
        public void StartUnzip()
        {
            this.CopyAndUnzipFolder(this.SourceDirectory, this.TargetDirectory);
        }

        /// <summary>
        /// Opens Windows Explorer to view the target folder
        /// </summary>
        public void ExploreDemosFolder()
        {
            string demosFolder = this.TargetDirectory.FullName;
            if (Directory.Exists(demosFolder))
            {
                System.Diagnostics.Process.Start("explorer.exe", demosFolder);
            }
        }

        /// <summary>
        /// Copies a source folder to a target folder and unzips the included physical model
        /// </summary>
        /// <param name="source">Source folder</param>
        /// <param name="target">Target folder</param>
        /// <returns>True if the files have been extracted successfully.</returns>
        private bool CopyAndUnzipFolder(DirectoryInfo source, DirectoryInfo target, bool unzipFiles = true)
        {
            bool success = true;

            try
            {
                // A target folder named exactly "SampleExperiments" turns extraction off. The flag
                // is passed down the recursion, so archives anywhere beneath it are only copied,
                // never unpacked.
                if (target.Name.Equals("SampleExperiments"))
                {
                    unzipFiles = false;
                }

                if (!Directory.Exists(target.FullName))
                {
                    Directory.CreateDirectory(target.FullName);
                }

                foreach (FileInfo fi in source.GetFiles())
                {
                    string targetFilePath = Path.Combine(target.FullName, fi.Name);
                    // Existing files in the target are overwritten. Files that exist only in the
                    // target are left in place.
                    fi.CopyTo(targetFilePath, true);
                    // The extension is lowered before the comparison, so ".ZIP" also matches,
                    // provided the resource value is lower case.
                    if (unzipFiles && (Path.GetExtension(targetFilePath).ToLower() == Properties.Resources.FILE_EXT_ZIP))
                    {
                        // Archives unpack into the same folder they were copied to, overwriting
                        // existing files, so their entries end up next to the archive.
                        using (ZipArchive archive = ZipFile.OpenRead(targetFilePath))
                        {
                            foreach (ZipArchiveEntry entry in archive.Entries)
                            {
                                string entryPath = Path.GetFullPath(Path.Combine(target.FullName, entry.FullName));
                                // Like ZipFile.ExtractToDirectory, an entry that leads outside the folder is refused.
                                if (!entryPath.StartsWith(target.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
                                {
                                    throw new IOException(string.Format("The entry {0} lies outside the folder {1}.", entry.FullName, target.FullName));
                                }
                                Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                                if (entry.Name.Length > 0)
                                {
                                    entry.ExtractToFile(entryPath, true);
                                }
                            }
                        }
                    }
                }

                foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
                {
                    DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                    // A failing subfolder makes the overall result false, but its sibling folders
                    // are still processed.
                    if (!this.CopyAndUnzipFolder(diSourceSubDir, nextTargetSubDir, unzipFiles))
                    {
                        success = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception skips the rest of this folder's files and subfolders. It is logged
                // through the plugin rather than rethrown, so the caller only sees the false
                // result.
                success = false;
                string logMessage = string.Format(Properties.Resources.ERR_EXTRACTING_DEMOS, Environment.NewLine, ex.Message);
                this.plugin.FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.Error, Properties.Resources.RTTM_LONG_NAME, DateTime.Now, string.Empty, string.Empty, logMessage));
            }

            return success;
        }
    }
}

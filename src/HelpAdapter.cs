using System;
using System.Diagnostics;
using System.IO;

using torneTec.Common.MessageHandler;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    /// <summary>
    /// Opens the pages and folders of the torneTec help with the system's viewer, through Explorer as
    /// the demos folder is opened. Each help file is a folder below the help desk path; a topic is a
    /// page "topic.html" in it.
    /// </summary>
    public static class HelpAdapter
    {
        /// <summary>
        /// Start page of a help file.
        /// </summary>
        private const string StartPage = "index";

        /// <summary>
        /// Folder of the PDF files below the help desk path.
        /// </summary>
        private const string PdfFolder = "PDF";

        /// <summary>
        /// Shows the start page of the RTT help.
        /// </summary>
        public static void ShowHelp()
        {
            ShowHelp(Properties.Resources.HELP_FILE_RTT, StartPage);
        }

        public static void ShowHelp(string file, int topic)
        {
            ShowHelp(file, topic.ToString());
        }

        public static void ShowHelp(string file, string topic)
        {
            string folder;
            if (ConfigurationAdapter.ReadHelpDeskPath(out folder, file))
            {
                Open(Path.Combine(folder, topic + ".html"));
            }
        }

        /// <summary>
        /// Shows the folder of the PDF files.
        /// </summary>
        public static void ShowPdfFiles()
        {
            string folder;
            if (ConfigurationAdapter.ReadHelpDeskPath(out folder, PdfFolder))
            {
                Open(folder);
            }
        }

        /// <summary>
        /// A page or folder that can't be opened is reported through the message service.
        /// </summary>
        private static void Open(string path)
        {
            try
            {
                Process.Start("explorer.exe", "\"" + path + "\"");
            }
            catch (Exception ex)
            {
                MessageHelper.Instance.SubmitMessage(ex, Severity.Error, DialogFormat.Modal, MessageHelper.Instance.SubmitMessage(path, Severity.Error, DialogFormat.Modal, null));
            }
        }
    }
}

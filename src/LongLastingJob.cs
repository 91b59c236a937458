using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using torneTec.Common.MessageHandler;

namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    /// <summary>
    /// Runs a piece of work off the UI thread while a modal progress dialog shows what is done.
    /// </summary>
    public class LongLastingJob
    {
        public delegate void VoidMethod();

        private readonly VoidMethod work;
        private readonly VoidMethod finished;
        private readonly bool showProgress;
        private readonly string caption;
        private readonly string text;

        /// <summary>
        /// Creates a job.
        /// </summary>
        /// <param name="work">The work, run on a worker thread.</param>
        /// <param name="finished">Run on the calling thread once the work is done.</param>
        /// <param name="showProgress">If true, a modal progress dialog shows while the work runs.</param>
        /// <param name="caption">Caption of the progress dialog.</param>
        /// <param name="text">Text of the progress dialog.</param>
        public LongLastingJob(VoidMethod work, VoidMethod finished, bool showProgress, string caption, string text)
        {
            this.work = work;
            this.finished = finished;
            this.showProgress = showProgress;
            this.caption = caption;
            this.text = text;
        }

        /// <summary>
        /// Does nothing; the finished method of a job that needs none.
        /// </summary>
        public static void NoOp()
        {
        }

        /// <summary>
        /// Runs the work and then the finished method, and returns after both. An exception in the work is
        /// submitted to the message service, so it reaches the log and does not end the program.
        /// </summary>
        public void Start()
        {
            Exception error = null;
            Form dialog = null;
            if (showProgress)
            {
                dialog = new Form();
                dialog.Text = caption;
                dialog.ClientSize = new Size(360, 80);
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.ControlBox = false;
                dialog.ShowInTaskbar = false;
                dialog.Controls.Add(new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee });
                dialog.Controls.Add(new Label { Dock = DockStyle.Fill, Padding = new Padding(10), Text = text });
            }

            Thread thread = new Thread(() =>
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    dialog?.BeginInvoke(new MethodInvoker(dialog.Close));
                }
            });

            if (dialog != null)
            {
                using (dialog)
                {
                    // The work starts once the dialog shows, so that it can be closed from the worker.
                    dialog.Shown += (sender, e) => thread.Start();
                    dialog.ShowDialog();
                }
            }
            else
            {
                thread.Start();
            }
            thread.Join();

            if (error != null)
            {
                MessageHelper.Instance.SubmitMessage(error, Severity.Error, DialogFormat.Modal, MessageHelper.Instance.SubmitMessage(text, Severity.Error, DialogFormat.Modal, null));
            }

            finished();
        }
    }
}

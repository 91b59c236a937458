// Stand-in for the test manager's Plugin assembly: the log view, the sequence area, the create-sequence and
// general-properties pages and the about page, with sequences connected to the simulated platform.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using torneTec.Common.Configuration;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    public class Plugin : IDisposable
    {
        internal const string ModuleName = "Real-Time Testing Plugin";
        private readonly LogViewControl logViewControl = new LogViewControl();
        private readonly SequenceControl sequenceControl = new SequenceControl();

        public Plugin(bool standalone)
        {
        }

        public event EventHandler<LogMessageEventArgs> NewLogMessageEvent;

        public void FireNewLogMessageEvent(object sender, LogMessageEventArgs e)
        {
            NewLogMessageEvent?.Invoke(sender, e);
        }

        private void Log(LogLevel level, string board, string message)
        {
            FireNewLogMessageEvent(this, new LogMessageEventArgs(level, ModuleName, DateTime.Now, board, string.Empty, message));
        }

        public UserControl GetUserControl(UserControlType type)
        {
            switch (type)
            {
                case UserControlType.Log: return logViewControl;
                case UserControlType.Sequence: return sequenceControl;
                case UserControlType.CreateSequence: return new CreateSequenceControl(sequenceControl);
                case UserControlType.PluginRegistry: return new PluginRegistryControl();
                default: return new AboutControl();
            }
        }

        /// <summary>
        /// Connects the board's sequences to the simulated platform; it takes a moment, as a real download does.
        /// </summary>
        public void Connect(string boardName, BoardType boardType)
        {
            Thread.Sleep(500);
            sequenceControl.SetConnected(boardName, true);
            Log(LogLevel.Info, boardName, $"Connected to {boardName} ({boardType}).");
        }

        public void Disconnect(string boardName)
        {
            sequenceControl.SetConnected(boardName, false);
            Log(LogLevel.Info, boardName, $"Disconnected from {boardName}.");
        }

        public void Dispose()
        {
            NewLogMessageEvent = null;
        }

        internal static void OnUiThread(Control control, Action action)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }

        internal static ListView NewList(Control parent, params string[] columns)
        {
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            foreach (string column in columns)
            {
                list.Columns.Add(column, column == "Message" ? 500 : 110);
            }
            parent.Controls.Add(list);
            return list;
        }
    }

    public class LogViewControl : UserControl
    {
        private readonly ListView list;

        public LogViewControl()
        {
            list = Plugin.NewList(this, "Level", "Time", "Module", "Board", "Sequence", "Message");
        }

        public void CreateLogMessage(LogLevel level, string module, DateTime time, string board, string sequence, string message)
        {
            Plugin.OnUiThread(this, () =>
            {
                list.Items.Add(new ListViewItem(new[] { level.ToString(), time.ToString("HH:mm:ss"), module, board, sequence, message })).EnsureVisible();
            });
        }
    }

    public class SequenceControl : UserControl
    {
        private readonly ListView list;
        private readonly List<string[]> sequences = new List<string[]>();
        private readonly HashSet<string> connectedBoards = new HashSet<string>();

        public SequenceControl()
        {
            list = Plugin.NewList(this, "Board", "Sequence", "File", "Channel", "Priority", "Description", "State");
        }

        /// <summary>
        /// The boards that have sequences.
        /// </summary>
        public List<string> BoardNames
        {
            get
            {
                lock (sequences)
                {
                    return sequences.Select(s => s[0]).Distinct().ToList();
                }
            }
        }

        internal void Add(string[] sequence)
        {
            lock (sequences)
            {
                sequences.Add(sequence);
            }
            Plugin.OnUiThread(this, ShowSequences);
        }

        internal void SetConnected(string boardName, bool connected)
        {
            lock (sequences)
            {
                if (connected)
                {
                    connectedBoards.Add(boardName);
                }
                else
                {
                    connectedBoards.Remove(boardName);
                }
            }
            Plugin.OnUiThread(this, ShowSequences);
        }

        private void ShowSequences()
        {
            lock (sequences)
            {
                list.Items.Clear();
                foreach (string[] sequence in sequences)
                {
                    list.Items.Add(new ListViewItem(sequence.Concat(new[] { connectedBoards.Contains(sequence[0]) ? "Connected" : "Not connected" }).ToArray()));
                }
                foreach (string board in connectedBoards.Where(b => !sequences.Any(s => s[0] == b)))
                {
                    list.Items.Add(new ListViewItem(new[] { board, "", "", "", "", "", "Connected" }));
                }
            }
        }

        /// <summary>
        /// Disconnects every board and removes the sequences.
        /// </summary>
        public void CleanUp()
        {
            lock (sequences)
            {
                sequences.Clear();
                connectedBoards.Clear();
            }
            Plugin.OnUiThread(this, ShowSequences);
        }
    }

    /// <summary>
    /// The inputs of a new sequence. A sequence file lists, one a line, the modules that it uses; each must be in
    /// the file's folder or in a module path, unless missing modules are ignored.
    /// </summary>
    public class CreateSequenceControl : UserControl
    {
        private readonly SequenceControl sequenceControl;
        private readonly TextBox file = new TextBox { Width = 300 };
        private readonly CheckBox ignoreMissingModule = new CheckBox { Text = "Ignore missing module", AutoSize = true };
        private readonly TextBox channel = new TextBox { Width = 300 };
        private readonly NumericUpDown priority = new NumericUpDown { Minimum = 1, Maximum = 99, Value = 1 };
        private readonly TextBox description = new TextBox { Width = 300 };

        public CreateSequenceControl(SequenceControl sequenceControl)
        {
            this.sequenceControl = sequenceControl;
            Button browse = new Button { Text = "Browse..." };
            browse.Click += (sender, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        file.Text = dialog.FileName;
                    }
                }
            };
            Size = new Size(440, 190);
            Controls.Add(PropertyPage.Rows(new Label { Text = "Sequence file:", AutoSize = true }, file, browse, ignoreMissingModule,
                new Label { Text = "Sequence channel:", AutoSize = true }, channel, new Label { Text = "Priority:", AutoSize = true }, priority,
                new Label { Text = "Description:", AutoSize = true }, description));
        }

        public string SequenceFile { get => file.Text; set => file.Text = value; }
        public bool IgnoreMissingModule { get => ignoreMissingModule.Checked; set => ignoreMissingModule.Checked = value; }
        public string SequenceChannel { get => channel.Text; set => channel.Text = value; }
        public int Priority { get => (int)priority.Value; set => priority.Value = Math.Max(priority.Minimum, Math.Min(priority.Maximum, value)); }
        public string Description { get => description.Text; set => description.Text = value; }

        public void CreateSequence(string boardName, BoardType boardType, string[] modulePaths)
        {
            string[] folders = new[] { Path.GetDirectoryName(Path.GetFullPath(SequenceFile)) }.Concat(modulePaths).ToArray();
            foreach (string module in File.ReadAllLines(SequenceFile).Select(line => line.Trim()).Where(line => line.Length > 0))
            {
                if (!IgnoreMissingModule && !folders.Any(folder => File.Exists(Path.Combine(folder, module))))
                {
                    throw new FileNotFoundException($"The module {module} of the sequence was not found.", module);
                }
            }
            sequenceControl.Add(new[] { boardName, Path.GetFileNameWithoutExtension(SequenceFile), SequenceFile, SequenceChannel, Priority.ToString(), Description });
        }
    }

    /// <summary>
    /// The general properties that the test manager reads, under its own sections and value names.
    /// </summary>
    public class PluginRegistryControl : UserControl
    {
        private const string Section = "RealTimeTestManager";
        private const string ModulePathsSection = @"RealTimeTestManager\ModulePaths";
        private readonly CheckBox saveViewSettings = new CheckBox { Text = "Save view settings", AutoSize = true };
        private readonly CheckBox seekPlatforms = new CheckBox { Text = "Seek platforms on startup", AutoSize = true };
        private readonly CheckBox overrideSeekPlatforms = new CheckBox { Text = "Override the platforms' own search option", AutoSize = true };
        private readonly TextBox modulePaths = new TextBox { Multiline = true, Width = 400, Height = 80, ScrollBars = ScrollBars.Vertical };
        private readonly TextBox editorPath = new TextBox { Width = 400 };

        public PluginRegistryControl()
        {
            ReadSettings settings = new ReadSettings();
            saveViewSettings.Checked = settings.ReadString(Section, "SaveViewSettings", "false") == "true";
            seekPlatforms.Checked = settings.ReadString(Section, "SeekPlatformsOnStartup", "false") == "true";
            overrideSeekPlatforms.Checked = settings.ReadString(Section, "OverrideSeekPlatformsOnStartup", "false") == "true";
            IValueNames names = settings.GetValueNames(ModulePathsSection);
            modulePaths.Lines = Enumerable.Range(0, names.Count).Select(i => settings.ReadString(ModulePathsSection, names.Item(i), "")).ToArray();
            editorPath.Text = settings.ReadString(Section, "EditorPath", "");
            Button apply = new Button { Text = "Apply" };
            apply.Click += (sender, e) => Apply();
            Size = new Size(440, 260);
            Controls.Add(PropertyPage.Rows(saveViewSettings, seekPlatforms, overrideSeekPlatforms, new Label { Text = "Module paths (one a line):", AutoSize = true },
                modulePaths, new Label { Text = "Editor path:", AutoSize = true }, editorPath, apply));
        }

        public void Apply()
        {
            WriteSettings settings = new WriteSettings();
            settings.WriteString(Section, "SaveViewSettings", saveViewSettings.Checked ? "true" : "false");
            settings.WriteString(Section, "SeekPlatformsOnStartup", seekPlatforms.Checked ? "true" : "false");
            settings.WriteString(Section, "OverrideSeekPlatformsOnStartup", overrideSeekPlatforms.Checked ? "true" : "false");
            settings.ClearSection(ModulePathsSection);
            string[] paths = modulePaths.Lines.Where(line => line.Trim().Length > 0).ToArray();
            for (int i = 0; i < paths.Length; i++)
            {
                settings.WriteString(ModulePathsSection, i.ToString(), paths[i].Trim());
            }
            settings.WriteString(Section, "EditorPath", editorPath.Text);
            settings.Save();
        }
    }

    public class AboutControl : UserControl
    {
        public AboutControl()
        {
            Size = new Size(360, 60);
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = $"{Plugin.ModuleName}{Environment.NewLine}Version {Assembly.GetExecutingAssembly().GetName().Version}" });
        }
    }

    internal static class PropertyPage
    {
        public static Control Rows(params Control[] controls)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            panel.Controls.AddRange(controls);
            return panel;
        }
    }
}

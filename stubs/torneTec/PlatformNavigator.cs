// Stand-in for the test manager's PlatformNavigator assembly and for torneTec.PlatformManagement, which drives
// real hardware: a tree of the platforms registered in the settings (section PlatformNavigator\Platforms: one
// value a platform, naming its board type), each a simulated platform on which the user loads or unloads an
// application from the context menu.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.Configuration;
using torneTec.PlatformManagement.Automation;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;

namespace torneTec.PlatformManagement.Automation
{
    public enum ApplicationState { Unloaded, Loaded, Ready, Running }
}

namespace torneTec.RealTimeTesting.RealTimeTestManager.PlatformNavigator
{
    public enum ContextMenuCommandId { ConnectCommand, NewSequenceCommand }

    public class ContextMenuItemCommandInvokedEventArgs : EventArgs
    {
        public ContextMenuItemCommandInvokedEventArgs(ContextMenuCommandId id, string boardName, BoardType boardType)
        {
            ContextMenuCommandId = id;
            BoardName = boardName;
            BoardType = boardType;
        }

        public ContextMenuCommandId ContextMenuCommandId { get; }
        public string BoardName { get; }
        public BoardType BoardType { get; }
    }

    public class ApplicationStateChangedEventArgs : EventArgs
    {
        public ApplicationStateChangedEventArgs(ApplicationState state, string boardName, BoardType boardType)
        {
            ApplicationState = state;
            BoardName = boardName;
            BoardType = boardType;
        }

        public ApplicationState ApplicationState { get; }
        public string BoardName { get; }
        public BoardType BoardType { get; }
    }

    public class PlatformRemovedEventArgs : EventArgs
    {
        public PlatformRemovedEventArgs(string boardName)
        {
            BoardName = boardName;
        }

        public string BoardName { get; }
    }

    public class PlatformNavigator : UserControl
    {
        private const string Section = @"PlatformNavigator\Platforms";
        private const string ModuleName = "Platform Navigator";
        private readonly Form owner;
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, Name = "tree" };
        private readonly Dictionary<string, BoardType> platforms = new Dictionary<string, BoardType>();
        private readonly Dictionary<string, ApplicationState> applications = new Dictionary<string, ApplicationState>();

        public PlatformNavigator(Form owner)
        {
            this.owner = owner;
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(new ToolStripMenuItem("Connect", null, (s, e) => RaiseCommand(ContextMenuCommandId.ConnectCommand)) { Name = "Connect" });
            menu.Items.Add(new ToolStripMenuItem("New Sequence...", null, (s, e) => RaiseCommand(ContextMenuCommandId.NewSequenceCommand)) { Name = "NewSequence" });
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(new ToolStripMenuItem("Load Application", null, (s, e) => SetApplicationState(ApplicationState.Loaded)) { Name = "Load" });
            menu.Items.Add(new ToolStripMenuItem("Unload Application", null, (s, e) => SetApplicationState(ApplicationState.Unloaded)) { Name = "Unload" });
            menu.Opening += (s, e) =>
            {
                tree.SelectedNode = tree.GetNodeAt(tree.PointToClient(Cursor.Position)) ?? tree.SelectedNode;
                e.Cancel = SelectedPlatform == null;
            };
            tree.ContextMenuStrip = menu;
            Controls.Add(tree);
            InitializationSucceeded = ReadPlatforms();
        }

        public bool InitializationSucceeded { get; }

        public event EventHandler<ContextMenuItemCommandInvokedEventArgs> ContextMenuItemCommandInvokedEvent;
        public event EventHandler<ApplicationStateChangedEventArgs> ApplicationStateChangedEvent;
        public event EventHandler<LogMessageEventArgs> NewLogMessageEvent;
        public event EventHandler<PlatformRemovedEventArgs> PlatformRemovedEvent;

        private string SelectedPlatform => tree.SelectedNode?.Tag as string;

        private void Log(LogLevel level, string board, string message)
        {
            NewLogMessageEvent?.Invoke(this, new LogMessageEventArgs(level, ModuleName, DateTime.Now, board, string.Empty, message));
        }

        private void RaiseCommand(ContextMenuCommandId id)
        {
            string board = SelectedPlatform;
            ContextMenuItemCommandInvokedEvent?.Invoke(this, new ContextMenuItemCommandInvokedEventArgs(id, board, platforms[board]));
        }

        private void SetApplicationState(ApplicationState state)
        {
            string board = SelectedPlatform;
            applications[board] = state;
            ShowPlatforms();
            Log(LogLevel.Info, board, $"Application {state.ToString().ToLower()} on {board}.");
            ApplicationStateChangedEvent?.Invoke(this, new ApplicationStateChangedEventArgs(state, board, platforms[board]));
        }

        /// <summary>
        /// Reads the registered platforms; a board type that isn't known makes the configuration unreadable.
        /// </summary>
        private bool ReadPlatforms()
        {
            platforms.Clear();
            try
            {
                ReadSettings settings = new ReadSettings();
                IValueNames names = settings.GetValueNames(Section);
                for (int i = 0; i < names.Count; i++)
                {
                    platforms[names.Item(i)] = (BoardType)Enum.Parse(typeof(BoardType), settings.ReadString(Section, names.Item(i), ""));
                }
                return true;
            }
            catch (Exception ex)
            {
                platforms.Clear();
                Log(LogLevel.Error, string.Empty, "The platform configuration can't be read: " + ex.Message);
                return false;
            }
            finally
            {
                ShowPlatforms();
            }
        }

        private void WritePlatforms()
        {
            WriteSettings settings = new WriteSettings();
            settings.ClearSection(Section);
            foreach (KeyValuePair<string, BoardType> platform in platforms)
            {
                settings.WriteString(Section, platform.Key, platform.Value.ToString());
            }
            settings.Save();
        }

        private void ShowPlatforms()
        {
            tree.Nodes.Clear();
            TreeNode root = tree.Nodes.Add("Platforms");
            foreach (KeyValuePair<string, BoardType> platform in platforms)
            {
                applications.TryGetValue(platform.Key, out ApplicationState state);
                root.Nodes.Add(new TreeNode($"{platform.Key}: {state.ToString().ToLower()}") { Tag = platform.Key, Name = platform.Key });
            }
            root.Expand();
        }

        public void RefreshPlatformConfiguration()
        {
            if (ReadPlatforms())
            {
                Log(LogLevel.Info, string.Empty, $"Platform configuration refreshed: {platforms.Count} platform(s).");
            }
        }

        public void ShowRegisterPlatformDialog()
        {
            TextBox name = new TextBox { Width = 250 };
            ComboBox type = new ComboBox { Width = 250, DropDownStyle = ComboBoxStyle.DropDownList };
            type.Items.AddRange(Enum.GetValues(typeof(BoardType)).Cast<object>().Where(t => (BoardType)t != BoardType.None).ToArray());
            type.SelectedIndex = 0;
            Form dialog = Dialog("Register Platform", new Label { Text = "Name:", AutoSize = true }, name, new Label { Text = "Type:", AutoSize = true }, type);
            dialog.FormClosing += (s, e) =>
            {
                if (dialog.DialogResult == DialogResult.OK && name.Text.Trim().Length == 0)
                {
                    MessageBox.Show(dialog, "Please enter a name for the platform.", "Register Platform", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            };
            if (dialog.ShowDialog(owner) == DialogResult.OK)
            {
                platforms[name.Text.Trim()] = (BoardType)type.SelectedItem;
                WritePlatforms();
                ShowPlatforms();
                Log(LogLevel.Info, name.Text.Trim(), $"Platform {name.Text.Trim()} registered.");
            }
        }

        public void ShowManageRecentHardwareDialog()
        {
            ListBox list = new ListBox { Width = 250, Height = 120 };
            list.Items.AddRange(platforms.Keys.ToArray());
            Button remove = new Button { Text = "Remove" };
            remove.Click += (s, e) =>
            {
                if (list.SelectedItem is string board)
                {
                    platforms.Remove(board);
                    applications.Remove(board);
                    list.Items.Remove(board);
                    WritePlatforms();
                    ShowPlatforms();
                    Log(LogLevel.Info, board, $"Platform {board} removed.");
                    PlatformRemovedEvent?.Invoke(this, new PlatformRemovedEventArgs(board));
                }
            };
            Dialog("Manage Recent Platform Configuration", list, remove).ShowDialog(owner);
        }

        private static Form Dialog(string caption, params Control[] controls)
        {
            Form dialog = new Form { Text = caption, ClientSize = new Size(280, 220), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            panel.Controls.AddRange(controls);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            panel.Controls.Add(ok);
            panel.Controls.Add(cancel);
            dialog.AcceptButton = ok;
            dialog.CancelButton = cancel;
            dialog.Controls.Add(panel);
            return dialog;
        }

        public void Cleanup()
        {
            applications.Clear();
            tree.Nodes.Clear();
        }
    }
}

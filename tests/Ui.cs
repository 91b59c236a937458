/*
 * Helpers that run the program's windows inside tests. Fresh gives each test its own settings,
 * product, help and PATH folders through environment variables and closes what the last test left
 * open. OnDialog registers a timer that answers the next new window, and Pump, Start, Command and
 * the reading helpers keep the message loop running so that those timers fire. Private fields of
 * MainFrame are reached by reflection to read the log and sequence views.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using torneTec.Common.Configuration;
using torneTec.RealTimeTesting.RealTimeTestManager.GUI;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's windows in tests: each test gets folders of its own, dialogs are answered by a timer.
/// </summary>
static class Ui
{
    /// <summary>
    /// Kept so that Fresh can stop answers a previous test registered but never used.
    /// </summary>
    static readonly List<System.Windows.Forms.Timer> Timers = new List<System.Windows.Forms.Timer>();
    /// <summary>
    /// Read once at load, so every Fresh prepends to the same original PATH instead of stacking
    /// folders.
    /// </summary>
    static readonly string OriginalPath = Environment.GetEnvironmentVariable("PATH");

    /// <summary>
    /// Points the settings, product root and help root at a new folder, with an explorer.exe
    /// on the PATH that notes what it is given in opened.txt.
    /// </summary>
    public static string Fresh()
    {
        // Stops stale answers before new windows can appear.
        Timers.ForEach(timer => timer.Stop());
        Timers.Clear();
        // Copied first, because closing a form takes it out of Application.OpenForms while the
        // loop runs.
        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
        {
            form.Close();
        }
        // A new GUID-named folder under the temp path for every call, so no settings carry over.
        string root = Path.Combine(Path.GetTempPath(), "rttm-tests", Guid.NewGuid().ToString("N"));
        foreach (string name in new[] { "user", "global", "product/bin", "help", "path" })
        {
            Directory.CreateDirectory(Path.Combine(root, name));
        }
        Environment.SetEnvironmentVariable("TORNETEC_SETTINGS", Path.Combine(root, "user"));
        Environment.SetEnvironmentVariable("TORNETEC_SETTINGS_GLOBAL", Path.Combine(root, "global"));
        Environment.SetEnvironmentVariable("TORNETEC_PRODUCT_ROOT", Path.Combine(root, "product/bin"));
        Environment.SetEnvironmentVariable("TORNETEC_HELP_ROOT", Path.Combine(root, "help"));
        string explorer = Path.Combine(root, "path", "explorer.exe");
        // A shell script named explorer.exe that appends its arguments to opened.txt in the root,
        // which Opened reads back.
        File.WriteAllText(explorer, $"#!/bin/sh\necho \"explorer.exe $*\" >> '{root}/opened.txt'\n");
        // The script needs the execute bit to be started from PATH.
        System.Diagnostics.Process.Start("chmod", $"+x \"{explorer}\"").WaitForExit();
        // Uses ":" as the separator, which is the Unix one, and puts the script ahead of anything
        // else on PATH.
        Environment.SetEnvironmentVariable("PATH", Path.Combine(root, "path") + ":" + OriginalPath);
        MessageHelper.Instance.Terminate();
        return root;
    }

    public static void Write(string section, string name, string value)
    {
        WriteSettings settings = new WriteSettings();
        settings.WriteString(section, name, value);
        settings.Save();
    }

    public static void WriteGlobal(string section, string name, string value)
    {
        // The global settings are written by pointing the user variable at the global folder for
        // the length of one Write, then restoring it.
        string user = Environment.GetEnvironmentVariable("TORNETEC_SETTINGS");
        Environment.SetEnvironmentVariable("TORNETEC_SETTINGS", Environment.GetEnvironmentVariable("TORNETEC_SETTINGS_GLOBAL"));
        Write(section, name, value);
        Environment.SetEnvironmentVariable("TORNETEC_SETTINGS", user);
    }

    /// <summary>
    /// Lines that explorer.exe noted, waiting for the expected count.
    /// </summary>
    public static string[] Opened(string root, int count)
    {
        string file = Path.Combine(root, "opened.txt");
        // Polls every 50 ms for at most 100 rounds, about five seconds, and returns whatever lines
        // exist at the end.
        for (int i = 0; i < 100 && (!File.Exists(file) || File.ReadAllLines(file).Length < count); i++)
        {
            Thread.Sleep(50);
        }
        return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
    }

    /// <summary>
    /// Answers the next window that opens; gives up after ten seconds.
    /// </summary>
    public static System.Windows.Forms.Timer OnDialog(Action<Form> answer)
    {
        // Windows already open now are never answered, so only a window opened later is chosen.
        List<Form> known = Application.OpenForms.Cast<Form>().ToList();
        DateTime end = DateTime.Now.AddSeconds(10);
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        // A Forms timer ticks on the UI thread and only while messages are processed, such as
        // inside ShowDialog or Pump.
        timer.Tick += (sender, e) =>
        {
            // Takes the newest visible new window, leaving out the main frame and the splash
            // screen.
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => !known.Contains(f) && f.Visible && !(f is MainFrame) && !(f is SplashscreenForm));
            if (form != null || DateTime.Now > end)
            {
                // Stopped before answering, so a dialog opened by the answer itself cannot trigger
                // this tick again.
                timer.Stop();
                if (form != null)
                {
                    answer(form);
                }
            }
        };
        timer.Start();
        Timers.Add(timer);
        return timer;
    }

    public static IEnumerable<Control> All(Control root)
    {
        // Depth first: each control comes before its children.
        return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }

    public static void Click(Control root, string text)
    {
        // The "&" marks of access keys are removed before comparing. First throws when no button
        // has the text.
        All(root).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
    }

    /// <summary>
    /// The text of a message box.
    /// </summary>
    public static string Text(Form box)
    {
        // Falls back to the window's caption when the form has no msgbox_text field.
        return box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string ?? box.Text;
    }

    public static void Pump(int milliseconds = 300)
    {
        // Processes pending messages every 10 ms until the time is up, so timers and queued work
        // run.
        for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(10))
        {
            Application.DoEvents();
        }
    }

    /// <summary>
    /// Scrolls the text until the position shows, as a reader would, and lets the form handle the scroll.
    /// </summary>
    public static void ScrollTo(RichTextBox text, int position)
    {
        text.SelectionStart = position;
        text.ScrollToCaret();
        Pump(100);
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static MainFrame Start()
    {
        MainFrame frame = new MainFrame();
        frame.Show();
        // Gives start-up work time to finish, including its log rows, before the test reads
        // anything.
        Pump();
        return frame;
    }

    static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
    {
        // Includes every nested drop-down item, so a menu item is found by name at any depth.
        return items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(Items(i.DropDownItems)));
    }

    public static ToolStripMenuItem Item(MainFrame frame, string name)
    {
        return Items(frame.MainMenuStrip.Items).First(i => i.Name == name);
    }

    public static void Menu(MainFrame frame, string name)
    {
        Item(frame, name).PerformClick();
        Pump(100);
    }

    /// <summary>
    /// A command of the navigator's context menu on a platform.
    /// </summary>
    public static void Command(MainFrame frame, string board, string command)
    {
        // The platform tree is the first TreeView inside the navigator control.
        TreeView tree = All(Field<Control>(frame, "platformNavigator")).OfType<TreeView>().First();
        // Finds the node by its key across the whole tree; an unknown board name throws here.
        tree.SelectedNode = tree.Nodes.Find(board, true)[0];
        // The context menu item is looked up by its name, not by its text.
        tree.ContextMenuStrip.Items[command].PerformClick();
        Pump(100);
    }

    static string[] Rows(Control control, params int[] columns)
    {
        // Joins the chosen sub-item columns of each row of the first ListView with "|".
        return All(control).OfType<ListView>().First().Items.Cast<ListViewItem>()
            .Select(item => string.Join("|", columns.Select(c => item.SubItems[c].Text))).ToArray();
    }

    /// <summary>
    /// The log view's entries as level|message.
    /// </summary>
    public static string[] Log(MainFrame frame)
    {
        Pump(50);
        // Column 0 holds the level and column 5 the message, giving rows such as "Error|m".
        return Rows(Field<Control>(frame, "logViewControl"), 0, 5);
    }

    /// <summary>
    /// The sequence area's rows as board|sequence|state.
    /// </summary>
    public static string[] Sequences(MainFrame frame)
    {
        // Columns 0, 1 and 6 give board, sequence name and state, such as "Bench1|Seq1|Not
        // connected".
        return Rows(Field<Control>(frame, "sequenceControl"), 0, 1, 6);
    }

    public static string SequenceFile(string root, params string[] modules)
    {
        string file = Path.Combine(root, "Seq1.txt");
        // One module name per line; with no modules the file is empty. The name is always
        // Seq1.txt, so a second call in the same root overwrites it.
        File.WriteAllLines(file, modules);
        return file;
    }

    public static void CreateSequence(MainFrame frame, string board, string file)
    {
        // Uses the plugin held by the frame, so the sequence is created just as the frame's own
        // dialog would create it.
        CreateSequenceControl control = (CreateSequenceControl)Field<Plugin>(frame, "plugin").GetUserControl(torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts.UserControlType.CreateSequence);
        control.SequenceFile = file;
        // Always created as a simulator board with no further arguments.
        control.CreateSequence(board, torneTec.RealTimeTesting.RealTimeTestManager.Core.BoardType.Simulator, new string[0]);
    }
}

/*
 * Xunit tests that each start the real-time test manager's windows or settings calls and check one
 * job: the disclaimer, splash, log, View menu, saved layout, platforms, connecting, sequences,
 * demos, general properties, help, about, exit, startup errors, settings and messages. Each test
 * calls Ui.Fresh first, and several keep the string it returns as a root for files, module paths
 * and expected help pages. Dialog handlers are set up with Ui.OnDialog before the call that opens
 * the dialog, and the values they capture are asserted only after that call returns. Expected log
 * lists are written as "Level|Message" strings, and the entries from the main window's start come
 * first or are skipped.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using torneTec.Common.MessageHandler;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.GUI;
using torneTec.RealTimeTesting.RealTimeTestManager.GUI.Properties;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;
using Xunit;

/// <summary>
/// One test for each job of the program.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The Accept button is expected to stay disabled after the dialog is widened by 20 pixels and
    /// while the text is scrolled only as far as the first "Demo sequences", and to become enabled
    /// once the text is scrolled to its last character.
    /// </summary>
    [Fact]
    public void AcceptEnabledOnlyAtTheEndStoresTheAcceptanceAndSkipsTheNextDisclaimer()
    {
        Ui.Fresh();
        bool enabledAfterResize = true, enabledPartWay = true, enabledAtTheEnd = false;
        Ui.OnDialog(d =>
        {
            Button accept = Ui.All(d).OfType<Button>().First(b => b.Name == "buttonAccept");
            RichTextBox text = Ui.All(d).OfType<RichTextBox>().First();
            d.Width += 20;
            Ui.Pump(100);
            enabledAfterResize = accept.Enabled;
            Ui.ScrollTo(text, text.Text.IndexOf("Demo sequences"));
            enabledPartWay = accept.Enabled;
            Ui.ScrollTo(text, text.TextLength);
            enabledAtTheEnd = accept.Enabled;
            // Clearing the dialog's first check box before Accept is expected to store the
            // acceptance, so the second ShowDialog(false) returns true without its dialog handler
            // running and shownAgain stays false.
            Ui.All(d).OfType<CheckBox>().First().Checked = false;
            Ui.Click(d, "Accept");
        });
        Assert.True(new DisclaimerForm().ShowDialog(false));
        Assert.False(enabledAfterResize);
        Assert.False(enabledPartWay);
        Assert.True(enabledAtTheEnd);
        bool shownAgain = false;
        Ui.OnDialog(d => { shownAgain = true; Ui.Click(d, "Decline"); });
        Assert.True(new DisclaimerForm().ShowDialog(false));
        Ui.Pump();
        Assert.False(shownAgain);
    }

    [Fact]
    public void SplashShowsReleaseAndVersionOfTheInstallationSetUntilTheMainWindowShows()
    {
        Ui.Fresh();
        // The release is stored under the upper-cased installation-set GUID, and the
        // RealTimeTesting product under that GUID's own section; the splash label is expected to
        // join the two as "Release 2026-B - Version 26.2".
        string guid = Resources.IMPLEMENTATION_GUID_RELEASE_X64.ToUpper();
        Ui.WriteGlobal("InstallationSets", guid, "2026-B");
        Ui.WriteGlobal(@"InstallationSets\" + guid, "RealTimeTesting", "26.2");
        MainFrame frame = new MainFrame();
        SplashscreenForm splash = Application.OpenForms.OfType<SplashscreenForm>().Single();
        Assert.Contains(Ui.All(splash).OfType<Label>(), l => l.Text == "Release 2026-B - Version 26.2");
        // The test never closes the splash form itself; it is expected to be disposed once the
        // main window is shown and Ui.Pump has run.
        frame.Show();
        Ui.Pump();
        Assert.True(splash.IsDisposed);
        frame.Close();
    }

    [Fact]
    public void LogShowsStartEntriesThenPluginNavigatorAndMessageServiceEntries()
    {
        Ui.Fresh();
        // With SeekPlatformsOnStartup set to "true", the start is expected to add "Platforms are
        // sought on startup." as its third entry, and the single registered platform, Bench1,
        // gives the count 1 in the refresh entry.
        Ui.Write("RealTimeTestManager", "SeekPlatformsOnStartup", "true");
        Ui.Write(@"PlatformNavigator\Platforms", "Bench1", "Simulator");
        MainFrame frame = Ui.Start();
        // Firing the plugin's event directly checks that plugin messages reach the log; the
        // expected entry keeps only the level, Warning, and the text "from plugin".
        Ui.Field<Plugin>(frame, "plugin").FireNewLogMessageEvent(this, new LogMessageEventArgs(LogLevel.Warning, "P", DateTime.Now, "B", "S", "from plugin"));
        Ui.Menu(frame, "menuBarButtonItemRefreshPlatformConfiguration");
        // The submitted Advice message is expected in the log at level Warning, not Information.
        MessageHelper.Instance.SubmitMessage("advice", Severity.Advice, DialogFormat.Modal, null);
        Assert.Equal(new[]
        {
            "Information|Log view loaded.", "Information|Platform navigator loaded.", "Information|Platforms are sought on startup.",
            "Information|Sequence list loaded.", "Warning|from plugin", "Information|Platform configuration refreshed: 1 platform(s).", "Warning|advice",
        }, Ui.Log(frame));
        frame.Close();
    }

    [Fact]
    public void ViewMenuShowsAndHidesBarsAndPanelsInStep()
    {
        Ui.Fresh();
        MainFrame frame = Ui.Start();
        // The status bar starts hidden, so a single click on its View item is expected to show it.
        Ui.Menu(frame, "menuBarCheckItemStatusbar");
        Assert.True(Ui.Field<Bar>(frame, "statusBar").Visible);
        DockPanel log = Ui.Field<DockPanel>(frame, "dockPanelLog");
        // Closing the log panel with its own close button is expected to uncheck the matching View
        // item too, and clicking that item again shows the panel.
        Ui.All(log).OfType<Button>().First(b => b.Name == "close").PerformClick();
        Assert.False(log.Visible);
        Assert.False(Ui.Item(frame, "menuBarCheckItemControlbarsLog").Checked);
        Ui.Menu(frame, "menuBarCheckItemControlbarsLog");
        Assert.True(log.Visible);
        // The platform navigator starts visible, so one click on its item is expected to hide it.
        Ui.Menu(frame, "menuBarCheckItemControlbarsPlatform");
        Assert.False(Ui.Field<DockPanel>(frame, "dockPanelPlatformNavigator").Visible);
        frame.Close();
    }

    [Fact]
    public void SavedLayoutIsRestoredAtTheNextStartAndResetClearsIt()
    {
        Ui.Fresh();
        // With SaveViewSettings "true", the log panel hidden before closing is expected to be
        // hidden again, with its item unchecked, after the next Ui.Start.
        Ui.Write("RealTimeTestManager", "SaveViewSettings", "true");
        MainFrame frame = Ui.Start();
        Ui.Menu(frame, "menuBarCheckItemControlbarsLog");
        frame.Close();
        frame = Ui.Start();
        Assert.False(Ui.Field<DockPanel>(frame, "dockPanelLog").Visible);
        Assert.False(Ui.Item(frame, "menuBarCheckItemControlbarsLog").Checked);
        Ui.Menu(frame, "menuBarCheckItemStatusbar");
        // Reset is expected to restore the default view (log shown, status bar hidden even though
        // it was just switched on) and to store an empty dock and bar layout, for which ReadLayout
        // still returns true.
        Ui.Menu(frame, "menuBarButtonItemReset");
        Assert.False(Ui.Field<Bar>(frame, "statusBar").Visible);
        Assert.True(Ui.Field<DockPanel>(frame, "dockPanelLog").Visible && Ui.Item(frame, "menuBarCheckItemControlbarsLog").Checked);
        Assert.True(ConfigurationAdapter.ReadLayout(out string dock, out string bar));
        Assert.Equal(string.Empty, dock + bar);
        frame.Close();
    }

    [Fact]
    public void RegisterRefreshAndRemovePlatformsFromTheToolsMenu()
    {
        Ui.Fresh();
        MainFrame frame = Ui.Start();
        // The registration dialog takes the platform name from its first text box; the later
        // management dialog removes the first platform in its list.
        Ui.OnDialog(d => { Ui.All(d).OfType<TextBox>().First().Text = "Bench1"; Ui.Click(d, "OK"); });
        Ui.Menu(frame, "menuBarButtonItemRegisterPlatform");
        Ui.Menu(frame, "menuBarButtonItemRefreshPlatformConfiguration");
        Ui.OnDialog(d => { Ui.All(d).OfType<ListBox>().First().SelectedIndex = 0; Ui.Click(d, "Remove"); Ui.Click(d, "OK"); });
        Ui.Menu(frame, "menuBarButtonItemManagePlatforms");
        // Skip(3) leaves out the start entries; removing Bench1 is expected to end with
        // "Disconnected from Bench1.", the message that the Plugin stub's Disconnect logs after
        // marking the board not connected.
        Assert.Equal(new[] { "Information|Platform Bench1 registered.", "Information|Platform configuration refreshed: 1 platform(s).",
            "Information|Platform Bench1 removed.", "Information|Disconnected from Bench1." }, Ui.Log(frame).Skip(3));
        frame.Close();
    }

    [Fact]
    public void ConnectShowsThePleaseWaitProgressWhileThePluginConnects()
    {
        Ui.Fresh();
        // The Plugin stub's Connect sleeps 500 ms before marking the board connected; a dialog
        // captioned "Please wait", with "Connecting to Bench1..." as its first label, is expected
        // to open during that call.
        Ui.Write(@"PlatformNavigator\Platforms", "Bench1", "Simulator");
        MainFrame frame = Ui.Start();
        string progress = null;
        Ui.OnDialog(d => progress = d.Text + "|" + Ui.All(d).OfType<Label>().First().Text);
        Ui.Command(frame, "Bench1", "Connect");
        Assert.Equal("Please wait|Connecting to Bench1...", progress);
        // Bench1 has no sequence, so SequenceControl lists it as an extra row with an empty
        // sequence column and the state "Connected", matching the expected "Bench1||Connected".
        Assert.Equal(new[] { "Bench1||Connected" }, Ui.Sequences(frame));
        frame.Close();
    }

    [Fact]
    public void NewSequenceAsksForAFileCreatesTheSequenceAndStoresItAsMostRecent()
    {
        string root = Ui.Fresh();
        Ui.Write(@"PlatformNavigator\Platforms", "Bench1", "Simulator");
        // mod.py exists only in the modules folder, which is registered as module path "0", so
        // CreateSequence's check can find a module of that name through the module paths.
        Directory.CreateDirectory(Path.Combine(root, "modules"));
        File.WriteAllText(Path.Combine(root, "modules", "mod.py"), "");
        Ui.Write(@"RealTimeTestManager\ModulePaths", "0", Path.Combine(root, "modules"));
        // One recent file, old.txt, is stored at position 1 before the start; the new-sequence
        // dialog's first combo box is expected to list only that file.
        ConfigurationAdapter.WriteRecentFile(1, "old.txt", false, "C0", 2, "old");
        string file = Ui.SequenceFile(root, "mod.py");
        MainFrame frame = Ui.Start();
        string error = null;
        string[] recent = null;
        Ui.OnDialog(d =>
        {
            recent = Ui.All(d).OfType<ComboBox>().First().Items.Cast<string>().ToArray();
            // The first OK is pressed with no file entered and is expected to open an error box
            // with the text ERR_NO_FILE_SELECTED; the handler for that box is set up inside the
            // outer handler, before that click.
            Ui.OnDialog(box => { error = Ui.Text(box); Ui.Click(box, "OK"); });
            Ui.Click(d, "OK");
            Ui.All(d).OfType<TextBox>().First().Text = file;
            Ui.Click(d, "OK");
        });
        Ui.Command(frame, "Bench1", "NewSequence");
        Assert.Equal(new[] { "old.txt" }, recent);
        Assert.Equal(Resources.ERR_NO_FILE_SELECTED, error);
        // CreateSequence takes the sequence column from the file name without its extension, and
        // the board isn't connected yet, so the row is expected as Seq1 with "Not connected".
        Assert.Equal(new[] { "Bench1|Seq1|Not connected" }, Ui.Sequences(frame));
        // The new file is expected to become recent file 1, moving old.txt down to position 2.
        ConfigurationAdapter.ReadRecentFile(1, out string first, out _, out _, out _, out _);
        ConfigurationAdapter.ReadRecentFile(2, out string second, out _, out _, out _, out _);
        Assert.Equal(file + "|old.txt", first + "|" + second);
        frame.Close();
    }

    [Fact]
    public void LoadingAnApplicationOnAPlatformWithSequencesConnectsIt()
    {
        string root = Ui.Fresh();
        Ui.Write(@"PlatformNavigator\Platforms", "Bench1", "Simulator");
        MainFrame frame = Ui.Start();
        // A sequence is created on Bench1 first, so the Load command is expected to leave its row
        // in the "Connected" state that the stub's SetConnected shows.
        Ui.CreateSequence(frame, "Bench1", Ui.SequenceFile(root));
        Ui.Command(frame, "Bench1", "Load");
        Assert.Equal(new[] { "Bench1|Seq1|Connected" }, Ui.Sequences(frame));
        frame.Close();
    }

    [Fact]
    public void UnzipDemosCopiesAndUnpacksTheDemosAndExploreOpensThem()
    {
        string root = Ui.Fresh();
        // "T" followed by 32 hex digits gives a release name of its own, so the demos are unpacked
        // into a fresh folder under My Documents, which the finally block deletes even when an
        // assertion fails.
        string release = "T" + Guid.NewGuid().ToString("N");
        Ui.WriteGlobal("InstallationSets", Resources.IMPLEMENTATION_GUID_RELEASE_X64, release);
        string demos = Path.Combine(root, "product", "Demos");
        Directory.CreateDirectory(Path.Combine(demos, "SampleExperiments"));
        // a.zip lies directly in Demos and s.zip in SampleExperiments; only a.zip is expected to
        // be unpacked, while s.zip is copied as it is and its y.txt never appears.
        Zip(Path.Combine(demos, "a.zip"), "inner/x.txt");
        Zip(Path.Combine(demos, "SampleExperiments", "s.zip"), "y.txt");
        string target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "torneTec", "Real-Time Testing", release);
        try
        {
            MainFrame frame = Ui.Start();
            // Explore demos is expected to be disabled before any demos are unpacked; the Tools
            // drop-down is opened only for this check and then closed.
            Item(frame).ShowDropDown();
            Assert.False(Ui.Item(frame, "menuBarButtonItemExploreDemos").Enabled);
            Item(frame).HideDropDown();
            // The confirmation box is answered with OK; afterwards the last log entry is expected
            // to be the extracting-completed message.
            Ui.OnDialog(box => Ui.Click(box, "OK"));
            Ui.Menu(frame, "menuBarButtonItemUnzipDemos");
            Assert.True(File.Exists(Path.Combine(target, "inner", "x.txt")));
            Assert.True(File.Exists(Path.Combine(target, "SampleExperiments", "s.zip")));
            Assert.False(File.Exists(Path.Combine(target, "SampleExperiments", "y.txt")));
            Assert.Equal("Information|" + Resources.INFO_EXTRACTING_DEMOS_COMPLETED, Ui.Log(frame).Last());
            Item(frame).ShowDropDown();
            Ui.Menu(frame, "menuBarButtonItemExploreDemos");
            // Explore demos is expected to open the target folder with explorer.exe, giving a
            // single entry.
            Assert.Equal(new[] { "explorer.exe " + target }, Ui.Opened(root, 1));
            frame.Close();
        }
        finally
        {
            Directory.Delete(target, true);
        }
    }

    internal static ToolStripMenuItem Item(MainFrame frame) => Ui.Item(frame, "menuBarSubItemTools");

    /// <summary>
    /// Creates a new archive with one entry whose content is its own name, for example
    /// "inner/x.txt"; the writer is disposed before the archive, so the entry is complete when the
    /// archive is written.
    /// </summary>
    internal static void Zip(string file, string entry)
    {
        using (ZipArchive archive = ZipFile.Open(file, ZipArchiveMode.Create))
        using (StreamWriter writer = new StreamWriter(archive.CreateEntry(entry).Open()))
        {
            writer.Write(entry);
        }
    }

    [Fact]
    public void GeneralPropertiesSetTheSettingsThatTheMainWindowReadsAndOpenTheirHelpTopic()
    {
        string root = Ui.Fresh();
        string caption = null;
        Ui.OnDialog(d =>
        {
            caption = d.Text;
            // The dialog is expected to have INFO_GENERAL_PROPERTIES as its caption; ticking Save
            // view settings, entering two module paths and pressing Apply should store values that
            // ConfigurationAdapter reads back in the same order.
            Ui.All(d).OfType<CheckBox>().First(c => c.Text == "Save view settings").Checked = true;
            Ui.All(d).OfType<TextBox>().First(t => t.Multiline).Lines = new[] { "/m1", "/m2" };
            Ui.Click(d, "Apply");
            // Help is expected to open topic 55816.html under root\help\Online\RealTimeTesting
            // with explorer.exe.
            Ui.Click(d, "Help");
            Ui.Click(d, "Close");
        });
        MainFrame frame = Ui.Start();
        Ui.Menu(frame, "menuBarButtonItemGeneralProperties");
        Assert.Equal(Resources.INFO_GENERAL_PROPERTIES, caption);
        Assert.True(ConfigurationAdapter.ReadSaveViewSettings(out bool save) && save);
        ConfigurationAdapter.ReadModulePaths(out string[] paths, false);
        Assert.Equal(new[] { "/m1", "/m2" }, paths);
        Assert.Equal(new[] { "explorer.exe " + Path.Combine(root, "help", "Online", "RealTimeTesting", "55816.html") }, Ui.Opened(root, 1));
        frame.Close();
    }

    [Fact]
    public void HelpMenuAndF1OpenTheirPages()
    {
        string root = Ui.Fresh();
        string online = Path.Combine(root, "help", "Online");
        MainFrame frame = Ui.Start();
        // Each item's index in the array plus one is passed to Ui.Opened, for example 4 for
        // PdfFiles.
        foreach (string item in new[] { "Contents", "UsingHelp", "NewFeatures", "PdfFiles" })
        {
            Ui.Menu(frame, "menuBarButtonItem" + item);
            Ui.Opened(root, 1 + Array.IndexOf(new[] { "Contents", "UsingHelp", "NewFeatures", "PdfFiles" }, item));
        }
        // OnHelpRequested is protected, so it is called through reflection in place of F1;
        // HelpEventArgs(default) gives the point (0, 0), and the expected fifth page is the same
        // index.html that Contents opens.
        typeof(Control).GetMethod("OnHelpRequested", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frame, new object[] { new HelpEventArgs(default) });
        Assert.Equal(new[] { "RealTimeTesting/index.html", "UsingHelp/10001.html", "NewFeatures/NewFeaturesAndMigration.html", "PDF", "RealTimeTesting/index.html" }
            .Select(p => "explorer.exe " + Path.Combine(online, p)), Ui.Opened(root, 5));
        frame.Close();
    }

    [Fact]
    public void AboutShowsVersionsAndItsDisclaimerDecidesTheNextStart()
    {
        Ui.Fresh();
        // SettingsCallsReadBackWhatWasWritten shows that writing the current installation version
        // makes CheckDisclaimerAccept true for that version.
        ConfigurationAdapter.WriteCurrentRTTMInstallation(Information.GetVersion());
        string text = null;
        bool wasChecked = true;
        Ui.OnDialog(about =>
        {
            text = string.Join("|", Ui.All(about).OfType<Label>().Select(l => l.Text));
            // The disclaimer opened from About is expected to show its first check box unticked;
            // ticking it and pressing OK should make CheckDisclaimerAccept false for the current
            // version.
            Ui.OnDialog(d =>
            {
                CheckBox always = Ui.All(d).OfType<CheckBox>().First();
                wasChecked = always.Checked;
                always.Checked = true;
                Ui.Click(d, "OK");
            });
            Ui.Click(about, "Disclaimer...");
            Ui.Click(about, "OK");
        });
        MainFrame frame = Ui.Start();
        Ui.Menu(frame, "menuBarButtonItemAbout");
        // The about dialog's labels are expected to name the plugin and to show a version that
        // starts with 3.5.
        Assert.Contains("Real-Time Testing Plugin", text);
        Assert.Contains("Version 3.5", text);
        Assert.False(wasChecked);
        Assert.False(ConfigurationAdapter.CheckDisclaimerAccept(Information.GetVersion()));
        frame.Close();
    }

    [Fact]
    public void ExitAndAltF4CloseAndCleanUp()
    {
        string root = Ui.Fresh();
        // The stored layout "dock"/"bar" is expected to be emptied by Exit.
        ConfigurationAdapter.WriteLayout("dock", "bar");
        MainFrame frame = Ui.Start();
        Ui.CreateSequence(frame, "Bench1", Ui.SequenceFile(root));
        SequenceControl sequences = Ui.Field<SequenceControl>(frame, "sequenceControl");
        MessageHelper messages = MessageHelper.Instance;
        Ui.Menu(frame, "menuBarButtonItemExit");
        Assert.True(frame.IsDisposed);
        // After Exit the sequence list is expected to have no boards, as SequenceControl.CleanUp
        // leaves it, and MessageHelper.Instance to be a new instance.
        Assert.Empty(sequences.BoardNames);
        Assert.NotSame(messages, MessageHelper.Instance);
        ConfigurationAdapter.ReadLayout(out string dock, out string bar);
        Assert.Equal(string.Empty, dock + bar);
        frame = Ui.Start();
        // OnKeyDown is protected, so Alt+F4 is delivered through reflection; it is expected to
        // dispose the frame just as Exit does.
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frame, new object[] { new KeyEventArgs(Keys.Alt | Keys.F4) });
        Assert.True(frame.IsDisposed);
    }

    [Fact]
    public void AnExceptionWhileStartingShowsTheCouldNotLoadError()
    {
        Ui.Fresh();
        ConfigurationAdapter.WriteCurrentRTTMInstallation(Information.GetVersion());
        // The log directory "/dev/null/log" is expected to make the start fail; Main is private
        // and static, so it is called through reflection, and the error text should start with
        // ERR_LOAD_RTTM and carry more text after it.
        Ui.WriteGlobal("MessageHandler", "LogFileDirectory", "/dev/null/log");
        string error = null;
        Ui.OnDialog(box => { error = Ui.Text(box); Ui.Click(box, "OK"); });
        typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        Assert.StartsWith(Resources.ERR_LOAD_RTTM, error);
        Assert.True(error.Length > Resources.ERR_LOAD_RTTM.Length);
    }

    [Fact]
    public void SettingsCallsReadBackWhatWasWritten()
    {
        string root = Ui.Fresh();
        string python = Path.Combine(root, "py38");
        // Pythonwin.exe is created with forward slashes, but ReadPythonWinPath is expected to
        // return it as the folder registered for 3.8 under Python\Installations joined to a
        // backslash path.
        Directory.CreateDirectory(Path.Combine(python, "lib/site-packages/Pythonwin"));
        File.WriteAllText(Path.Combine(python, "lib/site-packages/Pythonwin/Pythonwin.exe"), "");
        Ui.WriteGlobal(@"Python\Installations", "3.8", python);
        // Every write should return true; read back, recent file 10 keeps all five fields, module
        // paths keep their order, and WriteCurrentRTTMInstallation(3.5) makes
        // CheckDisclaimerAccept(3.5) true.
        Assert.True(ConfigurationAdapter.WriteRecentFile(10, "f.seq", true, "C1", 3, "d"));
        Assert.True(ConfigurationAdapter.WriteModulePaths(new System.Collections.ArrayList { "/a", "/b" }));
        Assert.True(ConfigurationAdapter.WriteEditorPath("/usr/bin/vi"));
        Assert.True(ConfigurationAdapter.WriteLayout("dock", "bar"));
        Assert.True(ConfigurationAdapter.WriteUnzipDemosOnStart(true));
        Assert.True(ConfigurationAdapter.WriteCurrentRTTMInstallation(new Version(3, 5)));
        ConfigurationAdapter.ReadRecentFile(10, out string file, out bool ignore, out string channel, out int priority, out string description);
        ConfigurationAdapter.ReadModulePaths(out string[] paths, false);
        ConfigurationAdapter.ReadEditorPath(out string editor);
        ConfigurationAdapter.ReadLayout(out string dock, out string bar);
        // The help-desk path for "PDF" is expected under root\help\Online, the folder from which
        // the help tests open their pages.
        ConfigurationAdapter.ReadHelpDeskPath(out string help, "PDF");
        Assert.True(ConfigurationAdapter.ReadPythonWinPath("3.8", out string pythonWin));
        Assert.Equal($"f.seq|True|C1|3|d", $"{file}|{ignore}|{channel}|{priority}|{description}");
        Assert.Equal(new[] { "/a", "/b" }, paths);
        Assert.Equal("/usr/bin/vi|dock|bar", $"{editor}|{dock}|{bar}");
        Assert.True(ConfigurationAdapter.ReadUnzipDemosOnStart());
        Assert.True(ConfigurationAdapter.CheckDisclaimerAccept(new Version(3, 5)));
        Assert.Equal(Path.Combine(root, "help", "Online", "PDF"), help);
        Assert.Equal(python + @"\lib\site-packages\Pythonwin\Pythonwin.exe", pythonWin);
    }

    [Fact]
    public void MessagesReachTheLogAndTheDialogShowsTheirDetails()
    {
        Ui.Fresh();
        MainFrame frame = Ui.Start();
        MessageHelper helper = MessageHelper.Instance;
        // The parent message is expected at level Information; message 42 should be formatted as
        // "RealTimeTestManager (215.0) message 42: p1, 7", with its two extra arguments joined by
        // a comma.
        IMessage parent = helper.SubmitMessage("parent", null);
        helper.SubmitMessage(42, Severity.Error, DialogFormat.Modal, parent, "p1", 7);
        // The exception is submitted as Warning, yet its message and its inner exception's message
        // are expected as two separate Error entries, outer first.
        helper.SubmitMessage(new Exception("outer", new Exception("inner")), Severity.Warning, DialogFormat.Modal, parent);
        string details = null;
        Ui.OnDialog(d => { details = Ui.All(d).OfType<TextBox>().Single().Text; Ui.Click(d, "OK"); });
        // ShowDialog with an exception is expected to return Ok, to log "why" and "because" as
        // Error entries, and to show the inner message in its only text box on a new line,
        // indented by four spaces.
        Assert.Equal(DialogResultCode.Ok, helper.ShowDialog(parent, new Exception("why", new Exception("because")), "Caption"));
        Assert.Equal(new[] { "Information|parent", "Error|RealTimeTestManager (215.0) message 42: p1, 7", "Error|outer", "Error|inner",
            "Error|why", "Error|because" }, Ui.Log(frame).Skip(3));
        Assert.Equal("why" + Environment.NewLine + "    because", details);
        frame.Close();
    }
}

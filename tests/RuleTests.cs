/*
 * Checks the settings rules, fallbacks and error paths of the configuration, information, demo,
 * message and main-window code, each through a scenario built on fresh folders. Every test first
 * calls Ui.Fresh, so settings written by one test never reach the next. Window tests start a
 * MainFrame with Ui.Start, register dialog answers with Ui.OnDialog before the call that opens the
 * dialog, and read results back from the log and sequence views. A log line is compared as
 * level|message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.MessageHandler;
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.GUI;
using torneTec.RealTimeTesting.RealTimeTestManager.GUI.Properties;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Runs twice: accepting with the always-show box ticked must start the program, and declining
    /// with it unticked must not. In both cases the test expects no acceptance stored for the
    /// current version.
    /// </summary>
    [Theory]
    [InlineData(true, "Accept", true)]
    [InlineData(false, "Decline", false)]
    public void DisclaimerIgnoreAndNoStoreNothing(bool alwaysShow, string button, bool starts)
    {
        Ui.Fresh();
        Ui.OnDialog(d =>
        {
            // The text is scrolled to its end before any button is clicked, as a reader would
            // scroll it.
            RichTextBox text = Ui.All(d).OfType<RichTextBox>().First();
            Ui.ScrollTo(text, text.TextLength);
            Ui.All(d).OfType<CheckBox>().First().Checked = alwaysShow;
            Ui.Click(d, button);
        });
        // ShowDialog blocks, so the answer registered above runs from the timer while the dialog
        // is open.
        Assert.Equal(starts, new DisclaimerForm().ShowDialog(false));
        Assert.False(ConfigurationAdapter.CheckDisclaimerAccept(Information.GetVersion()));
    }

    [Fact]
    public void OnlyTheLowercaseLiteralsCountAndMissingValuesGiveTheDefaults()
    {
        Ui.Fresh();
        // The stored values are capitalised, and the test expects them to be read as unrecognised,
        // which leaves the defaults in place.
        Ui.Write(@"RealTimeTestManager\RecentFiles\1", "IgnoreMissingModule", "False");
        Ui.Write("RealTimeTestManager", "UnzipDemosOnStart", "True");
        Ui.Write("RealTimeTestManager", "SaveViewSettings", "True");
        Assert.True(ConfigurationAdapter.ReadRecentFile(1, out string file, out bool ignore, out _, out int priority, out _));
        // The entry has no file name, so file is empty; the stored "False" is not recognised, so
        // ignore keeps its default of true; priority is 1. The joined result is "|True|1".
        Assert.Equal("|True|1", $"{file}|{ignore}|{priority}");
        // A stored "True" does not count either, so the test expects this read to return false.
        Assert.False(ConfigurationAdapter.ReadUnzipDemosOnStart());
        Assert.True(ConfigurationAdapter.ReadSaveViewSettings(out bool save));
        Assert.False(save);
        // With no values stored at all, the read still succeeds and both flags are false.
        Assert.True(ConfigurationAdapter.ReadSeekPlatformsOnStartup(out bool seek, out bool overrideOption));
        Assert.False(seek || overrideOption);
        // What WriteRecentFile writes itself must read back, so the stored false is recognised
        // here.
        Assert.True(ConfigurationAdapter.WriteRecentFile(2, "f", false, "", 1, ""));
        ConfigurationAdapter.ReadRecentFile(2, out _, out ignore, out _, out _, out _);
        Assert.False(ignore);
    }

    [Fact]
    public void ADamagedSettingsFileMakesReadsAndWritesFailWithTheirDefaults()
    {
        string root = Ui.Fresh();
        // An opening tag with no closing tag, so the user settings file cannot be parsed.
        File.WriteAllText(Path.Combine(root, "user", "torneTec.config.xml"), "<settings>");
        Assert.False(ConfigurationAdapter.ReadRecentFile(1, out string file, out bool ignore, out string channel, out int priority, out string description));
        // On failure the defaults are empty strings, ignore false and priority 1, giving
        // "|False||1|". The ignore default here differs from the true seen when only the value is
        // missing.
        Assert.Equal("|False||1|", $"{file}|{ignore}|{channel}|{priority}|{description}");
        // A failed read leaves an empty array rather than null.
        Assert.False(ConfigurationAdapter.ReadModulePaths(out string[] paths, false));
        Assert.Empty(paths);
        Assert.False(ConfigurationAdapter.ReadSaveViewSettings(out _));
        Assert.False(ConfigurationAdapter.ReadSeekPlatformsOnStartup(out _, out _));
        Assert.False(ConfigurationAdapter.ReadLayout(out _, out _));
        // Writing fails as well as reading, since the damaged file cannot be loaded first.
        Assert.False(ConfigurationAdapter.WriteLayout("dock", "bar"));
        Assert.False(ConfigurationAdapter.CheckDisclaimerAccept(Information.GetVersion()));
    }

    [Fact]
    public void TheInstallationIdIsTheBase64OfTheVersion()
    {
        Ui.Fresh();
        // The id is stored encoded, not as plain text; reading it back must give "3.5".
        ConfigurationAdapter.WriteCurrentRTTMInstallation(new Version(3, 5));
        Assert.True(ConfigurationAdapter.ReadCurrentRTTMInstallation(out string version));
        Assert.Equal("3.5", version);
        // An acceptance check for a different version fails, since nothing was accepted for 3.6.
        Assert.False(ConfigurationAdapter.CheckDisclaimerAccept(new Version(3, 6)));
        // Overwrites the id with the plain text "3.5", which the reader is expected to reject.
        Ui.Write(@"RealTimeTestManager\CurrentRTTMInstallation", "Id", "3.5");
        Assert.False(ConfigurationAdapter.ReadCurrentRTTMInstallation(out _));
    }

    [Fact]
    public void ModulePathsAreReplacedWholeAndEmptyOnesSkippedUnlessKept()
    {
        Ui.Fresh();
        // The empty entry is stored along with the others.
        ConfigurationAdapter.WriteModulePaths(new ArrayList { "/a", "", "/b" });
        // A list holding null fails to write, and the test expects the earlier list to remain
        // whole.
        Assert.False(ConfigurationAdapter.WriteModulePaths(new ArrayList { "/c", null }));
        // With false, empty entries are skipped: "/a", "" and "/b" read as "/a" and "/b".
        ConfigurationAdapter.ReadModulePaths(out string[] paths, false);
        Assert.Equal(new[] { "/a", "/b" }, paths);
        ConfigurationAdapter.ReadModulePaths(out paths, true);
        Assert.Equal(new[] { "/a", "", "/b" }, paths);
    }

    /// <summary>
    /// Two installations, each with the program file, are registered under 3.7 and 3.8, and 3.7 is
    /// the default. Asking for 3.8 must give the 3.8 folder rather than the default, and asking for
    /// an unregistered version must fail with an empty path.
    /// </summary>
    [Fact]
    public void PythonWinIsTakenFromAnInstallationOfThatVersionWithTheProgram()
    {
        string root = Ui.Fresh();
        foreach (string name in new[] { "py38a", "py38b" })
        {
            Directory.CreateDirectory(Path.Combine(root, name, "lib/site-packages/Pythonwin"));
            File.WriteAllText(Path.Combine(root, name, "lib/site-packages/Pythonwin/Pythonwin.exe"), "");
        }
        Ui.WriteGlobal(@"Python\Installations", "3.7", Path.Combine(root, "py38a"));
        Ui.WriteGlobal(@"Python\Installations", "3.8", Path.Combine(root, "py38b"));
        Ui.WriteGlobal("Python", "DefaultVersion", "3.7");
        Assert.True(ConfigurationAdapter.ReadPythonWinPath("3.8", out string path));
        Assert.StartsWith(Path.Combine(root, "py38b"), path);
        Assert.False(ConfigurationAdapter.ReadPythonWinPath("3.9", out path));
        Assert.Equal(string.Empty, path);
    }

    /// <summary>
    /// A good archive with an uppercase .ZIP extension must be unpacked, and a file that is not an
    /// archive must give exactly one error log entry. The later UnzipDemos call shows a question,
    /// and answering Cancel must make it return false.
    /// </summary>
    [Fact]
    public void DemosUnpackUppercaseZipsAndLogAnArchiveThatFails()
    {
        string root = Ui.Fresh();
        // A new release name for every run, registered under the debug installation GUID.
        string release = "T" + Guid.NewGuid().ToString("N");
        Ui.WriteGlobal("InstallationSets", Resources.IMPLEMENTATION_GUID_DEBUG_X64, release);
        string demos = Path.Combine(root, "product", "Demos");
        Directory.CreateDirectory(Path.Combine(demos, "bad"));
        Directory.CreateDirectory(Path.Combine(demos, "good"));
        JobTests.Zip(Path.Combine(demos, "good", "A.ZIP"), "a.txt");
        File.WriteAllText(Path.Combine(demos, "bad", "b.zip"), "no zip");
        Plugin plugin = new Plugin(false);
        List<string> log = new List<string>();
        // Collects each log event as level|message so the count and text can be checked.
        plugin.NewLogMessageEvent += (sender, e) => log.Add(e.LogLevel + "|" + e.Message);
        DemoHelper helper = new DemoHelper(plugin);
        try
        {
            helper.StartUnzip();
            Assert.True(File.Exists(Path.Combine(helper.TargetDirectory.FullName, "good", "a.txt")));
            Assert.Single(log);
            // The message is formatted with an empty file part, so only its beginning is compared.
            Assert.StartsWith("Error|" + string.Format(Resources.ERR_EXTRACTING_DEMOS, Environment.NewLine, ""), log[0]);
            Ui.OnDialog(box => Ui.Click(box, "Cancel"));
            Assert.False(helper.UnzipDemos());
        }
        finally
        {
            // The target directory is removed even when an assertion fails, so unpacked files do
            // not outlive the test.
            Directory.Delete(helper.TargetDirectory.FullName, true);
        }
    }

    /// <summary>
    /// With the start flag set, starting the main window must offer the demos once. After the
    /// answer Cancel, the flag is expected to be cleared, so a later start-up call makes no offer
    /// and returns false.
    /// </summary>
    [Fact]
    public void TheStartOfferIsMadeOnceWhateverTheAnswer()
    {
        Ui.Fresh();
        ConfigurationAdapter.WriteUnzipDemosOnStart(true);
        bool offered = false;
        Ui.OnDialog(box => { offered = true; Ui.Click(box, "Cancel"); });
        MainFrame frame = Ui.Start();
        Assert.True(offered);
        Assert.False(ConfigurationAdapter.ReadUnzipDemosOnStart());
        Assert.False(new DemoHelper(new Plugin(false)).UnzipDemosOnStartup());
        frame.Close();
    }

    /// <summary>
    /// Warning and FatalError are expected to log as Error and Advice as Warning, while None and
    /// Conditioned must add no row at all.
    /// </summary>
    [Theory]
    [InlineData(Severity.Information, "Information")]
    [InlineData(Severity.Warning, "Error")]
    [InlineData(Severity.FatalError, "Error")]
    [InlineData(Severity.Error, "Error")]
    [InlineData(Severity.Advice, "Warning")]
    [InlineData(Severity.None, null)]
    [InlineData(Severity.Conditioned, null)]
    public void SeveritiesMapToLogLevels(Severity severity, string level)
    {
        Ui.Fresh();
        MainFrame frame = Ui.Start();
        MessageHelper.Instance.SubmitMessage("m", severity, DialogFormat.Modal, null);
        // The first three rows come from start-up, so only rows after them are compared.
        Assert.Equal(level == null ? new string[0] : new[] { level + "|m" }, Ui.Log(frame).Skip(3));
        frame.Close();
    }

    /// <summary>
    /// A null parent is expected to suppress logging the chain entirely. With a parent message,
    /// each exception in the chain is logged except the one with an empty message.
    /// </summary>
    [Fact]
    public void ExceptionChainsSkipEmptyMessagesAndNeedAParent()
    {
        Ui.Fresh();
        MainFrame frame = Ui.Start();
        Exception chain = new Exception("outer", new Exception("", new Exception("inner")));
        MessageHelper.Instance.SubmitMessage(chain, Severity.Error, DialogFormat.Modal, null);
        // Three rows is the start-up count, so the chain added nothing.
        Assert.Equal(3, Ui.Log(frame).Length);
        // The inner SubmitMessage runs first, logging "p", and its result becomes the parent of
        // the chain.
        MessageHelper.Instance.SubmitMessage(chain, Severity.Error, DialogFormat.Modal, MessageHelper.Instance.SubmitMessage("p", null));
        Assert.Equal(new[] { "Information|p", "Error|outer", "Error|inner" }, Ui.Log(frame).Skip(3));
        frame.Close();
    }

    /// <summary>
    /// With no installation sets, the release falls back to "0000-X" and the version to
    /// Resources.VERSION. Once sets are written, the debug GUID set, stored in uppercase, is
    /// expected to be the one chosen. It has no RealTimeTesting value, so the version stays at the
    /// fallback instead of being taken from the release set's 26.2.
    /// </summary>
    [Fact]
    public void OnlyTheFirstSetWithAMatchingGuidIsSearchedAndFallbacksStayOtherwise()
    {
        Ui.Fresh();
        Assert.Equal("0000-X|" + Resources.VERSION, Information.GetReleaseStringFromInstallationSet() + "|" + Information.GetVersionStringFromInstallationSet());
        // A set under a different GUID, with its own version, which must not be picked.
        Ui.WriteGlobal("InstallationSets", "00000000-0000-0000-0000-000000000000", "Other");
        Ui.WriteGlobal(@"InstallationSets\00000000-0000-0000-0000-000000000000", "RealTimeTesting", "1.0");
        Ui.WriteGlobal("InstallationSets", Resources.IMPLEMENTATION_GUID_DEBUG_X64.ToUpper(), "2026-A");
        Ui.WriteGlobal("InstallationSets", Resources.IMPLEMENTATION_GUID_RELEASE_X64, "2026-B");
        Ui.WriteGlobal(@"InstallationSets\" + Resources.IMPLEMENTATION_GUID_RELEASE_X64, "RealTimeTesting", "26.2");
        Assert.Equal("2026-A|" + Resources.VERSION, Information.GetReleaseStringFromInstallationSet() + "|" + Information.GetVersionStringFromInstallationSet());
    }

    /// <summary>
    /// One layout part is not valid Base64 and the other decodes to bytes that are not a layout.
    /// The test expects a warning for each of them. Closing the frame while SaveViewSettings is
    /// unset must then leave both parts empty.
    /// </summary>
    [Fact]
    public void ADamagedLayoutIsLoggedAndAClosedWindowWithoutSaveViewSettingsClearsTheLayout()
    {
        Ui.Fresh();
        ConfigurationAdapter.WriteLayout("no base64!", Convert.ToBase64String(new byte[] { 1, 2, 3 }));
        MainFrame frame = Ui.Start();
        Assert.Equal(2, Ui.Log(frame).Count(l => l == "Warning|" + Resources.ERR_LOAD_USER_LAYOUT));
        frame.Close();
        ConfigurationAdapter.ReadLayout(out string dock, out string bar);
        Assert.Equal(string.Empty, dock + bar);
    }

    /// <summary>
    /// A platform whose board type does not exist is expected to log the not-loaded error and to
    /// disable all three platform menu items.
    /// </summary>
    [Fact]
    public void ANavigatorThatFailsToInitializeDisablesThePlatformItems()
    {
        Ui.Fresh();
        Ui.Write(@"PlatformNavigator\Platforms", "Bench1", "NoSuchBoard");
        MainFrame frame = Ui.Start();
        Assert.Contains("Error|" + Resources.ERR_PLATFORM_NAV_NOT_LOADED, Ui.Log(frame));
        Assert.All(new[] { "RegisterPlatform", "ManagePlatforms", "RefreshPlatformConfiguration" }, i => Assert.False(Ui.Item(frame, "menuBarButtonItem" + i).Enabled));
        frame.Close();
    }

    /// <summary>
    /// The first Load happens before any sequence exists, so nothing can connect. The second Load
    /// comes while a manual connect to another board is pending, set through the private field.
    /// Neither Load may connect, so the sequence stays "Not connected".
    /// </summary>
    [Fact]
    public void AutoConnectWaitsForSequencesAndForNoPendingManualConnect()
    {
        string root = Ui.Fresh();
        Ui.Write(@"PlatformNavigator\Platforms", "Bench1", "Simulator");
        MainFrame frame = Ui.Start();
        Ui.Command(frame, "Bench1", "Load");
        Ui.CreateSequence(frame, "Bench1", Ui.SequenceFile(root));
        typeof(MainFrame).GetField("boardNameToConnect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(frame, "Other");
        Ui.Command(frame, "Bench1", "Load");
        Assert.Equal(new[] { "Bench1|Seq1|Not connected" }, Ui.Sequences(frame));
        frame.Close();
    }

    [Fact]
    public void AFailedCreationIsLoggedAndTheDialogStaysOpenWithoutARecentFile()
    {
        string root = Ui.Fresh();
        Ui.Write(@"PlatformNavigator\Platforms", "Bench1", "Simulator");
        // The sequence file names a module that does not exist, so creation must fail.
        string file = Ui.SequenceFile(root, "missing.py");
        MainFrame frame = Ui.Start();
        bool open = false;
        // Records whether the dialog is still visible after OK, then cancels it so the test can go
        // on.
        Ui.OnDialog(d =>
        {
            Ui.All(d).OfType<TextBox>().First().Text = file;
            Ui.Click(d, "OK");
            open = d.Visible;
            Ui.Click(d, "Cancel");
        });
        Ui.Command(frame, "Bench1", "NewSequence");
        Assert.True(open);
        // Two error rows follow the start-up rows: the creation progress text and the
        // missing-module message.
        Assert.Equal(new[] { "Error|" + Resources.PROGRESS_CREATING_SEQ, "Error|The module missing.py of the sequence was not found." }, Ui.Log(frame).Skip(3));
        Assert.Empty(Ui.Sequences(frame));
        // A failed creation must not add the file to the recent list.
        ConfigurationAdapter.ReadRecentFile(1, out string recent, out _, out _, out _, out _);
        Assert.Equal(string.Empty, recent);
        frame.Close();
    }

    /// <summary>
    /// Recent entries 1 and 3 are set and 2 is empty. After one new sequence, each slot moves down
    /// by one: the new file is in 1, "a.txt" in 2, the gap in 3 and "c.txt" in 4.
    /// </summary>
    [Fact]
    public void AGapAmongTheRecentFilesMovesDownWithThem()
    {
        string root = Ui.Fresh();
        Ui.Write(@"PlatformNavigator\Platforms", "Bench1", "Simulator");
        ConfigurationAdapter.WriteRecentFile(1, "a.txt", false, "C0", 1, "a");
        ConfigurationAdapter.WriteRecentFile(3, "c.txt", false, "C0", 1, "c");
        string file = Ui.SequenceFile(root);
        MainFrame frame = Ui.Start();
        Ui.OnDialog(d => { Ui.All(d).OfType<TextBox>().First().Text = file; Ui.Click(d, "OK"); });
        Ui.Command(frame, "Bench1", "NewSequence");
        string[] recent = Enumerable.Range(1, 4).Select(i =>
        {
            ConfigurationAdapter.ReadRecentFile(i, out string name, out _, out _, out _, out _);
            return name;
        }).ToArray();
        Assert.Equal(new[] { file, "a.txt", "", "c.txt" }, recent);
        frame.Close();
    }
}

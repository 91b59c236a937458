/*
 * Main window of the real-time test manager. It builds a DevExpress menu, a status bar and two
 * docking panels, fills them with user controls taken from a Plugin instance and a
 * PlatformNavigator, and routes their log events into one log view. The constructor order matters,
 * because the log control must exist before the navigator, the sequence control and the layout
 * code write messages to it. Dock and bar layouts are snapshotted at startup as defaults, a stored
 * user layout is then restored from Base64 text, and on closing the current layout is saved back
 * or cleared depending on a setting. Navigator context-menu commands and application-state events
 * drive board connects and disconnects through the plugin.
 */
namespace torneTec.RealTimeTesting.RealTimeTestManager.GUI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraSplashScreen;
    using torneTec.PlatformManagement.Automation;
    using torneTec.RealTimeTesting.RealTimeTestManager.Core;
    using torneTec.RealTimeTesting.RealTimeTestManager.GUI.Properties;
    using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
    using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation;
    using torneTec.RealTimeTesting.RealTimeTestManager.PlatformNavigator;

    /// <summary>
    /// Owns the plugin, the navigator and the two user controls obtained from the plugin; they are
    /// cleaned up in MainFrame_FormClosing and disposed in Dispose.
    /// </summary>
    public class MainFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Cached result of Information.GetVersion, filled on the first read of the Version
        /// property.
        /// </summary>
        private Version version;
        private Plugin plugin;
        private PlatformNavigator platformNavigator;
        private LogViewControl logViewControl;
        private SequenceControl sequenceControl;
        /// <summary>
        /// Board queued by the Connect context command for ConnectToBoard. An empty name means no
        /// user-started connect is pending, which the Loaded handler checks before it
        /// auto-connects.
        /// </summary>
        string boardNameToConnect = string.Empty;
        /// <summary>
        /// Type paired with boardNameToConnect; it is reset to None together with the name.
        /// </summary>
        BoardType boardTypeToConnect = BoardType.None;
        private ImageCollection imageCollection = null;
        /// <summary>
        /// Startup snapshots of the designer layouts, taken before any stored user layout is
        /// applied and read again by Reset to default. They stay open for the form's lifetime and
        /// are disposed in Dispose.
        /// </summary>
        private Stream defaultDockManagerLayoutStream = null;
        private Stream defaultBarManagerLayoutStream = null;

        private IContainer components;
        private DockManager dockManager;
        private DockPanel dockPanelPlatformNavigator;
        private ControlContainer dockPanel1_Container;
        private DockPanel dockPanelLog;
        private ControlContainer dockPanel2_Container;
        private BarAndDockingController barAndDockingController;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlTop;
        private BarManager barManager;
        private Bar menuBar;
        private Bar statusBar;
        private BarSubItem menuBarSubItemFile;
        private BarSubItem menuBarSubItemView;
        private BarCheckItem menuBarCheckItemStatusbar;
        private BarSubItem menuBarSubItemControlbars;
        private BarCheckItem menuBarCheckItemControlbarsLog;
        private BarCheckItem menuBarCheckItemControlbarsPlatform;
        private BarSubItem menuBarSubItemTools;
        private BarSubItem menuBarSubItemOptions;
        private BarSubItem menuBarSubItemHelp;
        private Panel panelSequences;
        private BarButtonItem menuBarButtonItemExit;
        private BarButtonItem menuBarButtonItemReset;
        private BarButtonItem menuBarButtonItemUnzipDemos;
        private BarButtonItem menuBarButtonItemGeneralProperties;
        private BarButtonItem menuBarButtonItemContents;
        private BarButtonItem menuBarButtonItemAbout;
        private BarButtonItem menuBarButtonItemUsingHelp;
        private BarButtonItem menuBarButtonItemNewFeatures;
        private BarButtonItem menuBarButtonItemExploreDemos;
        private BarButtonItem menuBarButtonItemRegisterPlatform;
        private BarButtonItem menuBarButtonItemManagePlatforms;
        private BarButtonItem menuBarButtonItemRefreshPlatformConfiguration;
        private BarButtonItem menuBarButtonItemPdfFiles;

        public MainFrame()
        {
            // Creates a SplashScreenManager bound to this form and the splash form type; the
            // instance is not kept in a field.
            new SplashScreenManager(this, typeof(global::torneTec.RealTimeTesting.RealTimeTestManager.GUI.SplashscreenForm), false, true);
            // The plugin is created before InitializeComponent because the later Initialize steps
            // request their user controls from it.
            plugin = new Plugin(false);
            InitializeComponent();
            this.Icon = Resources.RTT_MANAGER_ICON;
            // The order below is needed. Images need the designer-created panels and items. The
            // log control must exist before the other steps, which all write to it. The layout
            // snapshot is taken after the panels have their controls and IDs. Plugin log events
            // are wired last.
            InitializeImages();
            InitializeLogControl();
            InitializePlatformNavigator();
            InitializeSequenceControl();
            InitializeLayout();
            InitializeEvents();
            // Hidden after the layout restore, so the status bar starts hidden whatever layout was
            // restored; the menu check is set to match.
            this.statusBar.Visible = false;
            this.menuBarCheckItemStatusbar.Checked = this.statusBar.Visible;
        }

        /// <summary>
        /// Wired after all controls exist, because the handler writes to logViewControl.
        /// </summary>
        private void InitializeEvents()
        {
            plugin.NewLogMessageEvent += new EventHandler<LogMessageEventArgs>(plugin_NewLogMessageEvent);
        }

        /// <summary>
        /// Takes the default snapshots first and only then applies the stored user layout. If the
        /// order were swapped, Reset to default would return to the user's layout instead of the
        /// designer one.
        /// </summary>
        private void InitializeLayout()
        {
            string barManagerLayout = string.Empty;
            string dockManagerLayout = string.Empty;

            defaultDockManagerLayoutStream = new MemoryStream();
            // ForceInitialize makes the manager finish its setup before the snapshot is written.
            this.dockManager.ForceInitialize();
            this.dockManager.SaveLayoutToStream(defaultDockManagerLayoutStream);

            defaultBarManagerLayoutStream = new MemoryStream();
            this.barManager.ForceInitialize();
            this.barManager.SaveLayoutToStream(defaultBarManagerLayoutStream);
            
            // ReadLayout yields two Base64 strings. An empty string for one manager leaves that
            // manager on its default, and a false return skips both.
            if(ConfigurationAdapter.ReadLayout(out dockManagerLayout, out barManagerLayout))
            {
                if(!string.IsNullOrEmpty(dockManagerLayout))
                {
                    // Each manager is restored in its own try block, so a bad dock layout only
                    // logs a warning and the bar layout is still tried. A malformed Base64 string
                    // throws FormatException here and lands in the same handler.
                    try
                    {
                        Stream stream = new MemoryStream(Convert.FromBase64String(dockManagerLayout));
                        stream.Seek(0, SeekOrigin.Begin);
                        this.dockManager.RestoreLayoutFromStream(stream);
                        stream.Close();
                    }
                    catch (Exception)
                    {
                        logViewControl.CreateLogMessage(Core.LogLevel.Warning, Resources.RTTM_LONG_NAME, DateTime.Now, string.Empty, string.Empty, Resources.ERR_LOAD_USER_LAYOUT);
                    }
                }
                if(!string.IsNullOrEmpty(barManagerLayout))
                {
                    try
                    {
                        Stream stream = new MemoryStream(Convert.FromBase64String(barManagerLayout));
                        stream.Seek(0, SeekOrigin.Begin);
                        this.barManager.RestoreLayoutFromStream(stream);
                        stream.Close();
                    }
                    catch (Exception)
                    {
                        logViewControl.CreateLogMessage(Core.LogLevel.Warning, Resources.RTTM_LONG_NAME, DateTime.Now, string.Empty, string.Empty, Resources.ERR_LOAD_USER_LAYOUT);
                    }
                }
            }
        }

        private void InitializeImages()
        {
            // image collection
            imageCollection = new DevExpress.Utils.ImageCollection();
            // The position of each AddImage call is its index in the collection: 0 log, 1
            // platform, 2 about, 3 register, 4 manage, 5 refresh. Inserting an image anywhere but
            // at the end shifts every later ImageIndex below.
            imageCollection.AddImage(Resources.LOG_ICON);
            imageCollection.AddImage(Resources.PLATFORM_ICON);
            imageCollection.AddImage(Resources.ABOUT_ICON);
            imageCollection.AddImage(Resources.REGISTER_PLATFORM_ICON);
            imageCollection.AddImage(Resources.MANAGE_PLATFORMS_ICON);
            imageCollection.AddImage(Resources.REFRESH_PLATFORMS_ICON);

            // add to all controls that use the image collection
            this.dockManager.Images = this.imageCollection;
            // Both managers share one collection, so the panel indices and the menu indices below
            // refer to the same list.
            this.barManager.Images = this.imageCollection;

            // assign images to menu and panels
            this.dockPanelLog.ImageIndex = 0;
            this.dockPanelPlatformNavigator.ImageIndex = 1;
            this.menuBarButtonItemAbout.ImageIndex = 2;
            this.menuBarButtonItemRegisterPlatform.ImageIndex = 3;
            this.menuBarButtonItemManagePlatforms.ImageIndex = 4;
            this.menuBarButtonItemRefreshPlatformConfiguration.ImageIndex = 5;
        }

        private void InitializeLogControl()
        {
            // The cast further down assumes that the Log type yields a LogViewControl; any other
            // type throws InvalidCastException.
            UserControl control = plugin.GetUserControl(UserControlType.Log);
            control.Dock = DockStyle.Fill;

            // Set after InitializeComponent and before InitializeLayout, so the default snapshot
            // and the layouts saved at closing carry this ID instead of the designer one.
            dockPanelLog.ID = new Guid("{267CF5C4-45A6-4DEF-84EA-8DDE7E584EC0}");
            dockPanelLog.Controls.Add(control);

            logViewControl = (LogViewControl)control;
            // Registers the log view with the MessageHelper singleton, which is terminated in
            // MainFrame_FormClosing.
            MessageHelper.Instance.LogViewControl = logViewControl;

            menuBarCheckItemControlbarsLog.Checked = true;
            logViewControl.CreateLogMessage(Core.LogLevel.Info, Resources.INFO_LOG_VIEW, DateTime.Now, string.Empty, string.Empty, Resources.INFO_LOG_VIEW_LOADED);
        }

        /// <summary>
        /// Hosts the sequence control in the central panel, which fills the space left by the
        /// docked panels.
        /// </summary>
        private void InitializeSequenceControl()
        {
            UserControl control = plugin.GetUserControl(UserControlType.Sequence);
            control.Dock = DockStyle.Fill;

            panelSequences.Controls.Add(control);

            // sequenceControl is kept for BoardNames in the Loaded handler and for CleanUp at
            // closing.
            sequenceControl = (SequenceControl)control;

            logViewControl.CreateLogMessage(Core.LogLevel.Info, Resources.INFO_SEQ_LIST, DateTime.Now, string.Empty, string.Empty, Resources.INFO_SEQ_LIST_LOADED);
        }

        /// <summary>
        /// Called only from MainFrame_FormClosing.
        /// </summary>
        private void UnInitializeSequenceControl()
        {
            sequenceControl.CleanUp();
        }

        /// <summary>
        /// The navigator is constructed directly with this form as argument rather than taken from
        /// the plugin.
        /// </summary>
        private void InitializePlatformNavigator()
        {
            platformNavigator = new PlatformNavigator(this);
            platformNavigator.Dock = DockStyle.Fill;

            // Same ID treatment as the log panel, for the same layout reason.
            dockPanelPlatformNavigator.ID = new Guid("{93D8A2DB-1F8B-4591-8590-65F17965589D}");
            dockPanelPlatformNavigator.Controls.Add(platformNavigator);

            menuBarCheckItemControlbarsPlatform.Checked = true;
            // All four events are subscribed even when initialization fails;
            // UnInitializePlatformNavigator removes the same four handlers.
            platformNavigator.ContextMenuItemCommandInvokedEvent += new EventHandler<ContextMenuItemCommandInvokedEventArgs>(platformNavigator_ContextMenuItemCommandInvokedEvent);
            platformNavigator.ApplicationStateChangedEvent += new EventHandler<ApplicationStateChangedEventArgs>(platformNavigator_ApplicationStateChangedEvent);
            platformNavigator.NewLogMessageEvent += new EventHandler<Core.LogMessageEventArgs>(platformNavigator_NewLogMessageEvent);
            platformNavigator.PlatformRemovedEvent += new EventHandler<PlatformRemovedEventArgs>(platformNavigator_PlatformRemovedEvent);

            if(platformNavigator.InitializationSucceeded)
            {
                logViewControl.CreateLogMessage(Core.LogLevel.Info, Resources.INFO_PLATFORM_NAV, DateTime.Now, string.Empty, string.Empty, Resources.INFO_PLATFORM_NAV_LOADED);
                bool autoSearch, overrideOption;
                // When the startup search setting is on, this method only logs a message; it does
                // not start a search.
                if(ConfigurationAdapter.ReadSeekPlatformsOnStartup(out autoSearch, out overrideOption) && autoSearch)
                {
                    logViewControl.CreateLogMessage(Core.LogLevel.Info, Resources.INFO_PLATFORM_NAV, DateTime.Now, string.Empty, string.Empty, Resources.INFO_SEARCH_PLATFORMS);
                }
            }
            else
            {
                logViewControl.CreateLogMessage(Core.LogLevel.Error, Resources.INFO_PLATFORM_NAV, DateTime.Now, string.Empty, string.Empty, Resources.ERR_PLATFORM_NAV_NOT_LOADED);
                // With a failed navigator, the three Tools entries that call into it are disabled.
                menuBarButtonItemManagePlatforms.Enabled = false;
                menuBarButtonItemRefreshPlatformConfiguration.Enabled = false;
                menuBarButtonItemRegisterPlatform.Enabled = false;
            }
        }

        private void UnInitializePlatformNavigator()
        {
            // Removing with a new delegate works because delegates compare equal when their target
            // and method match.
            platformNavigator.ContextMenuItemCommandInvokedEvent -= new EventHandler<ContextMenuItemCommandInvokedEventArgs>(platformNavigator_ContextMenuItemCommandInvokedEvent);
            platformNavigator.ApplicationStateChangedEvent -= new EventHandler<ApplicationStateChangedEventArgs>(platformNavigator_ApplicationStateChangedEvent);
            platformNavigator.NewLogMessageEvent -= new EventHandler<Core.LogMessageEventArgs>(platformNavigator_NewLogMessageEvent);
            platformNavigator.PlatformRemovedEvent -= new EventHandler<PlatformRemovedEventArgs>(platformNavigator_PlatformRemovedEvent);
            platformNavigator.Cleanup();
        }

        /// <summary>
        /// Computed on the first read and then returned from the cache.
        /// </summary>
        public Version Version
        {
            get
            {
                if(null == version)
                {
                    version = Information.GetVersion();
                }
                return version;
            }
        }

        /// <summary>
        /// Forwards plugin log events unchanged to the log view.
        /// </summary>
        private void plugin_NewLogMessageEvent(object sender, Core.LogMessageEventArgs e)
        {
            logViewControl.CreateLogMessage(e.LogLevel, e.Module, e.Time, e.Board, e.Sequence, e.Message);
        }

        /// <summary>
        /// Shows a modal create dialog for the board, built from a fresh plugin control and the
        /// module paths read from the configuration; it returns once the dialog closes.
        /// </summary>
        private void CreateSequence(string boardName, BoardType boardType)
        {
            string[] paths;
            ConfigurationAdapter.ReadModulePaths(out paths, false);

            CreateSequenceForm form = new CreateSequenceForm(plugin.GetUserControl(UserControlType.CreateSequence), boardName, boardType, paths);
            form.ShowDialog();
        }

        private void MainFrame_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Runs when the form is first shown. A message is logged only when UnzipDemosOnStartup
        /// reports true.
        /// </summary>
        private void MainFrame_Shown(object sender, EventArgs e)
        {
            DemoHelper demosHelper = new DemoHelper(plugin);
            if(demosHelper != null && demosHelper.UnzipDemosOnStartup())
            {
                logViewControl.CreateLogMessage(LogLevel.Info, Resources.RTTM_LONG_NAME, DateTime.Now, string.Empty, string.Empty, Resources.INFO_EXTRACTING_DEMOS_COMPLETED);
            }
        }

        /// <summary>
        /// Close raises FormClosing, where the layout is saved and cleanup runs.
        /// </summary>
        private void menuBarButtonItemExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// This handler and statusBar_VisibleChanged mirror each other, so the menu check and the
        /// bar stay in step whichever one changes. The two pairs below do the same for the log and
        /// platform panels.
        /// </summary>
        private void menuBarCheckItemStatusbar_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.statusBar.Visible = this.menuBarCheckItemStatusbar.Checked;
        }

        private void statusBar_VisibleChanged(object sender, EventArgs e)
        {
            this.menuBarCheckItemStatusbar.Checked = this.statusBar.Visible;
        }

        private void menuBarCheckItemControlbarsLog_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.dockPanelLog.Visible = this.menuBarCheckItemControlbarsLog.Checked;
        }

        private void dockPanelLog_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            this.menuBarCheckItemControlbarsLog.Checked = this.dockPanelLog.Visible;
        }

        private void menuBarCheckItemControlbarsPlatform_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.dockPanelPlatformNavigator.Visible = this.menuBarCheckItemControlbarsPlatform.Checked;
        }

        private void dockPanelPlatformNavigator_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
        {
            this.menuBarCheckItemControlbarsPlatform.Checked = this.dockPanelPlatformNavigator.Visible;
        }

        /// <summary>
        /// Clears the stored layout and restores the dock and bar layouts from the startup snapshots.
        /// Position must be reset first, because a stream is left at its end after it is written
        /// or read. The status bar is hidden again to match the startup state.
        /// </summary>
        private void menuBarButtonItemReset_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                ConfigurationAdapter.WriteLayout(string.Empty, string.Empty);

                this.defaultDockManagerLayoutStream.Position = 0;
                this.dockManager.RestoreLayoutFromStream(this.defaultDockManagerLayoutStream);
                this.defaultBarManagerLayoutStream.Position = 0;
                this.barManager.RestoreLayoutFromStream(this.defaultBarManagerLayoutStream);
                this.statusBar.Visible = false;
            }
            catch (Exception ex)
            {
                // Any failure, including one in WriteLayout, is logged as an error with the
                // exception text, and the layout stays as it was at that point.
                logViewControl.CreateLogMessage(Core.LogLevel.Error, Resources.RTTM_LONG_NAME, DateTime.Now, string.Empty, string.Empty, ex.Message);
            }
        }

        /// <summary>
        /// Handles GetItemData of the Tools submenu, so Explore Demos is enabled again each time
        /// the menu is about to show, depending on whether the demos target directory exists.
        /// </summary>
        private void menuBarSubItemTools_GetItemData(object sender, EventArgs e)
        {
            DemoHelper demosHelper = new DemoHelper(plugin);
            if (Directory.Exists(demosHelper.TargetDirectory.FullName))
            {
                menuBarButtonItemExploreDemos.Enabled = true;
            }
            else
            {
                menuBarButtonItemExploreDemos.Enabled = false;
            }
        }

        private void menuBarButtonItemExploreDemos_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DemoHelper demosHelper = new DemoHelper(plugin);
            if (demosHelper != null)
            {
                demosHelper.ExploreDemosFolder();
            }
        }

        private void menuBarButtonItemUnzipDemos_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DemoHelper demosHelper = new DemoHelper(plugin);
            // A false return logs nothing here.
            if (demosHelper.UnzipDemos())
            {
                logViewControl.CreateLogMessage(LogLevel.Info, Resources.RTTM_LONG_NAME, DateTime.Now, string.Empty, string.Empty, Resources.INFO_EXTRACTING_DEMOS_COMPLETED);
            }
        }
        private void menuBarButtonItemGeneralProperties_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens the plugin registry control in a modal BlankForm with its own help ID.
            BlankForm form = new BlankForm(plugin.GetUserControl(UserControlType.PluginRegistry), UserControlType.PluginRegistry);
            form.Text = Resources.INFO_GENERAL_PROPERTIES;
            form.HelpId = 55816;
            form.ShowDialog();
        }

        private void menuBarButtonItemContents_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            HelpAdapter.ShowHelp();
        }

        private void menuBarButtonItemUsingHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            HelpAdapter.ShowHelp(Resources.HELP_FILE_HELP, 10001);
        }

        private void menuBarButtonItemNewFeatures_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            HelpAdapter.ShowHelp(Resources.HELP_FILE_NEW_FEATURES, Resources.HELP_ID_NEW_FEATURES_START_PAGE);
        }

        private void menuBarButtonItemPdfFiles_ItemClick(object sender, ItemClickEventArgs e)
        {
            HelpAdapter.ShowPdfFiles();
        }

        private void menuBarButtonItemAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            AboutForm form = new AboutForm(plugin.GetUserControl(UserControlType.About));
            form.ShowDialog();
        }

        /// <summary>
        /// This entry and the next two are disabled when the navigator failed to initialize.
        /// </summary>
        private void menuBarButtonItemRegisterPlatform_ItemClick(object sender, ItemClickEventArgs e)
        {
            platformNavigator.ShowRegisterPlatformDialog();
        }

        private void menuBarButtonItemManagePlatforms_ItemClick(object sender, ItemClickEventArgs e)
        {
            platformNavigator.ShowManageRecentHardwareDialog();
        }

        private void menuBarButtonItemRefreshPlatformConfiguration_ItemClick(object sender, ItemClickEventArgs e)
        {
            platformNavigator.RefreshPlatformConfiguration();
        }

        /// <summary>
        /// Only Connect and New Sequence are handled. Both need a non-empty board name, and other
        /// command IDs are ignored.
        /// </summary>
        private void platformNavigator_ContextMenuItemCommandInvokedEvent(object sender, ContextMenuItemCommandInvokedEventArgs args)
        {
            if (null != args)
            {
                switch(args.ContextMenuCommandId)
                {
                    case ContextMenuCommandId.ConnectCommand:
                        if(!string.IsNullOrEmpty(args.BoardName))
                        {
                            // Stored in fields because ConnectToBoard takes no parameters. While
                            // the name is set, it also blocks the auto-connect in the Loaded
                            // handler.
                            boardNameToConnect = args.BoardName;
                            boardTypeToConnect = args.BoardType;
                            string msg = String.Format(Resources.PROGRESS_CONNECT, boardNameToConnect);
                            // ConnectToBoard is the job's work, and LongLastingJob.NoOp is passed
                            // as its second callback. The two strings are the texts given to the
                            // job, the second being PROGRESS_CONNECT formatted with the board
                            // name.
                            LongLastingJob job = new LongLastingJob(this.ConnectToBoard, LongLastingJob.NoOp, true, Resources.PROGRESS_PLEASE_WAIT, msg);
                            job.Start();
                        }
                        break;
                    case ContextMenuCommandId.NewSequenceCommand:
                        if(!string.IsNullOrEmpty(args.BoardName))
                        {
                            CreateSequence(args.BoardName, args.BoardType);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Connects the queued board and clears the queue afterwards. If Connect throws, the
        /// clearing lines do not run and the board stays queued.
        /// </summary>
        private void ConnectToBoard()
        {
            if (!string.IsNullOrEmpty(boardNameToConnect))
            {
                plugin.Connect(boardNameToConnect, boardTypeToConnect);
                boardNameToConnect = string.Empty;
                boardTypeToConnect = BoardType.None;
            }
        }

        /// <summary>
        /// Only Loaded acts. The board is connected automatically when no user-started connect is
        /// queued and the sequence control lists that board. For example, Loaded for B1, with
        /// BoardNames containing B1 and boardNameToConnect empty, calls Connect(B1, its type).
        /// While a Connect command is queued for any board, nothing happens. Ready, Running and
        /// Unloaded are listed explicitly and do nothing.
        /// </summary>
        private void platformNavigator_ApplicationStateChangedEvent(object sender, ApplicationStateChangedEventArgs args)
        {
            if (null != args)
            {
                switch(args.ApplicationState)
                {
                    case global::torneTec.PlatformManagement.Automation.ApplicationState.Loaded:
                        if(string.IsNullOrEmpty(boardNameToConnect) && sequenceControl.BoardNames.Contains(args.BoardName))
                        {
                            plugin.Connect(args.BoardName, args.BoardType);
                        }
                        break;
                    case global::torneTec.PlatformManagement.Automation.ApplicationState.Ready:
                    case global::torneTec.PlatformManagement.Automation.ApplicationState.Running:
                    case global::torneTec.PlatformManagement.Automation.ApplicationState.Unloaded:
                        break;
                }
            }
        }

        /// <summary>
        /// Disconnects the removed board by name; null args are ignored.
        /// </summary>
        private void platformNavigator_PlatformRemovedEvent(object sender, PlatformRemovedEventArgs args)
        {
            if(null != args)
            {
                plugin.Disconnect(args.BoardName);
            }
        }

        /// <summary>
        /// Forwards navigator log messages to the same log view as plugin messages; null args are
        /// ignored.
        /// </summary>
        private void platformNavigator_NewLogMessageEvent(object sender, Core.LogMessageEventArgs args)
        {
            if (null != args)
            {
                logViewControl.CreateLogMessage(args.LogLevel, args.Module, args.Time, args.Board, args.Sequence, args.Message);
            }
        }

        /// <summary>
        /// Stores or clears the layouts first, then releases the sequence control, the navigator
        /// and MessageHelper in that order.
        /// </summary>
        private void MainFrame_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool saveLayout;
            // When the setting cannot be read or is off, the stored layouts are cleared, so the
            // next start uses the designer defaults.
            if(ConfigurationAdapter.ReadSaveViewSettings(out saveLayout) && saveLayout)
            {
                string barManagerLayout = string.Empty;
                string dockManagerLayout = string.Empty;
                try
                {
                    // Each manager is written to a fresh MemoryStream, rewound, copied to a byte
                    // array and encoded as Base64, which is the form InitializeLayout decodes.
                    Stream stream = new MemoryStream();
                    this.dockManager.SaveLayoutToStream(stream);
                    if(null != stream)
                    {
                        stream.Seek(0, SeekOrigin.Begin);
                        byte[] content = new byte[stream.Length];
                        // A single Read fills the whole array, because a MemoryStream returns all
                        // remaining bytes up to the requested count.
                        stream.Read(content, 0, (int)stream.Length);
                        stream.Close();
                        if (null != content)
                        {
                            dockManagerLayout = Convert.ToBase64String(content, 0, content.Length);
                        }
                    }

                    stream = new MemoryStream();
                    this.barManager.SaveLayoutToStream(stream);
                    if(null != stream)
                    {
                        stream.Seek(0, SeekOrigin.Begin);
                        byte[] content = new byte[stream.Length];
                        stream.Read(content, 0, (int)stream.Length);
                        stream.Close();
                        if (null != content)
                        {
                            barManagerLayout = Convert.ToBase64String(content, 0, content.Length);
                        }
                    }

                }
                catch (Exception)
                {
                }
                // If an exception ends the try block early, any layout not yet encoded is written
                // as empty. For example, a failure in the bar part saves the dock layout and an
                // empty bar layout, and the next start restores only the dock layout.
                ConfigurationAdapter.WriteLayout(dockManagerLayout, barManagerLayout);
            }
            else
            {
                ConfigurationAdapter.WriteLayout(string.Empty, string.Empty);
            }

            // Runs whether or not the layout was saved.
            UnInitializeSequenceControl();
            UnInitializePlatformNavigator();
            MessageHelper.Instance.Terminate();
        }

        private void MainFrame_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpAdapter.ShowHelp();
            // Marking the request handled keeps WinForms from passing it on after the help is
            // shown.
            hlpevent.Handled = true;
        }

        /// <summary>
        /// The plugin, navigator, controls, images and layout streams are disposed on every call,
        /// whatever the value of disposing, as far as the constructor got to create them. The
        /// designer components are disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.plugin?.Dispose();
            this.platformNavigator?.Dispose();
            this.logViewControl?.Dispose();
            this.sequenceControl?.Dispose();
            this.imageCollection?.Dispose();
            this.defaultBarManagerLayoutStream?.Dispose();
            this.defaultDockManagerLayoutStream?.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the menu bar, the status bar, four bar dock controls and the two dock panels,
        /// all styled by one BarAndDockingController. Only File, View, Tools and Help are linked
        /// into the main menu. Images are assigned later in InitializeImages, and the panel IDs set
        /// here are replaced in InitializeLogControl and InitializePlatformNavigator. MaxItemId is
        /// one above the largest item Id used, 36.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.dockManager = new DockManager(this.components);
            this.barAndDockingController = new BarAndDockingController(this.components);
            this.barManager = new BarManager(this.components);
            this.menuBar = new Bar();
            this.menuBarSubItemFile = new BarSubItem();
            this.menuBarButtonItemExit = new BarButtonItem();
            this.menuBarSubItemView = new BarSubItem();
            this.menuBarCheckItemStatusbar = new BarCheckItem();
            this.menuBarSubItemControlbars = new BarSubItem();
            this.menuBarCheckItemControlbarsLog = new BarCheckItem();
            this.menuBarCheckItemControlbarsPlatform = new BarCheckItem();
            this.menuBarButtonItemReset = new BarButtonItem();
            this.menuBarSubItemTools = new BarSubItem();
            this.menuBarButtonItemRegisterPlatform = new BarButtonItem();
            this.menuBarButtonItemManagePlatforms = new BarButtonItem();
            this.menuBarButtonItemRefreshPlatformConfiguration = new BarButtonItem();
            this.menuBarButtonItemExploreDemos = new BarButtonItem();
            this.menuBarButtonItemUnzipDemos = new BarButtonItem();
            this.menuBarButtonItemGeneralProperties = new BarButtonItem();
            this.menuBarSubItemHelp = new BarSubItem();
            this.menuBarButtonItemContents = new BarButtonItem();
            this.menuBarButtonItemUsingHelp = new BarButtonItem();
            this.menuBarButtonItemNewFeatures = new BarButtonItem();
            this.menuBarButtonItemPdfFiles = new BarButtonItem();
            this.menuBarButtonItemAbout = new BarButtonItem();
            this.statusBar = new Bar();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.menuBarSubItemOptions = new BarSubItem();
            this.dockPanelLog = new DockPanel();
            this.dockPanel2_Container = new ControlContainer();
            this.dockPanelPlatformNavigator = new DockPanel();
            this.dockPanel1_Container = new ControlContainer();
            this.panelSequences = new Panel();
            ((ISupportInitialize)this.dockManager).BeginInit();
            ((ISupportInitialize)this.barAndDockingController).BeginInit();
            ((ISupportInitialize)this.barManager).BeginInit();
            this.dockPanelLog.SuspendLayout();
            this.dockPanelPlatformNavigator.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockManager
            // 
            this.dockManager.Controller = this.barAndDockingController;
            this.dockManager.Form = this;
            this.dockManager.MenuManager = this.barManager;
            this.dockManager.RootPanels.AddRange(new DockPanel[] {
            this.dockPanelLog,
            this.dockPanelPlatformNavigator});
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.LookAndFeel.SkinName = "Seven Classic";
            this.barAndDockingController.LookAndFeel.UseDefaultLookAndFeel = false;
            this.barAndDockingController.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController.PropertiesBar.DefaultGlyphSize = new Size(16, 16);
            this.barAndDockingController.PropertiesBar.DefaultLargeGlyphSize = new Size(32, 32);
            this.barAndDockingController.PropertiesBar.MostRecentItemsPercent = 100;
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.Bars.AddRange(new Bar[] {
            this.menuBar,
            this.statusBar});
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockManager = this.dockManager;
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new BarItem[] {
            this.menuBarSubItemFile,
            this.menuBarSubItemView,
            this.menuBarSubItemTools,
            this.menuBarSubItemHelp,
            this.menuBarSubItemOptions,
            this.menuBarSubItemControlbars,
            this.menuBarCheckItemControlbarsPlatform,
            this.menuBarCheckItemControlbarsLog,
            this.menuBarCheckItemStatusbar,
            this.menuBarButtonItemExit,
            this.menuBarButtonItemReset,
            this.menuBarButtonItemUnzipDemos,
            this.menuBarButtonItemGeneralProperties,
            this.menuBarButtonItemContents,
            this.menuBarButtonItemAbout,
            this.menuBarButtonItemUsingHelp,
            this.menuBarButtonItemNewFeatures,
            this.menuBarButtonItemExploreDemos,
            this.menuBarButtonItemRegisterPlatform,
            this.menuBarButtonItemManagePlatforms,
            this.menuBarButtonItemRefreshPlatformConfiguration,
            this.menuBarButtonItemPdfFiles});
            this.barManager.MainMenu = this.menuBar;
            this.barManager.MaxItemId = 37;
            this.barManager.ShowFullMenus = true;
            this.barManager.StatusBar = this.statusBar;
            // 
            // menuBar
            // 
            this.menuBar.BarName = "Main menu";
            this.menuBar.DockCol = 0;
            this.menuBar.DockRow = 0;
            this.menuBar.DockStyle = BarDockStyle.Top;
            this.menuBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.menuBarSubItemFile),
            new LinkPersistInfo(this.menuBarSubItemView),
            new LinkPersistInfo(this.menuBarSubItemTools),
            new LinkPersistInfo(this.menuBarSubItemHelp)});
            this.menuBar.OptionsBar.AllowQuickCustomization = false;
            this.menuBar.OptionsBar.DisableCustomization = true;
            this.menuBar.OptionsBar.DrawDragBorder = false;
            this.menuBar.OptionsBar.MultiLine = true;
            this.menuBar.OptionsBar.UseWholeRow = true;
            this.menuBar.Text = "Main menu";
            // 
            // menuBarSubItemFile
            // 
            this.menuBarSubItemFile.Caption = "&File";
            this.menuBarSubItemFile.Id = 0;
            this.menuBarSubItemFile.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.menuBarButtonItemExit)});
            this.menuBarSubItemFile.Name = "menuBarSubItemFile";
            // 
            // menuBarButtonItemExit
            // 
            this.menuBarButtonItemExit.Caption = "&Exit";
            this.menuBarButtonItemExit.Id = 22;
            this.menuBarButtonItemExit.ItemShortcut = new BarShortcut(Keys.Alt | Keys.F4);
            this.menuBarButtonItemExit.Name = "menuBarButtonItemExit";
            this.menuBarButtonItemExit.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemExit_ItemClick);
            // 
            // menuBarSubItemView
            // 
            this.menuBarSubItemView.Caption = "&View";
            this.menuBarSubItemView.Id = 1;
            this.menuBarSubItemView.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.menuBarCheckItemStatusbar),
            new LinkPersistInfo(this.menuBarSubItemControlbars, true),
            new LinkPersistInfo(this.menuBarButtonItemReset)});
            this.menuBarSubItemView.Name = "menuBarSubItemView";
            // 
            // menuBarCheckItemStatusbar
            // 
            this.menuBarCheckItemStatusbar.Caption = "&Statusbar";
            this.menuBarCheckItemStatusbar.Id = 13;
            this.menuBarCheckItemStatusbar.Name = "menuBarCheckItemStatusbar";
            this.menuBarCheckItemStatusbar.CheckedChanged += new ItemClickEventHandler(this.menuBarCheckItemStatusbar_CheckedChanged);
            // 
            // menuBarSubItemControlbars
            // 
            this.menuBarSubItemControlbars.Caption = "&Controlbars";
            this.menuBarSubItemControlbars.Id = 8;
            this.menuBarSubItemControlbars.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.menuBarCheckItemControlbarsLog),
            new LinkPersistInfo(this.menuBarCheckItemControlbarsPlatform)});
            this.menuBarSubItemControlbars.Name = "menuBarSubItemControlbars";
            // 
            // menuBarCheckItemControlbarsLog
            // 
            this.menuBarCheckItemControlbarsLog.Caption = "&Log";
            this.menuBarCheckItemControlbarsLog.Id = 11;
            this.menuBarCheckItemControlbarsLog.Name = "menuBarCheckItemControlbarsLog";
            this.menuBarCheckItemControlbarsLog.CheckedChanged += new ItemClickEventHandler(this.menuBarCheckItemControlbarsLog_CheckedChanged);
            // 
            // menuBarCheckItemControlbarsPlatform
            // 
            this.menuBarCheckItemControlbarsPlatform.Caption = "&Platform";
            this.menuBarCheckItemControlbarsPlatform.Id = 10;
            this.menuBarCheckItemControlbarsPlatform.Name = "menuBarCheckItemControlbarsPlatform";
            this.menuBarCheckItemControlbarsPlatform.CheckedChanged += new ItemClickEventHandler(this.menuBarCheckItemControlbarsPlatform_CheckedChanged);
            // 
            // menuBarButtonItemReset
            // 
            this.menuBarButtonItemReset.Caption = "&Reset to default";
            this.menuBarButtonItemReset.Id = 23;
            this.menuBarButtonItemReset.Name = "menuBarButtonItemReset";
            this.menuBarButtonItemReset.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemReset_ItemClick);
            // 
            // menuBarSubItemTools
            // 
            this.menuBarSubItemTools.Caption = "&Tools";
            this.menuBarSubItemTools.Id = 2;
            this.menuBarSubItemTools.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.menuBarButtonItemRegisterPlatform, true),
            new LinkPersistInfo(this.menuBarButtonItemManagePlatforms),
            new LinkPersistInfo(this.menuBarButtonItemRefreshPlatformConfiguration),
            new LinkPersistInfo(this.menuBarButtonItemExploreDemos, true),
            new LinkPersistInfo(this.menuBarButtonItemUnzipDemos),
            new LinkPersistInfo(this.menuBarButtonItemGeneralProperties, true)});
            this.menuBarSubItemTools.Name = "menuBarSubItemTools";
            this.menuBarSubItemTools.GetItemData += new EventHandler(this.menuBarSubItemTools_GetItemData);
            // 
            // menuBarButtonItemRegisterPlatform
            // 
            this.menuBarButtonItemRegisterPlatform.Caption = "&Register Platform...";
            this.menuBarButtonItemRegisterPlatform.Id = 33;
            this.menuBarButtonItemRegisterPlatform.Name = "menuBarButtonItemRegisterPlatform";
            this.menuBarButtonItemRegisterPlatform.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemRegisterPlatform_ItemClick);
            // 
            // menuBarButtonItemManagePlatforms
            // 
            this.menuBarButtonItemManagePlatforms.Caption = "&Manage Recent Platform Configuration...";
            this.menuBarButtonItemManagePlatforms.Id = 34;
            this.menuBarButtonItemManagePlatforms.Name = "menuBarButtonItemManagePlatforms";
            this.menuBarButtonItemManagePlatforms.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemManagePlatforms_ItemClick);
            // 
            // menuBarButtonItemRefreshPlatformConfiguration
            // 
            this.menuBarButtonItemRefreshPlatformConfiguration.Caption = "Re&fresh Platform Configuration";
            this.menuBarButtonItemRefreshPlatformConfiguration.Id = 35;
            this.menuBarButtonItemRefreshPlatformConfiguration.Name = "menuBarButtonItemRefreshPlatformConfiguration";
            this.menuBarButtonItemRefreshPlatformConfiguration.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemRefreshPlatformConfiguration_ItemClick);
            // 
            // menuBarButtonItemExploreDemos
            // 
            this.menuBarButtonItemExploreDemos.Caption = "&Explore Demos Folder";
            this.menuBarButtonItemExploreDemos.Id = 32;
            this.menuBarButtonItemExploreDemos.Name = "menuBarButtonItemExploreDemos";
            this.menuBarButtonItemExploreDemos.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemExploreDemos_ItemClick);
            // 
            // menuBarButtonItemUnzipDemos
            // 
            this.menuBarButtonItemUnzipDemos.Caption = "&Unzip Demos...";
            this.menuBarButtonItemUnzipDemos.Id = 25;
            this.menuBarButtonItemUnzipDemos.Name = "menuBarButtonItemUnzipDemos";
            this.menuBarButtonItemUnzipDemos.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemUnzipDemos_ItemClick);
            // 
            // menuBarButtonItemGeneralProperties
            // 
            this.menuBarButtonItemGeneralProperties.Caption = "&General Properties...";
            this.menuBarButtonItemGeneralProperties.Id = 26;
            this.menuBarButtonItemGeneralProperties.Name = "menuBarButtonItemGeneralProperties";
            this.menuBarButtonItemGeneralProperties.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemGeneralProperties_ItemClick);
            // 
            // menuBarSubItemHelp
            // 
            this.menuBarSubItemHelp.Caption = "&Help";
            this.menuBarSubItemHelp.Id = 3;
            this.menuBarSubItemHelp.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.menuBarButtonItemContents),
            new LinkPersistInfo(this.menuBarButtonItemUsingHelp),
            new LinkPersistInfo(this.menuBarButtonItemNewFeatures),
            new LinkPersistInfo(this.menuBarButtonItemPdfFiles),
            new LinkPersistInfo(this.menuBarButtonItemAbout, true)});
            this.menuBarSubItemHelp.Name = "menuBarSubItemHelp";
            // 
            // menuBarButtonItemContents
            // 
            this.menuBarButtonItemContents.Caption = "torneTec &Help";
            this.menuBarButtonItemContents.Id = 27;
            this.menuBarButtonItemContents.Name = "menuBarButtonItemContents";
            this.menuBarButtonItemContents.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemContents_ItemClick);
            // 
            // menuBarButtonItemUsingHelp
            // 
            this.menuBarButtonItemUsingHelp.Caption = "&Using torneTec Help";
            this.menuBarButtonItemUsingHelp.Id = 30;
            this.menuBarButtonItemUsingHelp.Name = "menuBarButtonItemUsingHelp";
            this.menuBarButtonItemUsingHelp.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemUsingHelp_ItemClick);
            // 
            // menuBarButtonItemNewFeatures
            // 
            this.menuBarButtonItemNewFeatures.Caption = "&New Features and Migration";
            this.menuBarButtonItemNewFeatures.Id = 31;
            this.menuBarButtonItemNewFeatures.Name = "menuBarButtonItemNewFeatures";
            this.menuBarButtonItemNewFeatures.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemNewFeatures_ItemClick);
            // 
            // menuBarButtonItemPdfFiles
            // 
            this.menuBarButtonItemPdfFiles.Caption = "&PDF files";
            this.menuBarButtonItemPdfFiles.Id = 36;
            this.menuBarButtonItemPdfFiles.Name = "menuBarButtonItemPdfFiles";
            this.menuBarButtonItemPdfFiles.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemPdfFiles_ItemClick);
            // 
            // menuBarButtonItemAbout
            // 
            this.menuBarButtonItemAbout.Caption = "&About Real-Time Testing";
            this.menuBarButtonItemAbout.Id = 28;
            this.menuBarButtonItemAbout.Name = "menuBarButtonItemAbout";
            this.menuBarButtonItemAbout.ItemClick += new ItemClickEventHandler(this.menuBarButtonItemAbout_ItemClick);
            // 
            // statusBar
            // 
            this.statusBar.BarName = "Status bar";
            this.statusBar.CanDockStyle = BarCanDockStyle.Bottom;
            this.statusBar.DockCol = 0;
            this.statusBar.DockRow = 0;
            this.statusBar.DockStyle = BarDockStyle.Bottom;
            this.statusBar.OptionsBar.AllowQuickCustomization = false;
            this.statusBar.OptionsBar.DrawDragBorder = false;
            this.statusBar.OptionsBar.UseWholeRow = true;
            this.statusBar.Text = "Status bar";
            this.statusBar.VisibleChanged += new EventHandler(this.statusBar_VisibleChanged);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Location = new Point(0, 0);
            this.barDockControlTop.Size = new Size(984, 22);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 689);
            this.barDockControlBottom.Size = new Size(984, 23);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 22);
            this.barDockControlLeft.Size = new Size(0, 667);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(984, 22);
            this.barDockControlRight.Size = new Size(0, 667);
            // 
            // menuBarSubItemOptions
            // 
            this.menuBarSubItemOptions.Caption = "&General Properties...";
            this.menuBarSubItemOptions.Id = 5;
            this.menuBarSubItemOptions.Name = "menuBarSubItemOptions";
            // 
            // dockPanelLog
            // 
            this.dockPanelLog.Controls.Add(this.dockPanel2_Container);
            this.dockPanelLog.Dock = DockingStyle.Bottom;
            this.dockPanelLog.FloatVertical = true;
            this.dockPanelLog.ID = new Guid("c3de3b96-9d16-4ea1-95a1-27e7e05b7012");
            this.dockPanelLog.Location = new Point(0, 489);
            this.dockPanelLog.Name = "dockPanelLog";
            this.dockPanelLog.OriginalSize = new Size(200, 200);
            this.dockPanelLog.Size = new Size(984, 200);
            this.dockPanelLog.Text = "Log";
            this.dockPanelLog.VisibilityChanged += new VisibilityChangedEventHandler(this.dockPanelLog_VisibilityChanged);
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Location = new Point(7, 30);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new Size(970, 163);
            this.dockPanel2_Container.TabIndex = 0;
            // 
            // dockPanelPlatformNavigator
            // 
            this.dockPanelPlatformNavigator.Controls.Add(this.dockPanel1_Container);
            this.dockPanelPlatformNavigator.Dock = DockingStyle.Left;
            this.dockPanelPlatformNavigator.ID = new Guid("080af1bd-a07d-42a3-a8ea-1b93e99cd257");
            this.dockPanelPlatformNavigator.Location = new Point(0, 22);
            this.dockPanelPlatformNavigator.Name = "dockPanelPlatformNavigator";
            this.dockPanelPlatformNavigator.OriginalSize = new Size(200, 200);
            this.dockPanelPlatformNavigator.Size = new Size(200, 467);
            this.dockPanelPlatformNavigator.Text = "Platform";
            this.dockPanelPlatformNavigator.VisibilityChanged += new VisibilityChangedEventHandler(this.dockPanelPlatformNavigator_VisibilityChanged);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Location = new Point(7, 29);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new Size(185, 431);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // panelSequences
            // 
            this.panelSequences.Dock = DockStyle.Fill;
            this.panelSequences.Location = new Point(200, 22);
            this.panelSequences.Name = "panelSequences";
            this.panelSequences.Size = new Size(784, 467);
            this.panelSequences.TabIndex = 10;
            // 
            // MainFrame
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(984, 712);
            this.Controls.Add(this.panelSequences);
            this.Controls.Add(this.dockPanelPlatformNavigator);
            this.Controls.Add(this.dockPanelLog);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "MainFrame";
            this.Text = "Real-Time Test Manager";
            this.FormClosing += new FormClosingEventHandler(this.MainFrame_FormClosing);
            this.Load += new EventHandler(this.MainFrame_Load);
            this.Shown += new EventHandler(this.MainFrame_Shown);
            this.HelpRequested += new HelpEventHandler(this.MainFrame_HelpRequested);
            ((ISupportInitialize)this.dockManager).EndInit();
            ((ISupportInitialize)this.barAndDockingController).EndInit();
            ((ISupportInitialize)this.barManager).EndInit();
            this.dockPanelLog.ResumeLayout(false);
            this.dockPanelPlatformNavigator.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

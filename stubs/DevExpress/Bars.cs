// Stand-in for DevExpress.XtraBars and DevExpress.Utils.ImageCollection on plain Windows Forms: the main menu bar
// becomes a MenuStrip and the status bar a StatusStrip on the form's bar dock controls. Look-and-feel and
// customization options are kept, nothing more.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;

namespace DevExpress.Utils
{
    public class ImageCollection : Component
    {
        public List<Image> Images { get; } = new List<Image>();

        public void AddImage(Image image)
        {
            Images.Add(image);
        }

        internal Image Get(int index)
        {
            return index >= 0 && index < Images.Count ? Images[index] : null;
        }
    }
}

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    [Flags]
    public enum BarCanDockStyle { Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item, bool beginGroup = false)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    public class LookAndFeelOptions
    {
        /// <summary>
        /// SkinName is only stored in this stub and no skin is painted, unlike DevExpress, which
        /// can draw the bars with the named skin.
        /// </summary>
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }

    public class BarProperties
    {
        public bool AllowLinkLighting { get; set; }
        public Size DefaultGlyphSize { get; set; }
        public Size DefaultLargeGlyphSize { get; set; }
        public int MostRecentItemsPercent { get; set; }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController(IContainer container)
        {
            container.Add(this);
        }

        public LookAndFeelOptions LookAndFeel { get; } = new LookAndFeelOptions();
        public BarProperties PropertiesBar { get; } = new BarProperties();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class BarDockControl : Panel
    {
    }

    public class BarItem : Component
    {
        private bool enabled = true;
        private int imageIndex = -1;
        internal BarManager Manager;
        internal readonly List<ToolStripMenuItem> Views = new List<ToolStripMenuItem>();

        public string Caption { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }

        public event ItemClickEventHandler ItemClick;

        public bool Enabled
        {
            get => enabled;
            set
            {
                enabled = value;
                UpdateViews();
            }
        }

        public int ImageIndex
        {
            get => imageIndex;
            set
            {
                imageIndex = value;
                UpdateViews();
            }
        }

        internal virtual ToolStripMenuItem CreateView(BarManager manager)
        {
            Manager = manager;
            ToolStripMenuItem view = new ToolStripMenuItem(Caption) { Name = Name };
            view.Click += (sender, e) => OnClick();
            Views.Add(view);
            UpdateViews();
            return view;
        }

        internal virtual void UpdateViews()
        {
            foreach (ToolStripMenuItem view in Views)
            {
                view.Enabled = enabled;
                view.Image = Manager?.Images?.Get(imageIndex);
            }
        }

        internal virtual void OnClick()
        {
            if (enabled)
            {
                ItemClick?.Invoke(this, new ItemClickEventArgs(this));
            }
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarShortcut ItemShortcut { get; set; }

        internal override ToolStripMenuItem CreateView(BarManager manager)
        {
            ToolStripMenuItem view = base.CreateView(manager);
            if (ItemShortcut != null)
            {
                view.ShortcutKeyDisplayString = new KeysConverter().ConvertToString(ItemShortcut.Key);
            }
            return view;
        }
    }

    public class BarCheckItem : BarItem
    {
        private bool isChecked;

        /// <summary>
        /// Raised whenever Checked changes, by a click or by code.
        /// </summary>
        public event ItemClickEventHandler CheckedChanged;

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    UpdateViews();
                    CheckedChanged?.Invoke(this, new ItemClickEventArgs(this));
                }
            }
        }

        internal override void UpdateViews()
        {
            base.UpdateViews();
            Views.ForEach(view => view.Checked = isChecked);
        }

        internal override void OnClick()
        {
            if (Enabled)
            {
                Checked = !Checked;
                base.OnClick();
            }
        }
    }

    public class BarSubItem : BarItem
    {
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        /// <summary>
        /// Raised each time the sub menu opens.
        /// </summary>
        public event EventHandler GetItemData;

        internal override ToolStripMenuItem CreateView(BarManager manager)
        {
            ToolStripMenuItem view = base.CreateView(manager);
            view.DropDownItems.AddRange(BarManager.CreateViews(LinksPersistInfo, manager));
            view.DropDownOpening += (sender, e) => GetItemData?.Invoke(this, EventArgs.Empty);
            return view;
        }
    }

    public class Bar : Component
    {
        private bool visible = true;
        internal BarDockControl DockControl;

        public string BarName { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// DockCol, DockRow, CanDockStyle and OptionsBar are only stored in this stub, unlike
        /// DevExpress, which uses them to place a bar and to limit where the user may move it.
        /// </summary>
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public BarOptions OptionsBar { get; } = new BarOptions();

        public event EventHandler VisibleChanged;

        public bool Visible
        {
            get => visible;
            set
            {
                if (visible != value)
                {
                    visible = value;
                    if (DockControl != null)
                    {
                        DockControl.Visible = value;
                    }
                    VisibleChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }

    public class BarManager : Component, ISupportInitialize
    {
        /// <summary>
        /// A layout is a header line, then a line of tab-separated fields for each bar or panel.
        /// </summary>
        internal static void WriteLayout(Stream stream, string header, IEnumerable<object[]> rows)
        {
            StreamWriter writer = new StreamWriter(stream);
            writer.WriteLine(header);
            foreach (object[] row in rows)
            {
                writer.WriteLine(string.Join("\t", row));
            }
            writer.Flush();
        }

        internal static IEnumerable<string[]> ReadLayout(Stream stream, string header)
        {
            string[] lines = new StreamReader(stream).ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length == 0 || lines[0] != header)
            {
                throw new InvalidDataException("The data is no " + header + ".");
            }
            return lines.Skip(1).Select(line => line.Split('\t')).ToList();
        }

        private bool initialized;

        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// These customization switches are only stored in this stub, unlike DevExpress, where they
        /// change how users may customize the bars at run time.
        /// </summary>
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool ShowFullMenus { get; set; }
        public int MaxItemId { get; set; }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public BarAndDockingController Controller { get; set; }
        public DockManager DockManager { get; set; }
        public Form Form { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public ImageCollection Images { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ForceInitialize();
        }

        internal static ToolStripItem[] CreateViews(List<LinkPersistInfo> links, BarManager manager)
        {
            List<ToolStripItem> views = new List<ToolStripItem>();
            foreach (LinkPersistInfo link in links)
            {
                if (link.BeginGroup && views.Count > 0)
                {
                    views.Add(new ToolStripSeparator());
                }
                views.Add(link.Item.CreateView(manager));
            }
            return views.ToArray();
        }

        /// <summary>
        /// Builds the bars on their dock controls and handles the item shortcuts on the form.
        /// </summary>
        public void ForceInitialize()
        {
            if (initialized || Form == null)
            {
                return;
            }
            initialized = true;
            foreach (Bar bar in Bars)
            {
                // In this stub, each bar other than MainMenu becomes a StatusStrip, whereas
                // DevExpress draws such bars as tool bars unless they are set as the status bar.
                ToolStrip strip = bar == MainMenu ? new MenuStrip() : (ToolStrip)new StatusStrip();
                strip.Items.AddRange(CreateViews(bar.LinksPersistInfo, this));
                DockStyle side = (DockStyle)Enum.Parse(typeof(DockStyle), bar.DockStyle.ToString());
                bar.DockControl = DockControls.FirstOrDefault(control => control.Dock == side);
                if (bar.DockControl != null)
                {
                    strip.Dock = System.Windows.Forms.DockStyle.Fill;
                    bar.DockControl.Controls.Add(strip);
                    bar.DockControl.Height = Math.Max(bar.DockControl.Height, strip.PreferredSize.Height);
                    bar.DockControl.Visible = bar.Visible;
                }
                if (strip is MenuStrip menu)
                {
                    Form.MainMenuStrip = menu;
                }
            }
            Form.KeyPreview = true;
            Form.KeyDown += (sender, e) =>
            {
                foreach (BarButtonItem item in Items.OfType<BarButtonItem>().Where(item => item.ItemShortcut?.Key == e.KeyData))
                {
                    e.Handled = true;
                    item.OnClick();
                }
            };
        }

        /// <summary>
        /// Only each bar's name and visibility are written, as tab-separated text, unlike
        /// DevExpress, which also saves the positions of the bars and their item links.
        /// </summary>
        public void SaveLayoutToStream(Stream stream)
        {
            WriteLayout(stream, "BarLayout", Bars.Select(bar => new object[] { bar.BarName, bar.Visible }));
        }

        /// <summary>
        /// Throws on data that is no bar layout.
        /// </summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            foreach (string[] fields in ReadLayout(stream, "BarLayout"))
            {
                bool visible = bool.Parse(fields[1]);
                Bars.Where(bar => bar.BarName == fields[0]).ToList().ForEach(bar => bar.Visible = visible);
            }
        }
    }
}

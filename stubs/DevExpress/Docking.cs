// Stand-in for DevExpress.XtraBars.Docking on plain Windows Forms: dock panels with a caption and a close button,
// docked to the form's sides, and their layout saved and restored by panel ID.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

    public class VisibilityChangedEventArgs : EventArgs
    {
    }

    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);

    public class ControlContainer : Panel
    {
    }

    public class DockPanel : Panel
    {
        private readonly Panel header = new Panel { Dock = System.Windows.Forms.DockStyle.Top, Height = 22, BackColor = SystemColors.ActiveCaption };
        private readonly Label caption = new Label { Dock = System.Windows.Forms.DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly PictureBox icon = new PictureBox { Dock = System.Windows.Forms.DockStyle.Left, Width = 22, SizeMode = PictureBoxSizeMode.CenterImage };
        private ControlContainer container;
        private DockingStyle dock;
        private bool visible = true;
        private int imageIndex = -1;
        internal DockManager Manager;

        public DockPanel()
        {
            Button close = new Button { Dock = System.Windows.Forms.DockStyle.Right, Width = 22, Text = "x", FlatStyle = FlatStyle.Flat, Name = "close" };
            close.Click += (sender, e) => Visible = false;
            header.Controls.AddRange(new Control[] { caption, icon, close });
            Controls.Add(header);
        }

        public Guid ID { get; set; }
        public bool FloatVertical { get; set; }
        public Size OriginalSize { get; set; }

        /// <summary>
        /// Raised when Visible changes, also when the close button hides the panel.
        /// </summary>
        public event VisibilityChangedEventHandler VisibilityChanged;

        public override string Text
        {
            get => base.Text;
            set => base.Text = caption.Text = value;
        }

        public new DockingStyle Dock
        {
            get => dock;
            set
            {
                dock = value;
                // In this stub, Float only undocks the panel in place on the same form, unlike
                // DevExpress, which moves a floating panel into a separate float window.
                base.Dock = value == DockingStyle.Float ? System.Windows.Forms.DockStyle.None : (System.Windows.Forms.DockStyle)Enum.Parse(typeof(System.Windows.Forms.DockStyle), value.ToString());
            }
        }

        public new bool Visible
        {
            get => visible;
            set
            {
                if (visible != value)
                {
                    visible = base.Visible = value;
                    VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs());
                }
            }
        }

        public int ImageIndex
        {
            get => imageIndex;
            set
            {
                imageIndex = value;
                icon.Image = Manager?.Images?.Get(value);
            }
        }

        protected override ControlCollection CreateControlsInstance()
        {
            return new PanelControls(this);
        }

        /// <summary>
        /// Controls added to the panel go into its control container.
        /// </summary>
        private class PanelControls : ControlCollection
        {
            private readonly DockPanel owner;

            public PanelControls(DockPanel owner) : base(owner)
            {
                this.owner = owner;
            }

            public override void Add(Control value)
            {
                if (value is ControlContainer container)
                {
                    owner.container = container;
                    container.Dock = System.Windows.Forms.DockStyle.Fill;
                    base.Add(container);
                    SetChildIndex(container, 0);
                }
                else if (owner.container != null)
                {
                    owner.container.Controls.Add(value);
                }
                else
                {
                    base.Add(value);
                }
            }
        }
    }

    public class DockManager : Component, ISupportInitialize
    {
        public DockManager(IContainer container)
        {
            container.Add(this);
        }

        public BarAndDockingController Controller { get; set; }
        public Control Form { get; set; }
        public object MenuManager { get; set; }
        public List<DockPanel> RootPanels { get; } = new List<DockPanel>();
        /// <summary>
        /// TopZIndexControls is only stored in this stub, unlike DevExpress, which keeps controls
        /// of the listed types from being covered by dock panels.
        /// </summary>
        public List<string> TopZIndexControls { get; } = new List<string>();
        public ImageCollection Images { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ForceInitialize();
        }

        /// <summary>
        /// Docks the root panels to the form.
        /// </summary>
        public void ForceInitialize()
        {
            foreach (DockPanel panel in RootPanels)
            {
                panel.Manager = this;
                if (panel.Parent == null)
                {
                    Form?.Controls.Add(panel);
                }
            }
        }

        public void SaveLayoutToStream(Stream stream)
        {
            // Only ID, visibility, dock style and size are written, as tab-separated text, unlike
            // DevExpress, which also saves floating positions and how panels are nested.
            BarManager.WriteLayout(stream, "DockLayout", RootPanels.Select(panel => new object[] { panel.ID, panel.Visible, panel.Dock, panel.Width, panel.Height }));
        }

        /// <summary>
        /// Throws on data that is no dock layout.
        /// </summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            foreach (string[] fields in BarManager.ReadLayout(stream, "DockLayout"))
            {
                Guid id = new Guid(fields[0]);
                bool visible = bool.Parse(fields[1]);
                DockingStyle dock = (DockingStyle)Enum.Parse(typeof(DockingStyle), fields[2]);
                Size size = new Size(int.Parse(fields[3]), int.Parse(fields[4]));
                foreach (DockPanel panel in RootPanels.Where(panel => panel.ID == id))
                {
                    panel.Dock = dock;
                    panel.Size = size;
                    panel.Visible = visible;
                }
            }
        }
    }
}

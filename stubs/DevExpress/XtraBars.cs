// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// a bar manager whose standalone bar is a tool strip of buttons (DevExpress.XtraBars).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { Standalone }

    public enum BarItemVisibility { Always, Never }

    /// <summary>
    /// Empty in this stub. DevExpress's ItemClickEventArgs carries the clicked Item and Link, but
    /// handlers here cannot read either.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A command of a bar: shown as a tool strip button with its Caption, Glyph and Hint.</summary>
    public class BarItem : Component
    {
        private readonly ToolStripButton button = new ToolStripButton();
        private BarItemVisibility visibility;

        public BarItem()
        {
            this.button.Click += delegate
            {
                if (this.ItemClick != null)
                    this.ItemClick(this, new ItemClickEventArgs());
            };
        }

        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get { return this.button.Text; }
            set { this.button.Text = value; }
        }

        public Image Glyph
        {
            get { return this.button.Image; }
            set { this.button.Image = value; }
        }

        public string Hint
        {
            get { return this.button.ToolTipText; }
            set { this.button.ToolTipText = value; }
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public BarItemVisibility Visibility
        {
            get { return this.visibility; }
            set
            {
                this.visibility = value;
                this.button.Available = value != BarItemVisibility.Never;
            }
        }

        internal ToolStripButton Button
        {
            get { return this.button; }
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            this.Item = item;
        }

        internal BarItem Item { get; private set; }
    }

    public class LinksInfo : Collection<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo link in links)
                this.Add(link);
        }
    }

    /// <summary>
    /// Every option here is only stored and changes nothing on the tool strip, whereas DevExpress
    /// applies these options to the bar's behaviour.
    /// </summary>
    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    /// <summary>A bar: the buttons of its links (added before it is docked), shown in its standalone dock control.</summary>
    public class Bar
    {
        private StandaloneBarDockControl dockControl;
        private bool visible = true;

        public Bar()
        {
            this.LinksPersistInfo = new LinksInfo();
            this.OptionsBar = new BarOptions();
        }

        public string BarName { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public Point FloatLocation { get; set; }

        public string Text { get; set; }

        public LinksInfo LinksPersistInfo { get; private set; }

        public BarOptions OptionsBar { get; private set; }

        public StandaloneBarDockControl StandaloneBarDockControl
        {
            get { return this.dockControl; }
            set
            {
                this.dockControl = value;
                foreach (LinkPersistInfo link in this.LinksPersistInfo)
                    value.ToolStrip.Items.Add(link.Item.Button);
            }
        }

        /// <summary>
        /// Unlike DevExpress, setting Visible before StandaloneBarDockControl has been set throws
        /// here, because dockControl is still null.
        /// </summary>
        public bool Visible
        {
            get { return this.visible; }
            set
            {
                this.visible = value;
                this.dockControl.ToolStrip.Visible = value;
            }
        }
    }

    public class Bars : Collection<Bar>
    {
        public void AddRange(Bar[] bars)
        {
            foreach (Bar bar in bars)
                this.Add(bar);
        }
    }

    public class BarItems : Collection<BarItem>
    {
        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
                this.Add(item);
        }
    }

    public class BarDockControls : Collection<BarDockControl>
    {
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            this.Bars = new Bars();
            this.DockControls = new BarDockControls();
            this.Items = new BarItems();
            if (container != null)
                container.Add(this);
        }

        public bool AllowCustomization { get; set; }

        public bool AllowMoveBarOnToolbar { get; set; }

        public bool AllowQuickCustomization { get; set; }

        public Bars Bars { get; private set; }

        public BarDockControls DockControls { get; private set; }

        public BarItems Items { get; private set; }

        /// <summary>
        /// Only stored in this stub. DevExpress creates its dock controls on this form, but nothing
        /// is added to it here.
        /// </summary>
        public Control Form { get; set; }

        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>The place where bars are docked.</summary>
    public class BarDockControl : Control
    {
        public BarDockControl()
        {
            this.Appearance = new AppearanceObject();
        }

        public AppearanceObject Appearance { get; private set; }
    }

    /// <summary>A dock control placed anywhere on a form; its bar is a tool strip filling it.</summary>
    public class StandaloneBarDockControl : BarDockControl
    {
        private readonly ToolStrip toolStrip = new ToolStrip();

        public StandaloneBarDockControl()
        {
            this.toolStrip.Dock = DockStyle.Fill;
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.Controls.Add(this.toolStrip);
        }

        internal ToolStrip ToolStrip
        {
            get { return this.toolStrip; }
        }
    }
}

// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// the tab control and its pages (DevExpress.XtraTab).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Left }

    public enum TabOrientation { Default, Vertical }

    public class TabPageChangedEventArgs : EventArgs
    {
        internal TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            this.PrevPage = prevPage;
            this.Page = page;
        }

        public XtraTabPage PrevPage { get; private set; }

        public XtraTabPage Page { get; private set; }
    }

    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        internal TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page)
            : base(prevPage, page)
        {
        }

        public bool Cancel { get; set; }
    }

    public class TabPageEventArgs : EventArgs
    {
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);

    /// <summary>A page of a tab control. A page that is not PageVisible keeps its place but gets no header.</summary>
    public class XtraTabPage : Panel
    {
        private bool pageVisible = true;

        internal XtraTabControl TabControl { get; set; }

        public bool PageVisible
        {
            get { return this.pageVisible; }
            set
            {
                this.pageVisible = value;
                if (this.TabControl != null)
                    this.TabControl.Invalidate();
            }
        }
    }

    /// <summary>The pages of a tab control, in order; each page's TabIndex is its position.</summary>
    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly XtraTabControl owner;
        private readonly List<XtraTabPage> pages = new List<XtraTabPage>();

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return this.pages.Count; }
        }

        public XtraTabPage this[int index]
        {
            get { return this.pages[index]; }
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage page in pages)
            {
                page.TabIndex = this.pages.Count;
                this.pages.Add(page);
                this.owner.OnPageAdded(page);
            }
        }

        internal int IndexOf(XtraTabPage page)
        {
            return this.pages.IndexOf(page);
        }

        public IEnumerator<XtraTabPage> GetEnumerator()
        {
            return this.pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// Shows one page at a time. Selecting a page raises SelectedPageChanging (which may cancel), shows the
    /// page, then raises SelectedPageChanged and Selected. Unless ShowTabHeader is False, a strip of
    /// headers on top selects the pages.
    /// </summary>
    public class XtraTabControl : Control, ISupportInitialize
    {
        private XtraTabPage selectedPage;
        private DefaultBoolean showTabHeader = DefaultBoolean.Default;

        public XtraTabControl()
        {
            this.TabPages = new XtraTabPageCollection(this);
            this.LookAndFeel = new UserLookAndFeel();
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.UpdateHeaderSpace();
        }

        public event TabPageChangingEventHandler SelectedPageChanging;

        public event TabPageChangedEventHandler SelectedPageChanged;

        public event TabPageEventHandler Selected;

        public XtraTabPageCollection TabPages { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public BorderStyles BorderStyle { get; set; }

        public BorderStyles BorderStylePage { get; set; }

        public TabHeaderLocation HeaderLocation { get; set; }

        public TabOrientation HeaderOrientation { get; set; }

        public DefaultBoolean MultiLine { get; set; }

        public DefaultBoolean ShowTabHeader
        {
            get { return this.showTabHeader; }
            set
            {
                this.showTabHeader = value;
                this.UpdateHeaderSpace();
            }
        }

        public XtraTabPage SelectedTabPage
        {
            get { return this.selectedPage; }
            set
            {
                if (value == this.selectedPage)
                    return;
                XtraTabPage prevPage = this.selectedPage;
                if (this.TabPages.IndexOf(value) < 0)
                {
                    // A page is chosen before the pages are added (designer order): it is shown once added.
                    this.selectedPage = value;
                    return;
                }
                var changing = new TabPageChangingEventArgs(prevPage, value);
                if (this.SelectedPageChanging != null)
                    this.SelectedPageChanging(this, changing);
                if (changing.Cancel)
                    return;
                this.selectedPage = value;
                this.ShowSelectedPage();
                if (this.SelectedPageChanged != null)
                    this.SelectedPageChanged(this, new TabPageChangedEventArgs(prevPage, value));
                if (this.Selected != null)
                    this.Selected(this, new TabPageEventArgs());
            }
        }

        private bool HeadersShown
        {
            get { return this.showTabHeader != DefaultBoolean.False; }
        }

        private int HeaderHeight
        {
            get { return this.Font.Height + 8; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void OnPageAdded(XtraTabPage page)
        {
            page.TabControl = this;
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            this.Controls.Add(page);
            if (this.selectedPage == null)
                this.selectedPage = page;
            this.ShowSelectedPage();
        }

        private void ShowSelectedPage()
        {
            foreach (XtraTabPage page in this.TabPages)
                page.Visible = page == this.selectedPage;
            this.Invalidate();
        }

        private void UpdateHeaderSpace()
        {
            this.Padding = new Padding(0, this.HeadersShown ? this.HeaderHeight : 0, 0, 0);
            this.Invalidate();
        }

        private IEnumerable<KeyValuePair<XtraTabPage, Rectangle>> Headers(Graphics g)
        {
            int x = 0;
            foreach (XtraTabPage page in this.TabPages)
            {
                if (!page.PageVisible)
                    continue;
                int width = TextRenderer.MeasureText(g, page.Text, this.Font).Width + 12;
                yield return new KeyValuePair<XtraTabPage, Rectangle>(page, new Rectangle(x, 0, width, this.HeaderHeight));
                x += width;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!this.HeadersShown)
                return;
            foreach (KeyValuePair<XtraTabPage, Rectangle> header in this.Headers(e.Graphics))
            {
                bool selected = header.Key == this.selectedPage;
                Rectangle rect = header.Value;
                e.Graphics.FillRectangle(selected ? SystemBrushes.Window : SystemBrushes.Control, rect);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                TextRenderer.DrawText(e.Graphics, header.Key.Text, this.Font, rect, this.ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!this.HeadersShown)
                return;
            using (Graphics g = this.CreateGraphics())
            {
                foreach (KeyValuePair<XtraTabPage, Rectangle> header in this.Headers(g))
                {
                    if (header.Value.Contains(e.Location))
                    {
                        this.SelectedTabPage = header.Key;
                        return;
                    }
                }
            }
        }
    }
}

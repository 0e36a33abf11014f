// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// the tab control and its pages (DevExpress.XtraTab). Pages are chosen through SelectedTabPage; no headers are drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Left }

    public enum TabOrientation { Vertical }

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

    /// <summary>
    /// Empty in this stub, whereas DevExpress's TabPageEventArgs gives the Page and its PageIndex.
    /// </summary>
    public class TabPageEventArgs : EventArgs
    {
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);

    /// <summary>A page of a tab control. A page that is not PageVisible keeps its place in TabPages.</summary>
    public class XtraTabPage : Panel
    {
        public XtraTabPage()
        {
            this.PageVisible = true;
        }

        /// <summary>
        /// Only stored here: a page with PageVisible false is still selected and shown like any
        /// other, whereas DevExpress hides its header and does not show it.
        /// </summary>
        public bool PageVisible { get; set; }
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

        /// <summary>
        /// DevExpress's page collection also offers Add, Insert and Remove. This one grows only
        /// through AddRange, so a page is never taken out.
        /// </summary>
        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage page in pages)
            {
                page.TabIndex = this.pages.Count;
                this.pages.Add(page);
                this.owner.OnPageAdded(page);
            }
        }

        internal bool Contains(XtraTabPage page)
        {
            return this.pages.Contains(page);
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
    /// page, then raises SelectedPageChanged and Selected.
    /// </summary>
    public class XtraTabControl : Control, ISupportInitialize
    {
        private XtraTabPage selectedPage;

        public XtraTabControl()
        {
            this.TabPages = new XtraTabPageCollection(this);
            this.LookAndFeel = new UserLookAndFeel();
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

        public DefaultBoolean ShowTabHeader { get; set; }

        public XtraTabPage SelectedTabPage
        {
            get { return this.selectedPage; }
            set
            {
                if (value == this.selectedPage)
                    return;
                XtraTabPage prevPage = this.selectedPage;
                if (!this.TabPages.Contains(value))
                {
                    // A page is chosen before the pages are added (designer order): it is shown once added.
                    this.selectedPage = value;
                    return;
                }
                TabPageChangingEventArgs changing = new TabPageChangingEventArgs(prevPage, value);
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

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void OnPageAdded(XtraTabPage page)
        {
            page.Dock = DockStyle.Fill;
            this.Controls.Add(page);
            if (this.selectedPage == null)
                this.selectedPage = page;
            this.ShowSelectedPage();
        }

        private void ShowSelectedPage()
        {
            foreach (XtraTabPage page in this.TabPages)
                page.Visible = page == this.selectedPage;
        }
    }
}

/*
 * Stand-in for the Add-in Express ribbon components (ObroVik.MSO): tab, group, box, button, split
 * button, menu and menu separator, as plain components that hold what the add-in sets on them
 * and keep their child controls in order. Nothing is rendered; a host reads the tree (a tab's
 * Controls) and clicks a control through ADXAddinModule.ClickRibbonControl.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace ObroVik.MSO
{
    public enum ADXRibbons
    {
        msrExcelWorkbook
    }

    public enum ADXRibbonXControlSize
    {
        Regular
    }

    public enum ADXRibbonXItemSize
    {
        Regular
    }

    /// <summary>
    /// What a click handler is told about the control that was clicked.
    /// </summary>
    public interface IRibbonControl
    {
        string Id { get; }
    }

    public interface IADXRibbonComponent
    {
        string Id { get; set; }
        bool Enabled { get; set; }
    }

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    /// <summary>
    /// What every ribbon component of the stand-in holds. A component created with a container
    /// joins it, so the module finds it there.
    /// </summary>
    public abstract class ADXRibbonItem : Component, IADXRibbonComponent
    {
        private readonly Collection<ADXRibbonItem> controls = new Collection<ADXRibbonItem>();

        protected ADXRibbonItem(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public string Id { get; set; }

        public string Caption { get; set; }

        public bool Enabled { get; set; } = true;

        public object Tag { get; set; }

        public Icon Glyph { get; set; }

        public Color ImageTransparentColor { get; set; }

        public string KeyTip { get; set; }

        public string ScreenTip { get; set; }

        public string SuperTip { get; set; }

        public string Description { get; set; }

        public ADXRibbonXControlSize Size { get; set; }

        public ADXRibbons Ribbons { get; set; }

        public bool Shared { get; set; }

        public Collection<ADXRibbonItem> Controls
        {
            get { return this.controls; }
        }

        /// <summary>
        /// Runs the control's OnClick handlers; false when the control cannot be clicked or is
        /// disabled.
        /// </summary>
        internal virtual bool Click()
        {
            return false;
        }

        protected bool Click(ADXRibbonOnAction_EventHandler onClick)
        {
            if (!this.Enabled)
                return false;
            ADXAddinModule.Invoke(onClick, this, new RibbonControl(this.Id), false);
            return true;
        }

        private class RibbonControl : IRibbonControl
        {
            private readonly string id;

            internal RibbonControl(string id)
            {
                this.id = id;
            }

            public string Id
            {
                get { return this.id; }
            }
        }
    }

    public class ADXRibbonTab : ADXRibbonItem
    {
        public ADXRibbonTab(IContainer container) : base(container) { }
    }

    public class ADXRibbonGroup : ADXRibbonItem
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }
    }

    public class ADXRibbonBox : ADXRibbonItem
    {
        public ADXRibbonBox(IContainer container) : base(container) { }
    }

    public class ADXRibbonButton : ADXRibbonItem
    {
        public ADXRibbonButton(IContainer container) : base(container) { }

        public event ADXRibbonOnAction_EventHandler OnClick;

        internal override bool Click()
        {
            return this.Click(this.OnClick);
        }
    }

    public class ADXRibbonSplitButton : ADXRibbonItem
    {
        public ADXRibbonSplitButton(IContainer container) : base(container) { }

        public event ADXRibbonOnAction_EventHandler OnClick;

        internal override bool Click()
        {
            return this.Click(this.OnClick);
        }
    }

    public class ADXRibbonMenu : ADXRibbonItem
    {
        public ADXRibbonMenu(IContainer container) : base(container) { }

        public ADXRibbonXItemSize ItemSize { get; set; }
    }

    public class ADXRibbonMenuSeparator : ADXRibbonItem
    {
        public ADXRibbonMenuSeparator(IContainer container) : base(container) { }
    }

    /// <summary>
    /// A command bar control (the pre-ribbon toolbars); only its enabled state is used.
    /// </summary>
    public class ADXCommandBarControl : Component
    {
        public bool Enabled { get; set; } = true;
    }
}

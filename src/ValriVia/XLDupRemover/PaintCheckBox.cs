/*
 * Draws a checkbox onto another control's surface instead of being a control itself. The
 * constructor subscribes to the owner's mouse events, and those handlers move State between up,
 * focused and pressed and toggle Checked. Every visible change raises ControlUpdated so the owner
 * can repaint. The owner must call Paint with its Graphics, which copies frames out of one sprite
 * image chosen by the current DPI tier. Bounds is in the owner's client coordinates and serves
 * both as the paint target and for hit testing.
 */
using System;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using ValriVia.Common;

namespace ValriVia.XLDupRemover
{
    #region PaintCheckBox

    class PaintCheckBox
    {
        /// <summary>
        /// This sprite strip holds, for each DPI tier, the up, focused and pressed frames followed
        /// by the check mark overlay, side by side on one row.
        /// </summary>
        private Image drawImage = DPIImages.exCheckbox;
        /// <summary>
        /// This event is raised with null EventArgs after any change to the look; the box never
        /// repaints itself, so the owner must redraw when it fires.
        /// </summary>
        public event EventHandler ControlUpdated;
        /// <summary>
        /// Only the Checked setter raises this event, and only on a real change, after
        /// ControlUpdated; SetCheckState does not raise it.
        /// </summary>
        public event Action<bool> CheckedChanged;

        /// <summary>
        /// Setting Bounds raises no event. Its size starts as the DPI tier square and its location
        /// at 0,0 until the owner moves it.
        /// </summary>
        internal Rectangle Bounds
        {
            get { return bounds; }
            set { bounds = value; }
        }

        internal bool Checked
        {
            get { return checkState; }
            set
            {
                if (checkState != value)
                {
                    checkState = value;
                    if (ControlUpdated != null)
                        ControlUpdated(this, null);

                    if (CheckedChanged != null)
                    {
                        CheckedChanged(checkState);
                    }
                }
            }
        }

        internal bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    if (ControlUpdated != null)
                        ControlUpdated(this, null);
                }
            }
        }

        internal bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    // Any change to Enabled drops a focused or pressed look back to up.
                    state = ControlState.isUp;
                    if (ControlUpdated != null)
                        ControlUpdated(this, null);
                }
            }
        }

        protected ControlState State
        {
            get { return state; }
            set
            {
                if (state != value)
                {
                    // A disabled box stays in the up state whatever state is requested.
                    state = Enabled ? value : ControlState.isUp;
                    if (ControlUpdated != null)
                        ControlUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// This sets the value without raising CheckedChanged, and it raises ControlUpdated even
        /// when the value is unchanged.
        /// </summary>
        internal void SetCheckState(bool state)
        {
            checkState = state;
            if (ControlUpdated != null)
                ControlUpdated(this, null);
        }

        private Rectangle bounds = Rectangle.Empty;

        private ControlState state;
        private bool checkState;
        private bool enabled = true;
        /// <summary>
        /// Visible starts false, so the box neither paints nor reacts to the mouse until it is set.
        /// </summary>
        private bool visible;

        public PaintCheckBox(System.Windows.Forms.Control owner)
        {

            // The square matches the sprite frame size for the DPI tier. For example, DPI 120
            // fails the 192 and 144 tests and gives 17 by 17, the size of the 120 frames that
            // Paint reads.
            if (DPIUtils.DPI >= 192.0f)
            {
                bounds = new Rectangle(0, 0, 26, 26);
            }
            else if (DPIUtils.DPI >= 144.0f)
            {
                bounds = new Rectangle(0, 0, 20, 20);
            }
            else if (DPIUtils.DPI >= 120.0f)
            {
                bounds = new Rectangle(0, 0, 17, 17);
            }
            else
            {
                bounds = new Rectangle( 0, 0, 13, 13);
            }

            // With a null owner no mouse handlers are attached, so the box changes only through
            // its properties.
            if (owner != null)
            {
                owner.MouseDown += new MouseEventHandler(owner_MouseDown);
                owner.MouseUp += new MouseEventHandler(owner_MouseUp);
                owner.MouseMove += new MouseEventHandler(owner_MouseMove);
                owner.MouseLeave += new EventHandler(owner_MouseLeave);
            }
        }

        void owner_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves are ignored while pressed, so the pressed frame stays while the pointer is
            // dragged out of bounds and back.
            if (Enabled && Visible && State != ControlState.isPressed)
            {
                if (bounds.Contains(e.Location))
                    State = ControlState.isFocused;
                else
                    State = ControlState.isUp;
            }
        }

        void owner_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the owner clears any hover or pending press.
            State = ControlState.isUp;
        }

        void owner_MouseUp(object sender, MouseEventArgs e)
        {
            // Checked toggles whenever the release is inside bounds, whether or not the press
            // began there, and the state then always returns to up.
            if (Enabled && Visible && bounds.Contains(e.Location))
                Checked = !Checked;
            State = ControlState.isUp;			
        }

        void owner_MouseDown(object sender, MouseEventArgs e)
        {
            if (Enabled && Visible && bounds.Contains(e.Location))
                State = ControlState.isPressed;
        }

        public void Paint(Graphics dc)
        {
            if (Visible)
            {
                ImageAttributes imageAttributes = new ImageAttributes();
                ColorMatrix colorMatrix;
                if (!Enabled)
                {
                    colorMatrix = new ColorMatrix();
                    // Matrix33 scales the alpha channel, so a disabled box is drawn at half
                    // opacity; enabled drawing uses default attributes with no matrix.
                    colorMatrix.Matrix33 = 0.5f;
                    imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                }

                Rectangle srcrect = Rectangle.Empty;
                // Frames follow a one-pixel margin and sit one pixel apart, so their left edges
                // step by frame width plus one. At 96 DPI, up spans 1 to 14, focused 15 to 28,
                // pressed 29 to 42 and the check mark 43 to 56, each 13 wide, matching the 13 by
                // 13 bounds.
                switch (state)
                {
                    case ControlState.isUp:
                        if (DPIUtils.DPI >= 192.0f)
                        {
                            srcrect = Rectangle.FromLTRB(1, 1, 27, 27);
                        }
                        else if (DPIUtils.DPI >= 144.0f)
                        {
                            srcrect = Rectangle.FromLTRB(1, 1, 21, 21);
                        }
                        else if (DPIUtils.DPI >= 120.0f)
                        {
                            srcrect = Rectangle.FromLTRB(1, 1, 18, 18);
                        }
                        else
                        {
                            srcrect = Rectangle.FromLTRB(1, 1, 14, 14);
                        }
                        break;
                    case ControlState.isFocused:
                        if (DPIUtils.DPI >= 192.0f)
                        {
                            srcrect = Rectangle.FromLTRB(28, 1, 54, 27);
                        }
                        else if (DPIUtils.DPI >= 144.0f)
                        {
                            srcrect = Rectangle.FromLTRB(22, 1, 42, 21);
                        }
                        else if (DPIUtils.DPI >= 120.0f)
                        {
                            srcrect = Rectangle.FromLTRB(19, 1, 36, 18);
                        }
                        else
                        {
                            srcrect = Rectangle.FromLTRB(15, 1, 28, 14);
                        }
                        break;
                    case ControlState.isPressed:
                        if (DPIUtils.DPI >= 192.0f)
                        {
                            srcrect = Rectangle.FromLTRB(55, 1, 81, 27);
                        }
                        else if (DPIUtils.DPI >= 144.0f)
                        {
                            srcrect = Rectangle.FromLTRB(43, 1, 63, 21);
                        }
                        else if (DPIUtils.DPI >= 120.0f)
                        {
                            srcrect = Rectangle.FromLTRB(37, 1, 54, 18);
                        }
                        else
                        {
                            srcrect = Rectangle.FromLTRB(29, 1, 42, 14);
                        }
                        break;
                }
                // The frame is drawn scaled into bounds; while bounds keeps its constructed size
                // the copy is pixel for pixel.
                dc.DrawImage(drawImage, bounds, srcrect.Left, srcrect.Top, srcrect.Width, srcrect.Height, GraphicsUnit.Pixel, imageAttributes);
                // The check mark is a separate frame drawn over the box frame with the same
                // attributes, so it fades too when the box is disabled.
                if (checkState)
                {
                    if (DPIUtils.DPI >= 192.0f)
                    {
                        srcrect = Rectangle.FromLTRB(82, 1, 108, 27);
                    }
                    else if (DPIUtils.DPI >= 144.0f)
                    {
                        srcrect = Rectangle.FromLTRB(64, 1, 84, 21);
                    }
                    else if (DPIUtils.DPI >= 120.0f)
                    {
                        srcrect = Rectangle.FromLTRB(55, 1, 72, 18);
                    }
                    else
                    {
                        srcrect = Rectangle.FromLTRB(43, 1, 56, 14);
                    }
                    dc.DrawImage(drawImage, bounds, srcrect.Left, srcrect.Top, srcrect.Width, srcrect.Height, GraphicsUnit.Pixel, imageAttributes);
                }
                imageAttributes.Dispose();

            }
        }



    }

    #endregion // PaintCheckBox
}

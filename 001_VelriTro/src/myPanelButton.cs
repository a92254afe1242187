/*
 * Draws a list-style panel button with a primary and a secondary text line, optional top and
 * bottom separators and a pressed look, using the SenseSDK drawing helpers. The rendered look is
 * cached in an off-screen bitmap. Every state change (mouse down or up, resize, a text or
 * separator change) destroys the cache and invalidates the control, and the next OnPaint rebuilds
 * the bitmap once and copies it to the screen. Repaints that follow no change reuse the stored
 * bitmap without drawing again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using StedySoft.SenseSDK.DrawingCE;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

namespace VelriTro
{
    public class myPanelButton : Control
    {
        /// <summary>
        /// Cached rendering of the whole control. Null means it must be rebuilt on the next paint;
        /// _graphics is created and destroyed together with it.
        /// </summary>
        private Bitmap _bitmap;
        private Graphics _graphics;
        private bool _showPressed;
        private bool _showTopSeparator;
        /// <summary>
        /// The bottom separator is on by default and the top one off, so stacked buttons get one
        /// line between each pair.
        /// </summary>
        private bool _showBottomSeparator = true;
        private string _primaryText = string.Empty;
        private string _secondaryText = string.Empty;

        public myPanelButton()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the cached bitmap and its Graphics. They are only created during painting,
            // so they may already be null.
            if (disposing) this._destroyBufferGraphics();
            base.Dispose(disposing);
        }

        private void _createBufferGraphics()
        {
            // Sized to the control at the moment of creation. OnResize throws the bitmap away, so
            // a bitmap of an old size is not reused.
            this._bitmap = new Bitmap(base.Width, base.Height);
            this._graphics = Graphics.FromImage(this._bitmap);
        }

        private void _destroyBufferGraphics()
        {
            if (this._graphics != null)
            {
                this._graphics.Dispose();
                this._graphics = null;
            }
            if (this._bitmap != null)
            {
                this._bitmap.Dispose();
                this._bitmap = null;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The pressed state only changes the look. The base call afterwards raises the usual
            // MouseDown event.
            this._showPressed = true;
            this._destroyBufferGraphics();
            base.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this._showPressed = false;
            this._destroyBufferGraphics();
            base.Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Rebuilds only when the cache has been discarded; otherwise the stored image is drawn
            // as it is.
            if (this._bitmap == null)
            {
                Rectangle rect = new Rectangle(0, 0, base.Width, base.Height);
                this._createBufferGraphics();
                this._graphics.Clear(SenseColors.List_Background);
                // Layer order matters: background first, then the pressed highlight and the
                // separators, and text last so it sits on top.
                if (this._showPressed)
                {
                    SenseImage.Panel.Draw.SelectedImage(this._graphics, rect);
                }
                if (this._showTopSeparator)
                {
                    SenseImage.Panel.Draw.SeparatorImage(this._graphics, 0, 0);
                }
                if (this._showBottomSeparator)
                {
                    SenseImage.Panel.Draw.SeparatorImage(this._graphics, rect);
                }
                SenseFont.PanelTextLayout layout = new SenseFont.PanelTextLayout(this._primaryText, this._secondaryText);
                layout.PanelRectangle = rect;
                layout.Enabled = base.Enabled;
                // The text layout receives the enabled and pressed state, so the text drawing can
                // reflect both.
                layout.Pressed = this._showPressed;
                SenseFont.Panel.Draw.PanelText(this._graphics, layout);
            }
            // The bitmap covers the whole control, which is why OnPaintBackground does nothing.
            e.Graphics.DrawImage(this._bitmap, 0, 0);
        }

        /// <summary>
        /// Left empty so the background is not erased before the bitmap is copied, which avoids
        /// flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnResize(EventArgs e)
        {
            this._destroyBufferGraphics();
            base.Invalidate();
            base.OnResize(e);
        }

        public string PrimaryText
        {
            get
            {
                return this._primaryText;
            }
            set
            {
                // Unchanged text keeps the cache. String != compares by value, so assigning an
                // equal string causes no redraw.
                if (value != this._primaryText)
                {
                    this._primaryText = value;
                    this._destroyBufferGraphics();
                    base.Invalidate();
                }
            }
        }

        public string SecondaryText
        {
            get
            {
                return this._secondaryText;
            }
            set
            {
                if (value != this._secondaryText)
                {
                    this._secondaryText = value;
                    this._destroyBufferGraphics();
                    base.Invalidate();
                }
            }
        }

        public bool ShowBottomSeparator
        {
            get
            {
                return this._showBottomSeparator;
            }
            set
            {
                // Unlike the text setters, the separator setters rebuild even when the value has
                // not changed.
                this._showBottomSeparator = value;
                this._destroyBufferGraphics();
                base.Invalidate();
            }
        }

        public bool ShowTopSeparator
        {
            get
            {
                return this._showTopSeparator;
            }
            set
            {
                this._showTopSeparator = value;
                this._destroyBufferGraphics();
                base.Invalidate();
            }
        }
    }
}

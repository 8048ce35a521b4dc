/*
 * Draws a checkbox as a flat button whose face changes when it is checked or held down, and offers
 * an optional press-and-hold gesture that calls back for editing. Mouse handlers record pressed
 * and hover state and invalidate. OnPaint clears to the parent's background and calls Draw, where
 * DrawButtonState paints the face and sets the text offsets that DrawText then reads, so the two
 * must run in that order. When editing is on, a left press starts a timer; if it fires before
 * release the callback runs and the following click is swallowed, otherwise release stops it. With
 * SizeToLabel on, each text change resets the width to the measured string.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace MELVOLIN.Controls
{
    [Description("MELVOLIN Custom CheckBox")]
    public class CheckBox : System.Windows.Forms.CheckBox
    {
        #region Fields

        protected static int ButtonDefaultWidth = 80;
        protected static int ButtonHeight = 30;

        /// <summary>
        /// When true, OnTextChanged sets the width from the measured text; the property setter
        /// triggers that at once.
        /// </summary>
        protected bool sizeToLabel = true;

        /// <summary>
        /// Left-button position, updated on press and while dragging with the button held.
        /// </summary>
        protected Point ptMousePosition = new Point(0, 0);

        /// <summary>
        /// True from a left press until release or Escape; together with Checked it selects the
        /// sunken face in DrawButtonState.
        /// </summary>
        protected bool mousePressed = false;

        // Mouse Over
        protected bool bMyMouseIn = false;
        /// <summary>
        /// Set only by LoadImages; when imgFillNormal is present, DrawButtonState draws it alone
        /// and skips the drawn face.
        /// </summary>
        protected Image imgFillNormal = null;
        protected Image imgFillSelected = null;
        /// <summary>
        /// Written by DrawButtonState on every paint and read by DrawText: 0,0 with shadow 2 for
        /// the raised face, 1,1 with shadow 1 for the sunken one, so the label shifts one pixel
        /// when pressed.
        /// </summary>
        protected int iMyOffX = 0;
        protected int iMyOffY = 0;
        protected int iShadowOff = 1;

        public delegate void DelegateEditRequested(CheckBox c);
        /// <summary>
        /// Callback for the press-and-hold gesture; when it is null the timer still fires and still
        /// suppresses the click, but no edit is requested.
        /// </summary>
        private DelegateEditRequested pfMyEditRequest = null;
        protected bool bMyIsEditable = false;
        /// <summary>
        /// Created by SetIsEditable; EditTimerEvent stops it on its first tick, so it fires at most
        /// once per press.
        /// </summary>
        protected Timer cMyTimer = null;

        /// <summary>
        /// Set when the hold timer fires so that the click following release is dropped in OnClick;
        /// cleared on every mouse down.
        /// </summary>
        protected bool bMySkipClickEvent = false;

        #endregion

        public CheckBox()
        {
            this.SetStyle(ControlStyles.StandardClick, false);
        }

        #region Properties

        [Category("Layout")]
        [DefaultValueAttribute(true)]
        [Description("Determines whether the button should automatically size to fit the label")]
        public bool SizeToLabel
        {
            get { return this.sizeToLabel; }
            set
            {
                sizeToLabel = value;
                // Calls OnTextChanged so that turning SizeToLabel on resizes immediately; turning
                // it off keeps the current width.
                OnTextChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Redeclared with Browsable(true) so the designer lists Width and Height under Layout;
        /// both pass straight through to the base size.
        /// </summary>
        [Category("Layout"), Browsable(true), Description("See also: SizeToLabel")]
        public new int Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        [Category("Layout"), Browsable(true), Description("See also: SizeToLabel")]
        public new int Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Measures the text with a Graphics from CreateGraphics, then calls Update so the repaint
        /// happens synchronously before TextChanged is raised to handlers.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (sizeToLabel)
            {
                Graphics g = this.CreateGraphics();
               
                SizeF sz = g.MeasureString(this.Text, this.Font);
                // Two pixels of padding on each side, with the fraction truncated: a 57.6-pixel
                // string gives 2 + 57 + 2 = 61.
                Width = 2 + (int)sz.Width + 2;
                g.Dispose();
            }
            this.Invalidate();
            this.Update();
            base.OnTextChanged(e);
        }



        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            // Clearing to the parent's colour makes the pixels that Draw leaves unpainted match
            // the container; this needs Parent to be set.
            g.Clear(this.Parent.BackColor);
            Draw(g);
        }




        /// <summary>
        /// Runs when a press lasts the full interval: it stops the timer, drops the pressed look,
        /// calls the edit callback, and marks the coming click to be skipped even when there is no
        /// callback.
        /// </summary>
        private void EditTimerEvent(object o, System.EventArgs e)
        {
            cMyTimer.Stop();

            if (pfMyEditRequest != null)
            {
                this.mousePressed = false;
                this.Invalidate();

                pfMyEditRequest(this);
            }

            bMySkipClickEvent = true;
        }

        /// <summary>
        /// Enabling creates the timer only once, so the interval from the first call is kept.
        /// Disabling drops the timer reference. The delegate is replaced on every call.
        /// </summary>
        public void SetIsEditable(bool b, DelegateEditRequested pfDelegate, int iTimeoutMs)
        {
            bMyIsEditable = b;
            if (bMyIsEditable)
            {
                if (cMyTimer == null)
                {
                    cMyTimer = new Timer();
                    cMyTimer.Interval = iTimeoutMs;
                    cMyTimer.Tick += new EventHandler(this.EditTimerEvent);
                }
            }
            else
                if (cMyTimer != null)
                    cMyTimer = null;

            pfMyEditRequest = pfDelegate;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Reset first so that a click suppressed by the previous hold does not carry over into
            // this press.
            bMySkipClickEvent = false;

            if (e.Button == MouseButtons.Left)
            {
                mousePressed = true;
                ptMousePosition.X = e.X;
                ptMousePosition.Y = e.Y;
                this.Invalidate();

                // Arms the hold timer; this relies on SetIsEditable having created it whenever
                // bMyIsEditable is true.
                if (bMyIsEditable)
                {
                    cMyTimer.Enabled = true;
                    cMyTimer.Start();
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The position is updated only during a left drag that started with a press on this
            // control.
            if (mousePressed && (e.Button & MouseButtons.Left) != 0)
            {
                ptMousePosition.X = e.X;
                ptMousePosition.Y = e.Y;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (mousePressed == true)
            {
                mousePressed = false;
                this.Invalidate();
            }

            // Releasing before the interval elapses stops the timer, so EditTimerEvent does not
            // run and the click goes through.
            if (cMyTimer != null)
            {
                cMyTimer.Stop();
                cMyTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Drops the click after a completed hold. Mouse clicks pass only for the left button, and
        /// clicks raised with plain EventArgs rather than MouseEventArgs always pass.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (bMySkipClickEvent == true)
                return;

            if( e is MouseEventArgs )
            {
                MouseEventArgs me = (MouseEventArgs)e;
                if( me.Button == MouseButtons.Left ) 
                {
                    base.OnClick(e);
                }
            }
            else
            {
                base.OnClick(e);
             }
            
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (mousePressed == true) 
            {
                // Pressing Escape while the button is held cancels the pressed look.
                if (e.KeyChar == (char)Keys.Escape)
                {
                    // Escape only clears the flag; no repaint is requested here, so the face
                    // changes on the next paint.
                    mousePressed = false;
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Bitmap(Type, string) loads a manifest resource from the runtime type's assembly and
        /// namespace, so a subclass resolves both names against its own namespace.
        /// </summary>
        protected virtual void LoadImages(String sPathNormal, String sPathSelected)
        {
            imgFillNormal = new Bitmap(this.GetType(), sPathNormal);
            imgFillSelected = new Bitmap(this.GetType(), sPathSelected);
        }
 

        protected virtual void Draw(Graphics g)
        {
            DrawButtonState(g);
            DrawText(g);
        }

        /// <summary>
        /// Chooses the raised face when the button is neither pressed nor checked, otherwise the
        /// sunken one, and records the text offsets that DrawText uses.
        /// </summary>
        protected virtual void DrawButtonState(Graphics g)
        {
            if (imgFillNormal != null)
            {
                g.DrawImage(imgFillNormal, 0, 0);
                return;
            }

            // Raised face: the outline is drawn at full or half alpha depending on focus. Two
            // fading shadow lines along the bottom and right follow, made by resetting the pen's
            // alpha to 96 and then 64, plus a 32-alpha corner pixel. Hover adds a 32-alpha
            // ForeColor wash.
            if ((mousePressed == false) && (Checked == false))
            {
                SolidBrush b = new SolidBrush(BackColor);
                g.FillRectangle(b, 0, 0, this.Width - 2, this.Height - 2);

                Pen p = new Pen(this.Focused ? this.ForeColor : Color.FromArgb(128, this.ForeColor));
                g.DrawRectangle(p, 0, 0, this.Width - 3, this.Height - 3);

                p.Color = Color.FromArgb(96, p.Color);
                g.DrawLine(p, 1, this.Height - 2, this.Width - 2, this.Height - 2);
                g.DrawLine(p, this.Width - 2, this.Height - 3, this.Width - 2, 1);

                p.Color = Color.FromArgb(64, p.Color);
                g.DrawLine(p, 3, this.Height - 1, this.Width - 2, this.Height - 1);
                g.DrawLine(p, this.Width - 1, this.Height - 2, this.Width - 1, 3);

                b.Color = Color.FromArgb(32, p.Color);
                g.FillRectangle(b, this.Width - 1, this.Height - 1, 1, 1);

                if (bMyMouseIn == true)
                {
                    b.Color = Color.FromArgb(32, ForeColor);
                    g.FillRectangle(b, 0, 0, this.Width - 2, this.Height - 2);
                }

                p.Dispose();
                b.Dispose();

                iMyOffX = 0;
                iMyOffY = 0;
                iShadowOff = 2;
            }
            else
            {
                // Sunken face: the fill and outline are shifted one pixel right and down with no
                // shadow, and hover is not shown.
                SolidBrush b = new SolidBrush(BackColor);
                g.FillRectangle(b, 1, 1, this.Width - 2, this.Height - 2);

                Pen p = new Pen(Color.FromArgb(128, this.ForeColor));
                g.DrawRectangle(p, 1, 1, this.Width - 3, this.Height - 3);
                p.Dispose();

                b.Dispose();

                iMyOffX = 1; iMyOffY = 1;
                iShadowOff = 1;
            }
        }

        protected virtual void DrawText(Graphics g)
        {

            // The text area is the control minus the offsets and the shadow: a 100x30 control
            // gives 0,0,98,28 when raised and 1,1,98,28 when pressed.
            RectangleF rect = new RectangleF(iMyOffX, iMyOffY, this.Width - iMyOffX - iShadowOff, this.Height - iMyOffY - iShadowOff);

            SolidBrush sb = new SolidBrush(this.Enabled ? this.ForeColor : Color.FromArgb(128, this.ForeColor));

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;

            SizeF stringSize = g.MeasureString(Text, Font);

            // for text wider than the text area
            if (stringSize.Width >= rect.Width)
            {
                sf.Alignment = StringAlignment.Near;
                Region r = g.Clip;
                rect.Width -= 1;
                g.SetClip(rect);
                rect.Width = stringSize.Width + 1;
                g.DrawString(this.Text, this.Font, sb, rect, sf);
                g.Clip = r;
                r.Dispose();
            }
            else
            {
                sf.Alignment = StringAlignment.Center;
                g.DrawString(this.Text, this.Font, sb, rect, sf);
            }
            sb.Dispose();
            sf.Dispose();
        }

        /// <summary>
        /// True when the control's site provides an IDesignerHost service, as it does inside a
        /// designer.
        /// </summary>
        protected virtual bool DesignModeDetected()
        {
            IDesignerHost host = (IDesignerHost)this.GetService(typeof(IDesignerHost));
            return host != null;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // The hover flag feeds the wash on the raised face.
            this.bMyMouseIn = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.bMyMouseIn = false;
            this.Invalidate();
        }
        #endregion
    }
}

/*
 * Owner-drawn details list that paints each row as a full-width band with a flat checkbox and its
 * text, and draws a half-alpha ForeColor outline over the non-client frame after Windows has
 * painted it. Left-button down and up messages whose x lies in the right quarter of the control
 * are moved to x 0 before the base handler sees them. All other messages pass through unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;

namespace MELVOLIN.Controls
{
    [Description("MELVOLIN Custom ListView")]
    public class ListView : System.Windows.Forms.ListView
    {
        #region DLLImports

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hwnd, Int32 wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32")]
        public static extern Int32 ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32")]
        public static extern int DefWindowProc(IntPtr hwnd, int iMsg, IntPtr wParam, Object lParam);

        #endregion

        #region Message defines

        public const Int32 WM_MOUSEMOVE = 0x0200;
        public const Int32 WM_LBUTTONDOWN = 0x0201;
        public const Int32 WM_LBUTTONUP = 0x0202;
        public const Int32 WM_RBUTTONDOWN = 0x0204;
        public const Int32 WM_RBUTTONUP = 0x0205;
        public const Int32 WM_LBUTTONDBLCLK = 0x0203;
        public const Int32 WM_MOUSELEAVE = 0x02A3;
        public const Int32 WM_NC_PAINT = 0x0085;
        public const Int32 WM_PAINT = 0x000F;
        public const Int32 WM_ERASEBKGND = 0x0014;
        public const Int32 WM_PRINT = 0x0317;
        public const Int32 WM_PRINTCLIENT = 0x0318;
        public const Int32 WM_HSCROLL = 0x0114;
        public const Int32 WM_VSCROLL = 0x0115;

        #endregion

        public ListView()
            :base()
        {
            // OwnerDraw sends item painting to OnDrawItem, and the Details view gives one row per
            // item.
            this.View = View.Details;
            this.OwnerDraw = true;
        }
 
 
        protected override void WndProc(ref Message m)
        {
            IntPtr wnd = IntPtr.Zero;
            Graphics g = null;

            switch (m.Msg)
            {
                // Windows draws the frame first, then DrawContour paints over it on the window DC.
                case WM_NC_PAINT:
                    base.WndProc(ref m);
                    wnd = GetWindowDC(this.Handle);
                    g = Graphics.FromHdc(wnd);
                    DrawContour(g);
                    ReleaseDC(m.HWnd, wnd);
                    g.Dispose();
                    break;

                case WM_PAINT:
                    base.WndProc(ref m);
                    break;

                case WM_LBUTTONDOWN:
                case WM_LBUTTONUP:
                    // The low 16 bits of LParam hold the client x. Beyond three quarters of the
                    // width, x is replaced by 0 and y is kept: with width 400, an x of 350 exceeds
                    // 300, so the base handler sees x 0 on the same row.
                    int i = (int)m.LParam;
                    int ix = i & 0xFFFF;
                    if (ix > this.Width * 3 / 4)
                    {
                        ix = 0;
                        m.LParam = (IntPtr)(((int)m.LParam & ~0xFFFF) | ix);
                    }
                    base.WndProc(ref m);
                    break;
                case WM_RBUTTONDOWN:
                case WM_RBUTTONUP:
                    base.WndProc(ref m);
                    break;
                case WM_LBUTTONDBLCLK:
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected virtual void DrawContour(Graphics g)
        {
            // BackColor is drawn first, then a 128-alpha ForeColor over it, so the outline is a
            // blend of the two whatever the frame looked like; there is no outline when
            // BorderStyle is None.
            if (this.BorderStyle != BorderStyle.None)
            {
                Pen p = new Pen(this.BackColor);
                g.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);

                p.Color = Color.FromArgb(128, ForeColor);
                g.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);

                p.Dispose();
            }

        }

        protected virtual bool DesignModeDetected()
        {
            IDesignerHost host = (IDesignerHost)this.GetService(typeof(IDesignerHost));
            return host != null;
        }
 

        /// <summary>
        /// Clears the row from its left edge across the full control width, then adds a 64-alpha
        /// ForeColor band when the item is selected. The checkbox is a square as tall as the row at
        /// its left, and the text starts 23 pixels in, centred one pixel below the row's middle.
        /// </summary>
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            Rectangle rc = e.Item.Bounds;

            // Drawing goes to e.Graphics: under Mono the rows lie in a child window that covers the
            // client area and hides what is drawn on the control's own window.
            Graphics g = e.Graphics;

            SolidBrush sb = new SolidBrush(this.BackColor);
            g.FillRectangle(sb, rc.Left, rc.Top, this.Width, rc.Height);
            sb.Color = e.Item.Selected ? Color.FromArgb(64, this.ForeColor) : this.BackColor;
            g.FillRectangle(sb, rc.Left, rc.Top, this.Width, rc.Height);


            if (e.Item.Checked)
                ControlPaint.DrawCheckBox(g, rc.Left, rc.Top, rc.Height, rc.Height, ButtonState.Checked | ButtonState.Flat);
            else
                ControlPaint.DrawCheckBox(g, rc.Left, rc.Top, rc.Height, rc.Height, ButtonState.Flat);

            sb.Color = this.ForeColor;
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Near;
            g.DrawString(e.Item.Text, this.Font, sb, rc.Left + 23, rc.Top + rc.Height / 2 + 1, sf);
            sf.Dispose();
            sb.Dispose();
        }
    }
}

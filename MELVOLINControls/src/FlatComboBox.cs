/*
 * Draws a combo box flat by taking over its painting in WndProc. The default non-client paint is
 * replaced by a background erase, and each WM_PAINT lets Windows paint first, then overdraws the
 * text area, the drop-down arrow and the border onto the whole-window DC. The text shown is the
 * selected item, or BackupText when nothing is selected. The arrow area's width comes from
 * measuring a stock ComboBox's button once in the static constructor. A native library named cb
 * receives the drop-down list's handle on the first list colour message and receives the ForeColor
 * whenever it changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MELVOLIN.Controls
{
    [Description("MELVOLIN Custom ComboBox")]
    [ToolboxBitmapAttribute(typeof(System.Windows.Forms.ComboBox))]
    public class FlatComboBox : System.Windows.Forms.ComboBox
    {
        #region DLL imports / NCData / Size Info

        /// <summary>
        /// Wraps user32 GetComboBoxInfo to read the width of the drop-down button from the
        /// rectangle it reports.
        /// </summary>
        internal class ComboInfoHelper
        {
            [StructLayout(LayoutKind.Sequential)]
            public struct ComboBoxInfo
            {
                public int cbSize;
                public RECT rcItem;
                public RECT rcButton;
                public IntPtr stateButton;
                public IntPtr hwndCombo;
                public IntPtr hwndEdit;
                public IntPtr hwndList;
            }

            [StructLayout(LayoutKind.Sequential)]
            public struct RECT
            {
                public int Left;
                public int Top;
                public int Right;
                public int Bottom;
            }

            [DllImport("user32")]
            public static extern bool GetComboBoxInfo(IntPtr hwndCombo, ref ComboBoxInfo info);

            /// <summary>
            /// Creates a temporary ComboBox so that a window handle exists, measures its button and
            /// disposes it, which gives the system's default button width.
            /// </summary>
            public static int GetComboDropDownWidth()
            {
                ComboBox combo = new ComboBox();
                int ret = GetComboDropDownWidth(combo.Handle);
                combo.Dispose();

                return ret;
            }

            public static int GetComboDropDownWidth(IntPtr handle)
            {
                ComboBoxInfo info = new ComboBoxInfo();
                info.cbSize = Marshal.SizeOf(info);
                GetComboBoxInfo(handle, ref info);
                // Width of the button rectangle: Left 83 and Right 100 give 17.
                return info.rcButton.Right - info.rcButton.Left;
            }
        }
        #region Message defines


        public const Int32 WM_ERASEBKGND = 0x0014;
        public const Int32 WM_PAINT = 0x0F;
        public const Int32 WM_NC_PAINT = 0x0085;
        public const Int32 WM_PRINTCLIENT = 0x0318;
        public const Int32 WM_CTLCOLORLISTBOX = 0x0134;


        #endregion

        #region DLLImports

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hwnd, Int32 wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32")]
        public static extern Int32 ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32")]
        public static extern IntPtr DefWindowProc(IntPtr hwnd, Int32 iMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("cb")]
        public static extern void SwitchComboBox(IntPtr hWnd);

        [DllImport("cb")]
        public static extern void SetFrameColor(int color);


        #endregion

        #endregion


        #region Fields
        protected bool bMyHideIcon = false;
        protected bool bMyHideFrame = false;
        protected bool bMyShowHint = false;
        protected bool bMyFrameSwitched = false;
        /// <summary>
        /// Initial value, replaced by the static constructor with the measured button width plus 2.
        /// </summary>
        private static int DropDownButtonWidth = 17;
        #endregion

        #region Init / Deinit

        static FlatComboBox()
        {
            // Runs once, before the first instance or static use; a 17-pixel button gives 19.
            DropDownButtonWidth = FlatComboBox.ComboInfoHelper.GetComboDropDownWidth() + 2;
        }
        public FlatComboBox()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }
        #endregion

        #region Properties

        [Category("Layout"),
        DefaultValueAttribute(false),
        Description("Determines whether the icon should be hidden")]
        public bool HideIcon
        {
            get { return bMyHideIcon; }
            set
            {
                // Hiding the icon also turns on the hint that PaintFlatControlBorder draws along
                // the bottom edge; showing the icon turns the hint off.
                bMyHideIcon = value;
                bMyShowHint = bMyHideIcon;
                this.Invalidate();
            }
        }

        [Description("Determines whether the frame should be hidden"),
        Category("Layout"),
        DefaultValueAttribute(false)]
        public bool HideFrame
        {
            get { return bMyHideFrame; }
            set
            {
                bMyHideFrame = value;
                this.Invalidate();
            }
        }
       
        /// <summary>
        /// Drawn by PaintText when SelectedIndex is -1; an empty value leaves the text area blank.
        /// </summary>
        protected string _Text = "";
        [Category("Layout"),
        DefaultValueAttribute(""),
        Description("Text shown for -1")]
        public string BackupText
        {
            set { _Text = value; this.Invalidate(); }
            get { return _Text; }
        }

        #endregion

        #region Events



        protected override void OnSelectedValueChanged(EventArgs e)
        {
            base.OnSelectedValueChanged(e);
            // Repaints so that the overdrawn text follows the new selection.
            this.Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            // The Simple style has no drop-down button, so it keeps the stock painting unchanged.
            if (this.DropDownStyle == ComboBoxStyle.Simple)
            {
                base.WndProc(ref m);
                return;
            }

            IntPtr wnd = IntPtr.Zero;
            Graphics g = null;

            switch (m.Msg)
            {
                // Non-client paint: instead of the default frame, the window DC is passed with
                // WM_ERASEBKGND and the message is reported as handled.
                case WM_NC_PAINT:
                    wnd = GetWindowDC(this.Handle);
                    g = Graphics.FromHdc(wnd);
                    SendMessage(this.Handle, WM_ERASEBKGND, wnd, IntPtr.Zero);
                    m.Result = (IntPtr)1;
                    ReleaseDC(m.HWnd, wnd);
                    g.Dispose();
                    return;

                // Client paint: Windows paints first through DefWindowProc, then text, arrow and
                // border are drawn over it on the window DC, in that order so the border ends up
                // on top.
                case WM_PAINT:

                    wnd = GetWindowDC(this.Handle);
                    g = Graphics.FromHdc(wnd);
                    SendMessage(this.Handle, WM_ERASEBKGND, wnd, IntPtr.Zero);
                    m.Result = DefWindowProc(this.Handle, m.Msg, m.WParam, m.LParam);
                    PaintText(g);
                    PaintFlatDropDown(this, g);
                    PaintFlatControlBorder(this, g);
                    g.Dispose();
                    ReleaseDC(m.HWnd, wnd);
                    return;

                // For this message LParam is the list's window handle; it is handed to
                // SwitchComboBox only once, and the flag stops later messages from repeating the
                // call.
                case WM_CTLCOLORLISTBOX:
                    if (!bMyFrameSwitched)
                    {
                        bMyFrameSwitched = true;
                        SwitchComboBox(m.LParam);
                    }
                    base.WndProc(ref m);
                    return;
                default:
                    base.WndProc(ref m);
                    return;
            }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Fills a band with BackColor, starting one pixel in with a frame or at the left edge
        /// without one, reaching twice the width and inset one pixel top and bottom. The string is
        /// then drawn vertically centred at half the height: full alpha when enabled, alpha 164
        /// when disabled, and always plain ForeColor when both frame and icon are hidden.
        /// </summary>
        private void PaintText(Graphics g)
        {
            Rectangle area;
            if (bMyHideFrame)
                area = new Rectangle(0, 1, this.Width + this.Width, this.Height - 2);
            else
                area = new Rectangle(1, 1, this.Width + this.Width, this.Height - 2);

            SolidBrush b = new SolidBrush(this.BackColor);
            g.FillRectangle(b, area);

            // SelectedItem.ToString() when an item is selected, otherwise BackupText.
            string s = this.SelectedIndex > -1 ? this.SelectedItem.ToString() : _Text;
            if (!string.IsNullOrEmpty(s))
            {
                b.Color = Color.FromArgb(this.Enabled ? 255 : 164, this.ForeColor);
                if (bMyHideFrame && bMyHideIcon)
                    b.Color = this.ForeColor;

                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;

                g.DrawString(s, this.Font, b, bMyHideFrame ? 0 : 1, this.Height >> 1, sf);
                sf.Dispose();

            }

            b.Dispose();
        }

        /// <summary>
        /// Paints the outer pixel ring in the parent's colour first, then the optional hint, then
        /// the frame.
        /// </summary>
        private void PaintFlatControlBorder(Control ctrl, Graphics g)
        {
            Rectangle area = new Rectangle(0, 0, ctrl.Width, ctrl.Height);
            ControlPaint.DrawBorder(g, area, this.Parent.BackColor, ButtonBorderStyle.Solid);

            // The hint appears only when HideIcon is on, more than one item exists and the box is
            // enabled. It is a full-width line three pixels above the bottom plus a small tick
            // under its middle: width 100 gives mid 50, a stub from x 49 to 51 and a one-pixel
            // drop at x 50.
            if ((bMyShowHint == true) && (Items.Count > 1) && (this.Enabled == true))
            {
                Pen pen = new Pen(this.ForeColor);
                int mid = this.Width >> 1;
                g.DrawLine(pen, 1, this.Height - 3, this.Width - 1, this.Height - 3);
                g.DrawLine(pen, mid - 1, this.Height - 2, mid + 1, this.Height - 2);
                g.DrawLine(pen, mid, this.Height - 2, mid, this.Height - 1);
                pen.Dispose();
            }

            // The frame is at full alpha when focused and 128 otherwise; with the frame hidden, a
            // 128-alpha outline appears only while focused.
            if (!bMyHideFrame)
            {
                Pen pen = new Pen(Color.FromArgb(this.Focused ? 255 : 128, ctrl.ForeColor));
                g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
                pen.Dispose();
            }
            else
                if (this.Focused)
                {
                    Pen pen = new Pen(Color.FromArgb(128, this.ForeColor));
                    g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
                    pen.Dispose();
                }
        }

        /// <summary>
        /// Covers the right end with BackColor and draws the down-arrow icon there. The covered
        /// width is half the button plus half the icon: a 19-pixel button and a 10-pixel icon give
        /// 9 + 5 = 14. A disabled box gets a 128-alpha BackColor wash across the full button width.
        /// </summary>
        public void PaintFlatDropDown(Control ctrl, Graphics g)
        {
            if (this.bMyHideIcon)
                return;

            Image icon = StaticIcons.GetIcon(StaticIcons.EIcons.eArrowDown, this.ForeColor);
            int icox = icon.Width >> 1;
            int icoy = icon.Height >> 1;

            SolidBrush b = new SolidBrush(this.BackColor);
            int w = (DropDownButtonWidth >> 1) + icox;
            g.FillRectangle(b, ctrl.Width - w, 0, w, this.Height);
            g.DrawImageUnscaled(icon, ctrl.Width - w, (ctrl.Height >> 1) - icoy);

            if (!this.Enabled)
            {
                b.Color = Color.FromArgb(128, this.BackColor);
                Rectangle area = new Rectangle(ctrl.Width - DropDownButtonWidth, 0, DropDownButtonWidth, ctrl.Height);
                g.FillRectangle(b, area);
            }
            b.Dispose();
        }


        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }
        /// <summary>
        /// Invalidates on gaining focus so the frame switches to its focused alpha; losing focus
        /// relies on OnLeave instead.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }



        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.Invalidate();

        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }
        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
        }




        /// <summary>
        /// Draws text, arrow and border directly onto the window DC when focus leaves, in the same
        /// order as WM_PAINT, so the unfocused frame shows without waiting for a paint message.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            IntPtr wnd = GetWindowDC(this.Handle);
            Graphics g = Graphics.FromHdc(wnd);
            PaintText(g);
            PaintFlatDropDown(this, g);
            PaintFlatControlBorder(this, g);
            g.Dispose();
            ReleaseDC(this.Handle, wnd);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            // Passes the new ForeColor to the cb library as an ARGB integer.
            SetFrameColor(ForeColor.ToArgb());
        }

        #endregion
    }
}

/*
 * Repaints a radio button over the base rendering: it fills with BackColor, draws a stock radio
 * glyph at the top left in the checked or unchecked state, and writes the text after it. When
 * disabled, the glyph and text are washed with 128-alpha BackColor.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace MELVOLIN.Controls
{
    [Description("MELVOLIN Custom RadioButton 2")]
    public class RadioButton2 : RadioButton 
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            SolidBrush fore = new SolidBrush(this.ForeColor);
            SolidBrush back = new SolidBrush(this.BackColor);
            SolidBrush dim = new SolidBrush(Color.FromArgb(128, this.BackColor));

            // Starts at y 1 and runs three pixels past the bottom, covering what base.OnPaint
            // drew.
            e.Graphics.FillRectangle(back, new Rectangle(0, 1, this.Width, this.Height + 3));

            if (this.Checked == true)
                RadioButtonRenderer.DrawRadioButton(e.Graphics, new Point(0, 1), System.Windows.Forms.VisualStyles.RadioButtonState.CheckedNormal);
            else
                RadioButtonRenderer.DrawRadioButton(e.Graphics, new Point(0, 1), System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedNormal);

            SizeF sz = e.Graphics.MeasureString(this.Text, this.Font);
            // Text begins at x Height + 1, using the height as the glyph's width, and is
            // vertically centred plus one pixel: height 20 with 14-pixel text puts it at 21, 4.
            e.Graphics.DrawString(this.Text, this.Font, fore, this.Height + 1, this.Height / 2 - sz.Height / 2 + 1);


            if (this.Enabled == false)
            {
                e.Graphics.FillRectangle(dim, new Rectangle(0, 1, this.Height + 1 + (int)sz.Width, this.Height + 3));
            }
            fore.Dispose();
            back.Dispose();
            dim.Dispose();
        }
    }
}

/*
 * Two check boxes let the base control paint first and then paint over its output: CheckBox3
 * repaints only the label area to the right of the box, while CheckBox2 erases everything and
 * draws just the box glyph, with no label.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace MELVOLIN.Controls
{
	[Description("MELVOLIN Custom CheckBox 3")]
	public class CheckBox3	: System.Windows.Forms.CheckBox
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			SolidBrush myBrush		= new SolidBrush(this.ForeColor);
			SolidBrush myBackBrush	= new SolidBrush(this.BackColor);
			// The left Height-2 pixels keep the base painting; for example, Height 20 clears from
			// x 18 rightward before the text is drawn again there.
			e.Graphics.FillRectangle(myBackBrush, new Rectangle(Height-2, 1, Width, Height+3));

			SizeF textSize = e.Graphics.MeasureString(Text, Font);
			e.Graphics.DrawString(this.Text, this.Font, myBrush, Height-2, (Height/2)-(textSize.Height/2)+1);
			myBrush.Dispose();
			myBackBrush.Dispose();
		}
	}
	[Description("MELVOLIN Custom CheckBox 2")]
	public class CheckBox2	: System.Windows.Forms.CheckBox
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			SolidBrush myBackBrush	= new SolidBrush(this.BackColor);
			// This fill covers all of the base painting, so the label text never shows.
			e.Graphics.FillRectangle(myBackBrush, new Rectangle(0,0, this.Width, this.Height));
			myBackBrush.Dispose();

			if (Checked)
			{
				CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(1,1), System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
			}
			else
			{
				CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(1,1), System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
			}

			if (!this.Enabled)
			{
				// A half-transparent back color fades the glyph to mark the disabled state.
				SolidBrush myDisabledOverlay = new SolidBrush(Color.FromArgb(128, this.BackColor));
				e.Graphics.FillRectangle(myDisabledOverlay, new Rectangle(0,0, this.Width, this.Height));
				myDisabledOverlay.Dispose();
			}
		}
	}
}

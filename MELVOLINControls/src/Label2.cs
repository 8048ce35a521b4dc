/*
 * A label that draws its own text, turning TextAlign into a StringFormat and dimming the text when
 * the label is disabled.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace MELVOLIN.Controls
{
	[Description("MELVOLIN Custom Label2")]
	public class Label2	: System.Windows.Forms.Label
	{
		/// <summary>
		/// ContentAlignment values are single bit flags, so each mask collects the three positions
		/// of one column or row; for example, MiddleCenter matches both masks and centers both
		/// ways.
		/// </summary>
		protected const ContentAlignment eCenterHor = ContentAlignment.BottomCenter | ContentAlignment.MiddleCenter | ContentAlignment.TopCenter;
		protected const ContentAlignment eCenterVer = ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight;

		protected override void OnPaint(PaintEventArgs e)
		{
			StringFormat myFormat = new StringFormat();
			
			myFormat.Alignment		= StringAlignment.Near;
			myFormat.LineAlignment	= StringAlignment.Near;

			// The left column matches neither horizontal mask and so stays Near.
			if ((this.TextAlign & eCenterHor)!=0)
			{
				myFormat.Alignment = StringAlignment.Center;
			}
			else if ((this.TextAlign & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight))!=0)
			{
				myFormat.Alignment = StringAlignment.Far;
			}
			if ((this.TextAlign & eCenterVer)!=0)
			{
				myFormat.LineAlignment = StringAlignment.Center;
			}
			else if ((this.TextAlign & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight))!=0)
			{
				myFormat.LineAlignment = StringAlignment.Far;
			}

			if (this.AutoEllipsis)
			{
				myFormat.Trimming = StringTrimming.EllipsisCharacter;
			}

			SolidBrush myBrush = new SolidBrush(this.Enabled ? this.ForeColor : Color.FromArgb(128, this.ForeColor));
			// base.OnPaint is not called, so only this text is drawn; the layout uses the full
			// control size with no padding.
			e.Graphics.DrawString(base.Text, Font, myBrush, new RectangleF(new PointF(0, 0), new SizeF(this.Size)), myFormat);
			myBrush.Dispose();
			myFormat.Dispose();
		}

	}
}

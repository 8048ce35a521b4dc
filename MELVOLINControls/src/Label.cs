/*
 * A Label that draws its own text. It maps TextAlign to an anchor point and a matching
 * StringFormat alignment, then draws the text there, half alpha when disabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;

namespace MELVOLIN.Controls
{
	[Description("MELVOLIN Custom Label")]
	public class Label : System.Windows.Forms.Label
	{
		/// <summary>
		/// ContentAlignment members are distinct bit flags, so OR-ing them forms a mask; this one
		/// matches any value in the centre column.
		/// </summary>
		protected const ContentAlignment eCenterHor = ContentAlignment.MiddleCenter | ContentAlignment.TopCenter | ContentAlignment.BottomCenter;
		/// <summary>
		/// Matches any value in the middle row.
		/// </summary>
		protected const ContentAlignment eCenterVer = ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight;

		protected override void OnPaint(PaintEventArgs e)
		{
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Near;

			Single xoff,yoff;
			xoff = 1;
			yoff = 0;
			// E.g. MiddleCenter in a 100x20 label anchors at (50,10) and centres on both axes.
			if( (TextAlign& eCenterHor) != 0 )
			{
				xoff = Width>>1;
				format.Alignment = StringAlignment.Center;
			}
			else if( (TextAlign & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0 )
			{
				// Right-aligned text ends 1 pixel short of the right edge, as left text starts at 1.
				xoff = Width-1;
				format.Alignment = StringAlignment.Far;
			}
			if( (TextAlign & eCenterVer) != 0 )
			{
				yoff = Height>>1;
				format.LineAlignment = StringAlignment.Center;
			}
			else if( (TextAlign & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0 )
			{
				// Anchoring at Height with Far alignment puts the bottom of the text on the bottom
				// edge.
				yoff = Height;
				format.LineAlignment = StringAlignment.Far;
			}

			SolidBrush brush = new SolidBrush( Enabled?ForeColor:Color.FromArgb(128,ForeColor) );
			e.Graphics.DrawString(Text,Font,brush,xoff,yoff,format);

			brush.Dispose();
			format.Dispose();
		}
	}
}

/*
 * xUnit tests for the remaining controls: GroupBox folding, Label and Label2 text placement, the
 * TextBox frame and disabled text, and tool strip drawing. They also cover how VerticalScroll
 * turns bar movement into a client offset, the images StaticIcons generates, and which properties
 * the designers hide on a design surface. Most tests assert on rendered pixels after handler names
 * are passed to Ui.Call. The scroll test shows no window and reads every result through its
 * SetClientPosition delegate. The designer test builds its components on a DesignSurface, so their
 * designers are active when TypeDescriptor lists the properties.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using MELVOLIN.Controls;
using Xunit;

namespace Tests
{
	public class ControlTests
	{
		/// <summary>
		/// The cut of 160 counts mid greys such as 127 as dark, unlike the 100 used in CheckTests.
		/// </summary>
		static bool Dark(Color c)
		{
			return c.R < 160 && c.G < 160 && c.B < 160;
		}

		[Fact]
		public void GroupBoxFoldsToItsCaptionWhenCollapsable()
		{
			MELVOLIN.Controls.GroupBox group = new MELVOLIN.Controls.GroupBox();
			group.SetBounds(10, 10, 150, 100);
			using (Ui.Show(group))
			{
				group.Text = "Group";
				Ui.Pump(100);
				group.Collapse(true);
				Ui.Call(group, "OnMouseClick", Ui.Mouse(MouseButtons.Left, 10, 5));
				// While Collapsable is off, neither Collapse(true) nor a click on the caption
				// changes the height of 100.
				Assert.Equal(100, group.Height);

				group.Collapsable = true;
				// A click at y=50 lies below the caption and must not fold the box. The click at
				// y=5 folds it to a height between 10 and 25.
				Ui.Call(group, "OnMouseClick", Ui.Mouse(MouseButtons.Left, 10, 50));
				Assert.False(group.IsCollapsed());
				Ui.Call(group, "OnMouseClick", Ui.Mouse(MouseButtons.Left, 10, 5));
				Assert.True(group.IsCollapsed());
				Assert.InRange(group.Height, 10, 25);
				group.Collapse(true);
				Ui.Call(group, "OnMouseClick", Ui.Mouse(MouseButtons.Left, 10, 5));
				// Collapse(true) on a box that is already folded leaves it folded. The next
				// caption click must unfold it to the full 100.
				Assert.False(group.IsCollapsed());
				Assert.Equal(100, group.Height);

				group.Collapse(true);
				group.Collapse(false);
				// Collapse(false) must restore the height set before folding.
				Assert.Equal(100, group.Height);

				// the frame is drawn on the paint's graphics, and Paint handlers run
				int paints = 0;
				// (0,50) lies on the left frame line halfway down. Exactly one Paint event is
				// expected for the single draw.
				group.Paint += delegate { paints++; };
				group.BackColor = Color.White;
				group.ForeColor = Color.Black;
				Assert.True(Dark(Ui.Draw(group).GetPixel(0, 50)));
				Assert.Equal(1, paints);
			}
		}

		[Fact]
		public void LabelsDrawFromTextAlignAndHalfAlphaWhenDisabled()
		{
			MELVOLIN.Controls.Label label = new MELVOLIN.Controls.Label();
			Label2 label2 = new Label2();
			// A width of 101 puts the centre column at 50. Centred text must have its middle at x
			// 47 to 53 and y 17 to 23.
			label.SetBounds(10, 10, 101, 40);
			label2.SetBounds(10, 60, 101, 40);
			using (Ui.Show(label, label2))
			{
				foreach (System.Windows.Forms.Label l in new System.Windows.Forms.Label[] { label, label2 })
				{
					l.BackColor = Color.White;
					l.ForeColor = Color.Black;
					l.Text = "Mid";
					l.TextAlign = ContentAlignment.MiddleCenter;
					Rectangle centred = Ui.Ink(Ui.Draw(l), Color.White, new Rectangle(0, 0, 101, 40));
					Assert.InRange(centred.Left + centred.Width / 2, 47, 53);
					Assert.InRange(centred.Top + centred.Height / 2, 17, 23);

					l.TextAlign = ContentAlignment.BottomRight;
					Rectangle far = Ui.Ink(Ui.Draw(l), Color.White, new Rectangle(0, 0, 101, 40));
					// BottomRight text must end within 6 pixels of the right and bottom edges.
					Assert.InRange(far.Right, 95, 101);
					Assert.InRange(far.Bottom, 34, 40);

					l.Enabled = false;
					// Disabled black text must show no pixel with a red value below 120. For
					// example, black at half alpha over white comes out near 128.
					Assert.Equal(Rectangle.Empty, Ui.Ink(Ui.Draw(l), new Rectangle(0, 0, 101, 40), c => c.R < 120));
				}

				label2.Enabled = true;
				label2.TextAlign = ContentAlignment.TopLeft;
				label2.Text = "Ellipsis cuts this caption";
				label2.Width = 60;
				label2.Height = 15;
				Bitmap cut = Ui.Draw(label2);
				label2.AutoEllipsis = true;
				// The caption overflows 60x15. Turning AutoEllipsis on must change the drawing.
				Assert.False(Ui.Same(cut, Ui.Draw(label2), new Rectangle(0, 0, 60, 15)));
			}
		}

		[Fact]
		public void TextBoxDrawsItsFrameContourWhileTypingAndDisabledText()
		{
			MELVOLIN.Controls.TextBox box = new MELVOLIN.Controls.TextBox();
			System.Windows.Forms.Button other = new System.Windows.Forms.Button();
			other.Location = new Point(10, 100);
			box.SetBounds(10, 10, 100, 20);
			box.BackColor = Color.White;
			box.ForeColor = Color.Black;
			using (Ui.Show(other, box))
			{
				box.Text = "Typed";
				// The top edge at (50,0) must be grey 127 at rest and black after a key press.
				// OnLeave must return it to grey.
				Assert.Equal(Color.FromArgb(127, 127, 127).ToArgb(), Ui.Screen(box).GetPixel(50, 0).ToArgb());
				Ui.Call(box, "OnKeyPress", new KeyPressEventArgs('x'));
				Assert.Equal(Color.Black.ToArgb(), Ui.Screen(box).GetPixel(50, 0).ToArgb());
				Ui.Call(box, "OnLeave", EventArgs.Empty);
				Assert.Equal(Color.FromArgb(127, 127, 127).ToArgb(), Ui.Screen(box).GetPixel(50, 0).ToArgb());

				box.Enabled = false;
				box.Text = "Off";
				Rectangle inner = new Rectangle(1, 1, 98, 18);
				Rectangle left = Ui.Ink(Ui.Screen(box), inner, Dark);
				// Disabled text must follow TextAlign inside the 100-wide box: starting at x 1 to
				// 5 for left, ending at 94 to 99 for right, and centred at 47 to 53.
				Assert.InRange(left.Left, 1, 5);
				box.TextAlign = HorizontalAlignment.Right;
				Rectangle right = Ui.Ink(Ui.Screen(box), inner, Dark);
				Assert.InRange(right.Right, 94, 99);
				box.TextAlign = HorizontalAlignment.Center;
				Rectangle centre = Ui.Ink(Ui.Screen(box), inner, Dark);
				Assert.InRange(centre.Left + centre.Width / 2, 47, 53);

				// too long for the box: drawn from the left and clipped inside the frame
				box.TextAlign = HorizontalAlignment.Right;
				box.Text = "A caption far too long for this small box";
				Bitmap longText = Ui.Screen(box);
				Assert.InRange(Ui.Ink(longText, inner, Dark).Left, 1, 5);
				// The right frame pixel (99,10) must keep its grey, so long text is not drawn over
				// the frame.
				Assert.Equal(Color.FromArgb(127, 127, 127).ToArgb(), longText.GetPixel(99, 10).ToArgb());
			}
		}

		[Fact]
		public void ToolStripClassesDrawBordersSwappedSelectionShortcutsArrowsChecksAndSeparators()
		{
			MELVOLIN.Controls.ToolStrip strip = new MELVOLIN.Controls.ToolStrip();
			MenuStrip menu = new MenuStrip();
			using (Ui.Show(strip, menu))
			{
				strip.Dock = DockStyle.None;
				strip.AutoSize = false;
				// Undocked and fixed at 400x25, the strip has its edge rows at 0 and 24.
				strip.SetBounds(0, 100, 400, 25);
				strip.BackColor = Color.White;
				strip.ForeColor = Color.Black;
				MELVOLIN.Controls.ToolStripMenuItem item = new MELVOLIN.Controls.ToolStripMenuItem();
				MELVOLIN.Controls.ToolStripSeparator separator = new MELVOLIN.Controls.ToolStripSeparator();
				MELVOLIN.Controls.ToolStripMenuItem top = new MELVOLIN.Controls.ToolStripMenuItem();
				strip.Items.Add(item);
				strip.Items.Add(separator);
				menu.Items.Add(top);
				foreach (ToolStripItem i in new ToolStripItem[] { item, separator, top })
				{
					i.BackColor = Color.White;
					i.ForeColor = Color.Black;
				}
				item.AutoSize = false;
				item.Size = new Size(200, 20);
				item.Text = "&Open";
				top.Text = "&File";
				strip.PerformLayout();
				Ui.Pump(100);

				Bitmap bmp = Ui.Draw(strip);
				// half-alpha lines over the renderer's background on the first and last rows
				Assert.InRange(bmp.GetPixel(300, 0).R, 110, 130);
				Assert.InRange(bmp.GetPixel(300, 24).R, 110, 130);
				// Row 22 must stay white, so only the edge rows carry the lines.
				Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(300, 22).ToArgb());

				// outside a menu strip the caption leaves room for the check mark; in one it starts at 4
				Rectangle r = new Rectangle(item.Bounds.X, 2, item.Width, 18);
				// r covers rows 2 to 19 across the item's full width.
				Assert.InRange(Ui.Ink(bmp, r, Dark).Left - r.X, 24, 26);
				Bitmap menuBmp = Ui.Draw(menu);
				Rectangle t = new Rectangle(top.Bounds.X, top.Bounds.Y + 1, top.Width, top.Height - 2);
				Assert.InRange(Ui.Ink(menuBmp, t, Dark).Left - t.X, 4, 7);

				Rectangle s = separator.Bounds;
				// a vertical separator is one line at its left, inset one pixel (the strip's borders aside)
				Assert.Equal(new Rectangle(s.X, 1, 1, 21), Ui.Ink(bmp, Color.White, new Rectangle(s.X, 1, s.Width, 21)));

				// The right 50 columns of the item must be blank before a shortcut, a sub-item or
				// a check is added.
				Rectangle glyphs = new Rectangle(r.X + 150, r.Y, 50, r.Height);
				Assert.Equal(Rectangle.Empty, Ui.Ink(bmp, Color.White, glyphs));
				item.ShortcutKeyDisplayString = "Ctrl+O";
				item.DropDownItems.Add("Sub");
				item.Checked = true;
				strip.Refresh();
				bmp = Ui.Draw(strip);
				// The three regions are x 150 to 183 for the shortcut text, x 190 to 199 for the
				// drop-down arrow and x 4 to 19 for the check mark. Each must hold dark pixels
				// after the refresh.
				Assert.NotEqual(Rectangle.Empty, Ui.Ink(bmp, new Rectangle(r.X + 150, r.Y, 34, r.Height), Dark));
				Assert.NotEqual(Rectangle.Empty, Ui.Ink(bmp, new Rectangle(r.X + 190, r.Y, 10, r.Height), Dark));
				Assert.NotEqual(Rectangle.Empty, Ui.Ink(bmp, new Rectangle(r.X + 4, r.Y, 16, r.Height), Dark));

				item.Select();
				// Once selected, the item at (100, 2 rows in) must show the black fore colour.
				Assert.Equal(Color.Black.ToArgb(), Ui.Draw(strip).GetPixel(r.X + 100, r.Y + 2).ToArgb());
			}
		}

		[Fact]
		public void VerticalScrollMovesTheClientByTheBarOffset()
		{
			VerticalScroll scroll = new VerticalScroll();
			scroll.SetBounds(0, 0, 9, 50);
			int position = 1;
			scroll.SetClientPosition = delegate(int i) { position = i; };

			// With content of 50 inside a view of 100 there is nothing to scroll, so the position
			// passed is 0.
			scroll.SetClientDimensions(100, 50);
			Assert.Equal(0, position);

			// track 32 between two 9 pixel buttons, bar 8: free track 24 for 300 pixels of excess
			scroll.SetClientDimensions(100, 400);
			// Dragging from 12 to 22 moves the bar 10 of its 24 free pixels: 10*300/24 = 125,
			// giving -125. Moving to 80 would be 68 pixels, so it clamps at 24 and gives -300.
			Assert.Equal(0, position);
			Ui.Call(scroll, "OnMouseDown", Ui.Mouse(MouseButtons.Left, 0, 12));
			Ui.Call(scroll, "OnMouseMove", Ui.Mouse(MouseButtons.Left, 0, 22));
			Assert.Equal(-125, position);
			Ui.Call(scroll, "OnMouseMove", Ui.Mouse(MouseButtons.Left, 0, 80));
			Assert.Equal(-300, position);
			// the clamped bar stays put until the pointer is back where it grabbed it
			Ui.Call(scroll, "OnMouseMove", Ui.Mouse(MouseButtons.Left, 0, 70));
			// The pointer at 70 is still past the grab point, so the bar stays clamped.
			Assert.Equal(-300, position);
			Ui.Call(scroll, "OnMouseUp", Ui.Mouse(MouseButtons.Left, 0, 80));

			Ui.Call(scroll, "OnMouseDown", Ui.Mouse(MouseButtons.Left, 0, 3));
			Ui.Call(scroll, "OnMouseUp", Ui.Mouse(MouseButtons.Left, 0, 3));
			// A press and release at y=3, on the top button, moves the content back by 13, to
			// -287. The same at y=45, on the bottom button, returns it to the -300 limit.
			Assert.Equal(-287, position);
			Ui.Call(scroll, "OnMouseDown", Ui.Mouse(MouseButtons.Left, 0, 45));
			Ui.Call(scroll, "OnMouseUp", Ui.Mouse(MouseButtons.Left, 0, 45));
			Assert.Equal(-300, position);
			// a resize keeps the content where it was scrolled to
			scroll.Height = 60;
			// The resized height is put back so the later drag uses the 50-pixel layout again.
			Assert.Equal(-300, position);
			scroll.Height = 50;

			Ui.Call(scroll, "OnMouseDown", Ui.Mouse(MouseButtons.Left, 0, 35));
			Ui.Call(scroll, "OnMouseMove", Ui.Mouse(MouseButtons.Left, 0, -100));
			// At -300 the bar sits at 33 to 40 (9 + 24), so y=35 grabs it. Dragging far above the
			// top clamps the position to 0.
			Assert.Equal(0, position);
		}

		[Fact]
		public void StaticIconsTintArrowsOverlaysAndGradients()
		{
			Bitmap down = (Bitmap)StaticIcons.GetIcon(StaticIcons.EIcons.eArrowDown, Color.FromArgb(255, 128, 0, 255));
			Assert.Equal(new Size(8, 8), down.Size);
			Assert.Equal(Color.FromArgb(255, 128, 0, 255).ToArgb(), down.GetPixel(4, 4).ToArgb());
			// Arrows are 8x8 and take the given colour, alpha included. The inactive down arrow
			// gives null for this call.
			Assert.Equal(Color.Red.ToArgb(), ((Bitmap)StaticIcons.GetIcon(StaticIcons.EIcons.eArrowUp, Color.Red)).GetPixel(4, 4).ToArgb());
			Assert.Null(StaticIcons.GetIcon(StaticIcons.EIcons.eArrowDownInactive, Color.Red));

			Image green = StaticIcons.GetOverlayImg(Color.Lime);
			Assert.Same(green, StaticIcons.GetOverlayImg(Color.Lime));
			Bitmap blue = (Bitmap)StaticIcons.GetOverlayImg(Color.Blue);
			// Overlay images must be cached per colour. The same colour returns the same instance,
			// a new colour returns a new one, and the earlier image keeps its own colour.
			Assert.NotSame(green, blue);
			Assert.Equal(Color.Blue.ToArgb(), blue.GetPixel(8, 8).ToArgb());
			Assert.Equal(Color.Lime.ToArgb(), ((Bitmap)green).GetPixel(8, 8).ToArgb());

			Bitmap fill = (Bitmap)StaticIcons.GetGBFill(100, Color.Red);
			Assert.Equal(new Size(1, 100), fill.Size);
			Assert.Equal(48, fill.GetPixel(0, 0).A);
			// The fill is a strip 1 pixel wide at the requested height. Its alpha is 48 on the top
			// row and must fall towards the bottom while the hue stays red.
			Assert.True(fill.GetPixel(0, 50).A < 48 && fill.GetPixel(0, 99).A < fill.GetPixel(0, 50).A);
			Assert.InRange(fill.GetPixel(0, 50).R, 250, 255);
			// A blue fill of the same height must not give back the red one.
			Assert.Equal(0, ((Bitmap)StaticIcons.GetGBFill(100, Color.Blue)).GetPixel(0, 50).R);
			Assert.Equal(20, StaticIcons.GetGBFill(20, Color.Blue).Height);

			// Every call must return the same attributes instance.
			Assert.Same(StaticIcons.GetStaticImgAtt(), StaticIcons.GetStaticImgAtt());
		}

		/// <summary>
		/// A plain Button subclass given TextBoxDesigner. The test below checks that this designer
		/// hides the image properties as well.
		/// </summary>
		[Designer(typeof(TextBoxDesigner))]
		class ImageButton : System.Windows.Forms.Button
		{
		}

		[Fact]
		public void DesignersHideTheirPropertiesOnADesignSurface()
		{
			using (DesignSurface surface = new DesignSurface(typeof(Form)))
			{
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				PropertyDescriptorCollection radio = TypeDescriptor.GetProperties(host.CreateComponent(typeof(MELVOLIN.Controls.RadioButton)));
				PropertyDescriptorCollection spin = TypeDescriptor.GetProperties(host.CreateComponent(typeof(ButtonSpin)));
				PropertyDescriptorCollection image = TypeDescriptor.GetProperties(host.CreateComponent(typeof(ImageButton)));
				PropertyDescriptorCollection plain = TypeDescriptor.GetProperties(host.CreateComponent(typeof(System.Windows.Forms.Button)));
				// The plain Button keeps all three properties as the baseline for the filtered
				// components.
				foreach (string name in new[] { "AllowDrop", "BackgroundImage", "FlatStyle" })
				{
					Assert.Null(radio[name]);
					Assert.Null(spin[name]);
					Assert.Null(image[name]);
					Assert.NotNull(plain[name]);
				}
				foreach (string name in new[] { "Image", "ImageAlign", "ImageIndex", "ImageList" })
				{
					// ButtonSpin keeps the Image properties that ImageButton loses, so its
					// designer removes fewer properties than TextBoxDesigner does.
					Assert.NotNull(spin[name]);
					Assert.Null(image[name]);
				}
				Assert.NotNull(radio["Text"]);
			}
		}
	}
}

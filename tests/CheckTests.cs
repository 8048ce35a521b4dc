/*
 * xUnit tests for CheckBox, CheckBox2, CheckBox3, CheckBoxReg, RadioButton and RadioButton2. They
 * assert on rendered pixels and on Checked after handlers or raw window messages are sent through
 * Ui.Call. Colour gives each control an 80x30 box with white back and black fore colours. Controls
 * shown together are first moved apart with Top or SetBounds. Dark picks out caption pixels in
 * pixel tests that have no single colour to match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELVOLIN.Controls;
using Xunit;
using CheckBox = MELVOLIN.Controls.CheckBox;
using RadioButton = MELVOLIN.Controls.RadioButton;

namespace Tests
{
	public class CheckTests
	{
		/// <summary>
		/// The same 3-pixel inset of the 80x30 box as in ButtonTests.
		/// </summary>
		static readonly Rectangle Inner = new Rectangle(3, 3, 74, 24);

		static T Colour<T>(T c) where T : Control
		{
			c.SetBounds(10, 10, 80, 30);
			c.BackColor = Color.White;
			c.ForeColor = Color.Black;
			return c;
		}

		/// <summary>
		/// A channel cut of 100 treats black as dark but not grey 127 or white.
		/// </summary>
		static bool Dark(Color c)
		{
			return c.R < 100 && c.G < 100 && c.B < 100;
		}

		[Fact]
		public void CheckBoxIsDrawnPressedWhenCheckedAndEscapeCancelsThePress()
		{
			CheckBox cb = Colour(new CheckBox());
			using (Ui.Show(cb))
			{
				cb.Text = "Box";
				Assert.True(cb.Width < 80); // SizeToLabel is on by default
				// CheckBox shrinks to its caption, so the inner rectangle is rebuilt from the new
				// width, 3 pixels in from each side.
				Rectangle inner = new Rectangle(3, 3, cb.Width - 6, 24);
				Rectangle raised = Ui.Ink(Ui.Draw(cb), Color.White, inner);
				cb.Checked = true;
				// Checked alone must give the same (1,1) shift as a held mouse button.
				Assert.Equal(raised.Location + new Size(1, 1), Ui.Ink(Ui.Draw(cb), Color.White, inner).Location);

				cb.Checked = false;
				Ui.Call(cb, "OnMouseDown", Ui.Mouse(MouseButtons.Left, 5, 5));
				Assert.Equal(raised.Location + new Size(1, 1), Ui.Ink(Ui.Draw(cb), Color.White, inner).Location);
				// Character 27 is Escape. After it, the control must look exactly as it did before
				// the press.
				Ui.Call(cb, "OnKeyPress", new KeyPressEventArgs((char)27));
				Assert.Equal(raised, Ui.Ink(Ui.Draw(cb), Color.White, inner));
			}
		}

		[Fact]
		public void CheckBoxLongPressRequestsAnEditAndSwallowsTheClick()
		{
			CheckBox cb = Colour(new CheckBox());
			CheckBox edited = null;
			using (Ui.Show(cb))
			{
				cb.Text = "Edit";
				// The threshold of 50 is short next to the 250 pump, so the callback must have
				// received this control by the next assertion.
				cb.SetIsEditable(true, delegate(CheckBox c) { edited = c; }, 50);

				Ui.Call(cb, "OnMouseDown", Ui.Mouse(MouseButtons.Left, 5, 5));
				Ui.Pump(250);
				Assert.Same(cb, edited);
				Ui.Call(cb, "OnMouseUp", Ui.Mouse(MouseButtons.Left, 5, 5));
				Ui.Call(cb, "OnClick", Ui.Mouse(MouseButtons.Left, 5, 5));
				// The click that follows a long press must not toggle the box.
				Assert.False(cb.Checked);

				// a short press toggles as usual; right clicks never do
				edited = null;
				Ui.Call(cb, "OnMouseDown", Ui.Mouse(MouseButtons.Left, 5, 5));
				Ui.Call(cb, "OnMouseUp", Ui.Mouse(MouseButtons.Left, 5, 5));
				Ui.Call(cb, "OnClick", Ui.Mouse(MouseButtons.Left, 5, 5));
				Assert.True(cb.Checked);
				Ui.Call(cb, "OnClick", Ui.Mouse(MouseButtons.Right, 5, 5));
				Assert.True(cb.Checked);
				Ui.Pump(150);
				// After the short press, a further pump of 150 must not raise the edit callback
				// late.
				Assert.Null(edited);
			}
		}

		[Fact]
		public void CheckBox2DrawsTheGlyphOnlyAndCheckBox3RedrawsTheCaptionOffset()
		{
			CheckBox2 two = Colour(new CheckBox2());
			CheckBox3 three = Colour(new CheckBox3());
			// The box is moved below the CheckBox2 and given a height of 18.
			three.SetBounds(10, 50, 80, 18);
			using (Ui.Show(two, three))
			{
				two.Text = "Hidden caption";
				three.Text = "Caption";
				Bitmap unchecked2 = Ui.Draw(two);
				// CheckBox2 has a caption, yet nothing white may be found from x=16 rightwards.
				// Checking must change pixels inside the glyph area (1,1,13,13).
				Assert.Equal(Rectangle.Empty, Ui.Ink(unchecked2, Color.White, new Rectangle(16, 0, 64, 30)));
				two.Checked = true;
				Assert.False(Ui.Same(unchecked2, Ui.Draw(two), new Rectangle(1, 1, 13, 13)));

				Rectangle caption = Ui.Ink(Ui.Draw(three), new Rectangle(14, 0, 66, 18), Dark);
				// The caption must begin between x 16 and 19.
				Assert.InRange(caption.X, 16, 19);
			}
		}

		[Fact]
		public void CheckBoxRegShowsItsCheckStateAndDrawsTheCaptionFromX14()
		{
			CheckBoxReg on = Colour(new CheckBoxReg());
			CheckBoxReg off = Colour(new CheckBoxReg());
			off.Top = 50;
			using (Ui.Show(on, off))
			{
				on.Text = "CheckReg";
				off.Text = "CheckReg";
				on.Checked = true;
				// Width stays 80 after Text is set, so CheckBoxReg does not resize to its caption
				// here.
				Assert.Equal(80, on.Width);
				Bitmap a = Ui.Draw(on), b = Ui.Draw(off);
				Assert.False(Ui.Same(a, b, new Rectangle(0, 0, 14, 30)));
				// The two boxes differ only in Checked. The first 14 columns must differ and
				// everything from x=14 must match, so the check state shows only in the glyph
				// column.
				Assert.True(Ui.Same(a, b, new Rectangle(14, 0, 66, 30)));
				Rectangle caption = Ui.Ink(a, new Rectangle(14, 0, 66, 30), Dark);
				Assert.InRange(caption.X, 14, 17);

				// sized to its label, the box still shows the whole caption
				Rectangle whole = Ui.Ink(b, new Rectangle(14, 0, 66, 30), Dark);
				off.SizeToLabel = true;
				Assert.Equal(whole, Ui.Ink(Ui.Draw(off), new Rectangle(14, 0, 66, 30), Dark));
			}
		}

		[Fact]
		public void AMousePressTogglesOnceAndRaisesMouseUp()
		{
			CheckBoxReg reg = Colour(new CheckBoxReg()), never = Colour(new CheckBoxReg());
			CheckBox box = Colour(new CheckBox());
			RadioButton radio = Colour(new RadioButton());
			box.Top = 50;
			radio.Top = 90;
			never.Top = 130;
			using (Ui.Show(reg, box, radio, never))
			{
				foreach (ButtonBase c in new ButtonBase[] { reg, box, radio })
				{
					int clicks = 0, ups = 0;
					c.Click += delegate { clicks++; };
					c.MouseUp += delegate { ups++; };
					// lParam packs y=5 into the high word and x=20 into the low one: 5<<16 | 20 =
					// 327700.
					IntPtr at = (IntPtr)(5 << 16 | 20);
					// 0x0201 and 0x0202 are the left-button down and up messages. wParam 1 marks
					// the left button as held. The pair must raise Click once and MouseUp once per
					// control, and leave each one checked.
					Ui.Call(c, "WndProc", Message.Create(c.Handle, 0x0201, (IntPtr)1, at));
					Ui.Call(c, "WndProc", Message.Create(c.Handle, 0x0202, IntPtr.Zero, at));
					Assert.Equal(1, clicks);
					Assert.Equal(1, ups);
				}
				Assert.True(reg.Checked && box.Checked && radio.Checked);

				// the base glyph is no longer drawn pushed once the press is over
				never.Checked = true;
				// never is checked only through the property. Its glyph column is the reference
				// that the clicked box must match.
				Assert.True(Ui.Same(Ui.Draw(never), Ui.Draw(reg), new Rectangle(0, 0, 14, 30)));
			}
		}

		[Fact]
		public void RadioButtonIsDrawnPressedWhenCheckedWithItsBorderWidth()
		{
			RadioButton r = Colour(new RadioButton());
			using (Ui.Show(r))
			{
				r.Text = "Radio";
				Rectangle raised = Ui.Ink(Ui.Draw(r), Color.White, Inner);
				r.Checked = true;
				Bitmap thin = Ui.Draw(r);
				Assert.Equal(raised.Location + new Size(1, 1), Ui.Ink(thin, Color.White, Inner).Location);
				// (2,15) lies just inside the left edge. It stays white at the default border
				// width and must turn black once the width is 2.
				Assert.Equal(Color.White.ToArgb(), thin.GetPixel(2, 15).ToArgb());

				r.SetBorderWidth(2);
				Assert.Equal(Color.Black.ToArgb(), Ui.Draw(r).GetPixel(2, 15).ToArgb());
			}
		}

		[Fact]
		public void RadioButton2DrawsGlyphAndCaptionAndDimsThemWhenDisabled()
		{
			RadioButton2 r = Colour(new RadioButton2());
			r.Height = 20;
			using (Ui.Show(r))
			{
				r.Text = "Radio2";
				Bitmap off = Ui.Draw(r);
				Rectangle caption = Ui.Ink(off, new Rectangle(14, 0, 66, 20), Dark);
				// The caption must start at x 21 to 24, further right than CheckBoxReg's 14 to 17.
				Assert.InRange(caption.X, 21, 24);
				r.Checked = true;
				Assert.False(Ui.Same(off, Ui.Draw(r), new Rectangle(0, 1, 14, 14)));

				r.Enabled = false;
				// Disabled, the caption must leave no pixel under Dark's cut of 100.
				Assert.Equal(Rectangle.Empty, Ui.Ink(Ui.Draw(r), new Rectangle(14, 0, 66, 20), Dark));
			}
		}
	}
}

/*
 * xUnit tests for Button, ButtonLock and ButtonSpin. They check rendered pixels and state after
 * handler names such as OnMouseDown are passed to Ui.Call. NewButton gives each test a control of
 * known size with white back and black fore colours, and the pixel expectations are written
 * against those. Text is usually set only after the control is inside Ui.Show, and later
 * expectations are measured from rectangles taken earlier in the same test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELVOLIN.Controls;
using Xunit;
using Button = MELVOLIN.Controls.Button;

namespace Tests
{
	public class ButtonTests
	{
		/// <summary>
		/// Bounds of 80x30 give the inner rectangle (3,3,74,24) used below, a 3-pixel margin on
		/// each side: 80 - 6 = 74 and 30 - 6 = 24.
		/// </summary>
		static Button NewButton()
		{
			Button b = new Button();
			b.SetBounds(10, 10, 80, 30);
			b.BackColor = Color.White;
			b.ForeColor = Color.Black;
			return b;
		}

		[Fact]
		public void PressedFaceMovesTheCaptionOnePixel()
		{
			Button b = NewButton();
			using (Ui.Show(b))
			{
				b.Text = "Go";
				Rectangle inner = new Rectangle(3, 3, 74, 24);
				Rectangle raised = Ui.Ink(Ui.Draw(b), Color.White, inner);
				Ui.Call(b, "OnMouseDown", Ui.Mouse(MouseButtons.Left, 5, 5));
				Rectangle pressed = Ui.Ink(Ui.Draw(b), Color.White, inner);
				Assert.NotEqual(Rectangle.Empty, raised);
				// A left press must move the Ui.Ink rectangle by exactly (1,1). The release after
				// it must give back the raised rectangle unchanged.
				Assert.Equal(raised.Location + new Size(1, 1), pressed.Location);

				Ui.Call(b, "OnMouseUp", Ui.Mouse(MouseButtons.Left, 5, 5));
				Assert.Equal(raised, Ui.Ink(Ui.Draw(b), Color.White, inner));
			}
		}

		[Fact]
		public void RaisedFaceHasFocusFrameGradedShadowAndHoverTint()
		{
			Button b = NewButton();
			System.Windows.Forms.Button other = new System.Windows.Forms.Button();
			other.Location = new Point(100, 100);
			using (Ui.Show(b, other))
			{
				b.Text = "Go";
				b.Focus();
				Ui.Pump(50);
				// (0,15) lies on the left edge halfway down. It must be the black fore colour
				// while the button has focus, and grey 127 once focus moves to the other button.
				Assert.Equal(Color.Black.ToArgb(), Ui.Draw(b).GetPixel(0, 15).ToArgb());

				other.Focus();
				Ui.Pump(50);
				Bitmap bmp = Ui.Draw(b);
				Assert.Equal(Color.FromArgb(127, 127, 127).ToArgb(), bmp.GetPixel(0, 15).ToArgb());
				// shadow: 96 then 64 of the frame colour over the parent's blue, lighter outwards
				Assert.True(bmp.GetPixel(78, 15).B < bmp.GetPixel(79, 15).B);
				// The top-right corner (79,1) must be left untouched by the shadow.
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(79, 1).ToArgb());

				Ui.Call(b, "OnMouseEnter", EventArgs.Empty);
				// Hovering must turn the white face at (5,5) into grey 223, which is 32 below 255.
				Assert.Equal(Color.FromArgb(223, 223, 223).ToArgb(), Ui.Draw(b).GetPixel(5, 5).ToArgb());
			}
		}

		[Fact]
		public void CaptionTooWideIsDrawnInASmallerFont()
		{
			Button b = NewButton();
			using (Ui.Show(b))
			{
				b.Text = "W";
				// One W at full width sets the reference height. Ten Ws at width 40 must come out
				// shorter and no wider than 38, so the caption is expected in a smaller font
				// rather than only clipped.
				Rectangle normal = Ui.Ink(Ui.Draw(b), Color.White, new Rectangle(2, 2, 75, 25));
				b.Width = 40;
				b.Text = "WWWWWWWWWW";
				Rectangle shrunk = Ui.Ink(Ui.Draw(b), Color.White, new Rectangle(2, 2, 35, 25));
				Assert.True(shrunk.Height < normal.Height, shrunk + " vs " + normal);
				Assert.True(shrunk.Width <= 38);
			}
		}

		[Fact]
		public void SizeToLabelFitsTheWidthToTheCaption()
		{
			Button b = NewButton();
			using (Ui.Show(b))
			{
				b.Text = "A longer caption";
				b.SizeToLabel = true;
				// Width must be the truncated measured width plus 4. For example, a measured 90.7
				// gives 90 + 4 = 94.
				using (Graphics g = b.CreateGraphics())
					Assert.Equal(4 + (int)g.MeasureString(b.Text, b.Font).Width, b.Width);
			}

			// the designer writes SizeToLabel only where it differs from the declared default
			foreach (Type t in new Type[] { typeof(Button), typeof(ButtonSpin), typeof(ButtonLock), typeof(CheckBoxReg), typeof(MELVOLIN.Controls.RadioButton), typeof(MELVOLIN.Controls.TextBox) })
			{
				// Each type gets a fresh instance, and the type name is used as the failure
				// message.
				object c = Activator.CreateInstance(t);
				Assert.False(System.ComponentModel.TypeDescriptor.GetProperties(c)["SizeToLabel"].ShouldSerializeValue(c), t.Name);
			}
		}

		[Fact]
		public void RightClicksDoNotRaiseClick()
		{
			Button b = NewButton();
			ButtonLock l = new ButtonLock();
			int clicks = 0;
			b.Click += delegate { clicks++; };
			l.Click += delegate { clicks++; };
			foreach (Control c in new Control[] { b, l })
			{
				// OnClick is called with right and left MouseEventArgs and with plain EventArgs.
				// Only the right-button call may be dropped, so the count goes 0 and then 2 for
				// each control before the reset.
				Ui.Call(c, "OnClick", Ui.Mouse(MouseButtons.Right, 5, 5));
				Assert.Equal(0, clicks);
				Ui.Call(c, "OnClick", Ui.Mouse(MouseButtons.Left, 5, 5));
				Ui.Call(c, "OnClick", EventArgs.Empty);
				Assert.Equal(2, clicks);
				clicks = 0;
			}
		}

		[Fact]
		public void ButtonLockShowsItsIconAndRepaintsOnlyOnChange()
		{
			ButtonLock l = new ButtonLock();
			l.SetBounds(10, 10, 30, 30);
			l.BackColor = Color.Black;
			l.ForeColor = Color.Red;
			using (Ui.Show(l))
			{
				// 16x16 icon centred in the 28x28 face: from (7,6)
				Bitmap bmp = Ui.Draw(l);
				Assert.Equal(new Rectangle(7, 6, 16, 16), Ui.Ink(bmp, new Rectangle(2, 2, 25, 25), c => c.ToArgb() == Color.White.ToArgb()));

				int repaints = 0;
				// Repaints are counted through Invalidated. Setting the same lock state twice must
				// not invalidate again, so the count goes 1, 1, 2.
				l.Invalidated += delegate { repaints++; };
				l.SetLocked(true);
				Assert.True(l.GetLocked());
				Assert.Equal(1, repaints);
				l.SetLocked(true);
				Assert.Equal(1, repaints);
				l.SetLocked(false);
				Assert.False(l.GetLocked());
				Assert.Equal(2, repaints);

				Ui.Call(l, "OnMouseDown", Ui.Mouse(MouseButtons.Left, 5, 5));
				// A left press must shift the icon from (7,6) to (8,7), the same one-pixel move as
				// the pressed Button.
				Assert.Equal(new Rectangle(8, 7, 16, 16), Ui.Ink(Ui.Draw(l), new Rectangle(2, 2, 25, 25), c => c.ToArgb() == Color.White.ToArgb()));
			}
		}

		[Fact]
		public void ButtonSpinIncrementsOnPressThenFasterUntilRelease()
		{
			ButtonSpin spin = new ButtonSpin();
			spin.SetBounds(10, 10, 20, 15);
			int n = 0;
			spin.pfMyDoIncrementFunc = delegate { n++; };
			using (Ui.Show(spin))
			{
				// A right press must do nothing. A left press must increment at once and start
				// cMyTimer, which is private and so read by reflection.
				Ui.Call(spin, "OnMouseDown", Ui.Mouse(MouseButtons.Right, 5, 5));
				Assert.Equal(0, n);
				Ui.Call(spin, "OnMouseDown", Ui.Mouse(MouseButtons.Left, 5, 5));
				Assert.Equal(1, n);

				Timer timer = (Timer)typeof(ButtonSpin).GetField("cMyTimer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(spin);
				Assert.True(timer.Enabled);
				List<int> intervals = new List<int> { timer.Interval };
				for (int i = 0; i < 8; i++)
				{
					Ui.Call(spin, "TimerEventFunc", timer, EventArgs.Empty);
					intervals.Add(timer.Interval);
				}
				// Each timer tick increments once and sets a new interval. Each step matches
				// integer two-thirds of the previous one: 500*2/3=333, 333*2/3=222, 222*2/3=148,
				// then 98, 65, 43. After 43 it stops changing. n is 9: one from the press plus
				// eight ticks.
				Assert.Equal(new[] { 500, 333, 222, 148, 98, 65, 43, 43, 43 }, intervals);
				Assert.Equal(9, n);

				Ui.Call(spin, "OnMouseUp", Ui.Mouse(MouseButtons.Left, 5, 5));
				Assert.False(timer.Enabled);
				// The pump of 600 is longer than the 500 starting interval. A timer left running
				// after release would therefore have raised n.
				Ui.Pump(600);
				Assert.Equal(9, n);
			}
		}

		[Fact]
		public void ButtonSpinDrawsItsArrowInTheForeColour()
		{
			ButtonSpin spin = new ButtonSpin();
			spin.SetBounds(10, 10, 20, 20);
			spin.BackColor = Color.Black;
			spin.ForeColor = Color.Lime;
			spin.DownButton = true;
			using (Ui.Show(spin))
			{
				// 8x8 arrow centred in the 18x18 face: (18>>1)-4 = 5
				Assert.Equal(new Rectangle(5, 5, 8, 8), Ui.Ink(Ui.Draw(spin), new Rectangle(1, 1, 16, 16), c => c.ToArgb() == Color.Lime.ToArgb()));
			}
		}
	}
}

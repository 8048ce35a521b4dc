using System;
using System.Drawing;
using System.Windows.Forms;
using MELVETOR;
using MELVOLIN.Controls;
using Xunit;

namespace Tests
{
	/// <summary>The jobs that run on the native stand-ins: user32, cb and SPL.dll.</summary>
	public class NativeTests
	{
		static bool Red(Color c)
		{
			return c.R > 100 && c.G < 60 && c.B < 60;
		}

		static bool Green(Color c)
		{
			return c.G > 100 && c.R < 60 && c.B < 60;
		}

		/// <summary>
		/// DropDownList with red text on black; BackupText is set for the tests to show.
		/// </summary>
		static FlatComboBox NewCombo()
		{
			FlatComboBox combo = new FlatComboBox();
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.Items.Add("one");
			combo.Items.Add("two");
			combo.BackupText = "Choose";
			combo.SetBounds(10, 10, 120, 21);
			combo.BackColor = Color.Black;
			combo.ForeColor = Color.Red;
			return combo;
		}

		[Fact]
		public void FlatComboBoxPaintsFrameArrowAndBackupTextWhileTimersTick()
		{
			FlatComboBox combo = NewCombo();
			System.Windows.Forms.Button other = new System.Windows.Forms.Button();
			other.Location = new Point(10, 100);
			using (Form form = Ui.Show(combo, other))
			{
				int ticks = 0;
				// A WinForms timer ticks on the UI thread, so its ticks show messages are still
				// processed while the combo box paints.
				Timer timer = new Timer();
				timer.Interval = 20;
				timer.Tick += delegate { ticks++; };
				timer.Start();
				combo.Focus();

				Bitmap bmp = Ui.Screen(combo);
				Assert.True(Red(bmp.GetPixel(0, 10)));
				Assert.True(Red(bmp.GetPixel(60, 0)));
				Assert.NotEqual(Rectangle.Empty, Ui.Ink(bmp, new Rectangle(2, 2, 60, 17), Red));
				// the arrow: 8x8, (18>>1)+4 = 13 pixels from the right edge
				Assert.Equal(new Rectangle(107, 6, 8, 8), Ui.Ink(bmp, new Rectangle(90, 2, 28, 17), c => c.ToArgb() == Color.Red.ToArgb()));

				// Changing ForeColor repaints everything, leaving no red.
				combo.ForeColor = Color.Lime;
				bmp = Ui.Screen(combo);
				Assert.Equal(Rectangle.Empty, Ui.Ink(bmp, new Rectangle(1, 1, 118, 19), Red));
				Assert.NotEqual(Rectangle.Empty, Ui.Ink(bmp, new Rectangle(2, 2, 60, 17), Green));

				other.Focus();
				int before = ticks;
				Ui.Pump(500);
				Assert.False(combo.Focused);
				// In 500 ms a 20 ms timer has time for 25 ticks; more than 5 is required.
				Assert.True(ticks - before > 5, "ticks: " + (ticks - before));
				// unfocused, the frame is half the fore colour over the parent's blue
				combo.Invalidate();
				// Half of lime's 255 over blue gives green 128 and blue 127.
				Assert.Equal(Color.FromArgb(0, 128, 127).ToArgb(), Ui.Screen(combo).GetPixel(60, 0).ToArgb());
				timer.Dispose();
			}
		}

		[Fact]
		public void FlatComboBoxHidesIconAndFrameAndShowsHintMarks()
		{
			FlatComboBox combo = NewCombo();
			System.Windows.Forms.Button other = new System.Windows.Forms.Button();
			other.Location = new Point(10, 100);
			combo.HideIcon = true;
			combo.HideFrame = true;
			using (Ui.Show(other, combo))
			{
				Bitmap bmp = Ui.Screen(combo);
				// Without a frame, the top edge shows the parent's blue.
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(60, 0).ToArgb());
				Assert.Equal(Rectangle.Empty, Ui.Ink(bmp, new Rectangle(90, 1, 29, 16), Red));
				// hint marks: a line 3 pixels above the bottom and a tick in the middle
				Assert.Equal(new Rectangle(1, 18, 119, 3), Ui.Ink(bmp, new Rectangle(0, 17, 120, 4), Red));

				// With only one item left the hint marks are gone.
				combo.Items.RemoveAt(1);
				combo.Invalidate();
				Assert.Equal(Rectangle.Empty, Ui.Ink(Ui.Screen(combo), new Rectangle(0, 17, 120, 4), Red));
			}
		}

		[Fact]
		public void ListViewDrawsRowsAndItsFlatContour()
		{
			MELVOLIN.Controls.ListView list = new MELVOLIN.Controls.ListView();
			list.SetBounds(10, 10, 200, 90);
			list.BorderStyle = BorderStyle.FixedSingle;
			list.CheckBoxes = true;
			list.BackColor = Color.White;
			list.ForeColor = Color.Red;
			list.Columns.Add("Item", 180);
			list.Items.Add("Alpha");
			list.Items.Add("Beta");
			using (Ui.Show(list))
			{
				Rectangle a = list.Items[0].Bounds, b = list.Items[1].Bounds;
				Bitmap before = Ui.Screen(list);
				// The caption starts right of the 24 pixel check box column.
				Assert.NotEqual(Rectangle.Empty, Ui.Ink(before, new Rectangle(a.X + 24, a.Y, 100, a.Height), Red));

				list.Items[1].Checked = true;
				list.Items[0].Selected = true;
				Bitmap after = Ui.Screen(list);
				Assert.False(Ui.Same(before, after, new Rectangle(b.X + 1, b.Y + 1, b.Height, b.Height)));
				// the selected row is tinted with a quarter of the fore colour across its width
				Assert.Equal(Color.FromArgb(255, 191, 191).ToArgb(), after.GetPixel(150, a.Y + 2).ToArgb());
				Assert.Equal(Color.White.ToArgb(), after.GetPixel(150, b.Y + 2).ToArgb());
				// the contour: half the fore colour on the frame
				Assert.Equal(Color.FromArgb(255, 127, 127).ToArgb(), after.GetPixel(0, 60).ToArgb());
				Assert.Equal(Color.FromArgb(255, 127, 127).ToArgb(), after.GetPixel(199, 60).ToArgb());
			}
		}

		[Fact]
		public void ListViewMovesLeftClicksInTheRightQuarterToX0()
		{
			MELVOLIN.Controls.ListView list = new MELVOLIN.Controls.ListView();
			list.SetBounds(10, 10, 200, 90);
			using (Ui.Show(list))
			{
				int x = -1;
				list.MouseDown += delegate(object s, MouseEventArgs e) { x = e.X; };
				foreach (int click in new[] { 100, 150, 151, 190 })
				{
					// lParam holds y = 30 in the high word and the click's x in the low one.
					Message m = Message.Create(list.Handle, 0x0201, (IntPtr)1, (IntPtr)((30 << 16) | click));
					Ui.Call(list, "WndProc", m);
					Ui.Call(list, "WndProc", Message.Create(list.Handle, 0x0202, IntPtr.Zero, m.LParam));
					// The right quarter of 200 is x above 150; x 150 itself is kept as is.
					Assert.Equal(click > 150 ? 0 : click, x);
				}
			}
		}

		[Fact]
		public unsafe void CSplMetersAFixedBufferOnTheNativeInstance()
		{
			// 480 samples of a 48 sample sine period: ten cycles, 1 kHz at the 48 kHz set below.
			float[] buf = new float[480];
			for (int i = 0; i < buf.Length; i++)
				buf[i] = (float)Math.Sin(2 * Math.PI * i / 48.0);
			CSpl spl = new CSpl();
			spl.SetSampleRate(48000);
			// The array is pinned only inside this block, so the pointer must not be kept past it.
			fixed (float* p = buf)
			{
				spl.Update(p, buf.Length, 0.5f);
				spl.ResetPeak();
				spl.Update(p, buf.Length, 2f);
			}
			spl.Reset();
			spl.Dispose();
			// A second Dispose is allowed, but any later call throws ObjectDisposedException.
			spl.Dispose();
			Assert.Throws<ObjectDisposedException>(() => spl.Reset());
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;
using MELVOLIN.Controls;
using Xunit;

namespace Tests
{
	public class SmokeTests
	{
		[Fact]
		public void FlatComboBoxPaints()
		{
			FlatComboBox combo = new FlatComboBox();
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.Items.Add("one"); combo.Items.Add("two");
			combo.BackupText = "pick";
			combo.ForeColor = Color.Red;
			combo.BackColor = Color.White;
			combo.Location = new Point(10, 10);
			combo.Width = 120;
			int ticks = 0;
			Form form = Ui.Show(combo);
			Timer t = new Timer(); t.Interval = 20; t.Tick += delegate { ticks++; }; t.Start();
			Ui.Pump(500);
			Bitmap b = Ui.Screen(combo);
			b.Save("/tmp/combo.png");
			Console.WriteLine("ticks " + ticks);
			Assert.True(ticks > 5);
			form.Close();
		}
	}
}

using System.Drawing;

namespace MELVOLIN.Controls
{
	/// <summary>
	/// Images embedded from resources/; the art is missing, so each is a blank white placeholder.
	/// </summary>
	internal class Resource1
	{
		internal static Bitmap down			{ get { return new Bitmap(typeof(Resource1), "down.png"); } }
		internal static Bitmap up			{ get { return new Bitmap(typeof(Resource1), "up.png"); } }
		internal static Bitmap iconlocked	{ get { return new Bitmap(typeof(Resource1), "iconlocked.png"); } }
		internal static Bitmap iconunlocked	{ get { return new Bitmap(typeof(Resource1), "iconunlocked.png"); } }
		internal static Bitmap tra			{ get { return new Bitmap(typeof(Resource1), "tra.png"); } }
	}
}

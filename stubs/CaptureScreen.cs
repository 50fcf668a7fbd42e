// Working replacement for the outside CaptureScreen class that the game was built with
// (not in this repository, and served by no package registry): the one member the game calls,
// written from its caller. It copies the primary screen into a Bitmap.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FillItIn
{
	public class CaptureScreen
	{
		public static Bitmap GetDesktopImage()
		{
			Rectangle rcScreen = Screen.PrimaryScreen.Bounds;
			Bitmap bmpDesktop = new Bitmap(rcScreen.Width, rcScreen.Height);
			Graphics g = Graphics.FromImage(bmpDesktop);
			g.CopyFromScreen(rcScreen.Location, Point.Empty, rcScreen.Size);
			g.Dispose();
			return bmpDesktop;
		}
	}
}

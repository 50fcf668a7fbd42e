using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FillItIn
{
	public class GameTests
	{
		[Fact]
		public void StartShowsIntroThenPlayersAndLeavingItMeansOnePlayerOverTheWholeScreen()
		{
			using(Game g = new Game(1, null))
			{
				g.Answer("Introduction to Fill It In", "OK");
				g.Start("Close");
				Assert.StartsWith("Introduction to Fill It In|", (string)g.Boxes[0]);
				Assert.StartsWith("Fill It In - Players|", (string)g.Boxes[1]);
				Assert.Equal(1, g.Get("m_nPlayers"));
				Assert.True(g.Player("PlayerLeft").p_bComp);
				Assert.False(g.Player("PlayerRight").p_bComp);
				Rectangle rcScreen = Screen.PrimaryScreen.Bounds;
				Assert.Equal(rcScreen, g.Form.Bounds);
				Assert.Equal(rcScreen.Width, g.Hit.GetLength(0));
				Assert.Equal(rcScreen.Height, g.Hit.GetLength(1));
				Assert.Equal(rcScreen.Size, ((Bitmap)g.Get("m_objDrawingSurface")).Size);
				Assert.True((int)g.Get("m_nSize") > 0);
				Assert.True(g.TimerOn);
				g.Key(Keys.Escape);
				Assert.True(g.Form.IsDisposed);
			}
		}

		[Fact]
		public void TwoPlayersTheLastTrailMovingWinsYesPlaysAgainNoCloses()
		{
			using(Game g = new Game(2, "100 Ann\n"))
			{
				g.Answer("Cool, Continue?", "Yes");
				g.Answer("Cool, Continue?", "No");
				g.Start("btnTwo");
				Assert.Equal(2, g.Get("m_nPlayers"));
				Assert.False(g.Player("PlayerLeft").p_bComp);
				Assert.True(g.Pump("Cool, Continue?", 60000));
				string sBox = g.Box("Cool, Continue?");
				Assert.Matches("^Cool, Continue\\?\\|(Left|Right) Player Won\nDo you want to try again\\?\\|False$", sBox);
				string sWinner = sBox.Substring(16, sBox.IndexOf(" Player") - 16);
				string sLoser = sWinner=="Left" ? "Right" : "Left";
				Assert.Equal(1, g.Player("Player" + sWinner).p_nWins);
				Assert.Equal(0, g.Player("Player" + sLoser).p_nWins);
				TextBox txtWinner = (TextBox)g.Get("txt" + sWinner + "Score");
				Assert.StartsWith(sWinner + " # wins 1 Total ", txtWinner.Text);
				Assert.Equal(Color.Blue, txtWinner.BackColor);
				g.Pump(null, 60000);
				Assert.True(g.Form.IsDisposed);
				Assert.Equal(sBox, g.Boxes[g.Boxes.Count-1]);
			}
		}
	}
}

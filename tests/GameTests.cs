/*
 * Drives the real game form through Game helpers, each test in its own temporary folder with its
 * own Random seed and, if given, its own FII.ini score table. Answers are queued per box title
 * before Start, and the answer timer replies as each box appears. Tests then either pump the
 * message loop until a box title is seen, or step the game themselves with Key, Tick and Call on
 * private members, and check the players, the Hit board, the score boxes, FII.ini and whether the
 * form closed. Each recorded box ends with whether the fill timer was on, so a trailing False
 * checks that the game was stopped while asking. The last test starts a second process through
 * mono.
 */
using System;
using System.Diagnostics;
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
				// With no FII.ini, the introduction comes first and is answered OK; closing the
				// players box instead of clicking a button is expected to give one human against
				// the computer.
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
				// Form, board and drawing surface all match the primary screen, so Hit is indexed
				// [x,y] with one cell per screen pixel.
				Assert.Equal(rcScreen.Size, ((Bitmap)g.Get("m_objDrawingSurface")).Size);
				Assert.True((int)g.Get("m_nSize") > 0);
				Assert.True(g.TimerOn);
				// Escape closes the form at once, with no question.
				g.Key(Keys.Escape);
				Assert.True(g.Form.IsDisposed);
			}
		}

		[Fact]
		public void TwoPlayersTheLastTrailMovingWinsYesPlaysAgainNoCloses()
		{
			using(Game g = new Game(2, "100 Ann\n"))
			{
				// Two answers for the same title are used in the order queued: Yes after the first
				// round, No after the second.
				g.Answer("Cool, Continue?", "Yes");
				g.Answer("Cool, Continue?", "No");
				g.Start("btnTwo");
				Assert.Equal(2, g.Get("m_nPlayers"));
				Assert.False(g.Player("PlayerLeft").p_bComp);
				// Nobody steers either trail, so the round ends by itself when both have crashed;
				// 60 seconds only bounds the wait.
				Assert.True(g.Pump("Cool, Continue?", 60000));
				string sBox = g.Box("Cool, Continue?");
				Assert.Matches("^Cool, Continue\\?\\|(Left|Right) Player Won\nDo you want to try again\\?\\|False$", sBox);
				// 16 is the length of "Cool, Continue?|", so this cuts out the winner's side, for
				// example "Left".
				string sWinner = sBox.Substring(16, sBox.IndexOf(" Player") - 16);
				string sLoser = sWinner=="Left" ? "Right" : "Left";
				Assert.Equal(1, g.Player("Player" + sWinner).p_nWins);
				Assert.Equal(0, g.Player("Player" + sLoser).p_nWins);
				TextBox txtWinner = (TextBox)g.Get("txt" + sWinner + "Score");
				Assert.StartsWith(sWinner + " # wins 1 Total ", txtWinner.Text);
				Assert.Equal(Color.Blue, txtWinner.BackColor);
// Yes played a second round, whose end asked again
				g.Pump(null, 60000);
				// Pump with no title runs until the form closes after the second answer, No.
				Assert.True(g.Form.IsDisposed);
				int nAsked = 0;
				foreach(string sSeen in g.Boxes)
				{
					if(sSeen.StartsWith("Cool, Continue?|")) nAsked++;
				}
				Assert.Equal(2, nAsked);
			}
		}

		/// <summary>
		/// Seven lines make a full table.
		/// </summary>
		private const string FullTable = "9000 Ann\n8000 Bob\n7000 Cy\n6000 Dee\n5000 Eve\n4000 Fay\n3000 Gus\n";

		[Fact]
		public void OnePlayerAgainstTheComputerLevelsUpWhenTheComputerStopsFirstAndRestartsWhenThePlayerDoes()
		{
			using(Game g = new Game(3, FullTable))
			{
				g.Answer("Cool, Continue?", "Yes");
				g.Start("btnOne");
				CPlayer Computer = g.Player("PlayerLeft");
				CPlayer Player = g.Player("PlayerRight");
				Assert.True(Computer.p_bComp);
				Assert.Equal("High Score: 9000 Ann", ((TextBox)g.Get("txtLeftScore")).Text);
// The computer keeps going on an open road and turns away from a wall it is heading into
				g.Key(Keys.F9);
				g.Call("InitArray");
				int nSize = (int)g.Get("m_nSize");
				object[] args = new object[] {Computer, 'R', 300, 300, 0};
				Assert.Equal('R', g.Call("CalculateComputersMove", args));
				// A wall three pixels wide just past the block's right edge, for example columns
				// 314 to 316 when nSize is 10.
				g.Mark(300+nSize+4, 0, 300+nSize+6, 1000);
				args = new object[] {Computer, 'R', 300, 300, 0};
				Assert.Contains((char)g.Call("CalculateComputersMove", args), "UD");
// The computer stopped first: the player's next crash clears the level; F1 skips one
				Computer.p_bPlayerStop = true;
				g.Block(Player);
				g.Tick();
				Assert.Equal(2, g.Get("m_nLevel"));
				Assert.Matches("^ Score [0-9]+ Level = 2$", ((TextBox)g.Get("txtRightScore")).Text);
				// A new level clears every trail's stop flag.
				Assert.False(Computer.p_bPlayerStop);
				g.Key(Keys.F1);
				Assert.Equal(3, g.Get("m_nLevel"));
// Later levels shrink the block, but never below the two pixels a trail steps
				while((int)g.Get("m_nLevel")<60) g.Key(Keys.F1);
				Assert.Equal(2, g.Get("m_nSize"));
// The player stops first: the computer won, Yes starts again at level 1
				g.Block(Player);
				g.Tick();
				Assert.Equal("Cool, Continue?|You Let a Computer Beat you!!!\nDo you want to try again?|False", g.Box("Cool, Continue?"));
				// A total of 0 earns no place in a full table, so no name is asked.
				Assert.Null(g.Box("Fill It In - High Scores"));
				Assert.Equal(1, g.Get("m_nLevel"));
				Assert.Equal(0, Player.p_nTotalScore);
				Assert.True(g.TimerOn);
				// After the box closes the game is running again and has the keyboard.
				Assert.True(g.Form.Focused);
			}
		}

		[Fact]
		public void HighScoresShowOnF4AndAQualifyingLossIsSavedInItsPlace()
		{
			using(Game g = new Game(4, "900 Ann\n500 Bob\n100 Cy\n"))
			{
				// The first High Scores box is the F4 view, closed with its OK button; the second
				// asks a name, which is typed.
				g.Answer("Fill It In - High Scores", "btnOK");
				g.Answer("Fill It In - High Scores", "Dee");
				g.Answer("Cool, Continue?", "No");
				g.Start("btnOne");
				g.Key(Keys.F4);
				// The view carries no message text, and the game was paused while it showed.
				Assert.Equal("Fill It In - High Scores||False", g.Box("Fill It In - High Scores"));
				Assert.True(g.TimerOn);
				Assert.True(g.Form.Focused);
				// Only viewing the table leaves the file untouched.
				Assert.Equal("900 Ann\n500 Bob\n100 Cy\n", File.ReadAllText("FII.ini"));
				CPlayer Player = g.Player("PlayerRight");
				// The crashing tick still adds one point, so 599 is saved as 600, between 900 and
				// 500.
				Player.p_nTotalScore = 599;
				g.Block(Player);
				g.Tick();
				Assert.Equal(new string[] {"900 Ann", "600 Dee", "500 Bob", "100 Cy"}, File.ReadAllLines("FII.ini"));
				// The No answer closed the game.
				Assert.True(g.Form.IsDisposed);
			}
		}

		[Fact]
		public void HighScoreTableIsCreatedWhenMissingAndKeepsTheBestSevenWhenFull()
		{
			using(Game g = new Game(5, null))
			{
				g.Answer("Fill It In - High Scores", "Eve");
				g.Answer("Fill It In - High Scores", "Max");
				g.Answer("Cool, Continue?", "Yes");
				g.Start("btnOne");
// No table yet: any score is saved, and the introduction is not shown again
				g.Set("m_nHighScore", 0);
				g.Call("SaveHighScore");
				Assert.Equal(new string[] {"0 Eve"}, File.ReadAllLines("FII.ini"));
				int nBoxes = g.Boxes.Count;
				// Now that FII.ini exists, the introduction is not shown.
				g.Call("CheckFirstTime");
				Assert.Equal(nBoxes, g.Boxes.Count);
// A full table asks only for a new best, which pushes the last line out
				File.WriteAllText("FII.ini", FullTable);
				// Reading the new table makes its top line, 9000, the best to beat.
				g.Call("ShowHighScore");
				CPlayer Player = g.Player("PlayerRight");
				Player.p_nTotalScore = 8999;
				g.Call("SaveHighScore");
				// 8999 beats every line but the first, yet no name is asked.
				Assert.Equal(nBoxes, g.Boxes.Count);
				Player.p_nTotalScore = 9999;
				// 9999 plus the crash point gives 10000, a new best, saved first; 3000 falls off
				// the end.
				g.Block(Player);
				g.Tick();
				string[] asLines = File.ReadAllLines("FII.ini");
				Assert.Equal(7, asLines.Length);
				Assert.Equal("10000 Max", asLines[0]);
				Assert.Equal("4000 Fay", asLines[6]);
				Assert.Equal("High Score: 10000 Max", ((TextBox)g.Get("txtLeftScore")).Text);
			}
		}

		[Fact]
		public void FourPlayerBoardWithTwoComputersEndsWithTheLastTrailMoving()
		{
			using(Game g = new Game(6, FullTable))
			{
				g.Answer("Cool, Continue?", "No");
				g.Start("btnSix");
				CPlayer Top = g.Player("PlayerTop");
				CPlayer Bot = g.Player("PlayerBot");
				Assert.Equal(4, g.Get("m_nPlayers"));
				Assert.True(Top.p_bComp && Bot.p_bComp && Top.p_bActive && Bot.p_bActive);
				Assert.False(g.Player("PlayerLeft").p_bComp || g.Player("PlayerRight").p_bComp);
				Assert.True(((TextBox)g.Get("txtTopScore")).Visible && ((TextBox)g.Get("txtBotScore")).Visible);
// The computers' keys steer nothing
				char cTop = Top.p_nLKP;
				char cBot = Bot.p_nLKP;
				g.Key(Keys.O);
				g.Key(Keys.D0);
				g.Key(Keys.N);
				g.Key(Keys.J);
				Assert.Equal(cTop, Top.p_nLKP);
				Assert.Equal(cBot, Bot.p_nLKP);
				g.Player("PlayerLeft").p_bPlayerStop = true;
				g.Player("PlayerRight").p_bPlayerStop = true;
				Top.p_bPlayerStop = true;
				// The other three are already stopped, so the bottom trail wins even though it
				// crashes on this tick.
				g.Block(Bot);
				g.Tick();
				Assert.Equal("Cool, Continue?|Bottom Player Won\nDo you want to try again?|False", g.Box("Cool, Continue?"));
				Assert.Equal(1, Bot.p_nWins);
				Assert.True(g.Form.IsDisposed);
			}
		}

		[Fact]
		public void FourComputersPlayRoundAfterRoundWithoutAQuestion()
		{
			using(Game g = new Game(7, FullTable))
			{
				// No answer is queued: with only computers, no question is expected.
				g.Start("btnSeven");
				CPlayer Right = g.Player("PlayerRight");
				Assert.True(Right.p_bComp && g.Player("PlayerLeft").p_bComp && g.Player("PlayerTop").p_bComp && g.Player("PlayerBot").p_bComp);
				g.Player("PlayerLeft").p_bPlayerStop = true;
				g.Player("PlayerTop").p_bPlayerStop = true;
				g.Player("PlayerBot").p_bPlayerStop = true;
				g.Block(Right);
				g.Tick();
				Assert.Equal(1, Right.p_nWins);
				Assert.False(g.Player("PlayerLeft").p_bPlayerStop);
				// The win starts the next round at once, clearing stop flags and keeping the timer
				// on.
				Assert.True(g.TimerOn);
				g.Pump(null, 2000);
				Assert.Null(g.Box("Cool, Continue?"));
				Assert.False(g.Form.IsDisposed);
				g.Key(Keys.Escape);
				Assert.True(g.Form.IsDisposed);
			}
		}

		[Fact]
		public void HelpAndAboutWaitWhileOpenAndAboutCopiesTheAddress()
		{
			using(Game g = new Game(8, FullTable))
			{
				g.Start("btnFour");
				g.Key(Keys.F5);
				// The help box lists the top and bottom keys in up, right, down, left order from
				// the steering checks below.
				Assert.Contains("Top player keys = \n  O P [ 0\nBottom player keys = \n  N M , J\n", g.Box("Fill It In Help"));
				Assert.EndsWith("|False", g.Box("Fill It In Help"));
				Assert.True(g.TimerOn);
				Assert.True(g.Form.Focused);
				g.Key(Keys.F12);
				Assert.EndsWith("|False", g.Box("Fill It In - About"));
				Assert.True(g.TimerOn);
				Assert.True(g.Form.Focused);
				// About leaves its contact text on the clipboard.
				Assert.Equal("jordan.hale@mail.example", Clipboard.GetText());
			}
		}

		[Fact]
		public void PauseKeysStopAndStartTheGameAndSteeringWaitsMeanwhile()
		{
			using(Game g = new Game(9, FullTable))
			{
				g.Start("btnFour");
				CPlayer Top = g.Player("PlayerTop");
				CPlayer Bot = g.Player("PlayerBot");
				// Both start facing up, so any turn shows.
				Top.p_nLKP = 'U';
				Bot.p_nLKP = 'U';
				g.Key(Keys.F9);
				Assert.False(g.TimerOn);
				// While paused, steering keys change nothing.
				g.Key(Keys.O);
				g.Key(Keys.N);
				Assert.Equal('U', Top.p_nLKP);
				Assert.Equal('U', Bot.p_nLKP);
				g.Key(Keys.F9);
				Assert.True(g.TimerOn);
				g.Key(Keys.O);
				g.Key(Keys.N);
				// Once running again, O turns the top trail right and N turns the bottom trail
				// left.
				Assert.Equal('R', Top.p_nLKP);
				Assert.Equal('L', Bot.p_nLKP);
				g.Key(Keys.Space);
				Assert.False(g.TimerOn);
				g.Key(Keys.Space);
				Assert.True(g.TimerOn);
				// Space pauses again and F10 restarts the timer.
				g.Key(Keys.Space);
				g.Key(Keys.F10);
				Assert.True(g.TimerOn);
			}
		}

		[Fact]
		public void ColoursFreezeAndThawAndOpacityChanges()
		{
			using(Game g = new Game(10, FullTable))
			{
				g.Start("btnOne");
				CPlayer Player = g.Player("PlayerRight");
				// F2 freezes colours: repeated SetColor calls keep the same colour until F3 thaws
				// them.
				g.Key(Keys.F2);
				Color clrFrozen = Player.p_Clr;
				for(int i=0;i<20;i++) g.Call("SetColor");
				Assert.Equal(clrFrozen, Player.p_Clr);
				g.Key(Keys.F3);
				for(int i=0;i<20;i++) g.Call("SetColor");
				Assert.NotEqual(clrFrozen, Player.p_Clr);
				// Opacity starts at 0.6; F8 lowers it and F7 raises it, 0.1 a step.
				Assert.Equal(0.6, g.Form.Opacity, 2);
				g.Key(Keys.F8);
				Assert.Equal(0.5, g.Form.Opacity, 2);
				g.Key(Keys.F7);
				g.Key(Keys.F7);
				Assert.Equal(0.7, g.Form.Opacity, 2);
			}
		}

		[Fact]
		public void MouseLinesAndDotsMarkTheBoardAndStopATrail()
		{
			using(Game g = new Game(11, FullTable))
			{
				g.Answer("Cool, Continue?", "No");
				g.Start("btnTwo");
				g.Call("InitArray");
				// A left drag draws line segments between mouse points: 100,100 to 300,200, whose
				// middle is 200,150, then straight down x=300 from 200 to 400.
				g.Call("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
				g.Call("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 300, 200, 0));
				g.Call("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 300, 400, 0));
				g.Call("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 300, 400, 0));
				Assert.Equal(1, g.Hit[200, 151]);
				Assert.Equal(1, g.Hit[300, 300]);
				// Moving with no button held marks nothing.
				g.Call("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 300, 600, 0));
				Assert.Equal(0, g.Hit[300, 500]);
				// A right click places a dot, which reaches at least three pixels right of the
				// click.
				g.Call("OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 600, 600, 0));
				Assert.Equal(1, g.Hit[603, 600]);
// A trail steps two pixels: it runs into the straight line and the dot whichever column it steps on
				int nSize = (int)g.Get("m_nSize");
				CPlayer Left = g.Player("PlayerLeft");
				// Left's right edge sits one pixel short of the line at x=300, so stepping right
				// runs into it; Right is given no direction.
				Left.p_nX = 300 - nSize - 1;
				Left.p_nY = 250;
				Left.p_nLKP = 'R';
				CPlayer Right = g.Player("PlayerRight");
				Right.p_nLKP = ' ';
				g.Tick();
				Assert.True(Left.p_bPlayerStop);
				// Right's edge is two pixels short of the dot and its middle is level with the
				// dot's centre.
				Right.p_nX = 600 - nSize - 2;
				Right.p_nY = 600 - nSize/2;
				Right.p_nLKP = 'R';
				g.Tick();
				Assert.StartsWith("Cool, Continue?|Right Player Won", g.Box("Cool, Continue?"));
			}
		}

		[Fact]
		public void RedBorderRoundMakesTheScreenEdgesWalls()
		{
			using(Game g = new Game(2, FullTable))
			{
				g.Start("btnTwo");
				// This seed is expected to bring the red-border caution.
				Assert.Equal("Caution|hey if you can see the Red (light Red) Boarder\nthat means you can't leave the screen!|False", g.Box("Caution"));
				int nWidth = g.Form.Width;
				int nHeight = g.Form.Height;
				for(int y=0;y<nHeight;y++)
				{
					// The first and last columns and rows of the board are marked as walls.
					Assert.True(g.Hit[0, y]==1 && g.Hit[nWidth-1, y]==1);
				}
				Assert.True(g.Hit[nWidth/2, 0]==1 && g.Hit[nWidth/2, nHeight-1]==1);
// The red frame is on the screen once the box has closed
				Bitmap bmpEdge = new Bitmap(1, 1);
				// Copies one screen pixel, just inside the left edge at mid height, which should
				// be red.
				Graphics.FromImage(bmpEdge).CopyFromScreen(1, nHeight/2, 0, 0, new Size(1, 1));
				Assert.Equal(Color.Red.ToArgb(), bmpEdge.GetPixel(0, 0).ToArgb());
				CPlayer Right = g.Player("PlayerRight");
				// Right's edge is one pixel from the last column, so stepping right hits the wall.
				Right.p_nX = nWidth - (int)g.Get("m_nSize") - 1;
				Right.p_nY = nHeight/2;
				Right.p_nLKP = 'R';
				g.Tick();
				Assert.True(Right.p_bPlayerStop);
			}
		}

		[Fact]
		public void ASecondCopyClosesItselfWhileOneRuns()
		{
			// This process takes the claim first; the second copy starts in an empty folder and
			// must exit by itself within 30 seconds, or it is killed so the folder can be deleted.
			Assert.True(SingleApp.SingleApplication.Run());
			string sFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(sFolder);
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + typeof(FillItIn).Assembly.Location + "\"");
			psi.WorkingDirectory = sFolder;
			psi.UseShellExecute = false;
			Process pSecond = Process.Start(psi);
			bool bExited = pSecond.WaitForExit(30000);
			if(bExited==false) pSecond.Kill();
			Directory.Delete(sFolder, true);
			Assert.True(bExited);
		}
	}
}

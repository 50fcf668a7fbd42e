/*
 * Runs a full-screen game in which one to four players steer trails of filled squares across a
 * snapshot of the desktop, and a player stops when the leading edge of its square meets a marked
 * pixel. A WinForms timer drives play: each tick lets computer players choose a direction through
 * CalculateComputersMove, then advances each player one 2-pixel step through DrawRectRight, Left,
 * Up or Down, which call DrawRect to paint, score and test for a hit. The grid CoordinatesHit, one
 * int per screen pixel, is shared by all of them: AlreadyBeenHere reads it and records each
 * square's outline, mouse drawing adds obstacles to it, and InitArray clears it between rounds.
 * Load must run first, because it sets the player count, the Graphics objects, the grid and the
 * start positions before it enables the timer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace FillItIn
{
	public class FillItIn : System.Windows.Forms.Form
	{
		/// <summary>
		/// Game clock; every tick moves all players. Pausing, the dialogs and the keys switch it
		/// off and on, and pressing a mouse button also starts it.
		/// </summary>
		private System.Windows.Forms.Timer tmrFillTimer;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// One generator serves colours, sizes, layouts, the computer players' choices and the
		/// mouse marks.
		/// </summary>
		private System.Random randomGenerator=new Random();
		/// <summary>
		/// Load numbers the players Right 1, Left 2, Bottom 3 and Top 4, and DrawRect and End use
		/// those numbers to decide which score box to colour and who won.
		/// </summary>
		private CPlayer PlayerLeft=new CPlayer();
		private CPlayer PlayerRight=new CPlayer();
		private CPlayer PlayerTop=new CPlayer();
		private CPlayer PlayerBot=new CPlayer();
		/// <summary>
		/// Desktop snapshot taken in Load; each new round flips it and paints it again as the
		/// background.
		/// </summary>
		private System.Drawing.Bitmap m_objDrawingSurface=null;
		/// <summary>
		/// After Load this is 1, 2 or 4, because dialog codes 0 become 1 and codes 3, 5, 6 and 7
		/// become 4.
		/// </summary>
		private int m_nPlayers=0;
		/// <summary>
		/// When true, going off the screen counts as a hit; when false, players wrap to the
		/// opposite edge and the look-ahead wraps with them.
		/// </summary>
		private bool m_bUseBorder=false;
		/// <summary>
		/// Drag state: true while the left button is held, with the last mouse point kept in the
		/// two fields below.
		/// </summary>
		private bool m_bDrawMode=false;						
		private int m_nOldX=0;
		private int m_nOldY=0;
		/// <summary>
		/// Side of each player's square in pixels, recomputed for every round by SetStartingPosTwo
		/// or SetStartingPosFour.
		/// </summary>
		private int m_nSize = 0;
		/// <summary>
		/// Colour components that SetColor turns into player colours and walks up and down by one
		/// at a time.
		/// </summary>
		private int m_Red = 0;
		private int m_Green = 0;
		private int m_Blue = 0;
		private int m_SomeOther = 0;
		/// <summary>
		/// Per-component step of +1 or -1; its sign flips once the component leaves 1..254, which
		/// keeps each component between 0 and 255.
		/// </summary>
		private int m_ChgGreen = 1;
		private int m_ChgBlue = -1;
		private int m_ChgOther = -1;
		private int m_ChgRed = 1;
		/// <summary>
		/// Single-player level; each level takes one pixel off the square size in
		/// SetStartingPosTwo.
		/// </summary>
		private int m_nLevel = 1;
		/// <summary>
		/// Leading number of the first line of FII.ini, or 0 when the file is missing or has fewer
		/// than seven lines.
		/// </summary>
		private int m_nHighScore = 0;
		private System.Windows.Forms.TextBox txtLeftScore;
		/// <summary>
		/// Set by F2 and cleared by F3; while set, SetColor neither applies nor changes colours.
		/// </summary>
		private bool m_bFreezeColor=false;
		private System.Windows.Forms.TextBox txtTopScore;
		private System.Windows.Forms.TextBox txtBotScore;
		private System.Windows.Forms.TextBox txtRightScore;
		/// <summary>
		/// Pixel grid indexed [x, y], where 1 means blocked. Load allocates it at Right by Bottom,
		/// and most writers check bounds against Width and Height.
		/// </summary>
		private int[,] CoordinatesHit=null;

		public FillItIn()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

// Mono repaints the whole form here when a box opens over it or closes, wiping the trails; Windows does not
		protected override void OnEnabledChanged(System.EventArgs e)
		{
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Summary description for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tmrFillTimer = new System.Windows.Forms.Timer(this.components);
			this.txtLeftScore = new System.Windows.Forms.TextBox();
			this.txtRightScore = new System.Windows.Forms.TextBox();
			this.txtTopScore = new System.Windows.Forms.TextBox();
			this.txtBotScore = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// tmrFillTimer
			// 
			this.tmrFillTimer.Interval = 10;
			this.tmrFillTimer.Tick += new System.EventHandler(this.tmrFillTimer_Tick);
			// 
			// txtLeftScore
			// 
			this.txtLeftScore.BackColor = System.Drawing.SystemColors.HighlightText;
			this.txtLeftScore.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtLeftScore.Enabled = false;
			this.txtLeftScore.Location = new System.Drawing.Point(8, 200);
			this.txtLeftScore.Name = "txtLeftScore";
			this.txtLeftScore.Size = new System.Drawing.Size(176, 13);
			this.txtLeftScore.TabIndex = 0;
			this.txtLeftScore.TabStop = false;
			this.txtLeftScore.Visible = false;
			// 
			// txtRightScore
			// 
			this.txtRightScore.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.txtRightScore.BackColor = System.Drawing.SystemColors.HighlightText;
			this.txtRightScore.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtRightScore.Enabled = false;
			this.txtRightScore.Location = new System.Drawing.Point(680, 144);
			this.txtRightScore.Name = "txtRightScore";
			this.txtRightScore.Size = new System.Drawing.Size(176, 13);
			this.txtRightScore.TabIndex = 1;
			this.txtRightScore.TabStop = false;
			this.txtRightScore.Visible = false;
			// 
			// txtTopScore
			// 
			this.txtTopScore.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.txtTopScore.BackColor = System.Drawing.SystemColors.HighlightText;
			this.txtTopScore.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtTopScore.Enabled = false;
			this.txtTopScore.Location = new System.Drawing.Point(344, 8);
			this.txtTopScore.Name = "txtTopScore";
			this.txtTopScore.Size = new System.Drawing.Size(176, 13);
			this.txtTopScore.TabIndex = 2;
			this.txtTopScore.TabStop = false;
			this.txtTopScore.Visible = false;
			// 
			// txtBotScore
			// 
			this.txtBotScore.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.txtBotScore.BackColor = System.Drawing.SystemColors.HighlightText;
			this.txtBotScore.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtBotScore.Enabled = false;
			this.txtBotScore.Location = new System.Drawing.Point(296, 416);
			this.txtBotScore.Name = "txtBotScore";
			this.txtBotScore.Size = new System.Drawing.Size(176, 13);
			this.txtBotScore.TabIndex = 3;
			this.txtBotScore.TabStop = false;
			this.txtBotScore.Visible = false;
			// 
			// FillItIn
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.ClientSize = new System.Drawing.Size(864, 464);
			this.ControlBox = false;
			this.Controls.Add(this.txtBotScore);
			this.Controls.Add(this.txtTopScore);
			this.Controls.Add(this.txtRightScore);
			this.Controls.Add(this.txtLeftScore);
			this.ForeColor = System.Drawing.SystemColors.AppWorkspace;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FillItIn";
			this.Opacity = 0;
			this.Text = "Fill It In";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FillItIn_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FillItIn_MouseMove);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FillItIn_KeyDown);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FillItIn_MouseDown);
			this.Load += new System.EventHandler(this.FillItIn_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Any exception that escapes the message loop is caught here, so the process just
			// ends.
			try
			{
	            Application.Run(new FillItIn()); 
			}
			catch
			{
			}

		}

		/// <summary>
		/// Asks SingleApp.SingleApplication.Run whether this instance may go on and closes the form
		/// when it returns false.
		/// </summary>
		private void OnlyOne()
		{
			bool bAllow = SingleApp.SingleApplication.Run();
			if(bAllow==false)
			{
				Close();
			}
		}

		private void FillItIn_Load(object sender, System.EventArgs e)
		{
			// Covering the primary screen makes Width and Height equal to the screen's pixel size,
			// which the grid and the edge checks depend on.
			this.Bounds = Screen.PrimaryScreen.Bounds;
			OnlyOne();	

			// Next excludes its upper bound, so green starts in 2..219, red in 50..252, blue in
			// 2..252 and the fourth component in 2..212.
			m_Green = randomGenerator.Next(2, 220);
			m_Red = randomGenerator.Next(50,253);
			m_Blue = randomGenerator.Next(2, 253);
			m_SomeOther = randomGenerator.Next(2, 213);
			// Shows the introduction only when FII.ini does not exist in the working directory.
			CheckFirstTime();
			PlayerRight.p_PlayerNo = 1;
			PlayerLeft.p_PlayerNo = 2;
			PlayerBot.p_PlayerNo = 3;
			PlayerTop.p_PlayerNo = 4;
			// Right and Left always get a Graphics and start active; Top and Bottom get one only
			// in the 2- and 4-player setups below.
			PlayerRight.p_Gphc = CreateGraphics();
			PlayerLeft.p_Gphc = CreateGraphics();
			PlayerRight.p_bActive = true;
			PlayerLeft.p_bActive = true;
// Leave this for initial app start up
			if(m_nPlayers==0)
			{
				// The dialog's nPlayers code picks the mode. 1 makes Left a computer. 3 gives four
				// players with Top, Bottom and Left as computers, 5 makes only Top a computer, 6
				// makes Top and Bottom computers, and 7 makes all four computers, Right included.
				// 2 and 4 keep every player human.
				Into playersDialog=new Into();
				playersDialog.ShowDialog();
				m_nPlayers = playersDialog.nPlayers;
// Defaults to 1 player if look and leave
				if(m_nPlayers==0) m_nPlayers=1;
// See how many players and set flags for computer playing
				if(m_nPlayers==1) PlayerLeft.p_bComp = true;
				if(m_nPlayers==3)
				{
					m_nPlayers = 4;
					PlayerTop.p_bComp= true;
					PlayerBot.p_bComp= true;
					PlayerLeft.p_bComp = true;
				}
				if(m_nPlayers==6)
				{
					m_nPlayers = 4;
					PlayerTop.p_bComp= true;
					PlayerBot.p_bComp= true;
				}
				if(m_nPlayers==5)
				{
					m_nPlayers = 4;
					PlayerTop.p_bComp= true;
				}
				if(m_nPlayers==7)
				{
					m_nPlayers = 4;
					PlayerRight.p_bComp= true;
					PlayerTop.p_bComp= true;
					PlayerBot.p_bComp= true;
					PlayerLeft.p_bComp = true;
				}
			}
// Get the image of the screen.
			try
			{
				// If capturing the screen fails the error is ignored. Next(1,14) returns 1..13, so
				// the snapshot starts upside down one time in thirteen.
				m_objDrawingSurface = CaptureScreen.GetDesktopImage();
				int nRndm = randomGenerator.Next(1,14);
				if(nRndm==10) m_objDrawingSurface.RotateFlip(RotateFlipType.Rotate180FlipNone);
			}
			catch
			{
			}
			// Two and four players play on an opaque form. One player plays at 60% opacity after
			// the high score is read, and the four-player mode fixes all four colours at once
			// here.
			if(m_nPlayers==2)
			{
				this.Opacity = 1;
				PlayerTop.p_bActive = true;
				PlayerBot.p_bActive = true;
				PlayerTop.p_Gphc = CreateGraphics();
				PlayerBot.p_Gphc = CreateGraphics();
			}
			else if(m_nPlayers==1)
			{
				ShowHighScore();
				this.Opacity = .6;
			}
			else if(m_nPlayers==4)
			{
				this.Opacity = 1;
				PlayerTop.p_bActive = true;
				PlayerBot.p_bActive = true;
				PlayerTop.p_Gphc = CreateGraphics();
				PlayerBot.p_Gphc = CreateGraphics();
				PlayerLeft.p_Clr = Color.FromArgb(m_Blue,m_Green,m_SomeOther);
				PlayerRight.p_Clr = Color.FromArgb(m_Green,m_Red,m_Blue);
				PlayerTop.p_Clr = Color.FromArgb(m_Red,m_SomeOther,m_Blue);
				PlayerBot.p_Clr = Color.FromArgb(m_SomeOther,m_Blue,m_Green);
				
			}
// Create a grid of the whole screen
			CoordinatesHit = new int[Right,Bottom];
// Draw it on the left form		
			PlayerLeft.p_Gphc.DrawImage(m_objDrawingSurface,0,0,m_objDrawingSurface.Width,m_objDrawingSurface.Height);			
			// Right and Left score boxes appear in every mode; Top and Bottom boxes appear only
			// when more than two play.
			txtLeftScore.Visible =true;
			txtRightScore.Visible =true;
			PlayerRight.p_nScore = 0;
			PlayerLeft.p_nScore = 0;
// Make other score boxes visible
			if(m_nPlayers>2)
			{
				txtTopScore.Visible =true;
				txtBotScore.Visible =true;
			}
			
			// The timer is enabled last, so no tick runs before the square size, positions and
			// directions exist.
			if(m_nPlayers!=4) SetStartingPosTwo();
			else if(m_nPlayers==4) SetStartingPosFour();
			tmrFillTimer.Enabled = true;
		}

		/// <summary>
		/// The timer stops while the modal box is open. Focus goes back to the form so that keys
		/// keep reaching FillItIn_KeyDown, and then the timer restarts.
		/// </summary>
		private void DisplayHelp()
		{
			tmrFillTimer.Enabled = false;
			string strMessage = "F2 - Freezes Color\n";
			strMessage += "F3 - Color Changes\n";
			strMessage += "F4 - High scores\n";
			strMessage += "F5 - See this Cool Box\n";
			strMessage += "F7 - Makes Darker\n";
			strMessage += "F8- Makes it Lighter\n";
			strMessage += "F9 - Toggles Pause\n";
			strMessage += "F10- Continues\n";
			strMessage += "Space Bar - Toggles Pause\n";
			if(m_nPlayers>1 && PlayerLeft.p_bComp==false) 
				strMessage += "Left player keys = \n  A W D S\n";
			if(m_nPlayers==4)
			{
				strMessage += "Left player keys = \n  A W D S\n";
				strMessage += "Top player keys = \n  O P [ 0\n";
				strMessage += "Bottom player keys = \n  N M , J\n";
			}
			strMessage += "Escape - bails out\n";
			strMessage += "F12 - About Box\n";
			MessageBox.Show(strMessage,"Fill It In Help");
			Focus();
			tmrFillTimer.Enabled = true;
		}

		/// <summary>
		/// Builds the about text, puts a contact string on the clipboard and shows the box, pausing
		/// and resuming the timer the same way as DisplayHelp.
		/// </summary>
		private void AboutBox()
		{
			tmrFillTimer.Enabled = false;
			string strMessage = "Written By Jordan Hale\n\n";
			strMessage  += "Using Microsoft Visual C#.Net\n";
			strMessage += "Last Built on May 27, 2008";
			strMessage += "\nIf you email me at jordan.hale@mail.example I can email you the\nMost Recent version.";
			strMessage += "\nOr you could just email me and let me know of any problems\nOr whatever. I can take suggestions or even write";
			strMessage += "\nYou some Custom Software if you have a specific need.";
			strMessage += "\n\nOh yea, that email address is now in your clip board. Do a paste and see";
			strMessage += "\nLike Paste it in your email and send me a note.\nor log on to your pay pal account and paste it in the\nSend money to field - help me buy a Gallon of Gas.";
			Clipboard.SetText("jordan.hale@mail.example");
			MessageBox.Show(strMessage,"Fill It In - About");			
			Focus();
			tmrFillTimer.Enabled = true;
		}

		/// <summary>
		/// Control keys are handled first and some of them return early. Movement keys take effect
		/// only while the timer runs, so a paused game ignores steering.
		/// </summary>
		private void FillItIn_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
// Next Level
			if(e.KeyCode==Keys.F1)
			{
				// Skipping a level is allowed only in the single-player game.
				if(m_nPlayers>1) return;
				NextLevel();
				return;
			}
// High scores
			if(e.KeyCode==Keys.F4)
			{
				tmrFillTimer.Enabled = false;
				HSName hsDialog = new HSName();
				hsDialog.bJustLooking = true;
				hsDialog.ShowDialog();
				Focus();
				tmrFillTimer.Enabled = true;
				return;
			}

// Pause or unpause
			if(e.KeyCode==Keys.F9)
			{
				// F9 and Space both toggle the timer. Space falls through to the later checks, but
				// no movement key matches it.
				if(tmrFillTimer.Enabled==false) tmrFillTimer.Enabled = true;
				else tmrFillTimer.Enabled = false;
				return;
			}

// Continue
			if(e.KeyCode==Keys.F10)
			{
				tmrFillTimer.Enabled = true;
				return;
			}

// Pause or unpause
			if(e.KeyCode==Keys.Space)
			{
				if(tmrFillTimer.Enabled==true) tmrFillTimer.Enabled = false;
				else tmrFillTimer.Enabled = true;
			}

// Help
			if(e.KeyCode==Keys.F5)
			{
				DisplayHelp();
			}				
// About Box
			if(e.KeyCode==Keys.F12)
			{
				AboutBox();
			}				
// Freeze colors
			if(e.KeyCode==Keys.F2)
			{
				m_bFreezeColor=true;
			}
// unfreeze color
			if(e.KeyCode==Keys.F3)
			{
				m_bFreezeColor=false;
			}
// Quick and dirty
			if(e.KeyCode==Keys.Escape) 
			{
				End(true);
				return;
			}
// Get lighter
			if(e.KeyCode==Keys.F7) 
			{
				// Raises opacity by 0.1, snapping to 1 from above 0.89; for example 0.95 becomes
				// 1.
				if(Opacity>.89) Opacity = 1;
				else Opacity +=.1;
			}
// Get darker
			if(e.KeyCode==Keys.F8) 
			{
				// Lowers opacity by 0.1 but never below 0.04; for example 0.1 drops straight to
				// 0.04.
				if(Opacity<.11) Opacity = .04;
				else Opacity -=.1;
			}
// Only work if the timer is working
			if(tmrFillTimer.Enabled==false) return;
// Right Player
			if(e.KeyCode==Keys.Down) GoDown(PlayerRight);
			// Arrow keys always steer the right player, whether or not it is marked as a computer.
			if(e.KeyCode==Keys.Up) GoUp(PlayerRight);
			if(e.KeyCode==Keys.Left) GoLeft(PlayerRight);
			if(e.KeyCode==Keys.Right) GoRight(PlayerRight);		
// Left Player	
			if(PlayerLeft.p_bComp==false)
			{
				if(e.KeyCode==Keys.S) GoDown(PlayerLeft);
				if(e.KeyCode==Keys.W) GoUp(PlayerLeft);
				if(e.KeyCode==Keys.A) GoLeft(PlayerLeft);
				if(e.KeyCode==Keys.D) GoRight(PlayerLeft);
			}
// Bottom Player
			if(PlayerBot.p_bComp==false && PlayerBot.p_bActive==true)
			{
				if(e.KeyCode==Keys.M) GoDown(PlayerBot);
				if(e.KeyCode==Keys.J) GoUp(PlayerBot);
				if(e.KeyCode==Keys.N) GoLeft(PlayerBot);
				if(e.KeyCode==Keys.Oemcomma) GoRight(PlayerBot);
			}
			// Top player keys: P down, 0 up, [ left, O right. Bottom uses M down, J up, N left and
			// comma right.
			if(PlayerTop.p_bComp==false && PlayerTop.p_bActive==true)
			{
// Top Player
				if(e.KeyCode==Keys.P) GoDown(PlayerTop);
				if(e.KeyCode==Keys.D0) GoUp(PlayerTop);
				if(e.KeyCode==Keys.OemOpenBrackets) GoLeft(PlayerTop);
				if(e.KeyCode==Keys.O) GoRight(PlayerTop);
			}

		}

		/// <summary>
		/// Applies the current components to all four players, then nudges a random subset of them
		/// by their steps. It runs once per right-player step, so the colours drift as that player
		/// moves.
		/// </summary>
		private void SetColor()
		{
			if(m_bFreezeColor==true) return;			
			PlayerLeft.p_Clr = Color.FromArgb(m_Blue,m_Green,m_SomeOther);
			PlayerRight.p_Clr = Color.FromArgb(m_Green,m_Red,m_Blue);
			PlayerTop.p_Clr = Color.FromArgb(m_Red,m_SomeOther,m_Blue);
			PlayerBot.p_Clr = Color.FromArgb(m_SomeOther,m_Blue,m_Green);
			// Next(1,7) picks cases 1..6, and each case changes a different one, two or three of
			// the components.
			int rCase=randomGenerator.Next(1,7);
			switch(rCase)
			{
				case 1:
					m_Red += m_ChgRed;
					// Bounce example: red at 254 with step +1 becomes 255, so the step turns to -1
					// and the next change gives 254.
					if(m_Red > 254 || m_Red <1)
					{
						m_ChgRed*=-1;
					}
					m_Blue += m_ChgBlue;
					if(m_Blue > 254 || m_Blue<1)
					{
						m_ChgBlue*=-1;
					}
					m_SomeOther += m_ChgOther;
					if(m_SomeOther > 254 || m_SomeOther<1)
					{
						m_ChgOther*=-1;
					}
					break;
				case 2:
					m_Green += m_ChgGreen;
					if(m_Green > 254 || m_Green<1)
					{
						m_ChgGreen*=-1;
					}
					m_Red += m_ChgRed;
					if(m_Red > 254 || m_Red<1)
					{
						m_ChgRed*=-1;
					}
					m_SomeOther += m_ChgOther;
					if(m_SomeOther > 254 || m_SomeOther<1)
					{
						m_ChgOther*=-1;
					}
					break;
				case 3:
					m_Blue += m_ChgBlue;
					if(m_Blue > 254 || m_Blue<1)
					{
						m_ChgBlue*=-1;
					}
					m_Green += m_ChgGreen;
					if(m_Green > 254 || m_Green<1)
					{
						m_ChgGreen*=-1;
					}
					break;
				case 4:
					m_Green += m_ChgGreen;
					if(m_Green > 254 || m_Green<1)
					{
						m_ChgGreen*=-1;
					}
					break;
				case 5:
					m_Blue += m_ChgBlue;
					if(m_Blue > 254 || m_Blue<1)
					{
						m_ChgBlue*=-1;
					}
					m_SomeOther += m_ChgOther;
					if(m_SomeOther > 254 || m_SomeOther<1)
					{
						m_ChgOther*=-1;
					}
					break;
				case 6:
					m_Red += m_ChgRed;
					if(m_Red > 254 || m_Red<1)
					{
						m_ChgRed*=-1;
					}
					break;
			}
		}


		/// <summary>
		/// Tests the leading edge of the square at (nXCord, nYCord) for the direction given: column
		/// x+size for R, column x for L, row y+size for D, row y for U. Any other direction
		/// character, such as the blank used at some starts, skips both tests. If nothing is hit,
		/// the square's outline is recorded and the result is false.
		/// </summary>
		private bool AlreadyBeenHere(char LastKeyPressed, int nXCord, int nYCord)
		{
			// Trims both ends of the scanned edge so that only its middle has to be clear: size 10
			// trims 3, sizes 6..8 trim 2, sizes 4..5 trim 1, and smaller sizes trim none.
			int nCord = 3;
			if(m_nSize<9) nCord = 2;
			if(m_nSize<6) nCord = 1;
			if(m_nSize<4) nCord = 0;
			if(LastKeyPressed=='R' || LastKeyPressed=='L')
			{
				int nXOrg = nXCord;
				if(LastKeyPressed=='R') nXOrg += m_nSize;
// Got Stupid Crash bug, make it like a good dei.. I mean player
				if(nYCord>=Height || nYCord ==Height-2)
				{
					// Near the bottom the row is pinned to Height-1 with no trim, and the pinned
					// row is also the one MarkOutLineBlock starts from.
					nYCord = Height -1;
					nCord=0;
				}
				// Example: size 10 at y=100 scans rows 103..106 of the leading column.
				for(int y=nYCord+nCord;y<nYCord+m_nSize-nCord;y++)
				{
// This means there is a border and I am at the side
					if( (nXOrg > Width-1) || (y>Height-1))
					{
						// Off the screen, a border makes the edge a hit; without one the scan
						// simply stops, so the player can wrap.
						if(m_bUseBorder==true) return true;
						break;
					}
// This means there is a border and I am at the side
					if(nXOrg < 0 || y<0)
					{
						if(m_bUseBorder==true) return true;
						break;
					}
					if(CoordinatesHit[nXOrg, y]==1) return true;
				}
			}
			else if(LastKeyPressed=='D' || LastKeyPressed=='U')
			{
				int nYOrg = nYCord;
				if(LastKeyPressed=='D') nYOrg += m_nSize;
// Got Stupid Crash bug, make it like a good dei.. I mean player
				if(nXCord>=Width || nXCord ==Width-2)
				{
					nXCord = Width -1;
					nCord=0;
				}
				for(int x=nXCord+nCord;x<nXCord+m_nSize-nCord;x++)
				{
// This means there is a border and I am at the side
					if( (x > Width-1) || (nYOrg>Height-1))
					{
						if(m_bUseBorder==true) return true;
						break;
					}
// This means there is a border and I am at the side
					if(x < 0 || nYOrg<0)
					{
						if(m_bUseBorder==true) return true;
						break;
					}
					if(CoordinatesHit[x, nYOrg]==1) return true;
				}
			}
			// Marking comes after the test because the outline includes column x+size, which is
			// exactly the next leading edge for R; marking first would make a player hit itself.
			MarkOutLineBlock(nXCord, nYCord, m_nSize);
			return false;			
		}


		/// <summary>
		/// Sets one grid pixel and quietly ignores any coordinate outside the form.
		/// </summary>
		private void TurnOnCoordinate(int nX, int nY)
		{
			if( (nX > Width-1) || (nY>Height-1)) return;
			if(nX < 0 || nY<0) return;
			CoordinatesHit[nX,nY]=1;
		}


		/// <summary>
		/// Marks the square's side columns X and X+nSize for rows Y+1..Y+nSize, fills the first and
		/// last of those rows from X+1 to X+nSize, and adds both diagonals. Example with nSize 4, X
		/// 10, Y 20: columns 10 and 14 on rows 21..24, rows 21 and 24 across x 11..14, and the
		/// diagonals (11,22), (12,23), (13,22) and so on.
		/// </summary>
		private void MarkOutLineBlock(int X, int Y, int nSize)
		{		
			int y = Y;
			int X1 = X;
			int X2 = X1 + nSize;
			for(int x=0;x<nSize;x++)
			{
				y++;
				TurnOnCoordinate(X1, y);
				TurnOnCoordinate(X1+x, y);
				TurnOnCoordinate(X2-x, y);
				TurnOnCoordinate(X2, y);
				if(x==0 || x==nSize-1)
				{
					int XX=X;
					for(int xx=0;xx<nSize;xx++)
					{
						XX++;
						TurnOnCoordinate(XX, y);
					}
				}
			}
		}

		/// <summary>
		/// Marks the outermost row and column on each side so that a border game's look-ahead and
		/// hit tests see the screen edge as filled.
		/// </summary>
		private void MarkOutLineScreen()
		{		
			for(int y=0;y<Height;y++)
			{
				CoordinatesHit[0,y] = 1;
				CoordinatesHit[Width-1,y] = 1;
				if(y==0 || y==Height-1)
				{
					for(int x=0;x<Width;x++)
					{
						CoordinatesHit[x,y] = 1;
					}
				}
			}
		}

		private void DrawRectangle(Color clrColor, int nX, int nY, int nSize )
		{

		}

		/// <summary>
		/// Handles one step for a player still running: adds a point to the round score and the
		/// total, paints the square, then tests for a hit. A stopped player paints nothing but
		/// still refreshes the score text.
		/// </summary>
		private void DrawRect(CPlayer Player)
		{
			if(Player.p_bPlayerStop==false)
			{
				Player.p_nScore++;
				Player.p_nTotalScore++;
				if(Player.p_nX+m_nSize>Width)
				{
					Player.p_Gphc.FillRectangle(new SolidBrush(Player.p_Clr),
						Player.p_nX,Player.p_nY,m_nSize,m_nSize);
				}
				else
				{
					Player.p_Gphc.FillRectangle(new SolidBrush(Player.p_Clr),
						Player.p_nX,Player.p_nY,m_nSize,m_nSize);
				}	
				// The hit test reads the player's stored direction, so the edge that is checked
				// matches the way it is moving.
				if(AlreadyBeenHere(Player.p_nLKP,Player.p_nX,Player.p_nY)==true)
				{
					// In the single-player game the human wins the level if the computer left
					// player has already stopped; otherwise the human loses and End shows the
					// loss.
					if(m_nPlayers==1 && Player.p_PlayerNo == 1)
					{
						if(PlayerLeft.p_bPlayerStop==true) NextLevel();
						else
						{
							End(false);
							return;
						}
					}
					else if((Player.p_PlayerNo==1 && PlayerLeft.p_bPlayerStop==true && PlayerBot.p_bPlayerStop==true && PlayerTop.p_bPlayerStop==true) ||
						(Player.p_PlayerNo==2 && PlayerRight.p_bPlayerStop==true && PlayerBot.p_bPlayerStop==true && PlayerTop.p_bPlayerStop==true) ||
						(Player.p_PlayerNo==3 && PlayerLeft.p_bPlayerStop==true && PlayerRight.p_bPlayerStop==true && PlayerTop.p_bPlayerStop==true) ||
						(Player.p_PlayerNo==4 && PlayerLeft.p_bPlayerStop==true && PlayerBot.p_bPlayerStop==true && PlayerRight.p_bPlayerStop==true)
						)
					{
						// This player wins when all three others have stopped. In a two-player
						// game Top and Bottom start stopped, so the test reduces to the other of
						// Right and Left.
						Player.p_nWins++;
						if(Player.p_PlayerNo==1) txtRightScore.BackColor = Color.Blue;
						else if(Player.p_PlayerNo==2) txtLeftScore.BackColor = Color.Blue;
						else if(Player.p_PlayerNo==3) txtBotScore.BackColor = Color.Blue;
						else if(Player.p_PlayerNo==4) txtTopScore.BackColor = Color.Blue;
						if(m_nPlayers>1)
						{
							string strScore = "Right # wins " + PlayerRight.p_nWins.ToString()+ " Total " +PlayerRight.p_nTotalScore.ToString();
							txtRightScore.Text = strScore;
							strScore = "Left # wins " + PlayerLeft.p_nWins.ToString()+ " Total " +PlayerLeft.p_nTotalScore.ToString();
							txtLeftScore.Text = strScore;
							strScore = "Top # wins " + PlayerTop.p_nWins.ToString()+ " Total " +PlayerTop.p_nTotalScore.ToString();
							txtTopScore.Text = strScore;
							strScore = "Bottom # wins " + PlayerBot.p_nWins.ToString()+ " Total " +PlayerBot.p_nTotalScore.ToString();
							txtBotScore.Text = strScore;			
						}
						End(false);
						return;
					}
					else
					{
						// The player freezes for the rest of the round and its box turns red; a
						// blue box, which marks a winner, survives ResetScoreBox.
						Player.p_bPlayerStop = true;
						if(Player.p_PlayerNo==1) txtRightScore.BackColor = Color.Red;
						else if(Player.p_PlayerNo==2) txtLeftScore.BackColor = Color.Red;
						else if(Player.p_PlayerNo==3) txtBotScore.BackColor = Color.Red;
						else if(Player.p_PlayerNo==4) txtTopScore.BackColor = Color.Red;

					}
				}
			}
			// With more than one player every box shows wins and total steps; the single player
			// sees the current score and level in the right box.
			if(m_nPlayers>1)
			{
				string strScore = "Right # wins " + PlayerRight.p_nWins.ToString()+ " Total " +PlayerRight.p_nTotalScore.ToString();
				txtRightScore.Text = strScore;
				strScore = "Left # wins " + PlayerLeft.p_nWins.ToString()+ " Total " +PlayerLeft.p_nTotalScore.ToString();
				txtLeftScore.Text = strScore;
				strScore = "Top # wins " + PlayerTop.p_nWins.ToString()+ " Total " +PlayerTop.p_nTotalScore.ToString();
				txtTopScore.Text = strScore;
				strScore = "Bottom # wins " + PlayerBot.p_nWins.ToString()+ " Total " +PlayerBot.p_nTotalScore.ToString();
				txtBotScore.Text = strScore;			
			}
			else
			{
				 txtRightScore.Text  = " Score " + PlayerRight.p_nScore.ToString() + " Level = " + m_nLevel.ToString();
			}
		}

		/// <summary>
		/// Moves 2 pixels right. Past Right it paints once at the overflowing x, wraps to 0 and
		/// paints again, so the trail shows at both edges.
		/// </summary>
		private void DrawRectRight(CPlayer Player)
		{
			// Only player 1 drives the colour drift, so SetColor runs once per right-player step
			// no matter how many players move.
			if(Player.p_PlayerNo == 1)SetColor();
			Player.p_nX += 2;
			if(Player.p_nX > Right)
			{
				DrawRect(Player);
				Player.p_nX = 0;
			}
			DrawRect(Player);
		}

		private void DrawRectLeft(CPlayer Player)
		{
			if(Player.p_PlayerNo == 1)SetColor();
			Player.p_nX -= 2;
			if(Player.p_nX < 0)
			{
				DrawRect(Player);
				Player.p_nX = Right;
			}
			DrawRect(Player);
		}

		/// <summary>
		/// Moves 2 pixels up; once y goes below 0 it paints there, then jumps to Bottom.
		/// </summary>
		private void DrawRectUp(CPlayer Player)
		{
			if(Player.p_PlayerNo == 1)SetColor();
			Player.p_nY -= 2;
			if(Player.p_nY < 0)
			{
				DrawRect(Player);
				Player.p_nY = Bottom;
			}
			DrawRect(Player);
		}

		private void DrawRectDown(CPlayer Player)
		{
			if(Player.p_PlayerNo == 1)SetColor();
			Player.p_nY += 2;
			// Down wraps on the square's lower edge: with Bottom 768 and size 20, y 750 becomes
			// 752, and 772 > 768 paints at 752 and then resets y to 0.
			if(Player.p_nY + m_nSize> Bottom)
			{
				DrawRect(Player);
				Player.p_nY = 0;
			}
			DrawRect(Player);
		}
		/// <summary>
		/// One game step. Computer players steer first and the new direction is stored in p_nLKP,
		/// then every active player advances in its stored direction.
		/// </summary>
		private void tmrFillTimer_Tick(object sender, System.EventArgs e)
		{
// Make computer Players go
			if(PlayerRight.p_bComp==true)
			{
				int nWks = 0;
				if(PlayerBot.p_bPlayerStop==false) nWks++;
				if(PlayerLeft.p_bPlayerStop==false) nWks++;
				if(PlayerRight.p_bPlayerStop==false) nWks++;
				if(PlayerTop.p_bPlayerStop==false) nWks++;
				// Reached when Right is a computer, in the all-computer mode, where every computer
				// still running picks its move.
				if(nWks>1 || PlayerRight.p_bComp==true)
				{
					if(PlayerRight.p_bComp==true && PlayerRight.p_bPlayerStop==false)
						PlayerRight.p_nLKP = CalculateComputersMove(PlayerRight ,PlayerRight.p_nLKP, 
							ref PlayerRight.p_nY, ref PlayerRight.p_nX, ref PlayerRight.p_nQuickChange);
					if(PlayerLeft.p_bComp==true && PlayerLeft.p_bPlayerStop==false)
						PlayerLeft.p_nLKP = CalculateComputersMove(PlayerLeft ,PlayerLeft.p_nLKP, 
							ref PlayerLeft.p_nY, ref PlayerLeft.p_nX, ref PlayerLeft.p_nQuickChange);
					if(PlayerTop.p_bComp==true && PlayerTop.p_bPlayerStop==false)
						PlayerTop.p_nLKP = CalculateComputersMove(PlayerTop ,PlayerTop.p_nLKP, 
							ref PlayerTop.p_nY, ref PlayerTop.p_nX, ref PlayerTop.p_nQuickChange);
					if(PlayerBot.p_bComp==true && PlayerBot.p_bPlayerStop==false)
						PlayerBot.p_nLKP = CalculateComputersMove(PlayerBot ,PlayerBot.p_nLKP, 
							ref PlayerBot.p_nY, ref PlayerBot.p_nX, ref PlayerBot.p_nQuickChange);
				}
			}
			else if(PlayerRight.p_bPlayerStop==false && m_nPlayers==4 && PlayerLeft.p_bComp==false ||
				PlayerRight.p_bPlayerStop==false || PlayerLeft.p_bComp==false && PlayerLeft.p_bPlayerStop==false)
			{
				if(PlayerLeft.p_bComp==true && PlayerLeft.p_bPlayerStop==false)
					PlayerLeft.p_nLKP = CalculateComputersMove(PlayerLeft ,PlayerLeft.p_nLKP, 
						ref PlayerLeft.p_nY, ref PlayerLeft.p_nX, ref PlayerLeft.p_nQuickChange);
				if(PlayerTop.p_bComp==true && PlayerTop.p_bPlayerStop==false)
					PlayerTop.p_nLKP = CalculateComputersMove(PlayerTop ,PlayerTop.p_nLKP, 
						ref PlayerTop.p_nY, ref PlayerTop.p_nX, ref PlayerTop.p_nQuickChange);
				if(PlayerBot.p_bComp==true && PlayerBot.p_bPlayerStop==false)
					PlayerBot.p_nLKP = CalculateComputersMove(PlayerBot ,PlayerBot.p_nLKP, 
						ref PlayerBot.p_nY, ref PlayerBot.p_nX, ref PlayerBot.p_nQuickChange);
			}
			// A blank direction, used by one four-player layout, matches no case, so that player
			// waits until a key gives it a direction.
			switch(PlayerRight.p_nLKP)
			{
				case 'R':
					DrawRectRight(PlayerRight);
					break;
				case 'L':
					DrawRectLeft(PlayerRight);
					break;
				case 'U':
					DrawRectUp(PlayerRight);
					break;
				case 'D':
					DrawRectDown(PlayerRight);
					break;
			}
			switch(PlayerLeft.p_nLKP)
			{
				case 'R':
					DrawRectRight(PlayerLeft);
					break;
				case 'L':
					DrawRectLeft(PlayerLeft);
					break;
				case 'U':
					DrawRectUp(PlayerLeft);
					break;
				case 'D':
					DrawRectDown(PlayerLeft);
					break;
			}
			// Top and Bottom move only in the four-player game; in two-player and one-player games
			// they keep their stop flag and are never drawn.
			if(m_nPlayers>2)
			{
				switch(PlayerBot.p_nLKP)
				{
					case 'R':
						DrawRectRight(PlayerBot);
						break;
					case 'L':
						DrawRectLeft(PlayerBot);
						break;
					case 'U':
						DrawRectUp(PlayerBot);
						break;
					case 'D':
						DrawRectDown(PlayerBot);
						break;
				}
				switch(PlayerTop.p_nLKP)
				{
					case 'R':
						DrawRectRight(PlayerTop);
						break;
					case 'L':
						DrawRectLeft(PlayerTop);
						break;
					case 'U':
						DrawRectUp(PlayerTop);
						break;
					case 'D':
						DrawRectDown(PlayerTop);
						break;
				}
			}		
		}

		/// <summary>
		/// Zeros the whole grid so that earlier trails, borders and mouse marks no longer block;
		/// every restart path calls it before placing players.
		/// </summary>
		private void InitArray()
		{
			for(int row=0;row<Height;row++)
			{
				for(int col=0;col<Width;col++)
				{
					CoordinatesHit[col,row] = 0;
				}
			}
		}

		/// <summary>
		/// Sets up a round for Right and Left only, picking the square size, timer speed, an
		/// optional border, positions and directions.
		/// </summary>
		private void SetStartingPosTwo()
		{
			ResetScoreBox();
			// Called after ResetScoreBox, which clears every stop flag, so Top and Bottom end up
			// stopped and the win test in DrawRect ignores them.
			PlayerTop.p_bPlayerStop = true;
			PlayerBot.p_bPlayerStop = true;
			// Size is Height/10 - 45 - 10×(0..3) - level, with a floor of 2. Example: Height 1080,
			// random 2 and level 1 give 108 - 45 - 20 - 1 = 42.
			m_nSize = Height/10;
			m_nSize -= 45;
			int rndm = randomGenerator.Next(0,4 );
			m_nSize -= (10*rndm);
			m_nSize-=m_nLevel;
			if(m_nSize<2) m_nSize = 2;
			// Next(5,10) gives a tick of 5..9 ms.
			tmrFillTimer.Interval = randomGenerator.Next(5,10 );
			m_bUseBorder = false;
			// One round in five (Next(1,6) equal to 3) draws a red frame, marks the screen edge in
			// the grid and turns on border rules.
			int nRand = randomGenerator.Next(1,6);
			if(nRand==3)
			{
				Color clrDef = Color.FromArgb(255,0,0);
				Pen penDef = new Pen(clrDef);
				penDef.Width = 7;
				PlayerRight.p_Gphc.DrawRectangle(penDef,0,0,Width,Height);
				MarkOutLineScreen();				
				m_bUseBorder = true;
				MessageBox.Show("hey if you can see the Red (light Red) Boarder\nthat means you can't leave the screen!",
					"Caution");
			}
			int rnd = randomGenerator.Next(1,6);
			switch(rnd)
			{
				case 1:
					PlayerRight.p_nX = Right - 120;
					PlayerRight.p_nY = Bottom/2;
					PlayerLeft.p_nX = 120;
					PlayerLeft.p_nY = Bottom/2;
					break;
				case 2:
					PlayerRight.p_nX = Right - 120;
					PlayerRight.p_nY = Bottom/5;
					PlayerLeft.p_nX = 120;
					PlayerLeft.p_nY = Bottom/5;
					break;
				case 3:
					PlayerRight.p_nX = Right - 120;
					PlayerRight.p_nY = (Bottom/5)*4;
					PlayerLeft.p_nX = 120;
					PlayerLeft.p_nY = (Bottom/5)*4;
					break;
				case 4:
					PlayerRight.p_nX = Right - 120;
					PlayerRight.p_nY = (Bottom/5)*4;
					PlayerLeft.p_nX = 120;
					PlayerLeft.p_nY = Bottom/5;
					break;
				case 5:
					PlayerRight.p_nX = Right/2;
					PlayerRight.p_nY = 120;
					PlayerLeft.p_nX = Right/2;
					PlayerLeft.p_nY = Bottom-120;
					break;
			}
			// nStart is 1..3, or 6..8 when the layout is 5, where the players start one above the
			// other.
			int nStart = randomGenerator.Next(1,4);
			if(rnd==5) nStart += rnd;
			// With a border, the side-by-side layouts always start with the two players moving
			// toward each other horizontally.
			if(m_bUseBorder==true && nStart<5) nStart=1;
			switch(nStart)
			{
				case 1:
					PlayerRight.p_nLKP = 'L';
					PlayerLeft.p_nLKP = 'R';
					break;
				case 2:
					PlayerRight.p_nLKP = 'D';
					PlayerLeft.p_nLKP = 'D';
					break;
				case 3:
					PlayerRight.p_nLKP = 'U';
					PlayerLeft.p_nLKP = 'D';
					break;
				case 4:
					PlayerRight.p_nLKP = 'U';
					PlayerLeft.p_nLKP = 'U';
					break;
				case 5:
					PlayerRight.p_nLKP = 'L';
					PlayerLeft.p_nLKP = 'R';
					break;
				case 6:
					PlayerRight.p_nLKP = 'R';
					PlayerLeft.p_nLKP = 'L';
					break;
				case 7:
					PlayerRight.p_nLKP = 'D';
					PlayerLeft.p_nLKP = 'U';
					break;
				case 8:
					PlayerRight.p_nLKP = 'R';
					PlayerLeft.p_nLKP = 'L';
					break;
			}
			// Focus brings key presses back to the form after any message box.
			Focus();
		}

		/// <summary>
		/// Clears all four stop flags and restores each score box's colour, except boxes turned
		/// blue by a win, which stay blue.
		/// </summary>
		private void ResetScoreBox()
		{
			PlayerLeft.p_bPlayerStop  = false;
			PlayerRight.p_bPlayerStop = false;		
			PlayerTop.p_bPlayerStop = false;		
			PlayerBot.p_bPlayerStop = false;		
			if(txtRightScore.BackColor!=Color.Blue)
				txtRightScore.BackColor = SystemColors.HighlightText;
			if(txtLeftScore.BackColor!=Color.Blue)
				txtLeftScore.BackColor = SystemColors.HighlightText;
			if(txtBotScore.BackColor!=Color.Blue)
				txtBotScore.BackColor = SystemColors.HighlightText;
			if(txtTopScore.BackColor!=Color.Blue)
				txtTopScore.BackColor = SystemColors.HighlightText;
		}

		/// <summary>
		/// Four-player setup. Size is Height/20 minus a random amount of at least 8, and Next needs
		/// Height/20 - 4 to be at least 8. Example: Height 1080 gives 54 - (8..49), so a size of
		/// 5..46.
		/// </summary>
		private void SetStartingPosFour()
		{
			ResetScoreBox();
			m_nSize = Height/20;
			int nSltnRndm = randomGenerator.Next(8, m_nSize-4);
			m_nSize -= nSltnRndm;
			// The tick is 5..12 ms.
			tmrFillTimer.Interval = randomGenerator.Next(5,13 );
			m_bUseBorder = false;
			int nRand = randomGenerator.Next(1,6);
			if(nRand==3)
			{
				Color clrDef = Color.FromArgb(255,0,0);
				Pen penDef = new Pen(clrDef);
				penDef.Width = 7;
				PlayerRight.p_Gphc.DrawRectangle(penDef,0,0,Width,Height);
				MarkOutLineScreen();				
				m_bUseBorder = true;
				if(PlayerRight.p_bComp==false)
				MessageBox.Show("hey if you can see the Red (light Red) Boarder\nthat means you can't leave the screen!");
			}
			int rnd = randomGenerator.Next(1,8);
			// With a border only layouts 1 and 2 are used: all start in the centre moving outward,
			// or all start near the edges moving inward.
			if(m_bUseBorder==true) rnd = randomGenerator.Next(1,3);
			switch(rnd)
			{
				case 1:
					PlayerRight.p_nX = (Right/2)+m_nSize;
					PlayerRight.p_nY = Bottom/2;
					PlayerRight.p_nLKP = 'R';
					PlayerLeft.p_nX = (Right/2)-m_nSize;
					PlayerLeft.p_nY = Bottom/2;
					PlayerLeft.p_nLKP = 'L';
					PlayerTop.p_nX = Right/2;
					PlayerTop.p_nY = (Bottom/2)-m_nSize;
					PlayerTop.p_nLKP = 'U';
					PlayerBot.p_nX = Right/2;
					PlayerBot.p_nY = (Bottom/2)+m_nSize;
					PlayerBot.p_nLKP = 'D';
					break;
				case 2:
					PlayerRight.p_nX = Right - 120;
					PlayerRight.p_nY = Bottom/2;
					PlayerRight.p_nLKP = 'L';
					PlayerLeft.p_nX = 120;
					PlayerLeft.p_nY = Bottom/2;
					PlayerLeft.p_nLKP = 'R';
					PlayerTop.p_nX = Right/2;
					PlayerTop.p_nY = 80;
					PlayerTop.p_nLKP = 'D';
					PlayerBot.p_nX = Right/2;
					PlayerBot.p_nY = Bottom-80;
					PlayerBot.p_nLKP = 'U';
					break;
				case 3:
					PlayerRight.p_nX = Right - 120;
					PlayerRight.p_nY = Bottom/2;
					// Human players start without a direction and wait for a key, while computers
					// are given one so they move at once.
					PlayerRight.p_nLKP = ' ';
					if(PlayerRight.p_bComp==true) PlayerRight.p_nLKP = 'L';
					PlayerLeft.p_nX = 120;
					PlayerLeft.p_nY = Bottom/2;
					PlayerLeft.p_nLKP = ' ';
					if(PlayerLeft.p_bComp==true) PlayerLeft.p_nLKP = 'R';
					PlayerTop.p_nX = Right/2;
					PlayerTop.p_nY = 80;
					PlayerTop.p_nLKP = ' ';
					if(PlayerTop.p_bComp==true) PlayerTop.p_nLKP = 'D';
					PlayerBot.p_nX = Right/2;
					PlayerBot.p_nY = Bottom-80;
					PlayerBot.p_nLKP = ' ';
					if(PlayerBot.p_bComp==true) PlayerBot.p_nLKP = 'U';
					break;
				case 4:
					PlayerRight.p_nX = Right - 120;
					PlayerRight.p_nY = Bottom/2;
					PlayerRight.p_nLKP = 'U';
					PlayerLeft.p_nX = 120;
					PlayerLeft.p_nY = Bottom/2;
					PlayerLeft.p_nLKP = 'D';
					PlayerTop.p_nX = Right/2;
					PlayerTop.p_nY = 80;
					PlayerTop.p_nLKP = 'L';
					PlayerBot.p_nX = Right/2;
					PlayerBot.p_nY = Bottom-80;
					PlayerBot.p_nLKP = 'R';
					break;
				case 5:
					PlayerRight.p_nX = Right - 120;
					PlayerRight.p_nY = Bottom/2;
					PlayerRight.p_nLKP = 'D';
					PlayerLeft.p_nX = 120;
					PlayerLeft.p_nY = Bottom/2;
					PlayerLeft.p_nLKP = 'U';
					PlayerTop.p_nX = Right/2;
					PlayerTop.p_nY = 80;
					PlayerTop.p_nLKP = 'R';
					PlayerBot.p_nX = Right/2;
					PlayerBot.p_nY = Bottom-80;
					PlayerBot.p_nLKP = 'L';
					break;
				case 6:
					// Corner layouts: the left player's x is the form's Left coordinate, and the
					// others sit one square in from the right and bottom edges.
					PlayerRight.p_nX = Right - m_nSize;
					PlayerRight.p_nY = 0;
					PlayerRight.p_nLKP = 'D';
					PlayerLeft.p_nX = Left;
					PlayerLeft.p_nY = Bottom-(m_nSize);
					PlayerLeft.p_nLKP = 'U';
					PlayerTop.p_nX = 0;
					PlayerTop.p_nY = 0;
					PlayerTop.p_nLKP = 'R';
					PlayerBot.p_nX = Right - m_nSize;
					PlayerBot.p_nY = Bottom-(m_nSize);
					PlayerBot.p_nLKP = 'L';
					break;
				case 7:
					PlayerRight.p_nX = Right - m_nSize;
					PlayerRight.p_nY = 0;
					PlayerRight.p_nLKP = 'L';
					PlayerLeft.p_nX = Left;
					PlayerLeft.p_nY = Bottom-m_nSize;
					PlayerLeft.p_nLKP = 'R';
					PlayerTop.p_nX = 0;
					PlayerTop.p_nY = 0;
					PlayerTop.p_nLKP = 'D';
					PlayerBot.p_nX = Right - m_nSize;
					PlayerBot.p_nY = Bottom-m_nSize;
					PlayerBot.p_nLKP = 'U';
					break;
			}
			Focus();
		}


		/// <summary>
		/// Next single-player level: clears the grid, raises the level, which shrinks the next
		/// square by one pixel, and repaints the snapshot. Scores are not reset here.
		/// </summary>
		private void NextLevel()
		{
			InitArray();
			m_nLevel++;
			tmrFillTimer.Enabled = false;
			// Rotate180FlipX amounts to a vertical flip, so each new level shows the previous
			// background upside down.
			m_objDrawingSurface.RotateFlip(RotateFlipType.Rotate180FlipX);
			PlayerRight.p_Gphc.DrawImage(m_objDrawingSurface,0,0,m_objDrawingSurface.Width,
				m_objDrawingSurface.Height);
			SetStartingPosTwo();
// Restart timer		
			tmrFillTimer.Enabled = true;
		}

		/// <summary>
		/// Opens the HSName dialog with the right player's total score and returns the name typed
		/// into it.
		/// </summary>
		private string SetName()
		{
			HSName hsDialog = new HSName(); 
			hsDialog.m_nNewScore = PlayerRight.p_nTotalScore;
			hsDialog.bJustLooking = false;
			hsDialog.ShowDialog();
			return hsDialog.txtName.Text;
		}

		/// <summary>
		/// The name dialog opens only when the total is at least the stored high score, so a tie
		/// still asks.
		/// </summary>
		private void SaveHighScore()
		{
			if(m_nHighScore>PlayerRight.p_nTotalScore) return;
			SetName();
		}

		/// <summary>
		/// Reads FII.ini from the working directory. The first line is shown in the left box, and
		/// its number before the first space becomes the high score.
		/// </summary>
		private void ShowHighScore()
		{
			m_nHighScore = 0;
			if(File.Exists("FII.ini")==false) return;
			FileStream fp = new FileStream("FII.ini",FileMode.Open,FileAccess.Read) ;
			StreamReader sr = new StreamReader(fp);
			string sL="";
			int nc=0;
			while(sr.Peek() > -1)
			{
				nc++;
				sL=sr.ReadLine();				
				if(m_nHighScore==0) txtLeftScore.Text = "High Score: " + sL;
				if(m_nHighScore==0)
				{
					int nL=sL.IndexOf(" ");
					if(nL>0)
					{
						// Example: a first line of "1520 name" gives 1520. A line starting with a
						// space leaves the score at 0, so the next line is shown and parsed
						// instead, and a non-numeric leading token makes Convert.ToInt32 throw.
						m_nHighScore = System.Convert.ToInt32(sL.Substring(0,nL));
					}
				}
			}
			// A file with fewer than seven lines counts as having no high score, so any total
			// qualifies.
			if(nc<7) m_nHighScore = 0;
			sr.Close();									
		}

		/// <summary>
		/// Shows the introduction only on a first run, judged by FII.ini being absent.
		/// </summary>
		void CheckFirstTime()
		{
			if(File.Exists("FII.ini")==true) return;
			string sMsg="This is a simple arcade style game that I wrote to help me learn Microsoft Visual C#.NET\n";
			sMsg += "The idea is to use the arrow keys to Fill In as much of the screen as possible, Hence the\n";
			sMsg += "obtuse name.    Windows XP systems should allow you to press F7 and F8 to make\n";
			sMsg += "the screens more and less opaque.  This game will create a File in the directory you run\n";
			sMsg += "this from called 'FII.ini' that will hold the high score for One Player games.  If this is not\n";
			sMsg += "found you get this introduction to the game.  I aspire to be a Computer Geek, not a\n";
			sMsg += "documentation expert, so glean whatever info you can from this, find fault with it,\nor ignore it.\n";
			sMsg += "The F5 Key shows the Help screen and F12 is an about box.";
			MessageBox.Show(sMsg, "Introduction to Fill It In");
		}

		/// <summary>
		/// Ends a round. bDone true (Escape) disposes the Graphics objects and closes the form;
		/// otherwise it announces the result and, if play continues, resets the grid, background
		/// and positions for the current mode.
		/// </summary>
		void End(bool bDone)
		{
			tmrFillTimer.Enabled = false;
			if(bDone)
			{
				if(m_nPlayers>1) PlayerLeft.p_Gphc.Dispose();				
				PlayerRight.p_Gphc.Dispose();
				Close();
				return;
			}
			else
			{
				if(m_nPlayers==2)
				{
					// Two players: if Left has stopped, Right is the winner, otherwise Left is.
					string strMsg = "Left Player Won";
					if(PlayerLeft.p_bPlayerStop==true) strMsg = "Right Player Won";
					strMsg += "\nDo you want to try again?";
					if(MessageBox.Show(strMsg, "Cool, Continue?",MessageBoxButtons.YesNo)== DialogResult.No)
					{
						PlayerLeft.p_Gphc.Dispose();
						PlayerRight.p_Gphc.Dispose();
						Close();
						return;
					}
					else
					{
						InitArray();
						// The snapshot is mirrored left to right before the next two-player round.
						m_objDrawingSurface.RotateFlip(RotateFlipType.RotateNoneFlipX);
						PlayerRight.p_Gphc.DrawImage(m_objDrawingSurface,0,0,m_objDrawingSurface.Width,
							m_objDrawingSurface.Height);
						SetStartingPosTwo();
						tmrFillTimer.Enabled = true;
						return;
					}
				}
				else if(m_nPlayers==4)
				{
					// The winner is the one player not stopped; the text defaults to Left when
					// none of the three other patterns match.
					string strMsg = "Left Player Won";
					if(PlayerLeft.p_bPlayerStop==true && PlayerRight.p_bPlayerStop==true && PlayerTop.p_bPlayerStop==true) 
						strMsg = "Bottom Player Won";
					if(PlayerLeft.p_bPlayerStop==true && PlayerBot.p_bPlayerStop==true && PlayerTop.p_bPlayerStop==true) 
						strMsg = "Right Player Won";
					if(PlayerLeft.p_bPlayerStop==true && PlayerBot.p_bPlayerStop==true && PlayerRight.p_bPlayerStop==true) 
						strMsg = "Top Player Won";
					strMsg += "\nDo you want to try again?";
					// When Right is a computer nobody is asked, the && skips the message box, and
					// a new round starts at once.
					if(PlayerRight.p_bComp==false &&
						MessageBox.Show(strMsg, "Cool, Continue?",MessageBoxButtons.YesNo)== DialogResult.No)
					{
						PlayerLeft.p_Gphc.Dispose();
						PlayerRight.p_Gphc.Dispose();
						PlayerTop.p_Gphc.Dispose();
						PlayerBot.p_Gphc.Dispose();
						Close();
						return;
					}
					else
					{
						InitArray();
						m_objDrawingSurface.RotateFlip(RotateFlipType.Rotate180FlipX);
						PlayerBot.p_Gphc.DrawImage(m_objDrawingSurface,0,0,m_objDrawingSurface.Width,
							m_objDrawingSurface.Height);
						SetStartingPosFour();
						tmrFillTimer.Enabled = true;
					}
				}
				else if(m_nPlayers==1)
				{
					tmrFillTimer.Enabled = false;
					SaveHighScore();
					string strMsg = "You Let a Computer Beat you!!!";
					strMsg += "\nDo you want to try again?";
					if(MessageBox.Show(strMsg, "Cool, Continue?",MessageBoxButtons.YesNo)== DialogResult.No)
					{
						PlayerRight.p_Gphc.Dispose();
						Close();
						return;
					}
					else
					{
						InitArray();
						m_objDrawingSurface.RotateFlip(RotateFlipType.Rotate180FlipX);
						PlayerRight.p_Gphc.DrawImage(m_objDrawingSurface,0,0,m_objDrawingSurface.Width,
							m_objDrawingSurface.Height);
						// The high score is read again before the restart so that a score just
						// saved becomes the new mark; level and scores then go back to their
						// starting values.
						ShowHighScore();
						SetStartingPosTwo();
						PlayerRight.p_nScore = 0;
						m_nLevel = 1;
						PlayerRight.p_nTotalScore = 0;
						tmrFillTimer.Enabled = true;
					}
				}							
			}
		}

		/// <summary>
		/// Computer steering. It measures the clear distance ahead and turns when it falls below a
		/// threshold, or when nQuickChange forces a turn. It returns the new direction, which the
		/// caller stores.
		/// </summary>
		private char CalculateComputersMove(CPlayer Player, 
			char cDir, ref int nYValue, ref int nXValue,ref int nQuickChange)
		{
			int nSolution = 9;
			// The threshold is 9 pixels, or half the square for sizes under 16; size 10 gives 5.
			if(m_nSize<16) nSolution = m_nSize/2;
			bool bTurn = false;
			char cDirOrg = cDir;
			if(cDir=='U')
			{
				int nDirChk = HowFarInThisDirection('U',nYValue,nXValue,0);
				if(nDirChk<nSolution) bTurn =true;
				if(nQuickChange==1) bTurn = true;
				if(bTurn)
				{
					// Forcing state: 1 forces turns while moving up or down, 2 while moving left
					// or right. Turning from up sets it to 1 one time in five and to 2 otherwise,
					// or remaps it with Next(1,8), where 1 gives 0, 2 gives 1 and 3 gives 2.
					if(nQuickChange==0)
					{
						if(randomGenerator.Next(1,6)==2) nQuickChange=1;
						else nQuickChange=2;
					}
					else
					{
						int nWks = randomGenerator.Next(1,8);
						if(nWks==2) nQuickChange = 1;
						if(nWks==1) nQuickChange = 0;
						if(nWks==3) nQuickChange = 2;
					}				
					int nLeft = HowFarInThisDirection('L',nYValue,nXValue,0);
					int nRight = HowFarInThisDirection('R',nYValue,nXValue,0);
					// The turn goes only where some side has more than one square of room: random
					// when both sides exceed 8 squares, else toward the larger. Example: size 20
					// with 30 up and 200 down turns down.
					if(nLeft >m_nSize || nRight >m_nSize)
					{
						if(nLeft>m_nSize*8 && nRight>m_nSize*8)
						{
							if(randomGenerator.Next(1,3)==2) cDir = 'R';
							else cDir = 'L';
						}
						else if(nRight>nLeft) cDir = 'R';
						else cDir = 'L';
					}
				}
			}
			else if(cDir=='D')
			{
				// Near the far edge the threshold grows by one square, giving an earlier turn.
				if(nYValue>Height-1-m_nSize) nSolution=m_nSize+nSolution;
				int nDirChk = HowFarInThisDirection('D',nYValue,nXValue,0);
				if(nDirChk<nSolution) bTurn =true;
				if(nQuickChange==1) bTurn = true;
				if(bTurn)
				{
					int nLeft = HowFarInThisDirection('L',nYValue,nXValue,0);
					int nRight = HowFarInThisDirection('R',nYValue,nXValue,0);
					if(nLeft >m_nSize || nRight >m_nSize)
					{
						if(nLeft>m_nSize*8 && nRight>m_nSize*8)
						{
							if(randomGenerator.Next(1,3)==2) cDir = 'R';
							else cDir = 'L';
						}
						else if(nRight>nLeft) cDir = 'R';
						else cDir = 'L';
					}
				}
			}
			else if(cDir=='R')
			{
				if(nXValue>Width-1-m_nSize) nSolution=m_nSize+nSolution;
				int nDirChk = HowFarInThisDirection('R',nYValue,nXValue,0);
				if(nDirChk<nSolution) bTurn =true;
				if(nQuickChange==2) bTurn = true;
				if(bTurn)
				{
					int nUp = HowFarInThisDirection('U',nYValue,nXValue,0);
					int nDown = HowFarInThisDirection('D',nYValue,nXValue,0);
					if(nUp >m_nSize || nDown >m_nSize)
					{
						if(nUp>m_nSize*8 && nDown>m_nSize*8)
						{
							if(randomGenerator.Next(1,3)==2) cDir = 'U';
							else cDir = 'D';
						}
						else if(nUp>nDown) cDir = 'U';
						else cDir = 'D';
					}
				}
			}
			else if(cDir=='L')
			{
				int nDirChk = HowFarInThisDirection('L',nYValue,nXValue,0);
				if(nDirChk<nSolution) bTurn =true;
				if(nQuickChange==2) bTurn = true;
				if(bTurn)
				{
					int nWks = randomGenerator.Next(1,8);
					if(nWks==2) nQuickChange = 1;
					if(nWks==1) nQuickChange = 0;
					if(nWks==3) nQuickChange = 2;
					int nUp = HowFarInThisDirection('U',nYValue,nXValue,0);
					int nDown = HowFarInThisDirection('D',nYValue,nXValue,0);
					if(nUp >m_nSize || nDown >m_nSize)
					{
						if(nUp>m_nSize*8 && nDown>m_nSize*8)
						{
							if(randomGenerator.Next(1,3)==2) cDir = 'U';
							else cDir = 'D';
						}
						else if(nUp>nDown) cDir = 'U';
						else cDir = 'D';
					}
				}
			}
			// On a turn the coordinate shifts by size-2, as in GoDown and its siblings, and one
			// step is taken at once. The shift goes straight into the player through the ref
			// parameter, so the draw call sees it.
			if(cDir!=cDirOrg)
			{
				if(cDir=='D')
				{
					if(cDirOrg=='L' || cDirOrg=='R') nYValue = nYValue+(m_nSize-2);
					DrawRectDown(Player);
				}
				if(cDir=='U')
				{
					if(cDirOrg=='R' || cDirOrg=='L') nYValue = nYValue-(m_nSize-2);
					DrawRectUp(Player);
				}
				if(cDir=='L')
				{
					if(cDirOrg=='D' || cDirOrg=='U') nXValue = nXValue-(m_nSize-2);
					DrawRectLeft(Player);
				}
				if(cDir=='R')
				{
					if(cDirOrg=='D' || cDirOrg=='U') nXValue = nXValue+(m_nSize-2);
					DrawRectRight(Player);
				}
			}
			return cDir;
		}

		/// <summary>
		/// Counts 1-pixel steps from the leading edge until a marked pixel falls across a band
		/// nWidth wide, with 0 meaning the square size. Example: moving right from x 100 with size
		/// 20 starts at 120, and a mark at column 125 returns 4.
		/// </summary>
		private int HowFarInThisDirection(char cDirection, int nYCord, int nXCord, int nWidth)
		{
			if(nWidth==0) nWidth = m_nSize;
			int nXStep = 1;
			if(cDirection=='D' || cDirection =='U') nXStep=0;
			if(cDirection =='L') nXStep=-1;
			int nYStep=1;
			if(cDirection =='L' || cDirection =='R') nYStep=0;
			if(cDirection=='U') nYStep=-1;
			if(cDirection =='R') nXCord+=nWidth;
			if(cDirection =='D') nYCord+=nWidth;
			int nStpCntr=0;
			// The look-ahead stops after 259 steps, which is the most it returns.
			for(;nStpCntr<259;nStpCntr++)
			{
				nXCord+=nXStep;
				nYCord+=nYStep;
				if(cDirection =='R' || cDirection=='L')
				{
					// Without a border the look-ahead wraps like the players do, so the distance
					// counts through the opposite edge.
					if(nXCord>Width-1 && cDirection =='R') nXCord=0;
					if(nXCord<0) nXCord=Width-1;
					for(int nLnHgt=nYCord;nLnHgt<nYCord+nWidth;nLnHgt++)
					{
						if( (nXCord > Width-1) || (nLnHgt>Height-1))
						{
							if(m_bUseBorder==true) return (nStpCntr);
							break;
						}
						if(nXCord < 0 || nLnHgt<0)
						{
							if(m_bUseBorder==true) return (nStpCntr);
							break;
						}
						// With a border, going off screen returns the steps counted so far, as if
						// the edge were filled.
						if(CoordinatesHit[nXCord,nLnHgt]==1) return (nStpCntr);
					}
				}
				else
				{
					// Vertical wrap: going down resets once y reaches Height-1, and going up wraps
					// to Height-1 once y goes below 0.
					if(nYCord>=Height-1 && cDirection =='D') nYCord=0;
					if(nYCord<0) nYCord=Height-1;
					for(int nLnWdth=nXCord;nLnWdth<nXCord+nWidth;nLnWdth++)
					{
						if( (nYCord > Height-1) || (nLnWdth>Width-1))
						{
							if(m_bUseBorder==true) return (nStpCntr);
							break;
						}
						if(nLnWdth < 0 || nYCord<0)
						{
							if(m_bUseBorder==true) return (nStpCntr);
							break;
						}
						if(CoordinatesHit[nLnWdth,nYCord]==1) return (nStpCntr);
					}
				}
			}
			return (nStpCntr);
		}

		/// <summary>
		/// Turning down from a horizontal run moves y by size-2 so the new column starts at the
		/// bottom of the last square; size 20 at y 100 gives 118.
		/// </summary>
		private void GoDown(CPlayer Player)
		{
			if(Player.p_nLKP=='L' || Player.p_nLKP=='R') Player.p_nY += m_nSize-2;
			Player.p_nLKP = 'D';
			// A step is drawn at once only when Left and Top are both human; in the other modes
			// the key just sets the direction and the next tick moves.
			if(PlayerLeft.p_bComp==false && PlayerTop.p_bComp==false) DrawRectDown(Player);
		}

		/// <summary>
		/// Mirror of GoDown: turning up from a horizontal run moves y up by size-2.
		/// </summary>
		private void GoUp(CPlayer Player)
		{
			if(Player.p_nLKP=='R' || Player.p_nLKP=='L') Player.p_nY -= m_nSize-2;
			Player.p_nLKP = 'U';
			if(PlayerLeft.p_bComp==false && PlayerTop.p_bComp==false) DrawRectUp(Player);
		}		

		/// <summary>
		/// Turning right from a vertical run moves x by size-2 to the square's right side.
		/// </summary>
		private void GoRight(CPlayer Player)
		{
			if(Player.p_nLKP=='D' || Player.p_nLKP=='U') Player.p_nX += m_nSize-2;
			Player.p_nLKP = 'R';
			if(PlayerLeft.p_bComp==false && PlayerTop.p_bComp==false) DrawRectRight(Player);
		}		

		/// <summary>
		/// Turning left from a vertical run moves x back by size-2.
		/// </summary>
		private void GoLeft(CPlayer Player)
		{
			if(Player.p_nLKP=='D' || Player.p_nLKP=='U') Player.p_nX -= m_nSize-2;
			Player.p_nLKP = 'L';
			if(PlayerLeft.p_bComp==false && PlayerTop.p_bComp==false) DrawRectLeft(Player);
		}

		/// <summary>
		/// The right button places a dot; draw mode is cleared first so that DrawDot's guard lets
		/// it through. Any other button starts a drag from this point and also starts the timer.
		/// </summary>
		private void FillItIn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Right)
			{
				m_bDrawMode = false;
				DrawDot(e);
				return;
			}
			else
			{
				m_bDrawMode = true;
				tmrFillTimer.Enabled = true;
				m_nOldX = e.X;
				m_nOldY = e.Y;
			}
		}

		/// <summary>
		/// Releasing a button ends the drag started in FillItIn_MouseDown.
		/// </summary>
		private void FillItIn_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bDrawMode = false;			
		}

		/// <summary>
		/// While dragging, each move draws a coloured segment and marks grid pixels along it, so
		/// trails hit what the user draws. Points within one pixel of the edges are ignored.
		/// </summary>
		private void FillItIn_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.X > Right-1 || e.Y > Bottom-1 || e.Y<1 || e.X<1) return;
			if(m_bDrawMode==false) return;
			// A purely vertical move goes to DrawStraightDown, since the slope code below divides
			// by the x change.
			if(m_nOldX==e.X)
			{
				DrawStraightDown(m_nOldX, e.X, m_nOldY, e.Y);
				m_nOldX=e.X;
				m_nOldY=e.Y;
				return;
			}
			Graphics g = CreateGraphics();			
			// Next(1,8) returns 1..7, so one of those seven colours is used.
			int nRand = randomGenerator.Next(1,8);
			Color clrMark = Color.SpringGreen;					
			if(nRand==1) clrMark = Color.SkyBlue;				
			if(nRand==2) clrMark = Color.Red;				
			if(nRand==3) clrMark = Color.Turquoise;				
			if(nRand==4) clrMark = Color.Violet;				
			if(nRand==5) clrMark = Color.MediumOrchid;				
			if(nRand==6) clrMark = Color.Orange;				
			if(nRand==7) clrMark = Color.DeepPink;				
			if(nRand==8) clrMark = Color.DarkOliveGreen;				
			Pen penMark = new Pen(clrMark);
			penMark.Width = 3;
			g.DrawLine(penMark,m_nOldX, m_nOldY, e.X, e.Y);
			float Y=m_nOldY;
			float X=m_nOldX;
			float NewX=e.X;
			float NewY=e.Y;
			// The endpoints are ordered left to right so the marking loop always moves x upward.
			if(NewX<X)
			{
				Y= e.Y;
				X= e.X;
				NewX=m_nOldX;
				NewY=m_nOldY;
			}
			float diffY=NewY-Y;
			float diffX=NewX-X;
			// The larger change becomes the slope. Example: (10,10) to (20,15) steps x by 2 and y
			// by 1, marking (10,11), (12,12) and on to (18,15).
			if(diffY > diffX)
			{
				diffY = diffY * 1 / diffX;
				diffX=1;
			}
			else
			{
				diffX = diffX * 1 / diffY;
				diffY=1;
			}
			// Going up and to the right yields a negative x step, for example (10,20) to (20,15)
			// gives -2 and 1, so both signs flip to 2 and -1.
			if(diffX<0)
			{
				diffX *=-1;
				diffY *=-1;
			}

			for(  float diff = X; diff < NewX; diff += diffX)
			{
				Y+=diffY;
				if(diff>NewX) break;
				// Marks that fall outside the grid throw, and the throw is caught so that point is
				// just skipped.
				try
				{
					CoordinatesHit[ (int)diff, (int)Y] = 1;
				}
				catch{}
			}
			m_nOldX=e.X;
			m_nOldY=e.Y;
			g.Dispose();
		}

		/// <summary>
		/// Draws a vertical segment and marks two columns, NewX and NewX+1, between the two y
		/// values taken in rising order.
		/// </summary>
		private void DrawStraightDown(int OldX, int NewX, int OldY, int NewY)
		{
			Graphics g = CreateGraphics();			
			int nRand = randomGenerator.Next(1,8);
			Color clrMark = Color.SpringGreen;					
			if(nRand==1) clrMark = Color.SkyBlue;				
			if(nRand==2) clrMark = Color.Red;				
			if(nRand==3) clrMark = Color.Turquoise;				
			if(nRand==4) clrMark = Color.Violet;				
			if(nRand==5) clrMark = Color.MediumOrchid;				
			if(nRand==6) clrMark = Color.Orange;				
			if(nRand==7) clrMark = Color.DeepPink;				
			if(nRand==8) clrMark = Color.DarkOliveGreen;				
			Pen penMark = new Pen(clrMark);
			penMark.Width = 2;
			g.DrawLine(penMark,OldX, OldY, NewX, NewY);
			if(NewY<OldY)
			{
				int nTemp = NewY;
				NewY=OldY;
				OldY=nTemp;
			}
			for(int nStop=OldY;nStop<NewY;nStop++)
			{
				try
				{
					CoordinatesHit[NewX, nStop]= 1;
					CoordinatesHit[NewX+1, nStop]= 1;
				}
				catch{}
			}
			g.Dispose();
			
		}

		/// <summary>
		/// Right-click obstacle: a random-coloured circle of diameter 8..27 whose grid mark is a
		/// plus shape through its centre. The timer is enabled afterward.
		/// </summary>
		private void DrawDot(MouseEventArgs e)
		{
			if(m_bDrawMode==true) return;
			if(e.X > Right-3 || e.Y > Bottom-3 || e.Y<1 || e.X<1) return;
			Graphics g = CreateGraphics();			
			int nRand = randomGenerator.Next(1,8);
			Color clrMark = Color.SpringGreen;					
			if(nRand==1) clrMark = Color.SkyBlue;				
			if(nRand==2) clrMark = Color.Red;				
			if(nRand==3) clrMark = Color.Turquoise;				
			if(nRand==4) clrMark = Color.Violet;				
			if(nRand==5) clrMark = Color.MediumOrchid;				
			if(nRand==6) clrMark = Color.Orange;				
			if(nRand==7) clrMark = Color.DeepPink;				
			if(nRand==8) clrMark = Color.DarkOliveGreen;				
			int nSze = randomGenerator.Next(8,28);
			int X3 = e.X-(nSze/2) ;
			int Y3 = e.Y-(nSze/2);
			g.FillEllipse(new SolidBrush(clrMark),X3, Y3, nSze, nSze);
			// For diameter 20 the arms reach 9 pixels each way, inside the painted circle.
			for(int nOffset=0;nOffset<(nSze/2);nOffset++)
			{				
				TurnOnCoordinate(e.X,e.Y+nOffset);
				TurnOnCoordinate(e.X,e.Y-nOffset);
				TurnOnCoordinate(e.X-nOffset,e.Y);
				TurnOnCoordinate(e.X+nOffset,e.Y);
			}
			g.Dispose();
			tmrFillTimer.Enabled = true;
		}
	}
}

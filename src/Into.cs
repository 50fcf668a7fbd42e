/*
 * Lets the user choose one of seven player set-ups. Each button's Tag holds its number, and the
 * shared click handler stores it in nPlayers before closing. nPlayers stays 0 if the form is
 * closed without a choice.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FillItIn
{
	/// <summary>
	/// Asks how many players there are and which trails the computer steers.
	/// </summary>
	public class Into : System.Windows.Forms.Form
	{
		public int nPlayers=0;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Button btnOne;
		private System.Windows.Forms.Button btnTwo;
		private System.Windows.Forms.Button btnThree;
		private System.Windows.Forms.Button btnFour;
		private System.Windows.Forms.Button btnFive;
		private System.Windows.Forms.Button btnSix;
		private System.Windows.Forms.Button btnSeven;

		public Into()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.btnOne = new System.Windows.Forms.Button();
			this.btnTwo = new System.Windows.Forms.Button();
			this.btnThree = new System.Windows.Forms.Button();
			this.btnFour = new System.Windows.Forms.Button();
			this.btnFive = new System.Windows.Forms.Button();
			this.btnSix = new System.Windows.Forms.Button();
			this.btnSeven = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(16, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(256, 16);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Who plays?";
			// 
			// btnOne
			// 
			this.btnOne.Location = new System.Drawing.Point(16, 32);
			this.btnOne.Name = "btnOne";
			this.btnOne.Size = new System.Drawing.Size(256, 24);
			this.btnOne.TabIndex = 1;
			this.btnOne.Tag = "1";
			this.btnOne.Text = "1 - One player against the computer";
			this.btnOne.Click += new System.EventHandler(this.btnPlayers_Click);
			// 
			// btnTwo
			// 
			this.btnTwo.Location = new System.Drawing.Point(16, 64);
			this.btnTwo.Name = "btnTwo";
			this.btnTwo.Size = new System.Drawing.Size(256, 24);
			this.btnTwo.TabIndex = 2;
			this.btnTwo.Tag = "2";
			this.btnTwo.Text = "2 - Two players";
			this.btnTwo.Click += new System.EventHandler(this.btnPlayers_Click);
			// 
			// btnThree
			// 
			this.btnThree.Location = new System.Drawing.Point(16, 96);
			this.btnThree.Name = "btnThree";
			this.btnThree.Size = new System.Drawing.Size(256, 24);
			this.btnThree.TabIndex = 3;
			this.btnThree.Tag = "3";
			this.btnThree.Text = "3 - One player and three computers";
			this.btnThree.Click += new System.EventHandler(this.btnPlayers_Click);
			// 
			// btnFour
			// 
			this.btnFour.Location = new System.Drawing.Point(16, 128);
			this.btnFour.Name = "btnFour";
			this.btnFour.Size = new System.Drawing.Size(256, 24);
			this.btnFour.TabIndex = 4;
			this.btnFour.Tag = "4";
			this.btnFour.Text = "4 - Four players";
			this.btnFour.Click += new System.EventHandler(this.btnPlayers_Click);
			// 
			// btnFive
			// 
			this.btnFive.Location = new System.Drawing.Point(16, 160);
			this.btnFive.Name = "btnFive";
			this.btnFive.Size = new System.Drawing.Size(256, 24);
			this.btnFive.TabIndex = 5;
			this.btnFive.Tag = "5";
			this.btnFive.Text = "5 - Three players and one computer";
			this.btnFive.Click += new System.EventHandler(this.btnPlayers_Click);
			// 
			// btnSix
			// 
			this.btnSix.Location = new System.Drawing.Point(16, 192);
			this.btnSix.Name = "btnSix";
			this.btnSix.Size = new System.Drawing.Size(256, 24);
			this.btnSix.TabIndex = 6;
			this.btnSix.Tag = "6";
			this.btnSix.Text = "6 - Two players and two computers";
			this.btnSix.Click += new System.EventHandler(this.btnPlayers_Click);
			// 
			// btnSeven
			// 
			this.btnSeven.Location = new System.Drawing.Point(16, 224);
			this.btnSeven.Name = "btnSeven";
			this.btnSeven.Size = new System.Drawing.Size(256, 24);
			this.btnSeven.TabIndex = 7;
			this.btnSeven.Tag = "7";
			this.btnSeven.Text = "7 - Four computers";
			this.btnSeven.Click += new System.EventHandler(this.btnPlayers_Click);
			// 
			// Into
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 264);
			this.Controls.Add(this.btnSeven);
			this.Controls.Add(this.btnSix);
			this.Controls.Add(this.btnFive);
			this.Controls.Add(this.btnFour);
			this.Controls.Add(this.btnThree);
			this.Controls.Add(this.btnTwo);
			this.Controls.Add(this.btnOne);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Into";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fill It In - Players";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnPlayers_Click(object sender, System.EventArgs e)
		{
			// Convert.ToInt32 parses the Tag string set in InitializeComponent, so any new button
			// needs a numeric Tag.
			nPlayers = System.Convert.ToInt32(((Button)sender).Tag);
			Close();
		}
	}
}

/*
 * Shows the high-score lines read from FII.ini in the working directory and, unless bJustLooking
 * is set, asks for a name for m_nNewScore. The caller must set both fields before the form is
 * shown, because Load reads them only once. When Save is clicked, the file is read again. The new
 * line is inserted above the first line whose leading number is lower, and at most seven lines are
 * written back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace FillItIn
{
	/// <summary>
	/// Shows the high scores in FII.ini and, unless just looking, takes a name for the new score
	/// and saves it in its place, best first, seven at the most.
	/// </summary>
	public class HSName : System.Windows.Forms.Form
	{
		public int m_nNewScore=0;
		public bool bJustLooking=false;
		public System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblScores;
		private System.Windows.Forms.Label lblNewScore;
		private System.Windows.Forms.Button btnOK;

		public HSName()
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
			this.lblScores = new System.Windows.Forms.Label();
			this.lblNewScore = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblScores
			// 
			this.lblScores.Location = new System.Drawing.Point(16, 8);
			this.lblScores.Name = "lblScores";
			this.lblScores.Size = new System.Drawing.Size(256, 120);
			this.lblScores.TabIndex = 0;
			// 
			// lblNewScore
			// 
			this.lblNewScore.Location = new System.Drawing.Point(16, 136);
			this.lblNewScore.Name = "lblNewScore";
			this.lblNewScore.Size = new System.Drawing.Size(256, 16);
			this.lblNewScore.TabIndex = 1;
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(16, 160);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(256, 20);
			this.txtName.TabIndex = 2;
			this.txtName.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(96, 192);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(96, 24);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "Save";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// HSName
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 224);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblNewScore);
			this.Controls.Add(this.lblScores);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HSName";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fill It In - High Scores";
			this.Load += new System.EventHandler(this.HSName_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private ArrayList ReadScores()
		{
			ArrayList alScores = new ArrayList();
			// A missing file gives an empty list, so the label shows nothing and the new score
			// goes first.
			if(File.Exists("FII.ini")==false) return alScores;
			StreamReader sr = new StreamReader("FII.ini");
			while(sr.Peek() > -1)
			{
				alScores.Add(sr.ReadLine());
			}
			sr.Close();
			return alScores;
		}

		private void HSName_Load(object sender, System.EventArgs e)
		{
			lblScores.Text = String.Join("\n", (string[])ReadScores().ToArray(typeof(string)));
			if(bJustLooking)
			{
				lblNewScore.Visible = false;
				txtName.Visible = false;
				btnOK.Text = "Close";
				return;
			}
			lblNewScore.Text = "Your score " + m_nNewScore.ToString() + ", your name:";
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if(bJustLooking==false)
			{
				ArrayList alScores = ReadScores();
				int nPlace = 0;
				while(nPlace<alScores.Count)
				{
					string sL = (string)alScores[nPlace];
					int nL = sL.IndexOf(" ");
					// Lines with no number before a space are passed over. Because the test is
					// strictly less-than, a tie goes below the existing score: with "50 Ann" and
					// "40 Bob", a new 40 stops at place 2.
					if(nL>0 && System.Convert.ToInt32(sL.Substring(0,nL))<m_nNewScore) break;
					nPlace++;
				}
				alScores.Insert(nPlace, m_nNewScore.ToString() + " " + txtName.Text);
				StreamWriter sw = new StreamWriter("FII.ini");
				// Only the top seven lines are kept, so the lowest score is lost once there are
				// eight.
				for(int i=0;i<alScores.Count && i<7;i++)
				{
					sw.WriteLine((string)alScores[i]);
				}
				sw.Close();
			}
			Close();
		}
	}
}

using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace FillItIn
{
	/// <summary>
	/// Runs the real game form in a temporary working folder with a seeded Random,
	/// answers the boxes it opens and reaches its private members.
	/// </summary>
	public class Game : IDisposable
	{
		public FillItIn Form;
// Each box seen: "title|message|timer on"
		public ArrayList Boxes = new ArrayList();
		private ArrayList m_alAnswers = new ArrayList();
		private ArrayList m_alHandled = new ArrayList();
		private System.Windows.Forms.Timer m_tmrAnswer = new System.Windows.Forms.Timer();
		private string m_sOldFolder;
		private string m_sFolder;

		/// <summary>
		/// The game reads and writes FII.ini in the current folder, so each game runs in a new
		/// empty one.
		/// </summary>
		public Game(int nSeed, string sScores)
		{
			m_sOldFolder = Directory.GetCurrentDirectory();
			m_sFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(m_sFolder);
			Directory.SetCurrentDirectory(m_sFolder);
			if(sScores!=null) File.WriteAllText("FII.ini", sScores);
			Form = new FillItIn();
			// Replaced before Show, so play from here on follows the seed.
			Set("randomGenerator", new Random(nSeed));
			// A Forms timer still ticks inside a modal box's message loop, so boxes get answered
			// while ShowDialog blocks.
			m_tmrAnswer.Interval = 20;
			m_tmrAnswer.Tick += new EventHandler(AnswerBoxes);
			m_tmrAnswer.Start();
		}

// sReply: Yes, No or OK for a message box, Close, the name of a button to click, or a name to type
		public void Answer(string sTitle, string sReply)
		{
			// Each answer is used once, and the first stored for a title goes first; a box with no
			// answer gets OK.
			m_alAnswers.Add(new string[] {sTitle, sReply});
		}

		public void Start(string sChoice)
		{
			Answer("Fill It In - Players", sChoice);
			Form.Show();
		}

// Lets the game run until a box with this title has been seen, the game has closed or the time is up
		public bool Pump(string sTitle, int nMilliseconds)
		{
			DateTime dtEnd = DateTime.Now.AddMilliseconds(nMilliseconds);
			while(DateTime.Now<dtEnd && Form.IsDisposed==false)
			{
				if(sTitle!=null && Box(sTitle)!=null) return true;
				Application.DoEvents();
				Thread.Sleep(1);
			}
			return sTitle!=null && Box(sTitle)!=null;
		}

// The first box seen with this title, "title|message|timer on", or null
		public string Box(string sTitle)
		{
			foreach(string sBox in Boxes)
			{
				// The bar keeps a title from matching a longer one that begins with it.
				if(sBox.StartsWith(sTitle + "|")) return sBox;
			}
			return null;
		}

		public object Get(string sName)
		{
			return typeof(FillItIn).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public void Set(string sName, object objValue)
		{
			typeof(FillItIn).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, objValue);
		}

		public object Call(string sName, params object[] args)
		{
			return typeof(FillItIn).GetMethod(sName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
		}

		public CPlayer Player(string sName)
		{
			return (CPlayer)Get(sName);
		}

		public int[,] Hit
		{
			get { return (int[,])Get("CoordinatesHit"); }
		}

		public bool TimerOn
		{
			get { return ((System.Windows.Forms.Timer)Get("tmrFillTimer")).Enabled; }
		}

		public void Key(Keys k)
		{
			Call("OnKeyDown", new KeyEventArgs(k));
		}

		public void Tick()
		{
			Call("tmrFillTimer_Tick", null, EventArgs.Empty);
		}

// Marks the board from x1,y1 to x2,y2 as a trail would
		public void Mark(int x1, int y1, int x2, int y2)
		{
			int[,] anHit = Hit;
			for(int x=Math.Max(x1, 0);x<=x2 && x<anHit.GetLength(0);x++)
			{
				for(int y=Math.Max(y1, 0);y<=y2 && y<anHit.GetLength(1);y++)
				{
					anHit[x,y] = 1;
				}
			}
		}

// Marks the board all round a trail, so that its next step runs into it
		public void Block(CPlayer Player)
		{
			// Eight pixels round the m_nSize block, clipped to the board by Mark.
			Mark(Player.p_nX-8, Player.p_nY-8, Player.p_nX+(int)Get("m_nSize")+8, Player.p_nY+(int)Get("m_nSize")+8);
		}

		private void AnswerBoxes(object sender, EventArgs e)
		{
			// Copied because closing forms while answering them changes OpenForms.
			foreach(Form f in new ArrayList(Application.OpenForms))
			{
				if(f==Form || f.Visible==false || m_alHandled.Contains(f)) continue;
				m_alHandled.Add(f);
				FieldInfo fiText = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				string sText = fiText==null ? "" : (string)fiText.GetValue(f);
				// Records whether the fill timer ran while the box was open; False once the game
				// form is gone.
				Boxes.Add(f.Text + "|" + sText + "|" + (Form.IsDisposed==false && TimerOn));
				string sReply = "OK";
				foreach(string[] asAnswer in m_alAnswers)
				{
					if(asAnswer[0]!=f.Text) continue;
					sReply = asAnswer[1];
					m_alAnswers.Remove(asAnswer);
					break;
				}
				Control[] actrl = f.Controls.Find(sReply, false);
				// Order: Close, then a button by name, then a typed name for HSName, else a
				// DialogResult name.
				if(sReply=="Close") f.Close();
				else if(actrl.Length>0) ((Button)actrl[0]).PerformClick();
				else if(f is HSName)
				{
					((HSName)f).txtName.Text = sReply;
					((Button)f.Controls.Find("btnOK", false)[0]).PerformClick();
				}
				else f.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), sReply);
			}
		}

		public void Dispose()
		{
			m_tmrAnswer.Stop();
			if(Form.IsDisposed==false) Form.Close();
			// Leave the folder first: Windows will not delete a process's current directory.
			Directory.SetCurrentDirectory(m_sOldFolder);
			Directory.Delete(m_sFolder, true);
		}
	}
}

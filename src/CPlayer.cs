using System;
using System.Drawing;

namespace FillItIn
{
	/// <summary>
	/// One trail on the board: where it is, where it goes, its colour and its scores.
	/// </summary>
	public class CPlayer
	{
		public int p_PlayerNo = 0;
		public Graphics p_Gphc = null;
		public bool p_bActive = false;
		public bool p_bComp = false;
		public Color p_Clr = Color.Black;
		public int p_nScore = 0;
		/// <summary>
		/// Kept across levels; losing to the computer and answering Yes sets it back to 0.
		/// </summary>
		public int p_nTotalScore = 0;
		public int p_nWins = 0;
		public bool p_bPlayerStop = false;
// Last direction key: 'U' 'D' 'L' 'R'
		public char p_nLKP = ' ';
		public int p_nX = 0;
		public int p_nY = 0;
		public int p_nQuickChange = 0;
	}
}

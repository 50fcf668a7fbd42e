// Working replacement for the outside SingleApp.SingleApplication class that the game was built with
// (not in this repository, and served by no package registry): the one member the game calls,
// written from its caller. A lock on a file in the temp folder is the claim; it is seen by another
// process on Windows and under mono alike, and held until this process ends.
using System;
using System.IO;

namespace SingleApp
{
	public class SingleApplication
	{
		private static FileStream m_fsClaim = null;

		public static bool Run()
		{
			if(m_fsClaim!=null) return true;
			FileStream fs = new FileStream(Path.Combine(Path.GetTempPath(), "FillItIn.lock"),
				FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			try
			{
				fs.Lock(0, 1);
			}
			catch(IOException)
			{
				fs.Close();
				return false;
			}
			m_fsClaim = fs;
			return true;
		}
	}
}

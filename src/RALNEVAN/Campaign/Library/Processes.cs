using System;
using System.Diagnostics;

namespace RALNEVAN.Campaign.Library
{
	/// <summary>
	/// This class maintains utililty functions for manipulating processes of the applications
	/// </summary>
	public class Processes
	{
		/// <summary>
		/// Returns if process instance is already running else returns null.
		/// </summary>
		public static Process RunningInstance() 
		{
			// Matches by process name only, so any other process with the same executable name
			// counts as a running instance.
			Process current = Process.GetCurrentProcess(); 
			Process[] processes = Process.GetProcessesByName( current.ProcessName ); 
			
			//More than one process with the same name means another instance is running
			if( processes.Length > 1 ) 
			{
				foreach (Process process in processes)
				{
					// Skips this process and returns the first other match.
					if (process.Id != current.Id)
						return process;
				}
			}
			return null;
		}
		/// <summary>
		/// Opens a link using associated browser.
		/// </summary>
		public static void OpenLink(string link)
		{
			// The Open verb lets the shell start the program associated with the URL or file type.
			Process linkProcess = new Process();
			linkProcess.StartInfo.FileName = link;
			linkProcess.StartInfo.Verb = "Open";
			linkProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
			linkProcess.Start();
		}

		public static bool IsEmpty(string Str) 
		{
			// Null, empty and whitespace-only strings all count as empty.
			if (Str == null || Str.Trim().Length == 0 )
			{
				return true;
			}
			return  false;
		}
	}
}

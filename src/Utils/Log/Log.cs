using System;
using System.IO;

namespace Utils.Log
{
	/// <summary>
	/// Summary for Log class.
	/// </summary>
	public class Log
	{
		/// <summary>
		/// FileSize is in kilobytes, and 0 means no limit. A file over the limit is deleted and
		/// started again rather than trimmed.
		/// </summary>
		protected static void WriteLog(string Filename, string LogStatement, int FileSize)
		{
			//check if the file has been passed. If not exit
			if (Filename == "")
			{
				return;
			}

			//Open the file
			StreamWriter LogFile = OpenFile(Filename, FileSize);

			//Now the file should be open. Write the statement onto the file and close it
			LogFile.WriteLine(LogStatement);
			// The file is opened and closed for every entry, so no handle stays open between
			// writes.
			LogFile.Close();
		}
		
		private static StreamWriter OpenFile(string Filename, int FileSize)
		{
			//check if the file exists or not. If not create a new file
			//and return the Streamwriter. If it exists, check the file size. Delete
			//the file if it is beyond file size and create a new file. Otherwise
			//open and return streamwriter

			if (FileExist(Filename, FileSize))
			{
				return File.AppendText(Filename); 
			}
			else
			{
				return CreateFile(Filename); 
			}
		}

		/// <summary>
		/// Besides checking for the file, this rotates it: an oversize file is deleted, and false
		/// is returned so the caller creates a new one.
		/// </summary>
		private static bool FileExist(string Filename, int FileSize)
		{
			if (File.Exists(Filename))			//check if file exists
			{	
				if (FileSize == 0)				//0 file size means no size limit. So just return true
				{
					return true;
				
				}
				else
				{
					//check if file size exceeding
					if (GetFileSize(Filename) > FileSize)
					{
						//yes, file size has exceeded the limit. Remove the file
						RemoveFile(Filename);

						return false;
					}
					else
					{
						return true;
					}

				}
			}
			else
			{
				return false;				
			}
		}

		private static bool FileExist(string Filename)
		{
			if (File.Exists(Filename))			//check if file exists
			{	
				return true;
			}
			else
			{
				return false;				
			}
		}

		/// <summary>
		/// Counts whole kilobytes, rounded down, so a 263,000-byte file counts as 256 and does not
		/// pass a 256 KB limit. Rotation starts at 257 KB.
		/// </summary>
		private static int GetFileSize(string Filename)
		{
			FileInfo fi = new FileInfo(Filename);
			long lf = fi.Length;

			//convert to kilobytes
			int x = (int)lf / 1024 ;

			return x;

		}

		/// <summary>
		/// Only creates the Log folder under the current directory, whatever folder Filename names.
		/// This works because both log paths lie in that folder.
		/// </summary>
		private static StreamWriter CreateFile(string Filename)
		{

			//check directory exist. If not create directory
			if (DirectoryExist())
			{
				//directory exist so open stream writer
				return new StreamWriter(Filename, true);


			}
			else
			{
				//directory does not exist. So crete directory
				CreateDirectory();

				//restore streamwriter
				return new StreamWriter(Filename, true);
			}
			

		
		}

		protected static void RemoveFile(string FileName)
		{
			// Delete failures are ignored, for example a file held open elsewhere. The next write
			// then appends to the old file.
			try
			{
				//try removing the file. Use exception handling
				//so that if the file is open for any reason to
				//avoid erroring out
				if (FileExist(FileName))
				{
					File.Delete(FileName);
				}
				
			}
			catch
			{

			}

		}

		/// <summary>
		/// Uses the current directory at the time of each call.
		/// </summary>
		private static bool DirectoryExist()
		{
			//check for directory. If exist return true else false
			if (Directory.Exists(Directory.GetCurrentDirectory() + @"\Log"))
			{
				return true;
			}
			else
			{
				return false;
			}
			

			
		}

		private static void CreateDirectory()
		{
			//create the directory

			Directory.CreateDirectory(Directory.GetCurrentDirectory() + @"\Log");

		}

	}


	/// <summary>
	/// This class will log all Application &amp; Exception handling steps. If log file of exception file
	/// size exceeds, then the files are deleted and a new log file is created. Its like "plugn play"
	/// under windows. Just call the Application.Log(String) along with statement to be logged
	/// to log application steps in the log file. Similarly call Application.Exception(Exception)
	/// along with exception object to log exceptions in the exception file.
	/// </summary>
	public class Application : Log
	{
		/// <summary>
		/// Both paths are fixed when the class is first used. If the current directory changes
		/// afterwards, CreateFile may make the Log folder somewhere other than these paths.
		/// </summary>
		private static string LogFile = Directory.GetCurrentDirectory() + @"\Log\AppLog.log"; 
		private static string ExceptionFile = Directory.GetCurrentDirectory() + @"\Log\AppEx.log";

		/// <summary>
		/// Limits in kilobytes: the exception log restarts past 256 KB and the application log past
		/// 1024 KB.
		/// </summary>
		private static int ExceptionFileSize = 256;				//Set the exception file size
		private static int LogFileSize = 1024;					//Set the log file size
		#region method definition

		public static void Log(string LogStatement)
		{
			//append date and time to Log Statement
			string s = DateTime.Now.ToString() + "  " + LogStatement;
			
			//Write the log to Log File
			WriteLog(LogFile, s, LogFileSize);
		}

		public static void Exception(string UserMessage)
		{
			//Prepare exception statement to be written

			//Write date and time
			string s = "Error Date and Time: " + DateTime.Now.ToString() + "\r\n";

			//Write User message
			s = s + "Error Message: " + UserMessage;
			
			//Write the error log to Exception File
			WriteLog(ExceptionFile, s, ExceptionFileSize);
		}

		public static void Exception(Exception ExceptionObject)
		{
			//Prepare exception statement to be written

			//Write date and time
			string s = "Error Date and Time: " + DateTime.Now.ToString() + "\r\n";

			//Write exception message
			s = s + "Error Message: " + ExceptionObject.Message + "\r\n";

			//Write exception source object
			s = s + "Error Source Object: " + ExceptionObject.Source + "\r\n";

			//Write exception stack trace
			s = s + "Error Stack Trace: " + ExceptionObject.StackTrace + "\r\n";

			//Write the error log to Exception File
			WriteLog(ExceptionFile, s, ExceptionFileSize);
		}

		public static void Exception(Exception ExceptionObject, string UserMessage)
		{
			//Prepare exception statement to be written

			//Write date and time
			string s = "Error Date and Time: " + DateTime.Now.ToString() + "\r\n";

			//Write User message
			s = s + "User Message: " + UserMessage  + "\r\n";

			//Write exception message
			s = s + "Error Message: " + ExceptionObject.Message  + "\r\n";

			//Write exception source object
			s = s + "Error Source Object: " + ExceptionObject.Source  + "\r\n";

			//Write exception stack trace
			s = s + "Error Stack Trace: " + ExceptionObject.StackTrace + "\r\n";

			//Write the error log to Exception File
			WriteLog(ExceptionFile, s, ExceptionFileSize);
		}

		/// <summary>
		/// The same marker goes into both files, so entries from different runs can be told apart
		/// in each.
		/// </summary>
		public static void LogApplicationStart()
		{
			//write header for log file 
			string s = "*********** Application Start (" + DateTime.Now.ToString() + ") ***********";
			
			//Write the log to Log File
			WriteLog(LogFile, s, LogFileSize);

			//Also do the same for exception log file
			WriteLog(ExceptionFile, s, ExceptionFileSize);
		}

		public static void LogApplicationEnd()
		{
			//write header for log file 
			string s = "*********** Application End   (" + DateTime.Now.ToString() + ") ***********";
			
			//Write the log to Log File
			WriteLog(LogFile, s, LogFileSize);

			//Also do the same for exception log file
			WriteLog(ExceptionFile, s, ExceptionFileSize);
		}

		public static void ClearLog()
		{
			//call the delete file method to delete the log and exception files
			RemoveFile(LogFile);
			// Each removal ignores its own failure, so the exception log is still attempted if the
			// first delete fails.
			RemoveFile(ExceptionFile);
		}
		#endregion
	}
}

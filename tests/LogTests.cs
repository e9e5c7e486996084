using System;
using System.IO;
using Xunit;

namespace RALNEVAN.Campaign.Tests
{
	/// <summary>
	/// Utils.Log.Application writing Log/AppLog.log and Log/AppEx.log under the current folder.
	/// </summary>
	public class LogTests
	{
		/// <summary>
		/// These paths resolve against the current folder when the test class is constructed, which
		/// is where the log is written.
		/// </summary>
		private string LogFile = Path.Combine(Directory.GetCurrentDirectory(), "Log", "AppLog.log");
		private string ExceptionFile = Path.Combine(Directory.GetCurrentDirectory(), "Log", "AppEx.log");

		public LogTests()
		{
			// xUnit builds a new instance for every test, so each test starts with both logs
			// cleared.
			Utils.Log.Application.ClearLog();
		}

		[Fact]
		public void StatementsAndExceptionsAreWritten()
		{
			Utils.Log.Application.LogApplicationStart();
			Utils.Log.Application.Log("statement one");
			Utils.Log.Application.Exception("user message two");
			Utils.Log.Application.Exception(new InvalidOperationException("exception three"));
			Utils.Log.Application.Exception(new ArgumentException("exception four"), "user message four");

			string log = File.ReadAllText(LogFile);
			string ex = File.ReadAllText(ExceptionFile);
			Assert.Contains("*** Application Start (", log);
			Assert.Contains("statement one", log);
			// The start marker goes to the exception log as well as the statement log.
			Assert.Contains("*** Application Start (", ex);
			Assert.Contains("Error Message: user message two", ex);
			Assert.Contains("Error Message: exception three", ex);
			// When a user message is given, it comes first, followed by CRLF and then the
			// exception's message.
			Assert.Contains("User Message: user message four\r\nError Message: exception four", ex);

			Utils.Log.Application.ClearLog();
			Assert.False(File.Exists(LogFile));
			Assert.False(File.Exists(ExceptionFile));
		}

		[Fact]
		public void ExceptionFilePastItsLimitStartsAfresh()
		{
			Utils.Log.Application.Exception("old entry");
			// The 257 KiB of filler pushes the file past its limit, so the next entry starts the
			// file afresh.
			File.AppendAllText(ExceptionFile, new string('x', 257 * 1024));
			Utils.Log.Application.Exception("new entry");

			string ex = File.ReadAllText(ExceptionFile);
			Assert.DoesNotContain("old entry", ex);
			Assert.Contains("new entry", ex);
		}
	}
}

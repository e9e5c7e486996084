using System;
using System.Data;
using System.IO;
using RALNEVAN.Campaign.Library;
using Xunit;

namespace RALNEVAN.Campaign.Tests
{
	/// <summary>
	/// Sending through MailManager to an SMTP server on port 25 of localhost.
	/// </summary>
	public class MailManagerTests : IDisposable
	{
		/// <summary>
		/// Received messages collect in Messages in arrival order.
		/// </summary>
		private SmtpSink Server;

		public MailManagerTests()
		{
			// The setting persists in the registry, so every send in these tests goes to
			// localhost.
			new RALNEVANRegistry().SMTPServer = "localhost";
			Server = new SmtpSink();
		}

		public void Dispose()
		{
			Server.Dispose();
		}

		[Fact]
		public void SendToAllDeliversToEveryAddress()
		{
			string attachment = Path.GetTempFileName();
			File.WriteAllText(attachment, "attached text");

			// The list mixes ';' and ',', has an empty entry and ends with a separator. This
			// yields three messages: a, b and c, in that order.
			Assert.True(MailManager.SendToAll("me@example.org", "a@example.org;b@example.org,,c@example.org;", "Hello", "html", "<b>Hi</b>", attachment));
			Assert.True(MailManager.SendToAll("me@example.org", "d@example.org", "Plain", "text", "Hi", ""));

			// The first call sends three messages and the second sends one, so 3 + 1 = 4.
			Assert.Equal(4, Server.Messages.Count);
			for (int i = 0; i < 3; i++)
			{
				string msg = (string) Server.Messages[i];
				Assert.Contains("From: <me@example.org>\n", msg);
				// "abc"[i] gives a, b and c for i = 0, 1, 2.
				Assert.Contains("To: <" + "abc"[i] + "@example.org>\n", msg);
				Assert.Contains("Subject: Hello\n", msg);
				Assert.Contains("Content-Type: text/html;", msg);
				Assert.Contains("\n\n<b>Hi</b>\n", msg);
				Assert.Contains("filename=\"" + Path.GetFileName(attachment) + "\"", msg);
				Assert.Contains(Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("attached text")), msg);
			}
			Assert.Contains("Content-Type: text/plain", (string) Server.Messages[3]);
			File.Delete(attachment);
		}

		[Fact]
		public void SendToAllFromDBMergesEachRow()
		{
			DataTable table = new DataTable();
			table.Columns.Add("Name");
			table.Columns.Add("Email");
			table.Rows.Add("Ann", "ann@example.org");
			table.Rows.Add("Bob", "bob@example.org");

			// [Name] and [Email] take each row's column values in the subject and body. "Email"
			// names the column holding the recipient.
			Assert.True(MailManager.SendToAllFromDB("me@example.org", "Hi [Name]", "text", "Dear [Name] at [Email]", "", table, "Email"));

			Assert.Equal(2, Server.Messages.Count);
			string bob = (string) Server.Messages[1];
			Assert.Contains("To: <bob@example.org>\n", bob);
			Assert.Contains("Subject: Hi Bob\n", bob);
			// The body follows the blank line after the headers and ends the message.
			Assert.EndsWith("\n\nDear Bob at bob@example.org\n", bob);
		}

		[Fact]
		public void FailedSendIsLogged()
		{
			// With the sink closed, nothing is listening, so sends fail.
			Server.Dispose();
			Utils.Log.Application.ClearLog();

			Assert.False(MailManager.SendEmail("me@example.org", "a@example.org", "Hello", "text", "Hi", ""));
			// A missing attachment also makes the send return false.
			Assert.False(MailManager.SendEmail("me@example.org", "a@example.org", "Hello", "text", "Hi", "missing.txt"));
			Assert.Contains("User Message: Mail Send Error", File.ReadAllText(Path.Combine(Directory.GetCurrentDirectory(), "Log", "AppEx.log")));
		}
	}
}

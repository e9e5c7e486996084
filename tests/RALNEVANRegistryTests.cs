using System;
using Microsoft.Win32;
using RALNEVAN.Campaign.Library;
using Xunit;

namespace RALNEVAN.Campaign.Tests
{
	/// <summary>
	/// Settings and the evaluation counter kept in the registry.
	/// </summary>
	public class RALNEVANRegistryTests
	{
		[Fact]
		public void SettingsReadBackOnANewInstance()
		{
			RALNEVANRegistry reg = new RALNEVANRegistry();
			reg.ConnectionString = "Server=db";
			reg.Table = "Customers";
			reg.SMTPServer = "mail.example.org";
			reg.SMTPUser = "user";
			reg.SMTPPassword = "secret";
			reg.DefaultFromAddress = "me@example.org";

			// A new instance reads from the registry, which shows the values were stored and not
			// just held.
			reg = new RALNEVANRegistry();
			Assert.Equal(new[] { "Server=db", "Customers", "mail.example.org", "user", "secret", "me@example.org" },
				new[] { reg.ConnectionString, reg.Table, reg.SMTPServer, reg.SMTPUser, reg.SMTPPassword, reg.DefaultFromAddress });
			// A name that was never set reads as "".
			Assert.Equal("", reg.GetValue("NeverSet"));
		}

		[Fact]
		public void EmailSentIsStoredEncrypted()
		{
			new RALNEVANRegistry().EmailSent = 2999;

			Assert.Equal(2999, new RALNEVANRegistry().EmailSent);
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(".minf", true))
			{
				// The count is stored under HKCR\.minf as the TrilpleDES cipher of "V" followed by
				// the number.
				Assert.Equal(new Utils.Encryption.TrilpleDES().Encrypt("V2999"), key.GetValue("SMTPInformation"));
				// A plain value that is not in that form reads back as 0.
				key.SetValue("SMTPInformation", "2999");
			}
			Assert.Equal(0, new RALNEVANRegistry().EmailSent);
		}
	}
}

using System;
using System.IO;
using System.Text;
using RALNEVAN.Campaign.Library;
using Xunit;

namespace RALNEVAN.Campaign.Tests
{
	/// <summary>
	/// Utils.Encryption and the helpers of Processes.
	/// </summary>
	public class UtilsTests
	{
		[Fact]
		public void TrilpleDESRoundTrips()
		{
			Utils.Encryption.TrilpleDES td = new Utils.Encryption.TrilpleDES();
			string cipher = td.Encrypt("V1234");

			// The cipher text differs from the input, and Decrypt on the same instance restores
			// it.
			Assert.NotEqual("V1234", cipher);
			Assert.Equal("V1234", td.Decrypt(cipher));
		}

		[Fact]
		public void RijndealRoundTripsTextBytesAndFiles()
		{
			Utils.Encryption.Rijndeal rd = new Utils.Encryption.Rijndeal();
			// The same password is used in both directions.
			Assert.Equal("secret text", rd.Decrypt(rd.Encrypt("secret text", "pw"), "pw"));

			byte[] bytes = Encoding.ASCII.GetBytes("secret bytes");
			Assert.Equal(bytes, rd.Decrypt(rd.Encrypt(bytes, "pw"), "pw"));

			string plain = Path.GetTempFileName(), cipher = Path.GetTempFileName(), back = Path.GetTempFileName();
			File.WriteAllText(plain, new string('z', 10000));
			// The outputs are filled in advance with longer content, so equality shows the whole
			// file is replaced and no old tail remains.
			File.WriteAllText(cipher, new string('y', 20000));
			File.WriteAllText(back, new string('y', 20000));
			rd.Encrypt(plain, cipher, "pw");
			rd.Decrypt(cipher, back, "pw");
			Assert.NotEqual(File.ReadAllBytes(plain), File.ReadAllBytes(cipher));
			Assert.Equal(File.ReadAllBytes(plain), File.ReadAllBytes(back));
			File.Delete(plain);
			File.Delete(cipher);
			File.Delete(back);
		}

		[Fact]
		public void IsEmptyForNullEmptyAndBlanks()
		{
			Assert.True(Processes.IsEmpty(null));
			Assert.True(Processes.IsEmpty(""));
			// A string of only whitespace counts as empty.
			Assert.True(Processes.IsEmpty("  "));
			Assert.False(Processes.IsEmpty("a"));
		}
	}
}

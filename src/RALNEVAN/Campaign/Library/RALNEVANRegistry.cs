using System;

namespace RALNEVAN.Campaign.Library
{
	/// <summary>
	/// Summary for RALNEVANRegistry  class.
	/// </summary>
	public class RALNEVANRegistry
	{
		/// <summary>
		/// Every setting except the send counter sits under this key in HKEY_CURRENT_USER, so
		/// settings are kept per user.
		/// </summary>
		private string Regbase = "Software\\RALNEVAN Solutions\\MailInfinite";
		private string RegConnStr = "ConnString";
		private string RegTableStr = "TableString";
		private string RegSMTPServerStr = "SMTPServer";
		private string RegSMTPUserStr = "SMTPUser";
		private string RegSMTPPwdStr = "SMTPPwd";
		private string DefFromAddrStr = "DefaultFrom";
		
		private string RegEmailSent = "SMTPInformation";
		private string RegbaseEvalution = ".minf";

		public string GetValue(string getWhat)
		{
			QuickRegistry qr = new QuickRegistry();
			qr.CreateKey("HKEY_CURRENT_USER", Regbase);
			// A missing value is returned as "" rather than null.
			string rv = (string) qr.GetValue(getWhat);
			if (rv == null)
			{
				rv = "";
			}

			return rv;
		}

		public void SetValue(string setWhat, string val)
		{
			// Null leaves the stored value unchanged, while an empty string is written.
			if (val == null)
				return;
			QuickRegistry qr = new QuickRegistry();
			qr.CreateKey("HKEY_CURRENT_USER", Regbase);
			qr.SetValue(setWhat, val);
		}


		#region "Properties"
		/// <summary>
		/// String property to get or set Connection string
		/// </summary>
		public string ConnectionString
		{
			get
			{
				return GetValue(RegConnStr);
			}
			set
			{
				SetValue(RegConnStr, value);
			}
		}

		
		/// <summary>
		/// String property to get or set TableString
		/// </summary>
		public string Table
		{
			get
			{
				return GetValue(RegTableStr);
			}
			set
			{
				SetValue(RegTableStr, value);
			}
		}

		/// <summary>
		/// String property to get or set SMTP Server
		/// </summary>
		public string SMTPServer
		{
			get
			{
				return GetValue(RegSMTPServerStr);
			}
			set
			{
				SetValue(RegSMTPServerStr, value);
			}
		}

		
		/// <summary>
		/// String property to get or set SMTP Username
		/// </summary>
		public string SMTPUser
		{
			get
			{
				return GetValue(RegSMTPUserStr);
			}
			set
			{
				SetValue(RegSMTPUserStr, value);
			}
		}

		
		/// <summary>
		/// String property to get or set SMTP Password
		/// </summary>
		public string SMTPPassword
		{
			get
			{
				return GetValue(RegSMTPPwdStr);
			}
			set
			{
				SetValue(RegSMTPPwdStr, value);
			}
		}

		/// <summary>
		/// String property to get or set Defaut From Address
		/// </summary>
		public string DefaultFromAddress
		{
			get
			{
				return GetValue(DefFromAddrStr);
			}
			set
			{
				SetValue(DefFromAddrStr, value);
			}
		}


		/// <summary>
		/// Integer property to get or set the number of messages sent
		/// This is in evalution version
		/// </summary>
		public int EmailSent
		{
			// The count is stored encrypted under HKEY_CLASSES_ROOT as 'V' followed by the decimal
			// number, so 42 is stored as the encryption of "V42". Any failure, whether a missing
			// value, bad base64, a failed decryption or a non-number, reads as 0.
			get
			{
				int retvalue;
				
				try
				{
					QuickRegistry qr = new QuickRegistry();
					qr.CreateKey("HKEY_CLASSES_ROOT", RegbaseEvalution);
					string val = (string) qr.GetValue(RegEmailSent);
					if (val == null)
					{
						val = "";
					}

					Utils.Encryption.TrilpleDES td = new Utils.Encryption.TrilpleDES();
					val = td.Decrypt(val);
					// Drops the one-character prefix added by the setter; the prefix itself is not
					// checked.
					val = val.Remove(0, 1);
					retvalue = int.Parse(val);
				}
				catch (Exception)
				{
					retvalue = 0;
				}

				return retvalue;
				
			}
			set
			{
				char firstChar = 'V';
			
				// Prefix and encryption must match the getter, which removes exactly one leading
				// character before parsing.
				string str = value.ToString().Insert (0, firstChar.ToString());

				Utils.Encryption.TrilpleDES td = new Utils.Encryption.TrilpleDES();
				str = td.Encrypt(str);
			
				QuickRegistry qr = new QuickRegistry();
				qr.CreateKey("HKEY_CLASSES_ROOT", RegbaseEvalution);
				qr.SetValue(RegEmailSent, str);
			
			}
		}
		#endregion

	}
}

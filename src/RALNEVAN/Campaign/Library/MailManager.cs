using System;
using System.Web.Mail;

namespace RALNEVAN.Campaign.Library
{
	/// <summary>
	/// Summary description for MailManager.
	/// </summary>
	public class MailManager
	{

		/// <summary>
		/// Sends a email message to a comma separated list of users.
		/// </summary>
		/// <returns>True if message sent successfully else false.</returns>
		public static bool SendToAll(string fromAddress, string toAddress, string subject, string bodytype, string body, string attachments)
		{
			string []strAddress = toAddress.Split(new char[] {';',','}, StringSplitOptions.RemoveEmptyEntries);
			foreach (string str in strAddress)
			{
				// Stops at the first failed send: recipients before it have already been mailed
				// and those after it are skipped.
				if (SendEmail(fromAddress, str, subject, bodytype, body, attachments) == false)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Sends one message per row. Every "[ColumnName]" in the body and subject is replaced by
		/// that row's value, and the ToField column gives the recipient.
		/// </summary>
		public static bool SendToAllFromDB(string fromAddress, string subject, string bodytype, string body, string attachments, System.Data.DataTable dtTable, string ToField)
		{
			string strbody;
			string strSubject;
			foreach(System.Data.DataRow row in dtTable.Rows)
			{
				// Reset from the template for each row, so one row's values never carry over into
				// the next.
				strbody = body;
				strSubject = subject;
				foreach (System.Data.DataColumn col in dtTable.Columns)
				{
					strbody = strbody.Replace("[" + col.ColumnName + "]" , row[col].ToString());
					strSubject = strSubject.Replace("[" + col.ColumnName + "]" , row[col].ToString());
				}
				if (SendEmail(fromAddress, row[ToField].ToString(), strSubject, bodytype, strbody, attachments) == false)
					return false;
			}
			return true;
		}


		/// <summary>
		/// Sends a email message to a single user.
		/// </summary>
		/// <returns>True if message sent successfully else false.</returns>
		public static bool SendEmail(string from ,string to, string sub, string bodytype, string body, string attachments)
		{
			// Constructing MIL message parameters
			MailMessage oMailMessage = new MailMessage();
			if (bodytype == "html")
			{
				oMailMessage.BodyFormat  = System.Web.Mail.MailFormat.Html;
			}
			else
			{
				oMailMessage.BodyFormat = System.Web.Mail.MailFormat.Text;
			}

			string []strAttachments;
			oMailMessage.From = from;
			oMailMessage.To = to;
			oMailMessage.Subject = sub;
			oMailMessage.Body = body;

			try
			{
				// A null attachments string throws here and is caught below, so the send returns
				// false. Otherwise the list is split on ';' into file paths.
				if (attachments.Trim().Length > 0)
				{
					strAttachments = attachments.Split(';');
					foreach (string f in strAttachments)
					{
						oMailMessage.Attachments.Add(new MailAttachment(f));
					}
				}

				// Server and credentials are read from the registry on every send, so changed
				// settings apply to the next message.
				RALNEVANRegistry ralnevanReg = new RALNEVANRegistry();

				oMailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate","1");
				oMailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername",ralnevanReg.SMTPUser);
				oMailMessage.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword",ralnevanReg.SMTPPassword);   

				// Specify SMTP server parameter to gateway email through
				SmtpMail.SmtpServer = ralnevanReg.SMTPServer;
				// SmtpServer is a static setting shared by everything in the process that sends
				// through SmtpMail.
				SmtpMail.Send(oMailMessage);
				return true;

			}
			catch (Exception E)
			{
				Utils.Log.Application.Exception(E, "Mail Send Error");
				// The inner exception is logged as a separate entry because it may hold the
				// underlying cause.
				if (E.InnerException != null)
					Utils.Log.Application.Exception(E.InnerException, "Mail Send Error");
				return false;
			}

		}

	}
}

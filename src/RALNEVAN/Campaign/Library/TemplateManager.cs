using System;
using System.IO;
using System.Xml;

namespace RALNEVAN.Campaign.Library
{
	/// <summary>
	/// Holds the fields of one mail template and reads or writes them as an XML file.
	/// </summary>
	public class TemplateManager
	{
		public string FromAddress { get; set; } = "";
		public string ToAddress { get; set; } = "";
		public string Subject { get; set; } = "";
		public string Body { get; set; } = "";
		public string BodyType { get; set; } = "";
		public string Attachments { get; set; } = "";
		public string DBType { get; set; } = "";
		public string DBInfo { get; set; } = "";

		public TemplateManager()
		{
		}

		/// <summary>
		/// Loads the template file at path; an empty file gives a template whose fields are all "".
		/// </summary>
		public TemplateManager(string path)
		{
			if (new FileInfo(path).Length == 0)
				return;

			XmlDocument doc = new XmlDocument();
			doc.PreserveWhitespace = true;
			doc.Load(path);
			XmlElement root = doc.DocumentElement;
			FromAddress = root["FromAddress"].InnerText;
			ToAddress = root["ToAddress"].InnerText;
			Subject = root["Subject"].InnerText;
			Body = root["Body"].InnerText;
			BodyType = root["BodyType"].InnerText;
			Attachments = root["Attachments"].InnerText;
			DBType = root["DBType"].InnerText;
			DBInfo = root["DBInfo"].InnerText;
		}

		/// <summary>
		/// Writes all the fields to the template file at path.
		/// </summary>
		public void SaveFile(string path)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.NewLineHandling = NewLineHandling.Entitize;
			using (XmlWriter writer = XmlWriter.Create(path, settings))
			{
				writer.WriteStartElement("Template");
				writer.WriteElementString("FromAddress", FromAddress);
				writer.WriteElementString("ToAddress", ToAddress);
				writer.WriteElementString("Subject", Subject);
				writer.WriteElementString("Body", Body);
				writer.WriteElementString("BodyType", BodyType);
				writer.WriteElementString("Attachments", Attachments);
				writer.WriteElementString("DBType", DBType);
				writer.WriteElementString("DBInfo", DBInfo);
				writer.WriteEndElement();
			}
		}
	}
}

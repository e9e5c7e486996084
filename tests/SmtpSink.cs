using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RALNEVAN.Campaign.Tests
{
	/// <summary>
	/// A small SMTP server on port 25 for the tests: it accepts every command and keeps the data
	/// of each message as it arrived. (netDumbster drops messages of more than one MIME part under Mono.)
	/// </summary>
	public class SmtpSink : IDisposable
	{
		public ArrayList Messages = ArrayList.Synchronized(new ArrayList());
		private TcpListener Listener = new TcpListener(IPAddress.Any, 25);

		public SmtpSink()
		{
			Listener.Start();
			Thread worker = new Thread(Serve);
			worker.IsBackground = true;
			worker.Start();
		}

		private void Serve()
		{
			try
			{
				while (true)
				{
					using (TcpClient client = Listener.AcceptTcpClient())
					{
						StreamReader reader = new StreamReader(client.GetStream());
						StreamWriter writer = new StreamWriter(client.GetStream());
						writer.AutoFlush = true;
						writer.Write("220 localhost\r\n");
						string line;
						while ((line = reader.ReadLine()) != null && line != "QUIT")
						{
							if (line == "DATA")
							{
								writer.Write("354 End data with <CRLF>.<CRLF>\r\n");
								StringBuilder data = new StringBuilder();
								while ((line = reader.ReadLine()) != ".")
									data.Append(line).Append("\n");
								Messages.Add(data.ToString());
							}
							writer.Write("250 OK\r\n");
						}
						writer.Write("221 Bye\r\n");
					}
				}
			}
			catch (SocketException)
			{
				// The listener was stopped.
			}
		}

		public void Dispose()
		{
			Listener.Stop();
		}
	}
}

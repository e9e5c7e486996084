using System;
using System.Windows.Forms;
using RALNEVAN.Campaign;
using RALNEVAN.Campaign.Library;

namespace Example
{
	/// <summary>
	/// Saves a mail as a template, opens it again and sends it, as the program does.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			// Six arguments are required because args[0] to args[5] are all read below.
			if (args.Length < 6)
			{
				Console.WriteLine("usage: Example.exe <templates-folder> <smtp-server> <from> <to-list> <subject> <body>");
				return 1;
			}

			Utils.Log.Application.LogApplicationStart();
			// This exits before any setting or template is written when another instance is
			// running.
			if (Processes.RunningInstance() != null)
			{
				Console.WriteLine("Another instance of " + Constants.ProductName + " is running.");
				return 1;
			}

			// These setters persist in the registry, and later sends read the SMTP server and
			// sender from there.
			RALNEVANRegistry ralnevanReg = new RALNEVANRegistry();
			ralnevanReg.SMTPServer = args[1];
			ralnevanReg.DefaultFromAddress = args[2];

			MailTemplateManager mtm = new MailTemplateManager(args[0]);
			TreeView tv = new TreeView();
			mtm.FillTreeView(ref tv);
			// The root is selected, so the template is saved at the top of the library.
			tv.SelectedNode = tv.Nodes[0];
			mtm.SaveTemplateAs(ref tv, "Welcome", "", ralnevanReg.DefaultFromAddress, args[3], args[4], "text", args[5], "", "", "");

			// A fresh manager and tree reread the folder, so the template is opened from disk.
			mtm = new MailTemplateManager(args[0]);
			tv = new TreeView();
			mtm.FillTreeView(ref tv);
			// Only top-level nodes are searched. If none is named Welcome, nothing is selected.
			foreach (TreeNode tn in tv.Nodes[0].Nodes)
			{
				if (tn.Text == "Welcome")
					tv.SelectedNode = tn;
			}
			TemplateManager tm = mtm.OpenTemplate(ref tv);

			if (MailManager.SendToAll(tm.FromAddress, tm.ToAddress, tm.Subject, tm.BodyType, tm.Body, tm.Attachments))
				Console.WriteLine(Messages.EmailSentSimpleMode);
			else
				Console.WriteLine(Messages.EmailFailSimpleMode);

			Utils.Log.Application.LogApplicationEnd();
			// A failed send still returns 0. Only bad usage or a running instance returns 1.
			return 0;
		}
	}
}

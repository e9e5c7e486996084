using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace RALNEVAN.Campaign.Library
{
	/// <summary>
	/// Summary description for MailTemplateManager.
	/// </summary>
	public class MailTemplateManager
	{
		/// <summary>
		/// Only a default; the constructor always replaces it.
		/// </summary>
		private string BasePath = "C:\\Templates";
		private string MailTemplatePath = "\\MailTemplates";
		private string PathToTemplate = "";
		private string DirTag = "DIR";
		private string FileTag = "FILE";
		private char TagSeparator = ',';
		private string OpenedTemplate = "";
		ArrayList tns = new ArrayList();

		/// <summary>
		/// Creates the base folder and its MailTemplates subfolder if they are missing. All
		/// templates live under BasePath\MailTemplates.
		/// </summary>
		public MailTemplateManager(string BasePath)
		{
			this.BasePath = BasePath;
			Directory.CreateDirectory(this.BasePath);
			Directory.CreateDirectory(this.BasePath + MailTemplatePath);
			PathToTemplate = this.BasePath + MailTemplatePath;
		}

		public void FillTreeView(ref TreeView tview)
		{
			TreeNode tvnBase = tview.Nodes.Add("My Templates");
			// Every node's Tag is "KIND,path", where KIND is DIR or FILE. A path may contain
			// commas, so readers split only at the first one.
			tvnBase.Tag = DirTag + TagSeparator + PathToTemplate;
			AddDirectoryToTreeNode(PathToTemplate, ref tvnBase);
		}

		/// <summary>
		/// Walks the folders depth-first and adds a level's subfolders before its files. Folders
		/// use image 0, or 1 when selected; files use image 2 for both.
		/// </summary>
		private void AddDirectoryToTreeNode(string currdir, ref TreeNode tnode) 
		{ 
			foreach (string directoryName in Directory.GetDirectories(currdir)) 
			{
				FileInfo di = new FileInfo(directoryName);
				TreeNode tn = new TreeNode(di.Name, 0, 1);
				tn.Tag = DirTag + TagSeparator + directoryName;
				tnode.Nodes.Add(tn);
				AddDirectoryToTreeNode(directoryName, ref tn); 
			}

			foreach (string fileName in Directory.GetFiles(currdir))
			{
				FileInfo fi = new FileInfo(fileName);
				TreeNode tnf = new TreeNode(fi.Name, 2, 2);
				tnf.Tag = FileTag + TagSeparator + fileName;
				tnode.Nodes.Add(tnf);
			} 
		}

		public bool IsDirectory(TreeNode tnode)
		{
			string tag = tnode.Tag.ToString();
			// Only the first part is compared, so splitting on every comma does no harm here.
			string [] tagparts = tag.Split(TagSeparator);
			if (tagparts[0] == DirTag)
				return true;
			else
				return false;
		}

		/// <summary>
		/// For a file node, returns its TemplateManager and records it as the open template. For a
		/// folder node, expands the folder and returns null.
		/// </summary>
		public TemplateManager OpenTemplate(ref TreeView tview)
		{
			string tag = tview.SelectedNode.Tag.ToString();
			string [] tagparts = tag.Split(new char[] {TagSeparator}, 2);
			if (tagparts[0] == FileTag)
			{
				OpenedTemplate = tagparts[1];
				TemplateManager tm = new TemplateManager(tagparts[1]);
				return tm;
			}
			tview.SelectedNode.ExpandAll();
			return null;
		}

		public bool SaveTemplateAs(ref TreeView tview,
			string fname, string templatetext, string from, string to, string subject, string bodytype, string body, string attachment, string dbtype, string dbinfo)
		{
			// Only an exact empty string is refused; a name of spaces gets through.
			if (fname == "")
				return false;

			TreeNode tnParent = null;

			string fullpath = ReturnFileName(ref tview, fname, ref tnParent);

			OpenedTemplate = fullpath;
			TemplateManager tm = new TemplateManager();
			tm.FromAddress = from;
			tm.ToAddress = to;
			tm.Subject = subject;
			tm.Body = body;
			tm.BodyType = bodytype;
			tm.Attachments = attachment;
			tm.DBType = dbtype;
			tm.DBInfo = dbinfo;
			// The template is written before its tree node is added, and there is no existence
			// check here, unlike NewTemplate.
			tm.SaveFile(OpenedTemplate);

			TreeNode tn = new TreeNode(fname, 2, 2);
			tn.Tag = FileTag + TagSeparator + fullpath;
			tnParent.Nodes.Add(tn);
			tview.SelectedNode = tn;
			return true;
		}

		/// <summary>
		/// Writes over the open template; returns false if nothing has been opened or created yet.
		/// </summary>
		public bool SaveTemplate(string templatetext, string from, string to, string subject, string bodytype, string body, string attachment, string dbtype, string dbinfo)
		{
			if (OpenedTemplate == "")
				return false;

			TemplateManager tm = new TemplateManager();
			tm.FromAddress = from;
			tm.ToAddress = to;
			tm.Subject = subject;
			tm.Body = body;
			tm.BodyType = bodytype;
			tm.Attachments = attachment;
			tm.DBType = dbtype;
			tm.DBInfo = dbinfo;
			tm.SaveFile(OpenedTemplate);
			return true;
		}

		/// <summary>
		/// With a file selected, the name is placed beside that file in its parent folder; with a
		/// folder selected, it is placed inside it. Example: selected "R\A\x" and name "y" both
		/// give "R\A\y".
		/// </summary>
		public string ReturnFileName(ref TreeView tview, string fname, ref TreeNode tnParent)
		{
			string tag = tview.SelectedNode.Tag.ToString();
			string [] tagparts = tag.Split(new char[] {TagSeparator}, 2);
			string fullpath;

			if (tagparts[0] == FileTag)
			{
				tnParent = tview.SelectedNode.Parent;
				string parentTag = tview.SelectedNode.Parent.Tag.ToString();
				fullpath = parentTag.Split(new char[] {TagSeparator}, 2)[1]
					+ "\\" + fname;
			}
			else
			{
				tnParent = tview.SelectedNode;
				fullpath = tagparts[1]
					+ "\\" + fname;
			}
			return fullpath;
		}

		public bool NewTemplate(ref TreeView tview, string fname)
		{
			// A blank name is treated as a cancel: nothing is created, but true is returned.
			if (fname.Trim().Length == 0)
				return true;

			TreeNode tnParent = null;

			string fullpath = ReturnFileName(ref tview, fname, ref tnParent);
			// Both kinds are checked, so a template and a folder can never share a name in the
			// same place.
			if (Directory.Exists(fullpath))
			{
				MessageBox.Show(Messages.FolderExists, Messages.Title);
				return false;
			}
			if (File.Exists(fullpath))
			{
				MessageBox.Show(Messages.TemplateExists, Messages.Title);
				return false;
			}

			// Creates an empty file and makes it the open template, so a later SaveTemplate writes
			// to it.
			StreamWriter sw = File.CreateText(fullpath);
			sw.Close();
			OpenedTemplate = fullpath;

			TreeNode tn = new TreeNode(fname, 2, 2);
			tn.Tag = FileTag + TagSeparator + fullpath;
			tnParent.Nodes.Add(tn);
			tview.SelectedNode = tn;
			return true;
		}

		public bool NewFolder(ref TreeView tview, string fname)
		{
			if (fname.Trim().Length == 0)
				return true;

			TreeNode tnParent = null;
			string fullpath = ReturnFileName(ref tview, fname, ref tnParent);
			if (Directory.Exists(fullpath))
			{
				MessageBox.Show(Messages.FolderExists, Messages.Title);
				return false;
			}
			if (File.Exists(fullpath))
			{
				MessageBox.Show(Messages.TemplateExists, Messages.Title);
				return false;
			}
			Directory.CreateDirectory(fullpath);

			DirectoryInfo di = new DirectoryInfo(fullpath);
			TreeNode tn = new TreeNode(di.Name, 0, 1);
			tn.Tag = DirTag + TagSeparator + fullpath;
			tnParent.Nodes.Add(tn);
			tnParent.ExpandAll();
			tview.SelectedNode = tn;
			return true;
		}

		/// <summary>
		/// Returns the path relative to the template root. Example: root "C:\T\MailTemplates" and
		/// open "C:\T\MailTemplates\A\x" give "\A\x".
		/// </summary>
		public string GetCurrentFilePath()
		{
			if (OpenedTemplate == "")
				return "";
			return OpenedTemplate.Replace(PathToTemplate, "");
		}

		/// <summary>
		/// File nodes are only queued in tns during the walk and are removed from the tree
		/// afterwards.
		/// </summary>
		public void Delete(ref TreeView tview)
		{
			RemoveDirectoryFromTreeNode(tview.SelectedNode);
			foreach (TreeNode tn in tns)
			{
				tn.Remove();
			}
			tns.Clear();
		}

		/// <summary>
		/// Deletes depth-first, so each folder is already empty when Directory.Delete, which is not
		/// recursive, reaches it. Files go from disk at once, and their nodes are queued in tns.
		/// </summary>
		public void RemoveDirectoryFromTreeNode(TreeNode tnode)
		{
			string tag = tnode.Tag.ToString();
			if (tag.Split(TagSeparator)[0] == DirTag)
			{
				// Loops over a copy, because removing child nodes changes tnode.Nodes during the
				// loop.
				foreach (TreeNode tn in new ArrayList(tnode.Nodes))
				{
					if (tn != null)
					{
						RemoveDirectoryFromTreeNode(tn);
					}
				}
				foreach (TreeNode tn in tns)
				{
					tn.Remove();
				}
				tns.Clear();
				// The root node has no parent, so its folder and node are kept and only its
				// contents are deleted.
				if (tnode.Parent != null)
				{
					Directory.Delete(tnode.Tag.ToString().Split(new char[] {TagSeparator}, 2)[1]);
					tnode.Remove();
				}
			}
			else
			{
				File.Delete(tnode.Tag.ToString().Split(new char[] {TagSeparator}, 2)[1]);
				tns.Add(tnode);
			}
		}

	}
}

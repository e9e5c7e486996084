using System;
using System.IO;
using System.Windows.Forms;
using RALNEVAN.Campaign.Library;
using Xunit;

namespace RALNEVAN.Campaign.Tests
{
	/// <summary>
	/// The template library and templates saved and opened through MailTemplateManager.
	/// </summary>
	public class MailTemplateManagerTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets its own folder, and Dispose removes it with everything inside.
		/// </summary>
		private string BasePath = Path.Combine(Path.GetTempPath(), "mtm" + Guid.NewGuid().ToString("N"));
		private string Templates;

		public MailTemplateManagerTests()
		{
			// Templates are kept in MailTemplates under the base path given to the manager.
			Templates = Path.Combine(BasePath, "MailTemplates");
		}

		public void Dispose()
		{
			Directory.Delete(BasePath, true);
		}

		private TreeView Filled(MailTemplateManager mtm)
		{
			TreeView tv = new TreeView();
			mtm.FillTreeView(ref tv);
			// With the root selected, new folders and templates go at the top level.
			tv.SelectedNode = tv.Nodes[0];
			return tv;
		}

		[Fact]
		public void LibraryShowsCreatesAndDeletesFoldersAndTemplates()
		{
			Directory.CreateDirectory(Path.Combine(Templates, "A", "B"));
			File.WriteAllText(Path.Combine(Templates, "A", "B", "t1"), "");
			Directory.CreateDirectory(Path.Combine(Templates, "A", "C"));
			File.WriteAllText(Path.Combine(Templates, "A", "C", "t1"), "");
			File.WriteAllText(Path.Combine(Templates, "t0"), "");
			MailTemplateManager mtm = new MailTemplateManager(BasePath);
			TreeView tv = Filled(mtm);

			TreeNode root = tv.Nodes[0];
			Assert.Equal("My Templates", root.Text);
			Assert.Equal(new[] { "A", "t0" }, new[] { root.Nodes[0].Text, root.Nodes[1].Text });
			// Both B and C hold a t1, and the path taken here is A, B, t1.
			Assert.Equal("t1", root.Nodes[0].Nodes[0].Nodes[0].Text);
			Assert.True(mtm.IsDirectory(root.Nodes[0]));
			Assert.False(mtm.IsDirectory(root.Nodes[1]));

			// NewFolder selects the new folder, so the templates that follow are created inside
			// it.
			Assert.True(mtm.NewFolder(ref tv, "New"));
			Assert.True(Directory.Exists(Path.Combine(Templates, "New")));
			Assert.Equal("New", tv.SelectedNode.Text);
			Assert.True(mtm.NewTemplate(ref tv, "n1"));
			Assert.Equal("", File.ReadAllText(Path.Combine(Templates, "New", "n1")));
			Assert.Equal("n1", tv.SelectedNode.Text);
			// With a template selected, the new one goes beside it in the same folder, so the
			// folder holds 2.
			Assert.True(mtm.NewTemplate(ref tv, "n2"));
			Assert.True(File.Exists(Path.Combine(Templates, "New", "n2")));
			Assert.Equal(2, tv.SelectedNode.Parent.Nodes.Count);
			// A blank name still returns true but creates nothing, so the entry count stays 2.
			Assert.True(mtm.NewFolder(ref tv, " "));
			Assert.Equal(2, Directory.GetFileSystemEntries(Path.Combine(Templates, "New")).Length);

			tv.SelectedNode = root.Nodes[1];
			mtm.Delete(ref tv);
			Assert.False(File.Exists(Path.Combine(Templates, "t0")));
			tv.SelectedNode = root.Nodes[0];
			// Deleting a folder also removes its subfolders and templates.
			mtm.Delete(ref tv);
			Assert.False(Directory.Exists(Path.Combine(Templates, "A")));
			Assert.Equal(new[] { "New" }, new[] { root.Nodes[0].Text });
			Assert.Single(root.Nodes);
		}

		[Fact]
		public void SavedTemplateOpensWithTheSameFields()
		{
			// The CRLF, the lone LF and the & check that the body survives the round trip
			// unchanged.
			string body = "<html>\r\n<b>Tom & Jerry</b>\n</html>";
			MailTemplateManager mtm = new MailTemplateManager(BasePath);
			TreeView tv = Filled(mtm);
			mtm.NewFolder(ref tv, "F,G");
			// The arguments are name, "", from, to, subject, body type, body, attachments, DBType
			// and DBInfo.
			Assert.True(mtm.SaveTemplateAs(ref tv, "T", "", "me@example.org", "a@example.org;b@example.org", "Hi", "html", body, "a.txt", "SQL", "Server=db"));

			mtm = new MailTemplateManager(BasePath);
			tv = Filled(mtm);
			// Opening with the root selected returns null.
			Assert.Null(mtm.OpenTemplate(ref tv));
			tv.SelectedNode = tv.Nodes[0].Nodes[0].Nodes[0];
			TemplateManager tm = mtm.OpenTemplate(ref tv);
			Assert.Equal(new[] { "me@example.org", "a@example.org;b@example.org", "Hi", "html", body, "a.txt", "SQL", "Server=db" },
				new[] { tm.FromAddress, tm.ToAddress, tm.Subject, tm.BodyType, tm.Body, tm.Attachments, tm.DBType, tm.DBInfo });
			// Slashes are normalized and trimmed so the check holds for either separator.
			Assert.Equal(Path.Combine("F,G", "T"), mtm.GetCurrentFilePath().Replace('\\', '/').Trim('/'));

			// SaveTemplate takes no name and overwrites the template last opened.
			Assert.True(mtm.SaveTemplate("", "you@example.org", "c@example.org", "Bye", "text", "plain", "", "", ""));
			tm = mtm.OpenTemplate(ref tv);
			Assert.Equal(new[] { "you@example.org", "c@example.org", "Bye", "text", "plain", "", "", "" },
				new[] { tm.FromAddress, tm.ToAddress, tm.Subject, tm.BodyType, tm.Body, tm.Attachments, tm.DBType, tm.DBInfo });

			mtm.NewTemplate(ref tv, "Empty");
			tm = mtm.OpenTemplate(ref tv);
			// An empty file opens with every field as "".
			Assert.Equal("", tm.FromAddress + tm.ToAddress + tm.Subject + tm.BodyType + tm.Body + tm.Attachments + tm.DBType + tm.DBInfo);
		}

		[Fact]
		public void ExistingNameIsRefusedWithAMessage()
		{
			MailTemplateManager mtm = new MailTemplateManager(BasePath);
			TreeView tv = Filled(mtm);
			mtm.NewFolder(ref tv, "F");
			tv.SelectedNode = tv.Nodes[0];
			mtm.NewTemplate(ref tv, "T");
			tv.SelectedNode = tv.Nodes[0];

			// A MessageBox blocks the call, but this timer still ticks in its message loop and
			// closes the box. closed counts one box per refusal.
			Timer closer = new Timer();
			closer.Interval = 200;
			int closed = 0;
			closer.Tick += delegate
			{
				if (System.Windows.Forms.Application.OpenForms.Count > 0)
				{
					Form box = System.Windows.Forms.Application.OpenForms[0];
					Assert.Equal(Messages.Title, box.Text);
					box.Close();
					closed++;
				}
			};
			closer.Start();
			// A name already taken by a folder is refused for a template, and likewise the
			// reverse.
			Assert.False(mtm.NewTemplate(ref tv, "F"));
			Assert.False(mtm.NewFolder(ref tv, "T"));
			closer.Stop();
			Assert.Equal(2, closed);
			// The root still holds only F and T.
			Assert.Equal(2, tv.Nodes[0].Nodes.Count);
		}
	}
}

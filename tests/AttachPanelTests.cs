/*
 * Builds real AttachPanel controls from unique made-up paths and checks link order, wrapping,
 * removal, clearing, the events each link raises and the icon a new link gets. Each test first
 * makes its paths with Files, then a panel through Panel, and inspects the AttachLink children
 * returned by Links alongside the panel's indexer and LinkCount.
 */
namespace QuaviLor.Tests
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Windows.Forms;
	using QuaviLor.Classes;
	using QuaviLor.Prospect.UI.Controls.AttachPanel;
	using Xunit;

	/// <summary>
	/// Each job of AttachPanel and AttachLink, through a real panel.
	/// The paths need not exist: AttachLink only uses their file names.
	/// </summary>
	public class AttachPanelTests
	{
		/// <summary>
		/// Every generated path lies in this folder, so a path such as unknown.txt here can match
		/// no link added by a test.
		/// </summary>
		private static readonly string strDir = Path.Combine(Path.GetTempPath(), "quavilor-tests");

		private static string[] Files(params string[] names)
		{
			// Eight hex digits from a new GUID are prefixed to each name, so one call's paths
			// differ from other tests' and from files already in the temp folder.
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			return names.Select(n => Path.Combine(strDir, tag + n)).ToArray();
		}

		private static AttachPanel Panel(int width, string[] filenames)
		{
			AttachPanel panel = new AttachPanel();
			// The width is set before AddLabels, so the links are laid out against it as they are
			// added.
			panel.Width = width;
			panel.AddLabels(filenames);
			return panel;
		}

		private static AttachLink[] Links(AttachPanel panel)
		{
			// Reading the child controls checks what the panel actually holds, apart from
			// LinkCount and the indexer.
			return panel.Controls.OfType<AttachLink>().ToArray();
		}

		[Fact]
		public void AddLabelsMakesOneLinkPerFilenameInOrder()
		{
			string[] files = Files("a.txt", "b.pdf");
			AttachPanel panel = Panel(1000, files);

			Assert.Equal(2, panel.LinkCount);
			for (int i = 0; i < files.Length; i++)
			{
				Assert.Equal(Path.GetFileName(files[i]), panel[i].Text);
				Assert.Equal(files[i], panel[i].Filename);
			}
			// At width 1000 all links fit on one row, so the panel is exactly one link tall; null
			// or empty input gives height zero.
			Assert.Equal(Links(panel)[0].Height, panel.Height);

			Assert.Equal(0, Panel(1000, null).Height);
			Assert.Equal(0, Panel(1000, new string[0]).Height);
		}

		[Fact]
		public void LinksWrapToThePanelWidthAndBack()
		{
			AttachPanel panel = Panel(1000, Files("1.txt", "2.txt", "3.txt"));
			AttachLink[] links = Links(panel);

			// One pixel wider than the first two links, so the third cannot fit and drops to a
			// second row at the first row's height.
			panel.Width = links[0].Width + links[1].Width + 1;
			Assert.Equal(new[] { 0, 0, links[1].Height }, links.Select(l => l.Top));
			Assert.Equal(new[] { 0, links[0].Width, 0 }, links.Select(l => l.Left));
			Assert.Equal(links[2].Top + links[2].Height, panel.Height);

			panel.Width = 1000;
			Assert.All(links, l => Assert.Equal(0, l.Top));
			Assert.Equal(links[0].Width + links[1].Width, links[2].Left);
			Assert.Equal(links[2].Height, panel.Height);
		}

		[Fact]
		public void RemoveLinkRemovesTheFirstMatchAndReflows()
		{
			string[] files = Files("a.txt", "b.txt", "c.txt");
			// files[1] is added twice; only its first link should go, and the unknown path should
			// remove nothing.
			AttachPanel panel = Panel(1000, new[] { files[0], files[1], files[2], files[1] });
			int leftOfFirstB = Links(panel)[1].Left;

			panel.RemoveLink(Path.Combine(strDir, "unknown.txt"));
			Assert.Equal(4, panel.LinkCount);

			panel.RemoveLink(files[1]);
			Assert.Equal(3, panel.LinkCount);
			Assert.Equal(new[] { files[0], files[2], files[1] }, Enumerable.Range(0, 3).Select(i => panel[i].Filename));
			// The c link that moves into slot 1 now starts where the first b link started, right
			// after a.
			Assert.Equal(leftOfFirstB, Links(panel)[1].Left);
		}

		[Fact]
		public void ClearLabelsLeavesNoLinks()
		{
			AttachPanel panel = Panel(1000, Files("a.txt", "b.txt"));

			panel.ClearLabels();

			Assert.Equal(0, panel.LinkCount);
			Assert.Empty(Links(panel));
			Assert.Equal(0, panel.Height);
		}

		[Fact]
		public void ClickingALinkRaisesThePanelsClickedWithTheFullPath()
		{
			string[] files = Files("a.txt", "b.txt");
			AttachPanel panel = Panel(1000, files);
			string clicked = null;
			panel.AttachLinkClicked += f => clicked = f;

			// OnLinkClicked is protected, so reflection fires it without a window; the second link
			// is used to show its own full path is passed on.
			LinkLabel label = Links(panel)[1].Controls.OfType<LinkLabel>().Single();
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[0]) });

			Assert.Equal(files[1], clicked);
		}

		[Fact]
		public void MenuItemsRaiseThePanelsOpenedSavedAndDeleted()
		{
			string[] files = Files("a.txt", "b.txt");
			AttachPanel panel = Panel(1000, files);
			string raised = "";
			panel.AttachLinkOpened += f => raised += "Opened " + f + ";";
			panel.AttachLinkSaved += f => raised += "Saved " + f + ";";
			panel.AttachLinkDeleted += f => raised += "Deleted " + f + ";";

			AttachLink link = Links(panel)[1];
			// The link and its label share one menu, so right-clicking either shows the same
			// items.
			Assert.Same(link.ContextMenuStrip, link.Controls.OfType<LinkLabel>().Single().ContextMenuStrip);
			foreach (ToolStripItem item in link.ContextMenuStrip.Items)
			{
				item.PerformClick();
			}

			// Events come in menu item order, each with the second link's full path.
			Assert.Equal("Opened " + files[1] + ";Saved " + files[1] + ";Deleted " + files[1] + ";", raised);
		}

		[Fact]
		public void NewLinkHasASmallIconAndLeavesNoTemporaryFile()
		{
			string file = Files("report.pdf")[0];
			// Any .pdf left in the temp folder by creating the link would make the later listing
			// differ from this one.
			string[] before = Directory.GetFiles(Path.GetTempPath(), "*.pdf");

			AttachLink link = new AttachLink(file);

			Assert.Equal((int)IconSize.Small, link.Icon.Width);
			Assert.Equal((int)IconSize.Small, link.Icon.Height);
			Assert.Equal(before, Directory.GetFiles(Path.GetTempPath(), "*.pdf"));

			// An attachment that already lies in the temp folder is left as it was
			string inTemp = Path.Combine(Path.GetTempPath(), Path.GetFileName(file));
			File.WriteAllText(inTemp, "attachment");
			new AttachLink(inTemp);
			Assert.Equal("attachment", File.ReadAllText(inTemp));
			// The test removes the file it wrote, so later runs start from the same temp folder
			// contents.
			File.Delete(inTemp);
		}
	}
}

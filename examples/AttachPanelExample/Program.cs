namespace AttachPanelExample
{
	using System;
	using System.Windows.Forms;
	using QuaviLor.Prospect.UI.Controls.AttachPanel;

	/// <summary>
	/// Shows the files named on the command line in an AttachPanel and writes what it raises
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Form form = new Form();
			form.Text = "AttachPanel";
			AttachPanel panel = new AttachPanel();
			panel.Dock = DockStyle.Top;
			form.Controls.Add(panel);
			panel.AddLabels(args);

			for (int i = 0; i < panel.LinkCount; i++)
			{
				Console.WriteLine(panel[i].Text + " " + panel[i].Filename);
			}

			panel.AttachLinkClicked += f => Console.WriteLine("Clicked " + f);
			panel.AttachLinkOpened += f => Console.WriteLine("Opened " + f);
			panel.AttachLinkSaved += f => Console.WriteLine("Saved " + f);
			panel.AttachLinkDeleted += f =>
			{
				Console.WriteLine("Deleted " + f);
				panel.RemoveLink(f);
			};

			Application.Run(form);
		}
	}
}

namespace QuaviLor.Prospect.UI.Controls.AttachPanel
{
	using System;
	using System.Drawing;
	using System.Linq;
	using System.Collections;
	using System.Windows.Forms;
	using System.IO;
	using System.Reflection;

    /// <summary>
    /// AttachLink Control
    /// </summary>
    public class AttachLink : Control
    {
        public Icon Icon { get => icoIcon; }

        /// <summary>
        /// Gets the text for this Attachment (just the filename)
        /// </summary>
        public string Text { get => strText; }

        /// <summary>
        /// Gets the full filename for this Attachment
        /// </summary>
        public string Filename { get => strFilename; }


        private Bitmap bmpOpen = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaviLor.Dashboard.EmailChecker.Images.open.bmp"));
        private Bitmap bmpSave = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaviLor.Dashboard.EmailChecker.Images.save.bmp"));
        private Bitmap bmpDelete = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("QuaviLor.Dashboard.EmailChecker.Images.delete.bmp"));
        private LinkLabel label = new LinkLabel();
        private string strText = "";
        private string strFilename = "";
        private Icon icoIcon = null;

        /// <summary>
        /// AttachLinkClicked gets raised whenever the link text is clicked in the control
        /// </summary>
        public event AttachLinkClickedHandler AttachLinkClicked;

        /// <summary>
        /// AttachLinkDeleted gets raised to determine whether the filename passed as a parameter should really be deleted
        /// </summary>
        public event AttachLinkDeletedHandler AttachLinkDeleted;

        /// <summary>
        /// AttachLinkOpened gets raised to determine whether the filename passed as a parameter should really be opened
        /// </summary>
        public event AttachLinkOpenedHandler AttachLinkOpened;

        /// <summary>
        /// AttachLinkSaved gets raised to determine whether the filename passed as a parameter should really be saved
        /// </summary>
        public event AttachLinkSavedHandler AttachLinkSaved;

        /// <summary>
        /// Default constructor
        /// </summary>
        public AttachLink()
        {
        }

        /// <summary>
        /// Overloaded Constructor with the filename as passed parameter
        /// </summary>
        /// <param name="Filename">Full path of the attachment</param>
        public AttachLink(string Filename)
        {
            strFilename = Filename;
            strText = Path.GetFileName(Filename);  // strip the filename off of the path

            // Get the icon for the filetype passed in by creating a blank temporary file with the right extention
            string tempFilename = Path.GetTempPath() + Guid.NewGuid().ToString("N") + Path.GetExtension(strText);
            // The temporary file takes a new name with the attachment's extension, so no existing
            // file is overwritten. It must exist when the icon is extracted, and it is deleted
            // straight after.
            StreamWriter sw = new StreamWriter(tempFilename);
            sw.WriteLine("");
            sw.Close();
            icoIcon = QuaviLor.Classes.Shell32.ExtractIcon(tempFilename, QuaviLor.Classes.IconSize.Small);
            // Delete the temporary file
            File.Delete(tempFilename);

            // Move the text to the right
            label.Text = strText;
            label.Top = 0;
            label.Left = 20;
            label.AutoSize = true;
            label.Parent = this;
            label.LinkClicked += new LinkLabelLinkClickedEventHandler(label_LinkClicked);

            // Underline the link only on hover
            label.LinkBehavior = LinkBehavior.HoverUnderline;
            label.Show();

            // Open, Save and Delete on a right-click menu, over the icon and the label alike
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Open", bmpOpen, new EventHandler(Menu_OpenClick));
            menu.Items.Add("Save", bmpSave, new EventHandler(Menu_SaveClick));
            menu.Items.Add("Delete", bmpDelete, new EventHandler(Menu_DeleteClick));
            ContextMenuStrip = menu;
            label.ContextMenuStrip = menu;

            // Set the width and height based on the size of the label and icon
            Width = 25 + label.Width;
            // The height follows the label alone, so a small icon has to fit within the label's
            // height.
            Height = label.Height;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Draw the icon for the attachment first
            e.Graphics.DrawIcon(icoIcon, 2, 0);
            // The icon is drawn before the base paint runs. The label is a child control, so it
            // paints itself on top.
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The menu, its images and the icon belong to this link alone
            if (disposing)
            {
                ContextMenuStrip?.Dispose();
                icoIcon?.Dispose();
                bmpOpen.Dispose();
                bmpSave.Dispose();
                bmpDelete.Dispose();
            }
            base.Dispose(disposing);
        }

        private void label_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A null check means clicks with no subscriber are ignored.
            if (AttachLinkClicked != null)
            {
                AttachLinkClicked(strFilename);
            }
        }

        /// <summary>
        /// Open, Save and Delete only pass the full filename to subscribers. The control itself
        /// never opens, saves or deletes the file.
        /// </summary>
        private void Menu_OpenClick(object sender, EventArgs e)
        {
            if (AttachLinkOpened != null)
            {
                AttachLinkOpened(strFilename);
            }
        }

        private void Menu_SaveClick(object sender, EventArgs e)
        {
            if (AttachLinkSaved != null)
            {
                AttachLinkSaved(strFilename);
            }
        }

        private void Menu_DeleteClick(object sender, EventArgs e)
        {
            if (AttachLinkDeleted != null)
            {
                AttachLinkDeleted(strFilename);
            }
        }
    }

    /// <summary>
    /// AttachPanel Control
    /// </summary>
    public class AttachPanel : Panel
    {
        /// <summary>
        /// Integer property that returns the number of links currently in the Panel
        /// </summary>
        public int LinkCount { get => alLinks.Count; }

        /// <summary>
        /// Indexer returns links by Index (ie. attachPanel[1])
        /// </summary>
        public LinkClass this[int Index]
		{
			get
			{
				// Each call builds a new LinkClass holding the text and filename, so changing it
				// does not touch the panel. An index outside 0..LinkCount-1 throws from the
				// ArrayList.
				return new LinkClass(((AttachLink)alLinks[Index]).Text,
					((AttachLink)alLinks[Index]).Filename);
			}
		}

		/// <summary>
		/// Removes the link from the attachment panel & fires OnResize
		/// </summary>
		/// <param name="Filename">Filename of the link to delete</param>
		public void RemoveLink(string Filename)
		{
			// Only the first link with a matching filename is removed. The break is needed because
			// RemoveAt shifts the later items down.
			for(int i = 0; i < alLinks.Count; i++)
			{
				if(((AttachLink)alLinks[i]).Filename == Filename)
				{
                    ((AttachLink)alLinks[i]).Hide();
                    ((AttachLink)alLinks[i]).Dispose();
                    alLinks.RemoveAt(i);
					// This reflows the remaining links and recalculates the panel height.
					this.OnResize(null);
					break;
				}
			}
		}


        private ArrayList alLinks = new ArrayList();


        /// <summary>
        /// AttachmentPanel constructor
        /// </summary>
        public AttachPanel()
        {
        }
        
		/// <summary>
        /// AttachLinkClicked event that gets raised when an attachment panel link gets clicked
        /// </summary>
        public event AttachLinkClickedHandler AttachLinkClicked;

        /// <summary>
        /// AttachLinkOpened event that gets raised when an attachment panel link is opened
        /// </summary>
        public event AttachLinkOpenedHandler AttachLinkOpened;

        /// <summary>
        /// AttachLinkSaved event that gets raised when an attachment panel link is saved
        /// </summary>
        public event AttachLinkSavedHandler AttachLinkSaved;
        
		/// <summary>
        /// AttachLinkDeleted event that gets raised when an attachment panel link is deleted
        /// </summary>
        public event AttachLinkDeletedHandler AttachLinkDeleted;

        /// <summary>
        /// AddLabels adds the file link controls to the panel
        /// </summary>
        /// <param name="Filenames">Full paths of the attachments</param>
        public void AddLabels(string[] Filenames)
        {
            // See if we actually have filenames to bind to
            if (Filenames == null)
            {
                // Set the height now so it doesn't look bad
                this.Height = 0;
            }
            else if (Filenames.Length == 0)
            {
                // Set the height now so it doesn't look bad
                this.Height = 0;
            }
            else
            {
                // Links are first laid out in a single row from the left. The OnResize call below
                // then wraps them to fit the panel width.
                int x = 0;

                for (int i = 0; i < Filenames.Length; i++)
                {

                    // Create the AttachLink Control
                    AttachLink al = new AttachLink(Filenames[i]);
                    al.Top = 0;
                    al.Left = x;
                    // Setting Parent adds the link to the panel's Controls, so it shows and is
                    // disposed along with the panel.
                    al.Parent = this;
                    al.Show();

                    // Assign the event handlers
                    al.AttachLinkClicked += new AttachLinkClickedHandler(AttachPanel_AttachLinkClicked);
                    al.AttachLinkOpened += new AttachLinkOpenedHandler(AttachPanel_AttachLinkOpened);
                    al.AttachLinkSaved += new AttachLinkSavedHandler(AttachPanel_AttachLinkSaved);
                    al.AttachLinkDeleted += new AttachLinkDeletedHandler(AttachPanel_AttachLinkDeleted);

                    // Increment the position by the width of the control
                    x += al.Width;

                    // The order in alLinks is the order OnResize lays the links out, and the order
                    // the indexer uses.
                    alLinks.Add(al);
                }

                // Resize the panel if needed
                OnResize(null);
            }
        }

        /// <summary>
		/// Clears the links from the attachment panel
		/// </summary>
		public void ClearLabels()
		{
			// Each link is hidden and disposed before the list is cleared. Disposing also removes
			// it from the panel's Controls.
			for(int i = 0; i < alLinks.Count; i++)
			{
                ((AttachLink)alLinks[i]).Hide();
                ((AttachLink)alLinks[i]).Dispose();
            }
            alLinks.Clear();

            // With no links, the panel collapses to zero height, the same as in OnResize.
            this.Height = 0;
		}
        
		#region Event Handlers

        /// <summary>
        /// AttachPanel_AttachLinkClicked is the event handler for the AttachLinkClicked event
        /// </summary>
        /// <param name="Filename">The filename of the attachment that was clicked</param>
        private void AttachPanel_AttachLinkClicked(string Filename)
        {
            // The panel re-raises each link's event under its own name, passing the full path, so
            // callers subscribe once to the panel instead of to every link.
            if (AttachLinkClicked != null)
            {
                AttachLinkClicked(Filename);
            }
        }


        protected override void OnResize(EventArgs e)
        {
            // Check and see if there are any links
            if (alLinks.Count == 0)
            {
                this.Height = 0;
            }
            else
            {
                // Adjust the position of each control
                int y = 0;
                int x = 0;

                for (int i = 0; i < alLinks.Count; i++)
                {
                    // Increment the Y position if it's the first control of a row
                    if (x > 0 && (x + ((AttachLink)alLinks[i]).Width) > this.Width)
                    {
                        // The row step uses the height of the link that wraps, not the tallest
                        // link in the row above.
                        y += ((AttachLink)alLinks[i]).Height;
                        x = 0;
                    }

                    ((AttachLink)alLinks[i]).Top = y;
                    ((AttachLink)alLinks[i]).Left = x;
                    x += ((AttachLink)alLinks[i]).Width;
                }

                // Set the height of the panel based on the position of the last control
                if ((y + ((AttachLink)alLinks[alLinks.Count - 1]).Height) != this.Height)
                {
                    // The bottom of the last link gives the panel height. With two rows of 16-high
                    // links, y = 16 and the height is 32.
                    this.Height = (y + ((AttachLink)alLinks[alLinks.Count - 1]).Height);
                }

                // The base handler runs only when links exist. With none, only the height is
                // reset.
                base.OnResize(e);
            }
        }

        /// <summary>
        /// AttachPanel_AttachLinkOpened is the event handler for the AttachLinkOpened event
        /// </summary>
        /// <param name="Filename">Fullpath of the file passed as the selected attachment</param>
        private void AttachPanel_AttachLinkOpened(string Filename)
        {
            if (AttachLinkOpened != null)
            {
                AttachLinkOpened(Filename);
            }
        }

        /// <summary>
        /// AttachPanel_AttachLinkSaved is the event handler for the AttachLinkSaved event
        /// </summary>
        /// <param name="Filename">Fullpath of the file passed as the selected attachment</param>
        private void AttachPanel_AttachLinkSaved(string Filename)
        {
            if (AttachLinkSaved != null)
            {
                AttachLinkSaved(Filename);
            }
        }

        /// <summary>
        /// AttachPanel_AttachLinkDeleted is the event handler for the AttachLinkDeleted event
        /// </summary>
        /// <param name="Filename">Fullpath of the file passed as the selected attachment</param>
        private void AttachPanel_AttachLinkDeleted(string Filename)
        {
            if (AttachLinkDeleted != null)
            {
                AttachLinkDeleted(Filename);
            }
        }
	
	#endregion

    }

	/// <summary>
	/// LinkClass is a simple class to bind Text & Filename together
	/// for easy access from the AttachPanel indexer
	/// </summary>
	public class LinkClass
	{

        /// <summary>
        /// Constructor that takes both the text and filename as parameters
        /// </summary>
        /// <param name="text">Text representation for this Link</param>
        /// <param name="filename">Filename for this Link</param>
        public LinkClass(string text, string filename)
        {
			strText = text;
			strFilename = filename;
		}

		private string strText = "";
		public string Text
		{
			get{ return strText; }
		}

		private string strFilename = "";
		public string Filename
		{
			get{ return strFilename; }
		}
	}

}

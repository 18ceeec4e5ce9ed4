namespace QuaviLor.Prospect.UI.Controls.AttachPanel
{
	/// <summary>
	/// Raised when the link text of an attachment is clicked
	/// </summary>
	/// <param name="Filename">Full path of the attachment</param>
	public delegate void AttachLinkClickedHandler(string Filename);

	/// <summary>
	/// Raised when an attachment is to be opened
	/// </summary>
	/// <param name="Filename">Full path of the attachment</param>
	public delegate void AttachLinkOpenedHandler(string Filename);

	/// <summary>
	/// Raised when an attachment is to be saved
	/// </summary>
	/// <param name="Filename">Full path of the attachment</param>
	public delegate void AttachLinkSavedHandler(string Filename);

	/// <summary>
	/// Raised when an attachment is to be deleted
	/// </summary>
	/// <param name="Filename">Full path of the attachment</param>
	public delegate void AttachLinkDeletedHandler(string Filename);
}

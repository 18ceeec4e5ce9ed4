namespace QuaviLor.Classes
{
	using System.Drawing;

	/// <summary>
	/// Icon sizes, in pixels
	/// </summary>
	public enum IconSize
	{
		Small = 16
	}

	/// <summary>
	/// Shell32 gives the icons the system associates with files
	/// </summary>
	public class Shell32
	{
		/// <summary>
		/// Returns the icon associated with the file's type, at the size asked for
		/// </summary>
		/// <param name="filename">Full path of an existing file</param>
		/// <param name="size">Size of the icon</param>
		public static Icon ExtractIcon(string filename, IconSize size)
		{
			// The associated icon may hold no image of that size, so it is scaled to it
			using (Icon icon = Icon.ExtractAssociatedIcon(filename))
			using (Bitmap image = icon.ToBitmap())
			using (Bitmap bmp = new Bitmap(image, (int)size, (int)size))
			{
				return Icon.FromHandle(bmp.GetHicon());
			}
		}
	}
}

namespace QuaviLor.Dashboard.EmailChecker
{
    /// <summary>
    /// Summary description for ComboLabel.
    /// </summary>
    public class ComboLabel
	{
		/// <summary>
		/// Has no members; the constructor does nothing.
		/// </summary>
		public ComboLabel()
		{
		}
	}
}

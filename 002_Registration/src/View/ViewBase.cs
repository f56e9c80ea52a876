using System.Windows.Forms;

namespace Registration.View
{
	/// <summary>A view of the console: CoProfile shows HeaderTitle above it and FormTitle as the window's title.</summary>
	public class ViewBase : UserControl
	{
		public string HeaderTitle { get; set; }
		public string FormTitle { get; set; }

		/// <summary>Reloads what the view shows.</summary>
		public virtual void RefreshControl()
		{
		}
	}
}

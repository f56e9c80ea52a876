/*
 * Builds a console with a list on the left, a title header on top and a panel filling the rest.
 * The names and views arrays are parallel: the list index picks both the label and the factory
 * that builds that view. Each selection builds a new view, disposes the old one and copies its
 * titles to the header and window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Registration.View
{
	/// <summary>The administration console: the list of views at the left, the chosen one beside it.</summary>
	public class CoProfile : Form
	{
		private ListBox viewList = new ListBox { Dock = DockStyle.Left, Width = 170, IntegralHeight = false };
		private Label header = new Label { Dock = DockStyle.Top, Height = 30, Font = new Font(SystemFonts.DefaultFont.FontFamily, 12F, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft };
		private Panel viewPanel = new Panel { Dock = DockStyle.Fill };
		private string[] names = { "Licenses", "Groups" };
		private Func<ViewBase>[] views;

		public CoProfile()
		{
			views = new Func<ViewBase>[] { () => new LicenseManagerView(), () => new ManageGroupView() };
			ClientSize = new Size(1000, 400);
			StartPosition = FormStartPosition.CenterScreen;
			viewList.Items.AddRange(names);
			viewList.SelectedIndexChanged += delegate { ShowView(viewList.SelectedIndex); };
			// Docking is laid out from the last-added control back to the first, so the list and
			// header take their edges before this Fill panel takes what is left.
			Controls.Add(viewPanel);
			Controls.Add(header);
			Controls.Add(viewList);
			// Setting the index raises SelectedIndexChanged, so the first view is built and shown
			// during construction.
			viewList.SelectedIndex = 0;
		}

		/// <summary>Shows the view at this place of the list; an error goes to the error dialog.</summary>
		public ViewBase ShowView(int index)
		{
			try
			{
				// The new view is built before the old one is disposed, so a failing constructor
				// leaves the previous view on screen.
				ViewBase view = views[index]();
				// Disposing a child removes it from the panel's Controls, which is what shrinks
				// Count and ends the loop.
				while (viewPanel.Controls.Count > 0)
					viewPanel.Controls[0].Dispose();
				view.Dock = DockStyle.Fill;
				viewPanel.Controls.Add(view);
				header.Text = view.HeaderTitle;
				Text = view.FormTitle;
				return view;
			}
			catch (Exception ex)
			{
				using (ErrorHandlerForm error = new ErrorHandlerForm(ex.Source, ex, "The view " + names[index] + " could not be opened."))
					error.ShowDialog(this);
				return null;
			}
		}
	}
}

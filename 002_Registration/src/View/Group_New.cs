/*
 * The opener must set _grpView before Create is clicked, because the handler reloads that view's
 * groups right after the group is created.
 */
using System.Drawing;
using System.Windows.Forms;
using CymeFen.SystemIntegrator.Registration;

namespace Registration.View
{
	/// <summary>Creates a group, then reloads the groups of the view that opened it.</summary>
	public class Group_New : Form
	{
		public ManageGroupView _grpView;
		private TextBox txtName = new TextBox { Name = "txtName", Location = new Point(90, 12), Width = 180 };

		public Group_New()
		{
			Text = "New Group";
			ClientSize = new Size(285, 80);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			Button create = new Button { Text = "Create", Name = "create", Location = new Point(114, 45) };
			create.Click += delegate
			{
				// A blank or whitespace-only name creates nothing and keeps the form open.
				if (txtName.Text.Trim().Length == 0)
					return;
				// An exception from CreateGroup escapes the handler before LoadGroups and Close,
				// so the form stays open.
				new SIGroupManager().CreateGroup(txtName.Text.Trim());
				_grpView.LoadGroups();
				Close();
			};
			Button cancel = new Button { Text = "Cancel", Location = new Point(195, 45) };
			cancel.Click += delegate { Close(); };
			Controls.AddRange(new Control[] { new Label { Text = "Group name:", Location = new Point(12, 15), AutoSize = true }, txtName, create, cancel });
			AcceptButton = create;
		}
	}
}

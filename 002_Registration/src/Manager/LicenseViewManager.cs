/*
 * Picks license views by requested type through the ViewManager base lookup, and the two-argument
 * overload fills a LicenseDetailView with one ActiveLicense before returning it.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Registration.View;
using CymeFen.SystemIntegrator.Registration.Client;

namespace Registration.Manager
{
	class LicenseViewManager : ViewManager
	{
		public LicenseViewManager()
		{
		}

		#region Members

		#endregion	//Members

		#region Methods

		override public ViewBase GetView(Type type)
		{
			if (type.Equals(typeof(LicensesAssigned)))
			{
				LicensesAssigned LicenseView = (LicensesAssigned)base.GetView(type);

				return LicenseView;
			}

			if (type.Equals(typeof(LicenseDetailView)))
				return base.GetView(type);
		
			// Any type other than the two license views gets null here, so callers must check the
			// result.
			return null;
		}

		public ViewBase GetView(ActiveLicense lic, Type type)
		{
			if (type.Equals(typeof(LicenseDetailView)))
			{
				LicenseDetailView LicenseDetailView = (LicenseDetailView)base.GetView(type);
				LicenseDetailView.PopulateControl(lic);
				return LicenseDetailView;
			}

			// Other types go to the base lookup here rather than returning null.
			return base.GetView(type);
		}

		public ViewBase GetView(List<ActiveLicense> lic, Type type)
		{
			return GetView(type);
		}

		#endregion	//Methods
	}
}

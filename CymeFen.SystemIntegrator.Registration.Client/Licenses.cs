using System;
using System.Collections.Generic;
using System.Data;
using CymeFen.SystemIntegrator.Registration.Client.ValidationServices;

namespace CymeFen.SystemIntegrator.Registration.Client.ValidationServices
{
	public enum LicenseType { Main_License, Add_On_License }

	public enum InstallType { License_Server, Machine_Locked }
}

namespace CymeFen.SystemIntegrator.Registration.Client
{
	/// <summary>
	/// A licence of the company. A licence that is its own parent stands at the top: a main
	/// licence, or an add-on no main licence holds; Children are the licences it holds.
	/// </summary>
	public class ActiveLicense
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public int ParentId { get; set; }
		public LicenseType LicenseType { get; set; }
		public InstallType InstallType { get; set; }
		/// <summary>The user or machine holding the licence; null when free.</summary>
		public string AssignedTo { get; set; }
		public List<ActiveLicense> Children = new List<ActiveLicense>();

		internal const string Select = "SELECT LIC_ID, LIC_NAME, LIC_PARENT_ID, LIC_TYPE, LIC_INSTALL_TYPE, LIC_ASSIGNED_TO FROM LICENSE ";

		internal static List<ActiveLicense> Read(string where, params object[] values)
		{
			List<ActiveLicense> list = new List<ActiveLicense>();
			foreach (DataRow r in SIDatabase.Query(Select + where + " ORDER BY LIC_ID", values).Rows)
				list.Add(new ActiveLicense
				{
					Id = Convert.ToInt32(r[0]), Name = r[1].ToString(), ParentId = Convert.ToInt32(r[2]),
					LicenseType = (LicenseType)Convert.ToInt32(r[3]), InstallType = (InstallType)Convert.ToInt32(r[4]),
					AssignedTo = r[5] as string
				});
			return list;
		}
	}

	public class SICompanyManager
	{
		/// <summary>The main licences, each with the licences attached to it as Children.</summary>
		public List<ActiveLicense> GetCompanyLicenses()
		{
			List<ActiveLicense> all = ActiveLicense.Read("");
			List<ActiveLicense> main = all.FindAll(l => l.LicenseType == LicenseType.Main_License && l.Id == l.ParentId);
			foreach (ActiveLicense l in all)
			{
				ActiveLicense parent = main.Find(m => m.Id == l.ParentId);
				if (l.Id != l.ParentId && parent != null)
					parent.Children.Add(l);
			}
			return main;
		}

		/// <summary>The add-ons no main licence holds: those that are their own parent.</summary>
		public List<ActiveLicense> GetCompanyNonAssignedAddOn()
		{
			return ActiveLicense.Read("WHERE LIC_TYPE = @p0 AND LIC_PARENT_ID = LIC_ID", (int)LicenseType.Add_On_License);
		}
	}

	public class SILicenseManager
	{
		public ActiveLicense GetLicense(int id)
		{
			List<ActiveLicense> l = ActiveLicense.Read("WHERE LIC_ID = @p0", id);
			return l.Count > 0 ? l[0] : null;
		}

		/// <summary>Stores the licence's parent and holder.</summary>
		public bool Update(ActiveLicense license)
		{
			return SIDatabase.Execute("UPDATE LICENSE SET LIC_PARENT_ID = @p0, LIC_ASSIGNED_TO = @p1 WHERE LIC_ID = @p2",
				license.ParentId, license.AssignedTo, license.Id) == 1;
		}

		/// <summary>Frees the licence from the user or machine holding it.</summary>
		public bool Release(int id)
		{
			return SIDatabase.Execute("UPDATE LICENSE SET LIC_ASSIGNED_TO = NULL WHERE LIC_ID = @p0", id) == 1;
		}
	}
}

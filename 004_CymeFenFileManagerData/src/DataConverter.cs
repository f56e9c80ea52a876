using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace CymeFen.FileManager.Data
{
	/// <summary>
	/// Converts the file manager service's solution cache into the file manager tables.
	/// </summary>
	public class DataConverter : DataConversion
	{
		/// <summary>
		/// The service's file type names, in the order of their numbers.
		/// </summary>
		private static readonly string[] _fileTypes = { "DTL", "Visio", "AutoCAD", "Other", "DTLRev", "DTS", "ZIP" };

		public DataConverter(string connectionString) : base(connectionString)
		{
		}

		/// <summary>
		/// Imports each solution of the service's cache file as a project with its files and its revision.
		/// A solution that cannot be converted raises a warning; the others are still imported.
		/// </summary>
		/// <param name="cacheFile">The cache file.</param>
		/// <param name="projectRootDirectory">The project root directory the project folders are now under.</param>
		public void ImportServerCacheFile(string cacheFile, string projectRootDirectory)
		{
			statusChanged(0, "Reading the file manager cache...");
			List<XElement> solutions;
			try
			{
				solutions = XDocument.Load(cacheFile).Root.Elements("ProjectSolution").ToList();
			}
			catch (Exception ex)
			{
				warning(string.Format("The file manager cache {0} could not be read: {1}", cacheFile, ex.Message));
				return;
			}
			int converted = 0;
			for (int i = 0; i < solutions.Count; i++)
			{
				string name = value(solutions[i], "ProjectName");
				statusChanged(i * 100 / solutions.Count, string.Format("Converting project {0}...", name));
				try
				{
					using (ProjectDataContext db = new ProjectDataContext(_connectionString))
					{
						db.ProjectInfos.InsertOnSubmit(convertSolution(solutions[i], projectRootDirectory));
						db.SubmitChanges();
					}
					converted++;
				}
				catch (Exception ex)
				{
					warning(string.Format("The project {0} ({1}) could not be converted: {2}", name, value(solutions[i], "ProjectFileName"), ex.Message));
				}
			}
			statusChanged(100, string.Format("{0} of {1} project(s) converted.", converted, solutions.Count));
		}

		/// <summary>
		/// Makes the project of a cache solution, with a file row for each of its files and a revision
		/// row for its current revision.
		/// </summary>
		private static ProjectInfo convertSolution(XElement solution, string projectRootDirectory)
		{
			string guid = value(solution, "ProjectGUID");
			DateTime created = date(solution, "ProjectCreateDate");
			DateTime modified = date(solution, "ProjectLastModDate");
			// A date the project file never held is written as 0001-01-01.
			if (created < SqlDateTime.MinValue.Value)
				created = modified;
			if (modified < SqlDateTime.MinValue.Value)
				modified = created;
			ProjectInfo project = new ProjectInfo();
			project.ID = string.IsNullOrEmpty(guid) ? Guid.NewGuid() : new Guid(guid);
			project.Client = value(solution, "ClientName") ?? string.Empty;
			project.Name = value(solution, "ProjectName") ?? string.Empty;
			project.Filename = value(solution, "ProjectFileName");
			project.Folder = Path.Combine(projectRootDirectory ?? string.Empty, value(solution, "ProjectFolder"));
			project.CheckOutMachine = value(solution, "MachineName") ?? string.Empty;
			project.CheckOutUserID = XmlConvert.ToInt32(value(solution, "UserId"));
			project.CheckOutUserName = value(solution, "User") ?? string.Empty;
			project.Modified = modified;
			project.Created = created;
			project.Archived = XmlConvert.ToBoolean(value(solution, "Archived"));
			project.Number = value(solution, "ProjectNumber");
			project.Status = value(solution, "ProjectStatus");
			project.InstalledPrice = XmlConvert.ToDecimal(value(solution, "TotInstalledPrice"));
			project.Revision = XmlConvert.ToInt32(value(solution, "Revision"));
			project.CreatedByID = XmlConvert.ToInt32(value(solution, "CreatedByID"));
			project.Staff1 = value(solution, "Designer");
			project.Staff2 = value(solution, "SalesRep");
			project.Staff3 = value(solution, "ProjectManager");
			project.Staff4 = value(solution, "Owner");

			ProjectRevisionInfo revision = new ProjectRevisionInfo();
			revision.ID = Guid.NewGuid();
			revision.Filename = project.Filename;
			revision.Modified = project.Modified;
			revision.Revision = project.Revision;
			revision.CheckOutMachine = project.CheckOutMachine;
			revision.CheckOutUserID = project.CheckOutUserID;
			project.ProjectRevisionInfos.Add(revision);

			XElement files = solution.Element("ProjectFiles");
			if (files != null)
			{
				foreach (XElement file in files.Elements("ProjectFile"))
				{
					string fileGuid = value(file, "FileGUID");
					ProjectFileInfo info = new ProjectFileInfo();
					info.ID = string.IsNullOrEmpty(fileGuid) ? Guid.NewGuid() : new Guid(fileGuid);
					info.Filename = value(file, "FileName");
					info.FileType = Array.IndexOf(_fileTypes, value(file, "FileType"));
					if (info.FileType < 0)
						throw new FormatException(string.Format("The file {0} has the unknown file type '{1}'.", info.Filename, value(file, "FileType")));
					info.FileSize = XmlConvert.ToInt64(value(file, "FileSize"));
					info.Modified = date(file, "FileDateTime");
					project.ProjectFileInfos.Add(info);
				}
			}
			return project;
		}

		private static string value(XElement element, string name)
		{
			XElement child = element.Element(name);
			return child == null ? null : child.Value;
		}

		private static DateTime date(XElement element, string name)
		{
			return XmlConvert.ToDateTime(value(element, name), XmlDateTimeSerializationMode.Local);
		}
	}
}

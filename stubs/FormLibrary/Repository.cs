// Stand-in for the outside form library that the program imports (see README.md): it is not the
// real library. It reads repositories in its own plain XML format, the same for *.tfr and *.tff:
// <Repository> <DataField .../> <FormLayout Name=".."><Use Field=".."/></FormLayout>
// <Project Name=".."> <DataField .../> <FormLayout .../> </Project> </Repository>
// Top-level fields and forms belong to the global project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace TECIT.TFORMer
{
	/// <summary>
	/// Error of the form library: Message says what failed, Information the file or name concerned.
	/// </summary>
	public class TFORMerException : Exception
	{
		public TFORMerException(string message, string information, Exception inner = null)
			: base(message, inner)
		{
			Information = information;
			Source = "FormLibrary";
		}

		public string Information { get; private set; }
	}

	/// <summary>
	/// Whether a form uses a data field; dfUsed and Visible are two names for the same answer.
	/// </summary>
	public enum DataFieldUsage
	{
		NotUsed = 0,
		dfUsed = 1,
		Visible = 1
	}

	public class DataField
	{
		public string Name { get; internal set; }
		public string Caption { get; internal set; }
		public string Description { get; internal set; }
		public string DefaultValue { get; internal set; }
		public string DisplayOrder { get; internal set; }
		public DataField Next { get; internal set; }
	}

	public class FormLayout
	{
		internal List<string> m_usedFields = new List<string>();

		public string Name { get; internal set; }
		public FormLayout Next { get; internal set; }

		public DataFieldUsage GetDataFieldUsage(string fieldName)
		{
			return m_usedFields.Contains(fieldName) ? DataFieldUsage.dfUsed : DataFieldUsage.NotUsed;
		}
	}

	public class Project
	{
		internal List<DataField> m_dataFields = new List<DataField>();
		internal List<FormLayout> m_formLayouts = new List<FormLayout>();

		public string Name { get; internal set; }
		public Project Next { get; internal set; }
		public DataField FirstDataField { get { return m_dataFields.Count > 0 ? m_dataFields[0] : null; } }
		public FormLayout FirstFormLayout { get { return m_formLayouts.Count > 0 ? m_formLayouts[0] : null; } }
		public int NumberOfFormLayouts { get { return m_formLayouts.Count; } }

		/// <summary>
		/// The form of that name, or null.
		/// </summary>
		public FormLayout GetFormLayout(string name)
		{
			return m_formLayouts.Find(f => f.Name == name);
		}

		internal DataField GetDataField(string name)
		{
			return m_dataFields.Find(f => f.Name == name);
		}

		/// <summary>
		/// Reads the DataField and FormLayout children of an element and links each list by Next.
		/// </summary>
		internal void Read(XmlElement element)
		{
			foreach (XmlElement child in element.SelectNodes("DataField"))
			{
				DataField field = new DataField();
				field.Name = child.GetAttribute("Name");
				field.Caption = child.GetAttribute("Caption");
				field.Description = child.GetAttribute("Description");
				field.DefaultValue = child.GetAttribute("DefaultValue");
				field.DisplayOrder = child.GetAttribute("DisplayOrder");
				if (m_dataFields.Count > 0)
					m_dataFields[m_dataFields.Count - 1].Next = field;
				m_dataFields.Add(field);
			}
			foreach (XmlElement child in element.SelectNodes("FormLayout"))
			{
				FormLayout form = new FormLayout();
				form.Name = child.GetAttribute("Name");
				foreach (XmlElement use in child.SelectNodes("Use"))
					form.m_usedFields.Add(use.GetAttribute("Field"));
				if (m_formLayouts.Count > 0)
					m_formLayouts[m_formLayouts.Count - 1].Next = form;
				m_formLayouts.Add(form);
			}
		}
	}

	public class Repository
	{
		private List<Project> m_projects = new List<Project>();

		/// <summary>
		/// Reads the repository file. The two flags of the real library, which choose how the file
		/// is opened, change nothing here: the file is only read.
		/// </summary>
		public Repository(string fileName, bool createNew, bool readOnly)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			try
			{
				FullPath = Path.GetFullPath(fileName);
				doc.Load(FullPath);
			}
			catch (Exception ex)
			{
				throw new TFORMerException("The repository file cannot be read: " + ex.Message, fileName, ex);
			}
			if (doc.DocumentElement.Name != "Repository")
				throw new TFORMerException("The file is not a repository.", fileName);

			GlobalProject = new Project();
			GlobalProject.Name = "";
			GlobalProject.Read(doc.DocumentElement);
			foreach (XmlElement element in doc.DocumentElement.SelectNodes("Project"))
			{
				Project project = new Project();
				project.Name = element.GetAttribute("Name");
				project.Read(element);
				if (m_projects.Count > 0)
					m_projects[m_projects.Count - 1].Next = project;
				m_projects.Add(project);
			}
		}

		public string FullPath { get; private set; }
		public Project GlobalProject { get; private set; }
		public int NumberOfProjects { get { return m_projects.Count; } }
		public Project FirstProject { get { return m_projects.Count > 0 ? m_projects[0] : null; } }

		/// <summary>
		/// The project of that name, or null.
		/// </summary>
		public Project GetProject(string name)
		{
			return m_projects.Find(p => p.Name == name);
		}
	}
}

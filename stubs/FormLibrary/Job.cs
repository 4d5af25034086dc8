// Stand-in for the outside form library that the program imports (see README.md): it is not the
// real library and no renderer. A print job lays out one page per record copy, each page the
// caption and value of every field the form uses, and writes the pages as text or as an image
// of that text; a printer is a text file in the spool folder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace TECIT.TFORMer
{
	public class Record
	{
		public Record()
		{
			Data = new Dictionary<string, string>();
		}

		/// <summary>
		/// Field name to value.
		/// </summary>
		public Dictionary<string, string> Data { get; private set; }

		/// <summary>
		/// Pages printed for this record; less than 1 prints one.
		/// </summary>
		public int NumberOfCopies { get; set; }
	}

	public class JobDataRecordSet
	{
		public JobDataRecordSet()
		{
			Records = new List<Record>();
		}

		public List<Record> Records { get; private set; }

		/// <summary>
		/// A field missing from a record takes its value from the record before.
		/// </summary>
		public bool ReuseValues { get; set; }
	}

	public class Job
	{
		public string RepositoryName { get; set; }
		public string ProjectName { get; set; }
		public string FormName { get; set; }

		/// <summary>
		/// "KIND:target" with an output kind, or a bare printer name ("" for the default printer).
		/// </summary>
		public string PrinterName { get; set; }
		public JobDataRecordSet JobData { get; set; }

		/// <summary>
		/// First and last page to print, counted from 1; 0 means no limit.
		/// </summary>
		public int FromPage { get; set; }
		public int ToPage { get; set; }

		/// <summary>
		/// Folder holding one text file a printer, to which the printed pages are appended.
		/// </summary>
		public static string SpoolFolder
		{
			get { return Path.Combine(Path.GetTempPath(), "FormLibrarySpool"); }
		}

		private static readonly Dictionary<string, ImageFormat> m_imageKinds = new Dictionary<string, ImageFormat>
		{
			{ "IMGBMP", ImageFormat.Bmp }, { "IMGGIF", ImageFormat.Gif }, { "IMGJPG", ImageFormat.Jpeg },
			{ "IMGPNG", ImageFormat.Png }, { "IMGTIF", ImageFormat.Tiff }, { "IMGMULTITIF", ImageFormat.Tiff }
		};
		private static readonly string[] m_textKinds = { "PDFFILE", "PS", "HTML", "TXT", "IMGPCX", "IMGTGA", "ZPLFILE" };
		private static readonly string[] m_printerKinds = { "Printer", "PSPRINTER", "ZPLPRINTER" };

		public void Print()
		{
			Repository repository = new Repository(RepositoryName, false, true);
			Project project = string.IsNullOrEmpty(ProjectName) ? repository.GlobalProject : repository.GetProject(ProjectName);
			if (project == null)
				throw new TFORMerException("Unknown project.", ProjectName);
			FormLayout form = string.IsNullOrEmpty(FormName) ? project.FirstFormLayout : project.GetFormLayout(FormName);
			if (form == null)
				throw new TFORMerException("Unknown form.", FormName);

			List<string[]> pages = LayOut(repository, project, form);

			string kind = "Printer";
			string target = PrinterName ?? "";
			int colon = target.IndexOf(':');
			if (colon > 0)
			{
				kind = target.Substring(0, colon);
				target = target.Substring(colon + 1);
			}
			try
			{
				if (m_imageKinds.ContainsKey(kind))
				{
					WriteImage(pages, target, m_imageKinds[kind]);
				}
				else if (Array.IndexOf(m_textKinds, kind) >= 0)
				{
					File.WriteAllText(target, PagesAsText(pages));
				}
				else if (Array.IndexOf(m_printerKinds, kind) >= 0)
				{
					string printer = target.Length == 0 ? "default" : target;
					foreach (char c in Path.GetInvalidFileNameChars())
						printer = printer.Replace(c, '_');
					Directory.CreateDirectory(SpoolFolder);
					File.AppendAllText(Path.Combine(SpoolFolder, printer + ".txt"), PagesAsText(pages));
				}
				else
				{
					throw new TFORMerException("Unknown output kind.", kind);
				}
			}
			catch (Exception ex) when (!(ex is TFORMerException))
			{
				throw new TFORMerException("The output cannot be written: " + ex.Message, target, ex);
			}
		}

		/// <summary>
		/// One page a record copy (one page of defaults without records), within FromPage and ToPage.
		/// A page's lines are the form's name, then "caption: value" for each field the form uses.
		/// </summary>
		private List<string[]> LayOut(Repository repository, Project project, FormLayout form)
		{
			List<Record> records = JobData != null && JobData.Records.Count > 0 ? JobData.Records : new List<Record> { new Record() };
			bool reuse = JobData != null && JobData.ReuseValues;
			List<string[]> pages = new List<string[]>();
			Dictionary<string, string> previous = new Dictionary<string, string>();
			foreach (Record record in records)
			{
				List<string> lines = new List<string> { form.Name };
				Dictionary<string, string> values = new Dictionary<string, string>();
				foreach (string name in form.m_usedFields)
				{
					DataField field = project.GetDataField(name) ?? repository.GlobalProject.GetDataField(name);
					string value;
					if (!record.Data.TryGetValue(name, out value) && !(reuse && previous.TryGetValue(name, out value)))
						value = field != null ? field.DefaultValue : "";
					values[name] = value;
					lines.Add((field != null && field.Caption != "" ? field.Caption : name) + ": " + value);
				}
				previous = values;
				for (int copy = 0; copy < Math.Max(1, record.NumberOfCopies); copy++)
					pages.Add(lines.ToArray());
			}
			int first = Math.Max(FromPage, 1) - 1;
			int last = ToPage > 0 ? Math.Min(ToPage, pages.Count) : pages.Count;
			return last > first ? pages.GetRange(first, last - first) : new List<string[]>();
		}

		private static string PagesAsText(List<string[]> pages)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < pages.Count; i++)
			{
				text.AppendLine("--- Page " + (i + 1) + " ---");
				foreach (string line in pages[i])
					text.AppendLine(line);
			}
			return text.ToString();
		}

		/// <summary>
		/// Draws the pages one below the other, each 595 x 842 pixels, black text on white.
		/// </summary>
		private static void WriteImage(List<string[]> pages, string fileName, ImageFormat format)
		{
			const int width = 595, height = 842;
			using (Bitmap bitmap = new Bitmap(width, height * Math.Max(1, pages.Count)))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			using (Font font = new Font(FontFamily.GenericSansSerif, 16))
			{
				graphics.Clear(Color.White);
				for (int i = 0; i < pages.Count; i++)
				{
					graphics.DrawRectangle(Pens.Gray, 0, i * height, width - 1, height - 1);
					for (int line = 0; line < pages[i].Length; line++)
						graphics.DrawString(pages[i][line], font, Brushes.Black, 30, i * height + 30 + line * 30);
				}
				bitmap.Save(fileName, format);
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TFORMerNET_QuickPrint.Tests
{
	/// <summary>
	/// Reaches the program's private handlers and fields, makes test folders and closes the message
	/// boxes that a handler shows, so that no test waits for a user.
	/// </summary>
	static class Helpers
	{
		private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// A repository with a serial field, fields out of display order, a form using no field and
		/// a project without forms.
		/// </summary>
		public const string RepositoryXml =
			"<Repository>" +
			"<Project Name='Shop'>" +
			"<DataField Name='Serial' Caption='Serial' DisplayOrder='1'/>" +
			"<DataField Name='Item' Caption='Item' DefaultValue='Box' DisplayOrder='3'/>" +
			"<DataField Name='Price' Caption='Price' DefaultValue='9' DisplayOrder='2'/>" +
			"<FormLayout Name='Label'><Use Field='Serial'/><Use Field='Item'/><Use Field='Price'/></FormLayout>" +
			"<FormLayout Name='Blank'/></Project>" +
			"<Project Name='Empty'/></Repository>";

		public static object Call(object target, string method, params object[] args)
		{
			try
			{
				return target.GetType().GetMethod(method, Any).Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		public static T Get<T>(object target, string field)
		{
			return (T)FindField(target.GetType(), field).GetValue(target);
		}

		public static void Set(object target, string field, object value)
		{
			FindField(target.GetType(), field).SetValue(target, value);
		}

		private static FieldInfo FindField(Type type, string field)
		{
			for (; type != null; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, Any);
				if (info != null)
					return info;
			}
			throw new MissingFieldException(field);
		}

		/// <summary>
		/// A new empty folder under tests/ output.
		/// </summary>
		public static string NewFolder()
		{
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "work", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// A folder holding RepositoryXml as shop.tfr, serials.xml with Serial at 100 step 5, and
		/// an empty data folder; returns the repository's path.
		/// </summary>
		public static string NewRepository(out string folder)
		{
			folder = NewFolder();
			File.WriteAllText(Path.Combine(folder, "serials.xml"),
				"<NewDataSet><Serial><current>100</current><stepSize>5</stepSize></Serial></NewDataSet>");
			Directory.CreateDirectory(Path.Combine(folder, "data"));
			string repository = Path.Combine(folder, "shop.tfr");
			File.WriteAllText(repository, RepositoryXml);
			return repository;
		}

		/// <summary>
		/// The main window as the program starts it with no configuration file, shown and loaded.
		/// </summary>
		public static frmMain NewMainForm()
		{
			frmMain form = new frmMain();
			Set(form, "m_sConfigFilePath", "");
			// A test calls these two itself: the start reads the registry, the close may ask.
			form.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "frmMain_Shown");
			form.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), form, "frmMain_FormClosing");
			form.Show();
			return form;
		}

		/// <summary>
		/// The main window showing the form Shop/formName of NewRepository, with its serials and data
		/// folders, and text output to out.txt, as the settings dialogs leave it.
		/// </summary>
		public static frmMain NewMainForm(string repository, string folder, string formName)
		{
			frmMain main = NewMainForm();
			QPSettings settings = Get<QPSettings>(main, "m_qpSettings");
			settings.SerialDir = folder;
			settings.DataDir = Path.Combine(folder, "data");
			settings.Repository = repository;
			settings.Project = "Shop";
			settings.Form = formName;
			settings.OutputType = QPSettings.OutputTypes.Text;
			settings.OutputPath = Path.Combine(folder, "out.txt");
			Call(main, "UpdateInputForm");
			Call(main, "CreatePreview");
			Call(main, "EnablePrintButton");
			return main;
		}

		public static frmMain NewMainForm(string formName, out string folder)
		{
			return NewMainForm(NewRepository(out folder), folder, formName);
		}

		/// <summary>
		/// Runs the action and closes every modal window it opens; returns their texts.
		/// </summary>
		public static List<string> Dismissing(Action action)
		{
			List<string> texts = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					if (form.Modal)
					{
						FieldInfo text = form.GetType().GetField("msgbox_text", Any);
						texts.Add(text != null ? (string)text.GetValue(form) : form.Text);
						form.Close();
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			return texts;
		}
	}
}

/*
 * Abstract base control for data-entry masks: subclasses display the fields, build record sets and
 * load or save data. The base keeps serial-number counters in m_formSerials and keeps them in step
 * with a SerialFile through LockSerialFile, UpdateSerialNumbers and UnLockSerialFile. Those three
 * methods do nothing when there are no serials, but they require a subclass to have assigned
 * m_formSerials first. MakeCopies advances the counters once per generated record, and Rollback
 * subtracts steps. Data files are resolved under DataFolder as project\form_QP.xml, or from the
 * repository file name when there is no project.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


using TFORMerNET_QuickPrint.Properties;
using TECIT.TFORMer;

namespace TFORMerNET_QuickPrint
{

	// user control
	public abstract class ucAbstractInputMask : System.Windows.Forms.UserControl
	{
		// fields
		protected const string sRecordCopyFieldName = "TECIT_RecordCopy";
		protected const string sPrintCopyFieldName = "TECIT_PrintCopy";

		protected SerialFile m_serialFile = null;

		/// <summary>
		/// Keyed by data-field name; each value is an ArrayList where [0] is the current value and
		/// [1] is the step. For example, ["100", 5] after one increment becomes "105".
		/// </summary>
		protected Hashtable m_formSerials = null;

		private System.ComponentModel.IContainer components;

		//Konstruktor
		public ucAbstractInputMask()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// A single SerialFile per control; UserName, SerialsFolder and LastError all forward
			// to it.
			m_serialFile = new SerialFile();
		}

		// properties

		protected string m_sDataFolder = "";
		public string DataFolder
		{
			get { return m_sDataFolder; }
			set
			{
				m_sDataFolder = value;

				// Adds a trailing backslash so names can be appended directly: "C:\Data" becomes
				// "C:\Data\". An empty value stays empty, which makes SaveData and LoadData skip.
				if (m_sDataFolder.Length > 0 && !m_sDataFolder.EndsWith("\\"))
					m_sDataFolder += "\\";
			}
		}


		public string UserName
		{
			get { return m_serialFile.UserName; }
			set { m_serialFile.UserName = value; }
		}

		public string SerialsFolder
		{
			get { return m_serialFile.SerialDirectoryname; }
			set
			{
				m_serialFile.SerialDirectoryname = value;
				// Normalizes the serial directory the same way DataFolder is normalized.
				if (m_serialFile.SerialDirectoryname.Length > 0 && !m_serialFile.SerialDirectoryname.EndsWith("\\"))
					m_serialFile.SerialDirectoryname += "\\";
			}
		}


		public string LastError
		{
			get { return m_serialFile.LastError; }
		}



		// public methods

		public bool LockSerialFile()
		{

			// On failure, SerialFile fills lockInfo with the User, Machine and Date shown in the
			// message.
			if (m_formSerials.Count > 0)
			{
				Hashtable lockInfo = new Hashtable();

				if (!m_serialFile.Lock(lockInfo))
				{
					MessageBox.Show(string.Format(Resources.ErrFileLockSerial, lockInfo["User"], lockInfo["Machine"],
						lockInfo["Date"], m_serialFile.LastError), Resources.DlgCaptionError, MessageBoxButtons.OK);
					return false;
				}
			}
			return true;
		}

		public void UnLockSerialFile()
		{

			if (m_formSerials.Count > 0)
			{
				// A failed unlock is only reported; nothing is returned to the caller.
				if (!m_serialFile.UnLock())
				{
					MessageBox.Show(string.Format(Resources.ErrFileUnlockSerial, m_serialFile.SerialDirectoryname + m_serialFile.SerialFilename, m_serialFile.LastError), Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

		}

		


		public bool UpdateSerialNumbers() // done before every print
		{

			// When there are no serial fields, the file is never touched.
			if (m_formSerials.Count == 0) return true;
			
			if (m_serialFile.Update(m_formSerials)) // write serial numbers if existing
			{				
				// Run after a successful write so the mask shows the stored values.
				UpdateInputMask(); // update input mask if existing
				return true;
			}
			return false;
		}

		/// <summary>
		/// Copies only keys already present in m_formSerials; extra entries in the file are
		/// ignored.
		/// </summary>
		protected void RefreshSerialNumbers()
		{
			Hashtable ht = m_serialFile.GetEntries();
			IDictionaryEnumerator iHashtableEnumerator = ht.GetEnumerator();
			while (iHashtableEnumerator.MoveNext())
			{
				if (m_formSerials.ContainsKey(iHashtableEnumerator.Key))
				{
					m_formSerials[iHashtableEnumerator.Key] = ht[iHashtableEnumerator.Key];
				}
			}
			UpdateInputMask();
		}

		/// <summary>
		/// Keys come from a shallow clone, but the ArrayLists are shared, so the writes land in
		/// m_formSerials. For example, value "7" with step 2 and inc 3 gives "13". Non-numeric
		/// values make Convert.ToInt64 throw.
		/// </summary>
		protected void IncrementSerialNumbers(long inc) // done for every record
		{
			Hashtable cpy = (Hashtable)m_formSerials.Clone();
			IDictionaryEnumerator iHashtableEnumerator = cpy.GetEnumerator();
			while (iHashtableEnumerator.MoveNext())
			{
				((ArrayList)m_formSerials[iHashtableEnumerator.Key])[0] = 
					Convert.ToString(
					Convert.ToInt64(((ArrayList)m_formSerials[iHashtableEnumerator.Key])[0])
					+ (inc * Convert.ToInt64(((ArrayList)m_formSerials[iHashtableEnumerator.Key])[1])));
			}
		}

		/// <summary>
		/// Reverses IncrementSerialNumbers: "13" with step 2 and dec 3 gives "7".
		/// </summary>
		public void Rollback(int dec)
		{
			Hashtable cpy = (Hashtable)m_formSerials.Clone();
			IDictionaryEnumerator iHashtableEnumerator = cpy.GetEnumerator();
			while (iHashtableEnumerator.MoveNext())
			{
				((ArrayList)m_formSerials[iHashtableEnumerator.Key])[0] = 
					Convert.ToString(
					Convert.ToInt64(((ArrayList)m_formSerials[iHashtableEnumerator.Key])[0])
					- (Convert.ToInt64(dec) * Convert.ToInt64(((ArrayList)m_formSerials[iHashtableEnumerator.Key])[1])));
			}
		}


		/// <summary>
		/// Returns true when the directory exists or was created; on failure it shows the exception
		/// and returns false.
		/// </summary>
		protected bool CreateDataDirectory(string sDirectoryName)
		{
			if (Directory.Exists(sDirectoryName)) return true;

			try
			{
				Directory.CreateDirectory(sDirectoryName);
			}
			catch (Exception e)
			{
				MessageBox.Show(string.Format(Resources.ErrDirCreateDataDir, 
					sDirectoryName, e.ToString()), 
					Resources.DlgCaptionError, MessageBoxButtons.OK);
				return false;
			}

			return true;
		}

		public bool SaveData(string sRepositoryName, string sProjectName, string sFormName)
		{
			// An empty DataFolder returns true without saving. For example, repository
			// "C:\x\Labels.tff" with no project saves as "Labels_QP.xml" in DataFolder.
			if (DataFolder.Length > 0)
			{
				if (sProjectName == null || sProjectName.Length == 0 ) // Project-Name empty
				{
					return SaveData(m_sDataFolder + Path.GetFileNameWithoutExtension(sRepositoryName) + "_QP.xml");
				}
				else // not empty
				{
					return SaveData(m_sDataFolder + sProjectName + "\\" + sFormName + "_QP.xml");
				}
			}
			return true; // no path set, no need to save
		}

		public void LoadData(string sRepositoryName, string sProjectName, string sFormName)
		{
			string sFilePath;
			

			if (DataFolder.Length > 0)
			{
				try
				{
					// A null project name throws inside the try and nothing is loaded; any
					// exception raised while loading is swallowed too.
					if (sProjectName.Length == 0)
					{
						sFilePath = m_sDataFolder + Path.GetFileNameWithoutExtension(sRepositoryName);
					}
					else
					{
						sFilePath = m_sDataFolder + sProjectName + "\\" + sFormName;
					}

					// "_QP.xml" files take precedence over the plain ".xml" file.
					if (File.Exists(sFilePath + "_QP.xml"))
					{
						LoadData(sFilePath +  "_QP.xml");
					}
					else
					{
						LoadData(sFilePath +  ".xml");
					}

				}
				catch (System.Exception)
				{
				}

			}
		}


		/// <summary>
		/// Resolves the path the same way as LoadData but without the DataFolder check, so an empty
		/// folder yields a path relative to the working directory.
		/// </summary>
		public int ShowDataFields(Repository repo, Project proj, FormLayout fl) // returns number of Serials
		{
			// file path: Datadir\project\formlayout
			// use formlayout_QP.xml if existing, else formlayout.xml

			string sFilePath;

			if (proj.Name.Length == 0)
			{
				sFilePath = m_sDataFolder + Path.GetFileNameWithoutExtension(repo.FullPath);
			}
			else
			{
				sFilePath = m_sDataFolder + proj.Name + "\\" + fl.Name;
			}

			if (File.Exists(sFilePath +  "_QP.xml"))
			{
				return ShowDataFields(repo, proj, fl, sFilePath + "_QP.xml");
			}
			else
			{
				return ShowDataFields(repo, proj, fl, sFilePath + ".xml");
			}
		}



		// abstract methods

		public abstract int ShowDataFields(Repository repo, Project proj, FormLayout fl, string sDataFile); // returns number of Serials
		public abstract int BuildRecordSet(JobDataRecordSet recordSet);

		public abstract bool UpdateInputMask();

		public abstract bool SaveData(string sFileName);
		public abstract void LoadData(string sFileName);

		public abstract void ResetToDefault();

		public abstract void ClearData();


		/// <summary>
		/// The record at offset is expected to exist already. For example, with serial "100", step
		/// 1 and count 3, it is incremented to 101; the added records receive 101 and 102, and the
		/// counter ends at 103.
		/// </summary>
		protected void MakeCopies(int count, int offset, JobDataRecordSet recordSet, int NofPrintCopies)
		{
			IncrementSerialNumbers(1); // the first serial always needs an increment

			// Values of 0 or less leave NumberOfCopies unchanged.
			if (NofPrintCopies > 0)
				recordSet.Records[offset].NumberOfCopies = NofPrintCopies;

			if (count > 1) // more than one set of parameters
			{

				// ReuseValues is turned on only when extra records are added; each new record gets
				// only its serial fields set here.
				recordSet.ReuseValues = true;


				for (int i = 1; i < count; ++i)
				{
					recordSet.Records.Add(new Record()); // Leerer Record

					// Setzten der Seriennummern
					IDictionaryEnumerator idict = m_formSerials.GetEnumerator();
					while (idict.MoveNext())
					{
						// Werte setzen
						recordSet.Records[i + offset].Data[idict.Key.ToString()] =
							((ArrayList)m_formSerials[idict.Key])[0].ToString();
					}

					if (NofPrintCopies > 0)
						recordSet.Records[i + offset].NumberOfCopies = NofPrintCopies;

					IncrementSerialNumbers(1);


				}


			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}

/*
 * Keeps serial counters in an XML file inside a shared directory and guards that file with a
 * separate lock file. GetEntries loads each table of the file into a Hashtable keyed by table
 * name; each value is an ArrayList holding "current" and the step size, with "1" used when the
 * table has no stepSize column. HasChanged compares such a table against the file, and Update
 * writes the new values back. Lock and UnLock create and delete the lock file. The directory and
 * user name are static, so all instances share them.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.IO;


namespace TFORMerNET_QuickPrint
{
	public class SerialFile
	{
		public SerialFile()
		{
		}

		#region "Properties"
		/// <summary>
		/// Static, so a value set through any instance applies to every SerialFile.
		/// </summary>
		protected static string g_sUsername="";
		protected static string g_sSerialDirectoryname="";
		string m_lastError;

		public string SerialDirectoryname
		{
			get
			{
				return g_sSerialDirectoryname;
			}
			set
			{
				g_sSerialDirectoryname = value;
				// An empty value is left as is, so the file names become relative paths resolved
				// against the working directory.
				if (g_sSerialDirectoryname.Length>0)
				{
					// Example: "C:\data" becomes "C:\data\", so a file name can be appended
					// directly.
					if (!g_sSerialDirectoryname.EndsWith("\\"))
					{
						g_sSerialDirectoryname+="\\";
					}
				}
			}
		}

		public string UserName
		{
			get
			{
				return g_sUsername;
			}
			set
			{
				g_sUsername = value;
			}
		}

		public string SerialFilename
		{
			get
			{
				return Properties.Resources.fileSerials;
			}
		}
		public string LastError
		{
			get
			{
				// Reading clears the stored error, so a second read returns "" until another
				// failure occurs.
				string retVal=m_lastError;
				m_lastError="";
				return retVal;
			}
		}

		#endregion

		#region "Public Methods"
		public Hashtable GetEntries()
		{
			m_lastError = "";
			Hashtable ht = new Hashtable();
			try
			{
				System.Data.DataSet dataSet=new System.Data.DataSet();
				using (XmlTextReader xmlReader = new XmlTextReader(g_sSerialDirectoryname + Properties.Resources.fileSerials))
				{
					// Stops the reader from fetching external DTDs or entities referenced by the
					// file.
					xmlReader.XmlResolver = null;
					dataSet.ReadXml(xmlReader);
				}
				string origType= "";
				foreach( DataTable table in dataSet.Tables )
				{
					ArrayList serial=new ArrayList();
					origType = table.TableName;
					foreach( DataRow row in table.Rows)
					{
						serial.Add(row["current"].ToString());
						if (table.Columns.IndexOf("stepSize")>-1)
						{
							serial.Add(row["stepSize"].ToString());
						}
						else
						{
							serial.Add("1");
						}
						ht.Add(origType,serial);
					}
				}
				return ht;
			}
			catch  (Exception exc)
			{
				// Returns whatever entries were added before the exception.
				m_lastError = exc.ToString();
			}
			return ht;
		}

		public bool HasChanged(Hashtable newSerials)
		{
			Hashtable oldSerials = GetEntries();
			System.Collections.IDictionaryEnumerator enumerator = newSerials.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// Both the current value and the step size are compared as strings, and the first
				// difference returns true.
				if ( ( ((ArrayList)oldSerials[enumerator.Key])[0].ToString()!=((ArrayList)enumerator.Value)[0].ToString() ) ||
					(((ArrayList)oldSerials[enumerator.Key])[1].ToString()!=((ArrayList)enumerator.Value)[1].ToString())
					)
				{
					return true;
				}
			}
			return false;
		}

		public bool Update(Hashtable newSerials)
		{
			try
			{
				System.Data.DataSet dataSet=new System.Data.DataSet();
				using (XmlTextReader xmlReader = new XmlTextReader(g_sSerialDirectoryname + Properties.Resources.fileSerials))
				{
					xmlReader.XmlResolver = null;
					dataSet.ReadXml(xmlReader);
				}
                string origType = "";
				foreach( DataTable table in dataSet.Tables )
				{
                    foreach (DataRow row in table.Rows)
					{
						origType = row.Table.TableName;
						// Tables whose names are not in newSerials keep their stored values.
						if (newSerials.ContainsKey(origType))
						{
                            row["current"] = ((ArrayList)newSerials[origType])[0].ToString();
                            // A step size is written only when the table already has that column.
                            if (table.Columns.IndexOf("stepSize") > -1)
                            {
                                row["stepSize"] = ((ArrayList)newSerials[origType])[1].ToString();
                            }
						}
					}
				}
				// Overwrites the serial file with the whole updated DataSet.
				dataSet.WriteXml(g_sSerialDirectoryname + Properties.Resources.fileSerials); 
			}
			catch  (Exception exc)
			{
				m_lastError = exc.ToString();
				return false;
			}
			return true;
		}

		public bool Lock(Hashtable info)
		{
			string machine=Properties.Resources.ErrLockUnknownPC;
			try  
			{
				// CreateNew throws IOException if the lock file already exists, so creating the
				// file is itself the lock test. The stream is closed at once so the writer below
				// can reopen the same path.
				FileStream fs=new FileStream(g_sSerialDirectoryname+Properties.Resources.fileLock,FileMode.CreateNew,FileAccess.ReadWrite);
				fs.Close();
				try
				{
					machine = System.Environment.MachineName;
				}
				catch  (Exception)
				{
				}

				// A null encoding makes the writer use UTF-8. It writes a single User element with
				// name and machine attributes.
				XmlTextWriter writer = new XmlTextWriter(g_sSerialDirectoryname+Properties.Resources.fileLock,null);
				writer.WriteStartDocument();
				writer.WriteStartElement("User");
				writer.WriteStartAttribute("name");
				writer.WriteString(g_sUsername);
				writer.WriteEndAttribute();
				writer.WriteStartAttribute("machine");
				writer.WriteString(machine);
				writer.WriteEndAttribute();
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Close();
				return true;
			}
			catch  (IOException ioExc)
			{
				// These resource defaults are reported if the existing lock file cannot be read.
				string date = Properties.Resources.ErrLockUnknownTime;
				string user = Properties.Resources.ErrLockUnknownUser;
				try
				{
					// The lock file's creation time serves as the time the lock was taken.
					date = File.GetCreationTime(g_sSerialDirectoryname+Properties.Resources.fileLock).ToString();
					using (XmlTextReader reader = new XmlTextReader(g_sSerialDirectoryname+Properties.Resources.fileLock))
					{
						reader.XmlResolver = null;
						while(!reader.EOF && reader.Read())
						{
							reader.MoveToElement();
							if (reader.Name=="User")
							{
								if (reader.HasAttributes)
								{
									user=reader.GetAttribute("name");
								}
								if (reader.HasAttributes)
								{
									machine=reader.GetAttribute("machine");
								}
							}
						}
					}
				}
				catch  (Exception)
				{
				}
				// Reports the current lock holder to the caller through the passed Hashtable.
				info["User"] = user;
				info["Machine"] = machine;
				info["Date"] = date;
				m_lastError = ioExc.ToString();
				return false;
			}
		}

		public bool UnLock()
		{
			try
			{
				// File.Delete does not throw when the file is missing, so this also returns true
				// when no lock exists.
				File.Delete(g_sSerialDirectoryname+Properties.Resources.fileLock);
				return true;
			}
			catch  (Exception exc)
			{
				m_lastError = exc.ToString();
				return false;
			}
		}

		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Xml;
using Microsoft.Win32;

namespace TFORMerNET_QuickPrint
{
    /// <summary>
    /// Handles all application-wide settings and configurations values, e.g.
    /// user name, data and serial folders, printer and output settings, 
    /// last used settings like data source etc.
    /// </summary>
    public class QPSettings
    {
        #region Enumerations

        /// <summary>
        /// View mode to display on application start-up
        /// </summary>
        public enum DataViews
        {
            /// <summary>
            /// Single record view
            /// </summary>
            SingleRecord = 0,
            /// <summary>
            ///  Table View
            /// </summary>
            Table = 1
        };

        /// <summary>
        /// Application start-up modes
        /// </summary>
        public enum StartUpModes
        {
            /// <summary>
            /// Configuration mode = full access to all items of data and code structure
            /// </summary>
            Configuration = 0,
            /// <summary>
            /// Data input mode = only print without changing any data or setting
            /// </summary>
            Printing = 1
        };

        /// <summary>
        /// Output file types corresponding to the TFORMer command line parameter OUTKIND
        /// </summary>
        public enum OutputTypes
        {
            /// <summary>
            /// Printer
            /// </summary>
            Printer=0,
            /// <summary>
            /// Portable document format
            /// </summary>
            PDFFile,
            /// <summary>
            /// Postscript file
            /// </summary>
            PSFile,
            /// <summary>
            /// Postscript printer
            /// </summary>
            PSPrinter,
            /// <summary>
            /// Hyper text markup language (HTML)
            /// </summary>
            HTML,
            /// <summary>
            /// Text file
            /// </summary>
            Text,
            /// <summary>
            /// Bitmap file
            /// </summary>
            Bitmap,
            /// <summary>
            /// Gif file
            /// </summary>
            Gif,
            /// <summary>
            /// JPEG
            /// </summary>
            Jpeg,
            /// <summary>
            /// PCX file
            /// </summary>
            PCX,
            /// <summary>
            /// Portable network format
            /// </summary>
            PNG,
            /// <summary>
            /// Targa file
            /// </summary>
            TGA,
            /// <summary>
            /// Tagged image file
            /// </summary>
            TIF,
            /// <summary>
            /// Multiple page tagged image file format (TIFF)
            /// </summary>
            MultiPageTIF,
            /// <summary>
            /// Labelling language ZPL2 defined by Zebra ("echter" ZPL2)
            /// </summary>
            ZPL2File,
            /// <summary>
            /// Output into file of the target language defined by the GENZPL interface
            /// ("emulated" ZPL2)
            /// </summary>
            ZPL2Printer
        };

        #endregion
        #region private Members

        /// <summary>
        /// String array containing all file extensions for the defined formats
        /// </summary>
        static string[] m_sOTypesExtension = { "", ".pdf", ".ps", "", ".html", ".txt", ".bmp", ".gif", ".jpg", ".pcx", ".png", ".tga", ".tif", ".tif",".zpl",""};

       /// <summary>
       /// String array containing the TFORMer output kind prefixes for the defined formats
       /// </summary>
       static string[] m_sOTypesPrefixes = { "Printer", "PDFFILE", "PS", "PSPRINTER", "HTML", "TXT", "IMGBMP", "IMGGIF", "IMGJPG","IMGPCX", "IMGPNG", "IMGTGA", "IMGTIF","IMGMULTITIF","ZPLFILE","ZPLPRINTER" };

         #endregion

        /// <summary>
        /// Directory containing all serial files
        /// </summary>
        private string m_sDirSerials = "";

        /// <summary>
        /// Directory containing all variable data files
        /// </summary>
        private string m_sDirData = "";

        /// <summary>
        /// User name
        /// </summary>
        private string m_sUser = "";

        /// <summary>
        /// Defined start-up mode
        /// </summary>
        private StartUpModes m_eStartUpMode;
        /// <summary>
        /// The Selected Data View Kind
        /// </summary>
        private DataViews m_eDataView;

        /// <summary>
        /// Repository (*.tfr or *.tff) holding the last form to be printed
        /// </summary>
        private string m_sRepository = "";

        /// <summary>
        /// Project containing the last form to be printed in the TFORMer repository
        /// </summary>
        private string m_sProject = "";

         /// <summary>
        /// Form in the specified project, which is to be printed
        /// </summary>
        private string m_sForm = "";

        /// <summary>
        /// If "True" a text file will be written containg the last used data
        /// </summary>
        private bool m_bAutoSaveData = true;

        /// <summary>
        /// If "True" the data to be printed will be read from a specified text file
        /// </summary>
        private bool m_bUseDataFile = false;
 
        /// <summary>
        /// Data file containing the data to be printed
        /// </summary>
        private string m_sDataFile = "";

        /// <summary>
        /// Target output type, e.g. printer, PDF file, HTML file etc.
        /// </summary>
        private OutputTypes m_eOutputType = OutputTypes.PDFFile;

        /// <summary>
        /// Path of the file, the output is to be written into. Only valid
        /// if target output type is "file"
        /// </summary>
        private string m_sOutputPath = "";

        /// <summary>
        /// Printer name, e.g. "Microsoft Print to PDF". Only valid
        /// if target output type is "printer"
        /// </summary>
        private string m_sPrinter = "";

        /// <summary>
        /// Name of the file containing the settings.
        /// </summary>

        private string m_sFileName = "";

        /// <summary>
        /// Specifies whether at least one setting has changed and should be written
        /// into a text file.
        /// </summary>
        private bool m_bDirty;

        #region Construction

        /// <summary>
        /// Initializes a new instance of the QPSettings class.
        /// </summary>
        public QPSettings()
        {
            Clear();
        }

        /// <summary>
        ///  "Factory setting", use the operating system's directory as default folder
        /// </summary>
        public void Clear()
        {
            m_sDirSerials = "";
            m_sDirData = "";
            m_sUser = "";
            // If the Documents folder lookup throws, the user name is never read and both stay
            // empty.
            try
            {
                // GetFolderPath returns an empty string when the folder is unavailable, which
                // leaves the data folder empty.
                string sDefaultWorkDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (sDefaultWorkDir.Length>0)
                   m_sDirData = sDefaultWorkDir;
                m_sUser = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            }
            catch (Exception)
            {
            }
            m_eStartUpMode = StartUpModes.Configuration;
            m_eDataView = DataViews.SingleRecord;
            m_sRepository = "";
            m_sProject = "";
            m_sForm = "";
            try
            {
                string repository = "";
                try
                {
                    // The resource value is joined to "Directories" with no separator added.
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(Properties.Resources.RegKeyTFORMer + "Directories");
                    if (key != null)
                    {
                        // A missing value yields "". A trailing backslash is added, e.g.
                        // "C:\Templates" becomes "C:\Templates\".
                        repository = key.GetValue("TemplateDir", "").ToString();
                        if (!string.IsNullOrEmpty(repository) && !repository.EndsWith("\\"))
                            repository += "\\";
                        key.Close();
                    }
                }
                catch
                {
                }
                // An empty path exists neither as a file nor as a folder, so the repository stays
                // empty. Unlike Read, a folder is accepted here.
                if (File.Exists(repository) || Directory.Exists(repository))
                {
                    m_sRepository = repository;
                }
            }
            catch (ArgumentException)
            {
            }
            m_bAutoSaveData = true;
            m_bUseDataFile = false;
            m_sDataFile = "";
            m_eOutputType = OutputTypes.PDFFile;
            m_sOutputPath = "";
            m_sPrinter = "";
            m_sFileName = "";
            // Defaults are not counted as changes. An empty file name makes the *Full properties
            // fall back to the startup path.
            m_bDirty = false;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Directory containing all serial files. Setting this property
        /// causes a modification of the settings.
        /// </summary>
        public string SerialDir
        {
            get { return m_sDirSerials; }
            set
            {
                // The flag only ever turns on, and only when the value really differs, so
                // assigning an equal value keeps the object clean. The other setters follow the
                // same rule.
                m_bDirty = m_bDirty || m_sDirSerials != value;
                m_sDirSerials = value;
            }
        }
        /// <summary>
        /// Directory containing all variable data files. Setting this property
        /// causes a modification of the settings.
        /// </summary>
        public string DataDir
        {
            get { return m_sDirData; }
            set
            {
                m_bDirty = m_bDirty || m_sDirData != value;
                m_sDirData = value;
            }
        }

        /// <summary>
        /// Gets the full path name of the directory containing all serial files,
        /// e.g. converts "..\data" to "C:\Programms\project\data"
        /// </summary>
        public string SerialDirFull
        {
            get
            {
                try
                {
                    // Relative paths resolve against the settings file's folder, and a rooted
                    // SerialDir is kept as is. Example: file "C:\cfg\qp.xml" with "..\serials"
                    // gives "C:\serials". With no file name, GetDirectoryName throws and the
                    // startup path is used instead.
                    return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(m_sFileName), SerialDir));
                }
                catch
                {
                }
                  try
                {
                    return Path.GetFullPath(Path.Combine(System.Windows.Forms.Application.StartupPath, SerialDir));
                }
                catch
                {
                }
                  // Reached only if both resolutions throw.
                  return "";
            }
        }

        /// <summary>
        /// Gets the full path name of the directory containing all variable data files,
        /// e.g. converts "..\data" to "C:\Programms\project\data"
        /// </summary>
        public string DataDirFull
        {
            get
            {
                try
                {
                    // Same resolution as SerialDirFull. An empty DataDir yields the base folder
                    // itself.
                    return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(m_sFileName), DataDir));
                }
                catch
                {
                }
                try
                {
                    return Path.GetFullPath(Path.Combine(System.Windows.Forms.Application.StartupPath, DataDir));
                }
                catch
                {
                }
                return "";
            }
        }

        /// <summary>
        /// User name. Setting this property
        /// causes a modification of the settings.
        /// </summary>
        public string User
        {
            get { return m_sUser; }
            set
            {
                m_bDirty = m_bDirty || m_sUser != value;
                m_sUser = value;
            }
        }

        /// <summary>
        /// GEt or Set the StartUp Mode
        /// </summary>
        public StartUpModes StartUpMode
        {
            get { return m_eStartUpMode; }
            set
            {
                m_bDirty = m_bDirty || m_eStartUpMode != value;
                m_eStartUpMode = value;
            }
        }
        /// <summary>
        /// Get or Set the Data View Kind
        /// </summary>
        public DataViews DataView
        {
            get { return m_eDataView; }
            set
            {
                m_bDirty = m_bDirty || m_eDataView != value;
                m_eDataView = value;
            }
        }

        /// <summary>
        /// Repository holding the last active form. Setting this property
        /// causes a modification of the settings.
        /// </summary>
        public string Repository
        {
            get { return m_sRepository; }
            set
            {
                m_bDirty = m_bDirty || m_sRepository != value;
                m_sRepository = value;
            }
        }

        /// <summary>
        /// Project containing the form in the specified repository. Setting this property
        /// causes a modification of the settings.
        /// </summary>
        public string Project
        {
            get { return m_sProject; }
            set
            {
                m_bDirty = m_bDirty || m_sProject != value;
                m_sProject = value;
            }
        }

        /// <summary>
        /// Form in the specified project repository. Setting this property
        /// causes a modification of the settings.
        /// </summary>
        public string Form
        {
            get { return m_sForm; }
            set
            {
                m_bDirty = m_bDirty || m_sForm != value;
                m_sForm = value;
            }
        }

        /// <summary>
        /// Indicates that the current setting of the repository and the forms selection holds 
        /// a valid form to be printed.
        /// </summary>
        public bool HasValidFormSettings
        {
            get 
            {
                // A .tff file is enough on its own, while a .tfr also needs a project and a form.
                // An empty repository gives false.
                return UsesTFFForm || (UsesRepositoryForm && !string.IsNullOrEmpty(Project) && !string.IsNullOrEmpty(Form));
            }
        }

        /// <summary>
        /// Indicates that the current setting refers to a Tformer form file (*.tff)
        /// </summary>
        public bool UsesTFFForm
        {
            get
            {
                // Only the ending is tested, with no dot. A folder path ending in a backslash, as
                // set by Clear, matches neither kind.
                return Repository.EndsWith("tff", StringComparison.CurrentCultureIgnoreCase); 
            }
        }

        /// <summary>
        /// Indicates that the current setting refers to a Tformer repository file (*.tfr)
        /// </summary>
        public bool UsesRepositoryForm
        {
            get
            {
                return Repository.EndsWith("tfr", StringComparison.CurrentCultureIgnoreCase); ;
            }
        }

         /// <summary>
        /// If "True" the last used data will be written into a text file which
        /// can be read the next time the data has to be input.
        /// </summary>
        public bool AutoSaveData
        {
            get { return m_bAutoSaveData; }
            set
            {
                m_bDirty = m_bDirty || m_bAutoSaveData != value;
                m_bAutoSaveData = value;
            }
        }

        /// <summary>
        /// If "True", the data input to be printed will be read from a specified text file
        /// </summary>
        public bool UseDataFile
        {
            get { return m_bUseDataFile; }
            set
            {
                m_bDirty = m_bDirty || m_bUseDataFile != value;
                m_bUseDataFile = value;
            }
        }

        /// <summary>
        /// File name of the file containing the data input to be printed. Setting this property
        /// causes a modification of the settings.
        /// </summary>
        public string DataFile
        {
            get { return m_sDataFile; }
            set
            {
                m_bDirty = m_bDirty || m_sDataFile != value;
                m_sDataFile = value;
            }
        }

        /// <summary>
        /// Target printing output, e.g. printer, PDFFile, TXT, ZPL etc.
        /// </summary>
        public OutputTypes OutputType
        {
            get { return m_eOutputType; }
            set
            {
                m_bDirty = m_bDirty || m_eOutputType != value;
                m_eOutputType = value;
            }
        }

        /// <summary>
        /// Prefix for the corresponding value of the TFORMer output switch 
        /// </summary>
        public string OutputPrefix
        {
            get
            {
                return GetOutputPrefix(OutputType);
            }
        }

        /// <summary>
        /// Filename extension  for the corresponding value of the TFORMer output switch 
        /// </summary>
        public string OutputFileExtension
        {
            get
            {
                return GetOutputFileExtension(OutputType);
            }
        }

        /// <summary>
        /// Indicates that the current output type is a printer
        /// </summary>
        public bool IsPrinterOutputType
        {
            get
            {
                // Exactly these three types count as printers. Every other type is file output.
                return OutputType == OutputTypes.Printer || OutputType == OutputTypes.ZPL2Printer || OutputType == OutputTypes.PSPrinter;
            }
        }

        /// <summary>
        /// Indicates that the current output type is not a printer
        /// </summary>
        public bool IsFileOutputType
        {
            get
            {
                return !IsPrinterOutputType;
            }
        }
 
         /// <summary>
        /// File name of the file containing the output. Setting this property
        /// causes a modification of the settings.
        /// </summary>
        public string OutputPath
        {
            get { return m_sOutputPath; }
            set
            {
                m_bDirty = m_bDirty || m_sOutputPath != value;
                m_sOutputPath = value;
            }
        }

        /// <summary>
        /// Printer name of the printer containing the output. Setting this property
        /// causes a modification of the settings.
        /// </summary>
        public string Printer
        {
            get { return m_sPrinter; }
            set
            {
                m_bDirty = m_bDirty || m_sPrinter != value;
                m_sPrinter = value;
            }
        }

        /// <summary>
        /// Indicates that the current setting of the output type and the selected
        /// printer or output path are valid
        /// </summary>
        public bool HasValidOutputSettings
        {
            get
            {
                // A printer type counts as valid even when no printer name is set.
                return IsPrinterOutputType || (IsFileOutputType && OutputPath != "");
            }
        }

        /// <summary>
        /// Name of the file containing the settings.
        /// </summary>
        public string FileName
        {
            get { return m_sFileName; }
        }

        /// <summary>
        /// True if the dialog has been modified since the last read from or write into file.
        /// </summary>
        public bool IsDirty
        {
            get { return m_bDirty; }
        }
        #endregion

       #region IO member functions
        /// <summary>
        /// Save the current settings into the specified file. If no file name has been
        /// given, the settings will be written back into the original file.
        /// </summary>
        /// <param name="filename">filename of settings file. null/empty causes an overwritth of
        /// the original settings file.</param>
        public void Save(string filename)
        {
            // Null or empty falls back to the file last read or saved. An object that was never
            // read or saved has no such name.
            if (string.IsNullOrEmpty(filename))
            {
                filename = m_sFileName;
            }

            DataSet DataSettings = new DataSet();
            DataTable languageTable = new DataTable("language");
            languageTable.Columns.Add("Key", Type.GetType("System.String"));
            languageTable.Columns.Add("Value", Type.GetType("System.String"));
            DataTable custEntriesTable;
            // The culture goes into a separate language table, which Read never consults.
            AddEntry(languageTable, "culture", System.Threading.Thread.CurrentThread.CurrentUICulture.ToString());

            custEntriesTable = new DataTable("custEntries");
            custEntriesTable.Columns.Add("Key", Type.GetType("System.String"));
            custEntriesTable.Columns.Add("Value", Type.GetType("System.String"));

            // Empty or default values are left out, so Read keeps the Clear defaults for them. An
            // empty data folder therefore comes back as the Documents folder.
            if (m_sDirData != "")
                AddEntry(custEntriesTable, "DataFolder", m_sDirData);
            if (m_sDirSerials != "")
                AddEntry(custEntriesTable, "SerialsFolder", m_sDirSerials);
            if (m_sUser != "")
                AddEntry(custEntriesTable, "User", m_sUser);
            if (m_eStartUpMode != StartUpModes.Configuration)
                AddEntry(custEntriesTable, "StartUpMode", m_eStartUpMode.ToString());
            if (m_sRepository != "")
                AddEntry(custEntriesTable, "Repository", m_sRepository);
            // Only null is skipped here, so an empty project is still written.
            if (m_sProject != null)
                AddEntry(custEntriesTable, "Project", m_sProject);
            if (m_sForm != "")
                AddEntry(custEntriesTable, "Form", m_sForm);
            // Printer and Filename are written only for matching output types. Saving after
            // switching the type drops the other value from the file.
            if (m_sPrinter != "" && IsPrinterOutputType)
                AddEntry(custEntriesTable, "Printer", m_sPrinter);
            // The output type is stored by its prefix name, not its number. Read maps the name
            // back without regard to case.
            AddEntry(custEntriesTable, "Output", OutputPrefix);
            if (m_sOutputPath != "" && IsFileOutputType)
                AddEntry(custEntriesTable, "Filename", m_sOutputPath);
            // bool.ToString gives "True" or "False", which Boolean.Parse in Read accepts.
            AddEntry(custEntriesTable, "AutoSaveData", m_bAutoSaveData.ToString());

            AddEntry(custEntriesTable, "UseDataFile", m_bUseDataFile.ToString());
            AddEntry(custEntriesTable, "DataFile", m_sDataFile);           
            switch (m_eDataView)
            {
                case DataViews.Table:
                    {
                        // Stores the full type name, which Read compares against a fixed string.
                        AddEntry(custEntriesTable, "InputMode", typeof(ucMultipleInputMask).ToString());
                        break;
                    }
                case DataViews.SingleRecord:
                    {
                        break;
                    }
            }
            // Both tables are always written, and custEntries always has rows such as Output and
            // AutoSaveData. Read requires custEntries to be present.
            DataSettings.Tables.Add(custEntriesTable);
            DataSettings.Tables.Add(languageTable);
            DataSettings.WriteXml(filename);
            // Updated only after WriteXml returns. A failed write leaves the file name and dirty
            // flag unchanged.
            m_sFileName = filename;
            m_bDirty = false;
        }

        /// <summary>
        /// Read all settings from the specified file.
        /// </summary>
        /// <param name="filename">settings file..</param>
        public void Read(string filename)
        {
            // Clear first, so any key missing from the file keeps its factory default rather than
            // the previous value. This also empties the file name until the end of a successful
            // read.
            Clear();
            DataSet MyDataset = new DataSet();
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(filename, readerSettings))
            {
                MyDataset.ReadXml(reader);
            }

            // Keys are applied in file order, so for a duplicate key the last one wins. Unknown
            // keys are ignored. A file without a custEntries table makes Tables return null and
            // this loop throw.
            foreach (DataRow dr in MyDataset.Tables["custEntries"].Rows)
            {
                String Key = dr["Key"].ToString();
                String Value = dr["Value"].ToString();

                switch (Key)
                {
                    case "User" :
                        {
                            m_sUser = Value;
                            break;
                        }
                    case "DataFolder":
                        {
                            // Folders are taken only if they exist now. A relative path is checked
                            // against the settings file's folder, as the *Full properties resolve it.
                            if (Directory.Exists(Path.Combine(Path.GetDirectoryName(filename), Value)))
                            {
                                m_sDirData = Value;
                            }
                            break;
                        }
                    case "SerialsFolder" :
                        {
                            if (Directory.Exists(Path.Combine(Path.GetDirectoryName(filename), Value)))
                            {
                                m_sDirSerials = Value;
                            }
                            break ;
                        }
                    case "StartUpMode" :
                        {
                            // Enum.Parse throws on unknown text and also accepts numeric strings.
                            // An exception here leaves the object partly filled with an empty
                            // FileName.
                            m_eStartUpMode = (StartUpModes)Enum.Parse(typeof(StartUpModes), Value, true);
                            break;
                        }
                    case "Repository" :
                        {
                            // Only an existing file is accepted. Otherwise the repository found by
                            // Clear, which may be a folder, stays in place.
                            if (File.Exists(Value))
                            {
                                m_sRepository = Value;
                            } break;
                        }
                    case "Project" :
                            {                        
                                m_sProject = Value;
                                break;
                            }
                    case "Form" :
                        {
                            m_sForm = Value;
                            break;
                        }
                    case "AutoSaveData" :
                        {
                            // Boolean.Parse accepts only "true" or "false", ignoring case and
                            // surrounding spaces, and throws on anything else.
                            m_bAutoSaveData = Boolean.Parse(Value);
                            break;
                        }
                    case "UseDataFile" :
                        {
                             m_bUseDataFile =  Boolean.Parse(Value);
                            break;
                        }
                    case "DataFile" :
                        {
                            m_sDataFile =  Value;
                            break;
                        }
                    case "Output" :
                        {
                            // The matched index is cast to OutputTypes, which relies on the prefix
                            // array being in enum order. An unknown prefix leaves the PDFFile
                            // default. Example: "pdffile" matches index 1, giving PDFFile.
                            for (int iCount = 0; iCount < m_sOTypesPrefixes.Length; iCount++)
                            {
                                if (string.Compare(m_sOTypesPrefixes[iCount], Value, true) == 0)
                                {
                                    m_eOutputType = (OutputTypes)iCount;
                                    break;
                                }
                            }
                            break;
                        }
                    case "Printer" :
                        {
                            m_sPrinter =  Value;
                            break;
                        }
                    case "Filename" :
                        {
                            m_sOutputPath =  Value;
                            break;
                        }
                    case "InputMode" :
                        {
                            // Must equal the type name written by Save. Renaming or moving
                            // ucMultipleInputMask makes saved files fall back to SingleRecord.
                            if (Value == "TFORMerNET_QuickPrint.ucMultipleInputMask")
                            {
                                m_eDataView = DataViews.Table;
                            }
                            break;
                        }
                }
            }
            m_sFileName = filename;
            // The fields were assigned directly, bypassing the setters, but the object is marked
            // clean anyway because it now matches the file.
            m_bDirty = false;
        }
        #endregion

        #region Private member functions
        /// <summary>
        /// Adds a new entry to be stored during the next save call
        /// </summary>
        /// <param name="dt">List of key/value pairs stored as text</param>
        /// <param name="list">Parameterlist of an arbitrary number of strings, each pair
        /// of two corresponding to a parameter key and its value. </param>
        private void AddEntry(DataTable dt, params string[] list)
        {
            int i;

            DataRow drNew = dt.NewRow();
            // Values fill columns by position: list[0] goes to Key and list[1] to Value. More
            // strings than columns throws.
            for (i = 0; i < list.Length; i++)
            {
                drNew[i] = list[i];
            }
            dt.Rows.Add(drNew);
        }

        /// <summary>
        /// Returns the TFORMer command line parameter switch OUTKIND corresponding to the current settings value
        /// selected from the menu "Create output"
        /// </summary>
        public static string GetOutputPrefix(OutputTypes eOutputType)
        {
            // Indexed by the enum value, so the prefix and extension arrays must keep the order
            // and count of OutputTypes (16 entries). Example: PDFFile is 1, giving "PDFFILE" and
            // ".pdf".
            return m_sOTypesPrefixes[(int)eOutputType];
        }

        /// <summary>
        /// Returns the file name extension corresponding to the current settings value
        /// selected from the menu "Create output"
        /// </summary>
        public static string GetOutputFileExtension(OutputTypes eOutputType)
        {
            // Printer types map to an empty extension.
            return m_sOTypesExtension[(int)eOutputType];
        }
       #endregion
    };
}

/*
 * Holds the program-wide settings in one static struct and builds the file paths for documents and
 * their backups from the startup folder. The document list keeps one string per document whose
 * fields are split on DocsSplit and read by the DOCNAME, DOCMARK and DOCPWD indexes. GetDocInf and
 * UpdateDocInf read and rewrite that third field. A small DataTable of function-key names and
 * numeric values feeds a ComboBox and converts between a name and its value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Share;
using System.Collections.Specialized;
using System.Data;


namespace SFNotepad
{
    public static class Globals
    {

        public struct APP_CFG
        {
            /// <summary>
            /// Must run before use, because a default struct leaves DocsNew and Tools null.
            /// </summary>
            public void Init()
            {
                Rect = new Rectangle();
                DocsNew = new System.Collections.Specialized.StringCollection();
                // Tools keys compare case-insensitively under the current culture, so "Calc" and
                // "calc" are the same key.
                Tools = new HashtableNoSort(StringComparer.Create(System.Globalization.CultureInfo.CurrentCulture, true));

                Password = string.Empty;
                Tran = 10;
            }
            public String LogFile { get; set; }
            public Rectangle Rect { get; set; }
            public StringCollection DocsNew { get; set; }
            public int StartupDoc { get; set; }
            public Boolean IsTop { get; set; }
            public Boolean Startup { get; set; }
            public Boolean StartupHide { get; set; }
            public Boolean Memory { get; set; }
            public int Tran { get; set; }
            public Font Font { get; set; }
            public int FontColor { get; set; }
            public int BackColor { get; set; }
            public Boolean WordWrap { get; set; }
            public String Password { get; set; }
            public String HotKey { get; set; }
            public HashtableNoSort Tools { get; set; }
        }

        public static APP_CFG AppCfg;
        /// <summary>
        /// The {0} placeholder takes the document name, e.g. "notes" gives StartupPath\notes.txt.
        /// </summary>
        public static String DocFilePath = Application.StartupPath+"\\{0}.txt";

        public static String DocsBUDir = Application.StartupPath + "\\Backup\\";
        public static String DocsBUPath = DocsBUDir + "{0}.txt";

        /// <summary>
        /// Setting appends the value to the log instead of storing it, and falls back to AppLog.log
        /// when no log file is configured.
        /// </summary>
        public static String AppLog
        {
            get
            {
                return AppCfg.LogFile;
            }
            set
            {
                if (AppCfg.LogFile == null)
                {
                    AppCfg.LogFile = "AppLog.log";
                }
                ShareData.WriteLog(AppCfg.LogFile, value);
            }
        }

        public  static char DocsSplit = '|';

        public static int DOCNAME = 0;
        public static int DOCMARK = 1;
        public static int DOCPWD = 2;



        /// <summary>
        /// Calls Init on the static field itself, so the mutated struct is kept rather than a copy.
        /// </summary>
        static Globals()
        {
            AppCfg.Init();
        }

        public static int GetFuncKeyIndex(String name)
        {
            // Doubles single quotes so the name stays a valid DataTable filter literal; an unknown
            // name returns 0.
            DataRow[] drs = GetFuncKeyList().Select("show = '" + name.ToUpper().Replace("'", "''") + "'");
            if(drs.Length == 0)
            {
                return 0;
            }
            return Convert.ToInt32(drs[0].ItemArray[1]);
        }

        public static String GetFuncKeyName(int idx)
        {
            // idx must be one of the table's values, because the code takes the first match
            // without checking.
            return GetFuncKeyList().Select("value = " + idx.ToString())[0].ItemArray[0].ToString();
        }

        public static void SetFuncKeyList(ComboBox cmbCtrl)
        {
            cmbCtrl.DisplayMember = "show";
            cmbCtrl.ValueMember = "value";
            cmbCtrl.DataSource = GetFuncKeyList();
        }
        /// <summary>
        /// Builds a fresh table on each call; the values 0, 1, 2, 4 and 8 are distinct powers of
        /// two.
        /// </summary>
        public static DataTable GetFuncKeyList()
        {
            DataTable _dt = new DataTable();
            _dt.Columns.Add("show", typeof(String));
            _dt.Columns.Add("value", typeof(int));

            _dt.Rows.Add(new Object[] { "无", 0});
            _dt.Rows.Add(new Object[] { "ALT",1 });
            _dt.Rows.Add(new Object[] { "CTRL", 2 });
            _dt.Rows.Add(new Object[] { "SHIFT", 4});
            _dt.Rows.Add(new Object[] { "WIN", 8 });


            return _dt;
        }

        /// <summary>
        /// Rebuilds the matching entry as name|mark|encrypt, replacing any old third field; returns
        /// false when no name matches.
        /// </summary>
        public static Boolean UpdateDocInf(String strDocName, int encrypt)
        {
            for (int i = 0; i < AppCfg.DocsNew.Count; i++)
            {
                String[] docs = AppCfg.DocsNew[i].Split(DocsSplit);
                if (strDocName == docs[DOCNAME])
                {
                    AppCfg.DocsNew[i] = String.Format("{1}{0}{2}{0}{3}", DocsSplit, docs[DOCNAME], docs[DOCMARK], encrypt);
                    return true;
                }
            }

            return false;
        }

        public static Boolean GetDocInf(String strDocName, ref int encrypt)
        {
            encrypt = -1;

            for (int i = 0; i < AppCfg.DocsNew.Count; i++)
            {
                String[] docs = AppCfg.DocsNew[i].Split(DocsSplit);
                if (strDocName == docs[DOCNAME])
                {
                    // Entries with only a name and mark count as unencrypted, so "a|b" gives 0
                    // while "a|b|1" gives 1.
                    if (docs.Length > 2)
                    {
                        encrypt = Int32.Parse(docs[DOCPWD]);
                    }
                    else
                    {
                        encrypt = 0;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}

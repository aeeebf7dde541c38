// Stand-in for the Wrench Enterprise client's Shared.Tools and, through GetData, for the Wrench server:
// the server is a SQLite database (Mono.Data.Sqlite) named by ServerURL and created from Server/wrench.sql.
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Shared
{
    public partial class Tools
    {
        #region Members

        SqliteConnection oConnection = null;

        /// <summary>
        /// The client's current server connection: the tools object initialised last.
        /// </summary>
        public static Tools Current { get; private set; }

        public int Native = 1;
        public string ApplicationName { get; set; } = "Wrench Enterprise";
        public string ApplicationPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
        public string ServerURL { get; set; } = string.Empty;
        public string LoginName { get; set; } = string.Empty;
        public int IntegrateBOM { get; set; }
        public int IntegratePart { get; set; }
        public int ProjectSecurity { get; set; }
        public int ShowProjIndependentDocs { get; set; }

        public System.Net.ICredentials oCredentials { get; set; }
        public string LocalUserAppDataPath { get; set; } = Path.GetTempPath();
        public string ProxyURL { get; set; } = string.Empty;
        public string ProxyUserName { get; set; } = string.Empty;
        public string ProxyPassword { get; set; } = string.Empty;
        public int LocalServerID { get; set; }
        public int LogOnServerID { get; set; }
        public string LogOnServerName { get; set; } = string.Empty;
        public int MainServerID { get; set; }
        public int ServerID { get; set; }
        public int ServerConnectionMode { get; set; }
        public int RunningOnThread { get; set; }
        public string SloginID { get; set; } = string.Empty;
        public string sLogin_ID { get; set; } = string.Empty;
        public string sToken { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public string UserOriginCode { get; set; } = string.Empty;
        public int LogID { get; set; }
        public DateTime NextIdleTime { get; set; }
        public IShowObjects oIShowObj { get; set; }

        #endregion

        #region Server connection

        /// <summary>
        /// Full path of the server database named by ServerURL.
        /// </summary>
        public string DatabasePath
        {
            get { return Path.GetFullPath(Path.Combine(ApplicationPath ?? string.Empty, ServerURL ?? string.Empty)); }
        }

        /// <summary>
        /// Folder beside the database that holds the server's stored and uploaded files.
        /// </summary>
        public string FileStorePath
        {
            get
            {
                string sPath = Path.Combine(Path.GetDirectoryName(DatabasePath), Path.GetFileNameWithoutExtension(DatabasePath) + "_files");
                Directory.CreateDirectory(sPath);
                return sPath;
            }
        }

        /// <summary>
        /// Opens the server database, creating it from wrench.sql when it does not exist.
        /// </summary>
        public int Initilise()
        {
            string sPath = DatabasePath;
            bool bCreate = !File.Exists(sPath);
            if (oConnection != null)
                oConnection.Dispose();
            oConnection = new SqliteConnection("Data Source=" + sPath);
            oConnection.Open();
            Current = this;
            if (bCreate)
            {
                string sServer = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Tools).Assembly.CodeBase).LocalPath), "Server");
                using (SqliteCommand oCmd = new SqliteCommand(File.ReadAllText(Path.Combine(sServer, "wrench.sql")), oConnection))
                    oCmd.ExecuteNonQuery();
                foreach (string sFile in Directory.GetFiles(Path.Combine(sServer, "files")))
                    File.Copy(sFile, Path.Combine(FileStorePath, Path.GetFileName(sFile)), true);
            }
            return 1;
        }

        /// <summary>
        /// Runs each command against the server: one DataTable per command.
        /// </summary>
        public int GetData(int iNative, string[] saCommands, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                if (oConnection == null)
                    Initilise();
                roDs = new DataSet();
                foreach (string sCommand in saCommands)
                {
                    DataTable oTable = new DataTable("Table" + (roDs.Tables.Count == 0 ? "" : roDs.Tables.Count.ToString()));
                    using (SqliteCommand oCmd = new SqliteCommand(ToSQLite(sCommand), oConnection))
                    using (SqliteDataAdapter oAdapter = new SqliteDataAdapter(oCmd))
                        oAdapter.Fill(oTable);
                    roDs.Tables.Add(oTable);
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Runs one command of the stand-ins on the server: its table, or the error thrown.
        /// </summary>
        internal DataTable Query(string sSql, ref string rsErr)
        {
            DataSet oDs = new DataSet();
            if (GetData(Native, new string[] { "*," + sSql }, ref oDs, ref rsErr) != 1)
                throw new Exception(rsErr);
            return oDs.Tables[0];
        }

        /// <summary>
        /// Turns a client command (SQL Server SQL after "*,") into SQLite SQL.
        /// </summary>
        string ToSQLite(string sCommand)
        {
            string sSql = Regex.Replace(sCommand, @"^\s*\*\s*,", "").Trim();

            Match oProc = Regex.Match(sSql, @"^([A-Z_][A-Z0-9_]*)\s+(.*)$", RegexOptions.Singleline);
            if (oProc.Success && !Regex.IsMatch(oProc.Groups[1].Value, "^(SELECT|WITH|INSERT|UPDATE|DELETE)$", RegexOptions.IgnoreCase))
            {
                DataSet oDs = new DataSet();
                string sErr = string.Empty;
                if (GetData(Native, new string[] { "SELECT PROC_BODY FROM SYS_PROCEDURES WHERE PROC_NAME='" + oProc.Groups[1].Value + "'" }, ref oDs, ref sErr) != 1 || oDs.Tables[0].Rows.Count == 0)
                    throw new Exception("Could not find stored procedure '" + oProc.Groups[1].Value + "'.");
                sSql = oDs.Tables[0].Rows[0][0].ToString();
                string[] saArgs = Regex.Split(oProc.Groups[2].Value, ",(?=(?:[^']*'[^']*')*[^']*$)");
                for (int i = saArgs.Length; i >= 1; i--)
                    sSql = sSql.Replace("@P" + i, saArgs[i - 1].Trim());
            }

            sSql = Regex.Replace(sSql, @"\bN'", "'");
            sSql = Regex.Replace(sSql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
            sSql = Regex.Replace(sSql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            sSql = Regex.Replace(sSql, @"\bGETDATE\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            sSql = Regex.Replace(sSql, @"\bINFORMATION_SCHEMA\.COLUMNS\b", "(SELECT M.name AS TABLE_NAME, P.name AS COLUMN_NAME, P.type AS DATA_TYPE FROM sqlite_master M JOIN pragma_table_info(M.name) P WHERE M.type='table')", RegexOptions.IgnoreCase);

            Match oTop = Regex.Match(sSql, @"\bTOP\s*\(?\s*(\d+)\s*\)?\s", RegexOptions.IgnoreCase);
            if (oTop.Success)
                sSql = sSql.Remove(oTop.Index, oTop.Length).TrimEnd().TrimEnd(';') + " LIMIT " + oTop.Groups[1].Value;
            return sSql;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Doubles the single quotes of a value put into SQL.
        /// </summary>
        public string CompileSQL(string sValue)
        {
            return (sValue ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Appends an error to ErrorLog.txt in the application folder.
        /// </summary>
        public void ErrorLog(string sDetails, string sMessage, string sMethod, string sClass, string sModule)
        {
            try
            {
                File.AppendAllText(Path.Combine(ApplicationPath ?? AppDomain.CurrentDomain.BaseDirectory, "ErrorLog.txt"),
                    DateTime.Now + " [" + sModule + "] " + sClass + "." + sMethod + ": " + sMessage + Environment.NewLine + sDetails + Environment.NewLine);
            }
            catch { }
        }

        #endregion
    }
}

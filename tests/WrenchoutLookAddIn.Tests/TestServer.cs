using System;
using System.Data;
using System.IO;
using Shared;

namespace WrenchoutLookAddIn.Tests
{
    /// <summary>
    /// A fresh stand-in server database for each test, in its own temp folder, and the add-in's configuration for it.
    /// </summary>
    static class TestServer
    {
        public static string NewFolder()
        {
            // Each call makes a new folder, so tests never share files. The folders are never
            // removed.
            string sPath = Path.Combine(Path.GetTempPath(), "wrench_tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sPath);
            return sPath;
        }

        public static Tools NewTools()
        {
            Tools oTools = new Tools();
            oTools.ApplicationPath = NewFolder();
            oTools.ServerURL = "wrench.db";
            oTools.Initilise();
            return oTools;
        }

        /// <summary>
        /// Writes WrenchConfig.xml (SERVER_URL encrypted) naming wrench.db beside it; gives its path.
        /// </summary>
        public static string NewConfig()
        {
            string sUrl, sErr;
            // SERVER_URL is written encrypted because the connection reads it that way.
            // LOCAL_SERVER 1 becomes Tools.LocalServerID.
            Cryptography.Encrypt_String("wrench.db", out sUrl, out sErr);
            string sPath = Path.Combine(NewFolder(), "WrenchConfig.xml");
            File.WriteAllText(sPath, "<WrenchConfig><SERVER><SERVER_URL>" + sUrl + "</SERVER_URL><PROXY_URL></PROXY_URL></SERVER><OPTIONS><LOCAL_SERVER>1</LOCAL_SERVER></OPTIONS></WrenchConfig>");
            return sPath;
        }

        /// <summary>
        /// Connects as the add-in does, with a fresh database.
        /// </summary>
        public static Tools Connect(out cWrenchConnection oConnection)
        {
            Tools oTools = new Tools();
            string sErr = string.Empty;
            oConnection = new cWrenchConnection(ref oTools);
            oConnection.sConfigPath = NewConfig();
            // Throwing here stops a test from ever running without a working connection.
            if (oConnection.ConnectToWrenchSrv(ref sErr) != 1)
                throw new Exception(sErr);
            return oTools;
        }

        /// <summary>
        /// Connects and logs in as admin, as Outlook's module hands the objects on between clicks.
        /// </summary>
        public static Tools LoggedIn(out cWrenchConnection oConnection)
        {
            Tools oTools = Connect(out oConnection);
            string sErr = string.Empty;
            // Login returns 1 on success. Otherwise sErr carries the reason and the test fails
            // before it starts.
            if (new Utilities.frmLogin(ref oTools).Login("", "wrench", "admin", ref sErr) != 1)
                throw new Exception(sErr);
            return oTools;
        }

        public static DataTable Query(Tools oTools, string sSql)
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            // Only the first table of the result is returned.
            if (oTools.GetData(oTools.Native, new[] { "*," + sSql }, ref oDs, ref sErr) != 1)
                throw new Exception(sErr);
            return oDs.Tables[0];
        }
    }
}

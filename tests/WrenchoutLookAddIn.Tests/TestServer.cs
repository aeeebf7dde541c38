using System;
using System.Data;
using System.IO;
using Shared;

namespace WrenchoutLookAddIn.Tests
{
    /// <summary>
    /// A fresh stand-in server database for each test, in its own temp folder.
    /// </summary>
    static class TestServer
    {
        public static string NewFolder()
        {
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

        public static DataTable Query(Tools oTools, string sSql)
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            if (oTools.GetData(oTools.Native, new[] { "*," + sSql }, ref oDs, ref sErr) != 1)
                throw new Exception(sErr);
            return oDs.Tables[0];
        }
    }
}

// Stand-in for the Wrench Enterprise client's FileManager: copies a stored file of the stand-in server.
using System;
using System.Data;
using System.IO;
using Shared;

namespace FileManager
{
    public class FileManager
    {
        Tools oTools = null;

        public FileManager(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Copies the stored file to the destination.
        /// </summary>
        public int Copy(int iFileID, string sDestinationFileName, ref string rsErr, int iMode)
        {
            try
            {
                DataSet oDs = new DataSet();
                if (oTools.GetData(oTools.Native, new string[] { "*,SELECT VAULT_PATH FROM FILE_INDEX WHERE FILE_ID = " + iFileID }, ref oDs, ref rsErr) != 1)
                    return -1;
                if (oDs.Tables[0].Rows.Count == 0)
                    throw new Exception("File " + iFileID + " is not on the server.");
                File.Copy(Path.Combine(oTools.FileStorePath, oDs.Tables[0].Rows[0]["VAULT_PATH"].ToString()), sDestinationFileName, true);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        public int CheckAndRaiseReplicationRequest(int iDocId, int iFileId, bool bMain, bool bForce, string sOldFileType, int iServerId, ref string rsErr) { return 1; }
    }
}

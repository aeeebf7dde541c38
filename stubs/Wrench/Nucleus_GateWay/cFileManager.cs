// Stand-in for the Wrench server's file manager (Nucleus_GateWay.cFileManager): uploads go into the
// "upload" area of the stand-in server's file store.
using System;
using System.IO;
using Shared;

namespace Nucleus_GateWay
{
    public class cFileManager
    {
        Tools oTools = null;

        public cFileManager(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Copies the file into the upload area; gives its reference (path in the store) and size.
        /// </summary>
        public int UploadFile(string sFilePath, out string rsReference, out int riFileSize, out string rsErr, int iGenoKey, object oProgress)
        {
            rsReference = string.Empty;
            riFileSize = 0;
            rsErr = string.Empty;
            try
            {
                rsReference = Path.Combine("upload", Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(sFilePath));
                Directory.CreateDirectory(Path.Combine(oTools.FileStorePath, "upload"));
                File.Copy(sFilePath, Path.Combine(oTools.FileStorePath, rsReference));
                riFileSize = (int)new FileInfo(sFilePath).Length;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }
}

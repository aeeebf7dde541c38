// Stand-in for the Wrench Enterprise client's MultiThreadControl.DownloadContainer: a form hosted in the
// download manager that copies each file of its DataSet from the stand-in server's file store
// (FILE_INDEX.VAULT_PATH under Tools.FileStorePath) to the row's CLIENT_FILE_PATH.
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Shared;

namespace MultiThreadControl
{
    public class DownloadContainer : Form
    {
        public delegate void JobCompleted(DataRow oDrowObject);
        public delegate void Download_statusUpdate(Enumerators.DownloadStatus eStatus, DataRow oDrowValue);

        public event JobCompleted evtJobCompleted;
        public event Download_statusUpdate evtDownload_Status;

        Tools oTools = null;
        ListView lvFiles = new ListView();

        public DownloadContainer(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Downloads";
            lvFiles.View = View.Details;
            lvFiles.Dock = DockStyle.Fill;
            lvFiles.Columns.Add("File", 250);
            lvFiles.Columns.Add("Status", 200);
            Controls.Add(lvFiles);
        }

        /// <summary>
        /// Downloads every row: copies the stored file, then reports its status and the completed job.
        /// </summary>
        public void Start(DataSet voDsInfo)
        {
            foreach (DataRow oRow in voDsInfo.Tables[0].Rows)
            {
                ListViewItem oItem = lvFiles.Items.Add(oRow["ORIGINAL_F_NAME"].ToString());
                try
                {
                    DataSet oDs = new DataSet();
                    string sErr = string.Empty;
                    if (oTools.GetData(oTools.Native, new string[] { "*,SELECT VAULT_PATH FROM FILE_INDEX WHERE FILE_ID = " + Convert.ToInt32(oRow["FILE_ID"]) }, ref oDs, ref sErr) != 1)
                        throw new Exception(sErr);
                    if (oDs.Tables[0].Rows.Count == 0)
                        throw new Exception("File " + oRow["FILE_ID"] + " is not on the server.");
                    string sTarget = oRow["CLIENT_FILE_PATH"].ToString();
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(sTarget)));
                    File.Copy(Path.Combine(oTools.FileStorePath, oDs.Tables[0].Rows[0]["VAULT_PATH"].ToString()), sTarget, true);
                    oItem.SubItems.Add("Downloaded to " + sTarget);
                    if (evtDownload_Status != null) evtDownload_Status(Enumerators.DownloadStatus.Downloaded, oRow);
                    if (evtJobCompleted != null) evtJobCompleted(oRow);
                }
                catch (Exception ex)
                {
                    oItem.SubItems.Add(ex.Message);
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Start", "DownloadContainer", "MultiThreadControl");
                }
            }
        }
    }
}

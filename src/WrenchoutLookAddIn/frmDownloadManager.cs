/*
 * Hosts a MultiThreadControl.DownloadContainer as a borderless child filling the window, runs
 * download jobs through it and acts on each finished job. The constructor builds its own Tools
 * copied from the caller's, hands it to the container, and subscribes to the container's status
 * and job-completed events. Status events are forwarded unchanged to evtDownload_Status. Completed
 * jobs are marshalled to the UI thread, announced as OpenFile, and for checkout rows recorded in a
 * watcher XML file. Callers start work with startDownload and end it with CloseDownloadWIndow,
 * whose close path disposes the container.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Nucleus_GateWay;
using Shared;

namespace WrenchoutLookAddIn
{
    public partial class frmDownloadManager : Form
    {
        #region     "Declerations"
        private MultiThreadControl.DownloadContainer dwncntr;
        Tools oTools=null;

        /// <summary>
        /// Raised for each container status and once with OpenFile per completed job; raising is
        /// skipped when nobody subscribes.
        /// </summary>
        public event Download_statusUpdate evtDownload_Status; 
        #endregion

        #region     "Constructor"
        public frmDownloadManager(ref Tools roTools)
        {
            components = null;

            try
            {
                // The form works on a separate Tools instance flagged with RunningOnThread = 1
                // rather than on the caller's, and the container receives this copy by ref.
                this.oTools = new Tools();
                this.oTools.oCredentials = roTools.oCredentials;
                //Assign Application Name
                this.oTools.ApplicationName = roTools.ApplicationName;
                this.oTools.ApplicationPath = roTools.ApplicationPath;
                this.oTools.LocalUserAppDataPath = roTools.LocalUserAppDataPath;

                this.oTools.ServerURL = roTools.ServerURL;
                this.oTools.ProxyURL = roTools.ProxyURL;
                this.oTools.ProxyUserName = roTools.ProxyUserName;
                this.oTools.ProxyPassword = roTools.ProxyPassword;
                this.oTools.LocalServerID = roTools.LogOnServerID;

                this.oTools.RunningOnThread = 1;
                // Initilise runs after the credentials, paths, server and proxy settings are
                // copied and before the login and session values are copied over.
                this.oTools.Initilise();

                this.oTools.LoginName = roTools.LoginName;
                this.oTools.SloginID = roTools.SloginID;
                this.oTools.ServerID = roTools.ServerID;
                this.oTools.UserName = roTools.UserName;
                this.oTools.UserOriginCode = roTools.UserOriginCode;
                this.oTools.NextIdleTime = roTools.NextIdleTime;

                //Get context details
                this.oTools.LogID = roTools.LogID; 
                this.oTools.MainServerID = roTools.MainServerID;
                this.oTools.LogOnServerID = roTools.LogOnServerID;
                this.oTools.LogOnServerName = roTools.LogOnServerName;
                this.oTools.ServerConnectionMode = roTools.ServerConnectionMode;
                this.oTools.sToken = roTools.sToken;
                this.oTools.oIShowObj = roTools.oIShowObj;

                dwncntr = new MultiThreadControl.DownloadContainer(ref this.oTools);

                InitializeComponent();

                // Removing each handler before adding it keeps exactly one subscription per event.
                dwncntr.evtJobCompleted -= new MultiThreadControl.DownloadContainer.JobCompleted(dwncntr_evtJobCompleted);
                dwncntr.evtJobCompleted += new MultiThreadControl.DownloadContainer.JobCompleted(dwncntr_evtJobCompleted);

                dwncntr.evtDownload_Status -= new MultiThreadControl.DownloadContainer.Download_statusUpdate(DownloadStatus);
                dwncntr.evtDownload_Status += new MultiThreadControl.DownloadContainer.Download_statusUpdate(DownloadStatus);

                // A Form can only be placed inside another control once TopLevel is false, so this
                // must come before setting Parent; Dock Fill then makes the container cover the
                // whole window.
                dwncntr.TopLevel = false;
                dwncntr.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                dwncntr.Parent = this;
                dwncntr.Dock = System.Windows.Forms.DockStyle.Fill;
                dwncntr.BringToFront();
                dwncntr.Show();

            }
            catch (Exception e)
            {
                // The error is logged and rethrown, so a failed setup reaches the caller instead
                // of yielding a half-built form.
                this.oTools.ErrorLog(e.ToString(), e.Message, "frmDownloadMgr", "frmDownloadmgr","Framework");
                throw;
            }
        }  
        #endregion
        /// <summary>
        /// Stays null because the designer code adds no components, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region "Event Handler"
        /// <summary>
        /// Bridges the container's status delegate to this form's event of the same shape, without
        /// switching threads.
        /// </summary>
        public void DownloadStatus(Enumerators.DownloadStatus eStatus,DataRow oDrow)
        {
            if (evtDownload_Status != null) evtDownload_Status(eStatus, oDrow);
        }

        private void dwncntr_evtJobCompleted(DataRow oDrowObject)
        {
            try
            {
                // When raised from another thread, Invoke re-enters this method on the form's
                // thread and blocks the caller until it finishes, so the message boxes and file
                // writes below run on the UI thread.
                if (InvokeRequired)
                {
                    Invoke(new MultiThreadControl.DownloadContainer.JobCompleted(dwncntr_evtJobCompleted),new object[] { oDrowObject});
                }
                else
                {
                    if (evtDownload_Status != null)
                    {
                        evtDownload_Status(Enumerators.DownloadStatus.OpenFile, oDrowObject);
                    }
                    // A FILE_OPERATION_TYPE of 1 records a checkout, 0 goes to AddDoc, and any
                    // other number is ignored. A non-numeric value throws FormatException, which
                    // the catch below logs and shows.
                    if (Convert.ToInt32(oDrowObject["FILE_OPERATION_TYPE"].ToString()) == 1)
                    {
                        CheckOut(oDrowObject);
                    }
                    else if (Convert.ToInt32(oDrowObject["FILE_OPERATION_TYPE"].ToString()) == 0)
                    {
                        AddDoc(oDrowObject);
                    }
                    else
                    {
                        //nothing to do
                    }


                }
            }
            catch (Exception ex)
            {
                this.oTools.ErrorLog(ex.Message, ex.ToString(), "dwncntr_evtJobCompleted", "Download", "Framework");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        
        #endregion

        #region "Document"
        private void AddDoc(DataRow oDrowObject)
        {
            string[] sRefFields = new string[3];
            string[] sRefFieldData = new string[3];
            string sFileURL = string.Empty;
            string sFileName = string.Empty;
            cDocument odocument = new cDocument(ref this.oTools);
            try
            {
            }
            catch (Exception e)
            {
                oTools.ErrorLog(e.Message, e.ToString(), "AddDoc", "Download", "Framework");
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void CheckOut(DataRow oDrowObject)
        {
            try
            {
                string sReturnInfo = string.Empty;
                string sAdditionalReturnInfo=string.Empty;
                string[] sRefFields = new string[1];
                string[] sRefFieldData = new string[1];
                string sRetInfo = string.Empty;
                Document.DocumentTools odoctools=new Document.DocumentTools(ref this.oTools);
                Utilities.DocumentTools otools=new Utilities.DocumentTools(ref this.oTools);
                // Only rows with TO_BE_WATCHED equal to 1 are written to the watcher file; any
                // other value makes this method do nothing.
                if (Convert.ToInt32(oDrowObject["TO_BE_WATCHED"]) == 1)
                {
                System.Data.DataSet odsFile = new DataSet();
                DataRow drCheckOutRow;
                string sFilePath = System.IO.Path.Combine(oTools.LocalUserAppDataPath, "WrenchFileWatcher.xml");
                if (System.IO.File.Exists(sFilePath))
                {
                    // Without a schema in the file, ReadXml infers tables and columns from the
                    // stored elements.
                    odsFile.ReadXml(sFilePath);
                }
                // Columns are created only when the file is missing or produced no table. An
                // existing file must already hold a FILE_INFO table with these seven columns.
                if (odsFile == null||odsFile.Tables.Count<1)
                {
                    DataTable oDtFile = new DataTable();
                    oDtFile.TableName = "FILE_INFO";
                    odsFile.Tables.Add(oDtFile);
                    
                    if (!odsFile.Tables["FILE_INFO"].Columns.Contains("FILE_PATH")) odsFile.Tables["FILE_INFO"].Columns.Add("FILE_PATH", typeof(string));
                    if (!odsFile.Tables["FILE_INFO"].Columns.Contains("FILE_NAME")) odsFile.Tables["FILE_INFO"].Columns.Add("FILE_NAME", typeof(string));
                    if (!odsFile.Tables["FILE_INFO"].Columns.Contains("CHECKOUT_PATH")) odsFile.Tables["FILE_INFO"].Columns.Add("CHECKOUT_PATH", typeof(string));
                    if (!odsFile.Tables["FILE_INFO"].Columns.Contains("SERVER_URL")) odsFile.Tables["FILE_INFO"].Columns.Add("SERVER_URL", typeof(string));
                    if (!odsFile.Tables["FILE_INFO"].Columns.Contains("SERVER_ID")) odsFile.Tables["FILE_INFO"].Columns.Add("SERVER_ID", typeof(int));
                    if (!odsFile.Tables["FILE_INFO"].Columns.Contains("FILE_ID")) odsFile.Tables["FILE_INFO"].Columns.Add("FILE_ID", typeof(int));
                    if (!odsFile.Tables["FILE_INFO"].Columns.Contains("COUT_BY"))odsFile.Tables["FILE_INFO"].Columns.Add("COUT_BY", typeof(string));
                }
                if (odsFile != null && odsFile.Tables.Count > 0)
                {
                    drCheckOutRow = odsFile.Tables["FILE_INFO"].NewRow();
                    // Both FILE_PATH and CHECKOUT_PATH take CLIENT_FILE_PATH. For example, a row
                    // with client path P and FILE_ID 17 adds an entry with P in both path columns,
                    // FILE_ID 17, and this session's server URL and ID.
                    drCheckOutRow["FILE_PATH"] = oDrowObject["CLIENT_FILE_PATH"].ToString();
                    drCheckOutRow["FILE_NAME"] = oDrowObject["ORIGINAL_F_NAME"].ToString();
                    drCheckOutRow["CHECKOUT_PATH"] = oDrowObject["CLIENT_FILE_PATH"].ToString();
                    drCheckOutRow["SERVER_URL"] = oTools.ServerURL;
                    drCheckOutRow["SERVER_ID"] = oTools.ServerID;
                    drCheckOutRow["FILE_ID"] = Convert.ToInt32(oDrowObject["FILE_ID"].ToString());
                    drCheckOutRow["COUT_BY"] = oTools.CompileSQL(oTools.LoginName);
                    odsFile.Tables["FILE_INFO"].Rows.Add(drCheckOutRow);
                    // The whole data set is rewritten on each call without its schema, so entries
                    // accumulate and a repeated checkout of the same file adds another row.
                    odsFile.WriteXml(sFilePath);
                    odsFile = null;
                    drCheckOutRow = null;
                }
                }
            }
            catch (Exception e)
            {
                oTools.ErrorLog(e.Message, e.ToString(), "CheckOut", "Download", "Framework");
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region "Control"   
        /// <summary>
        /// This is the signature CloseDownloadWIndow uses to marshal itself onto the UI thread.
        /// </summary>
        public delegate void CloseForm();
        public delegate void Download_statusUpdate(Enumerators.DownloadStatus eStatus, DataRow oDrowValue);
        /// <summary>
        /// Exceptions from Start are only logged, so the caller gets no signal that the download
        /// did not begin.
        /// </summary>
        public void startDownload(DataSet voDsInfo)
        {
            try
            {
                dwncntr.Start(voDsInfo);
            }
            catch (Exception e)
            {
                this.oTools.ErrorLog(e.ToString(), e.Message, "startDownload", "frmDownloadMgr", "Framework");
            }
        }
        public void CloseDownloadWIndow()
        {
            try
            {
                // Close must run on the form's thread; when called from another thread, the method
                // re-enters itself through Invoke with the CloseForm delegate.
                if (InvokeRequired)
                {
                    this.Invoke(new CloseForm(CloseDownloadWIndow));
                }
                else
                {
                    // Closing raises FormClosing, which disposes the container.
                    Close();
                }
            }
            catch (Exception e)
            {
                this.oTools.ErrorLog(e.ToString(), e.Message, "frmDownloadManager_FormClosed", "frmDownloadMgr", "Framework");
            }
        }
        private void frmDownloadManager_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
            }
            catch (Exception e1)
            {
                this.oTools.ErrorLog(e1.ToString(), e1.Message, "frmDownloadManager_FormClosed", "frmDownloadMgr", "Framework");
            }
        }

        private void frmDownloadManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The embedded container is disposed here on every close, whether it comes from
                // CloseDownloadWIndow or from the user.
                dwncntr.Dispose();
            }
            catch (Exception ex)
            {
                this.oTools.ErrorLog(ex.ToString(), ex.Message, "frmDownloadManager_FormClosing", this.Name, "Framework");
            }
        }
        #endregion

    }
}

/*
 * Starts document downloads in a download-manager form and unlinks documents on request.
 * StartThread reads the form held in cWrenchConnection.ofrmDownloadManager and marshals onto that
 * form's thread when needed. Otherwise it hands the DataSet to an existing form, or builds a new
 * one and shows it minimised. The Tools instance from the constructor is shared with every form
 * and DocumentTools created here.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Document;

namespace WrenchoutLookAddIn
{
    public class InterFaceThread
    {
        Tools oTools = null;
        
        public InterFaceThread(ref Tools roTools)
        {
            oTools = roTools;
            
        }

        public void StartThread(DataSet voDsInfo)
        {
            
            try
            {
                frmDownloadManager oDownloadManager;
                oDownloadManager = cWrenchConnection.ofrmDownloadManager;
                // Invoke re-enters StartThread on the form's thread, where InvokeRequired is
                // false, and blocks the caller until that call finishes.
                if ((oDownloadManager != null) && (oDownloadManager.InvokeRequired)) 
                {
                    oDownloadManager.Invoke(new CallParentThread(StartThread), voDsInfo);
                }
                else
                {
                    // A closed form is disposed and cannot be shown again, so a new one is built
                    // instead.
                    if (oDownloadManager == null || oDownloadManager.IsDisposed == true)
                    {
                        oDownloadManager = new frmDownloadManager(ref oTools);
                        oDownloadManager.startDownload(voDsInfo); 

                        oDownloadManager.WindowState =FormWindowState.Minimized;
                        // ShowDialog is modal, so StartThread does not return until this form
                        // closes.
                        oDownloadManager.ShowDialog();
                    }
                    else
                    {
                        oDownloadManager.BringToFront();
                        oDownloadManager.startDownload(voDsInfo);
                    }

                }

            }
            catch (System.Exception ex)
            {
                // Logging failures are swallowed so the handler itself never throws.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "StartThread", "InterFaceThread", "Framework");
                }
                catch { }
            }
            
        }

        public int DelinkDocument(int iParentId, int iChildId, int iMainIntRevNo, int iChildIntRevNo, ref string rsErr)
        {
            // Stays -1 if DocumentTools throws, and rsErr then holds the exception message.
            int iSuccess = -1;
            try
            {

                DocumentTools odocTools = new DocumentTools(ref oTools);

                iSuccess = odocTools.DelinkDocument(iParentId, iChildId, iMainIntRevNo, iChildIntRevNo, ref rsErr);
                return iSuccess;
            }
            catch (System.Exception ex)
            {
                rsErr = ex.Message;
            }
            return iSuccess;
        }

        public void StartReplicationThread(DataSet voDsInfo)
        {

        }

        /// <summary>
        /// Matches StartThread's signature so Invoke can call it.
        /// </summary>
        public delegate void CallParentThread(DataSet voDsInfo);

    }
}

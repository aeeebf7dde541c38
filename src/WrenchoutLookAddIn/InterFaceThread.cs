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
                frmDownloadManager frmDownloadManager1;
                frmDownloadManager1 = cWrenchConnection.ofrmDownloadManager;
                if ((frmDownloadManager1 != null) && (frmDownloadManager1.InvokeRequired)) 
                {
                    frmDownloadManager1.Invoke(new CallParentThread(StartThread), voDsInfo);
                }
                else
                {
                    if (frmDownloadManager1 == null || frmDownloadManager1.IsDisposed == true)
                    {
                        frmDownloadManager1 = new frmDownloadManager(ref oTools);
                        frmDownloadManager1.startDownload(voDsInfo); 

                        frmDownloadManager1.WindowState =FormWindowState.Minimized;
                        frmDownloadManager1.ShowDialog();
                    }
                    else
                    {
                        frmDownloadManager1.BringToFront();
                        frmDownloadManager1.startDownload(voDsInfo);
                    }

                }

            }
            catch { }
            
        }

        public int DelinkDocument(int iParentId, int iChildId, int iMainIntRevNo, int iChildIntRevNo, ref string rsErr)
        {
            int iSuccess = -1;
            try
            {

                DocumentTools odocTools = new DocumentTools(ref oTools);

                iSuccess = odocTools.DelinkDocument(iParentId, iChildId, iMainIntRevNo, iChildIntRevNo, ref rsErr);
                return iSuccess;
            }
            catch (System.Exception)
            { }
            return iSuccess;
        }

        public void StartReplicationThread(DataSet voDsInfo)
        {

        }

        public delegate void CallParentThread(DataSet voDsInfo);

    }
}

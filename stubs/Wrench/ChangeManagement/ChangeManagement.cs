// Stand-in for the Wrench Enterprise client's ChangeManagement: the change windows (plain, showing the ids
// they were opened with) and CChangeManagement, which revises documents on the stand-in server.
using System;
using System.Data;
using Shared;

namespace ChangeManagement
{
    public class CChangeManagement
    {
        Tools oTools = null;

        public CChangeManagement(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Revises each document (IDOC_ID): its revision number goes up by one.
        /// </summary>
        public int ReviseDocument(DataTable oDtObjects)
        {
            string sErr = string.Empty;
            foreach (DataRow oRow in oDtObjects.Rows)
            {
                DataSet oDs = new DataSet();
                if (oTools.GetData(oTools.Native, new string[] { "*,UPDATE DOC_INFO SET REVISION_NO = REVISION_NO + 1, INT_REV_NO = INT_REV_NO + 1 WHERE IDOC_ID = " + Convert.ToInt32(oRow["IDOC_ID"]) }, ref oDs, ref sErr) != 1)
                    return -1;
            }
            return 1;
        }

        /// <summary>
        /// Fast-tracks the change: the documents are revised at once, without a change request.
        /// </summary>
        public int FastTrackDCR(DataTable oDtObjects, int iCalledFrom)
        {
            return ReviseDocument(oDtObjects);
        }
    }

    public class frmDCR : WrenchWindow
    {
        public int LockEdit { get; set; }

        public frmDCR(ref Tools roTools, int iCRId) : base(ref roTools, "Change Request")
        {
            ShowIds("CR ID", iCRId);
        }

        public frmDCR(ref Tools roTools, Enumerators.ChangeManagement.EDCR_ORIGINS eOrigin, int iCRId) : this(ref roTools, iCRId)
        {
        }

        /// <summary>
        /// 1 when the change request's mandatory custom properties are filled.
        /// </summary>
        public int CheckMandatoryCustomProperties() { return 1; }
    }

    public class frmDCN : WrenchWindow
    {
        public int LockEdit { get; set; }

        public frmDCN(ref Tools roTools, int iCNId) : base(ref roTools, "Change Notification")
        {
            ShowIds("CN ID", iCNId);
        }
    }
}

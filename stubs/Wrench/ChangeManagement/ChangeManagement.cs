// Stand-in for the Wrench Enterprise client's ChangeManagement windows: plain windows showing the ids they
// were opened with.
using Shared;

namespace ChangeManagement
{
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

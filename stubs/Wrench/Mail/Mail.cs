// Stand-in for the Wrench Enterprise client's Mail windows: plain windows showing what they were opened with.
using System.Data;
using System.Linq;
using Shared;

namespace Mail
{
    public class frmNewMail : WrenchWindow
    {
        public frmNewMail(ref Tools roTools, DataSet oDsDocuments, string sSubject, string sMessage) : base(ref roTools, "New Mail")
        {
            ShowIds("Subject", sSubject, "Message", sMessage, "Attachments",
                string.Join(", ", oDsDocuments.Tables[0].Rows.Cast<DataRow>().Select(r => r["DOC_NO"] + " (file type " + r["FILETYPE_ID"] + ")")));
        }
    }

    public class frmExternalMailConfigure : WrenchWindow
    {
        public string sCurrentLoginName { get; set; }

        public frmExternalMailConfigure(ref Tools roTools, int iAllowInternalMail, int iAllowExternalMail, int iAllowSMS, int iCtrlSettings, int iPrefix) : base(ref roTools, "Mail Configuration")
        {
        }
    }
}

// Stand-in for the Wrench Enterprise client's Transmittal windows: plain windows showing the ids they
// were opened with.
using System.Data;
using Shared;

namespace Transmittal
{
    public class frmTransmittal : WrenchWindow
    {
        public bool IsCreateFrom { get; set; }
        public int iCalledDirectly { get; set; }
        public bool bCalledFromOutlook { get; set; }
        public bool BRfrshWSByTransRelease { get; set; }
        public bool BIsFrmWS { get; set; }
        public string SOrderIdFrmWs { get; set; }
        public string SOrderNoFrmWS { get; set; }
        public DataSet ODsWSDocDetails { get; set; }
        public int ITransCategoryFrmWS { get; set; }
        public string STransTypeFrmWS { get; set; }
        public string STransTypeIdFrmWS { get; set; }
        public int TransmittalMode { get; set; }
        public Enumerators.Transmittal.UICalledFrom ThisCallFrom { get; set; }
        public int TransmittalID { get; private set; }

        public frmTransmittal(ref Tools roTools) : base(ref roTools, "Document Transmittal")
        {
        }

        public frmTransmittal(ref Tools roTools, int iTransID) : this(ref roTools)
        {
            ShowTransmittal(iTransID);
        }

        public void ShowTransmittal(int iTransID)
        {
            TransmittalID = iTransID;
            ShowIds("Transmittal ID", iTransID);
        }

        public void FillCreateFromDetails(int iTransID)
        {
            ShowIds("Copy of transmittal ID", iTransID);
        }
    }

    public class frmSubmittalTransmital : WrenchWindow
    {
        public int iSubmittalID { get; set; }

        public frmSubmittalTransmital(ref Tools roTools, int iCalledFor) : base(ref roTools, "Document Submittal")
        {
            ShowIds("Called for", iCalledFor);
        }
    }

    public class frmMailTransmittalUI : WrenchWindow
    {
        public frmMailTransmittalUI(ref Tools roTools, int iDocID, string sOrderID) : base(ref roTools, "Mail Transmittal")
        {
            ShowIds("Document ID", iDocID, "Project ID", sOrderID);
        }
    }
}

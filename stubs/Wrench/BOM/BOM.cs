// Stand-in for the Wrench Enterprise client's BOM: windows (plain; the BOM search lists BOM_HDR) and the
// BOM look-ups on the stand-in server.
using System.Data;
using Shared;
using WBizLogics;

namespace BOM
{
    public class CBom
    {
        /// <summary>
        /// The BOM's category and genealogy key (its parent part's).
        /// </summary>
        public CEnum.ReturnCodes GetBOMCategoryGenoKey(int iBOMId, ref int riCategory, ref int riGenoKey, ref string rsErr)
        {
            DataRow oRow = GetBOMPart(iBOMId, ref rsErr);
            if (oRow == null) return CEnum.ReturnCodes.Failure;
            riCategory = System.Convert.ToInt32(oRow["BOM_CATEGORY_ID"]);
            riGenoKey = System.Convert.ToInt32(oRow["GENO_KEY"]);
            return CEnum.ReturnCodes.Success;
        }

        public CEnum.ReturnCodes GetPartGenokeyByBOM(int iBOMId, ref int riPartGenoKey, ref string rsPartNo, ref string rsErr)
        {
            int iPartId = 0;
            return GetPartDetailsByBOM(iBOMId, ref riPartGenoKey, ref iPartId, ref rsPartNo, ref rsErr);
        }

        public CEnum.ReturnCodes GetPartDetailsByBOM(int iBOMId, ref int riPartGenoKey, ref int riPartId, ref string rsPartNo, ref string rsErr)
        {
            DataRow oRow = GetBOMPart(iBOMId, ref rsErr);
            if (oRow == null) return CEnum.ReturnCodes.Failure;
            riPartGenoKey = System.Convert.ToInt32(oRow["GENO_KEY"]);
            riPartId = System.Convert.ToInt32(oRow["PART_ID"]);
            rsPartNo = oRow["PART_NO"].ToString();
            return CEnum.ReturnCodes.Success;
        }

        public CEnum.ReturnCodes GetPartIDByBOM(int iBOMId, ref int riPartId, ref string rsPartNo, ref string rsErr)
        {
            int iGenoKey = 0;
            return GetPartDetailsByBOM(iBOMId, ref iGenoKey, ref riPartId, ref rsPartNo, ref rsErr);
        }

        /// <summary>
        /// The BOM with its parent part, read through the client's current server connection.
        /// </summary>
        DataRow GetBOMPart(int iBOMId, ref string rsErr)
        {
            Tools oTools = Tools.Current;
            DataSet oDs = new DataSet();
            if (oTools == null || oTools.GetData(oTools.Native, new string[] { "*,SELECT BH.BOM_CATEGORY_ID, PM.PART_ID, PM.PART_NO, PM.GENO_KEY FROM BOM_HDR BH INNER JOIN PART_MASTER PM ON BH.PARENT_PART_ID = PM.PART_ID WHERE BH.BOM_ID = " + iBOMId }, ref oDs, ref rsErr) != 1)
                return null;
            if (oDs.Tables[0].Rows.Count == 0)
            {
                rsErr = "BOM " + iBOMId + " does not exist.";
                return null;
            }
            return oDs.Tables[0].Rows[0];
        }
    }

    public class BOMUtilities
    {
        Tools oTools = null;

        public BOMUtilities(ref Tools roTools)
        {
            oTools = roTools;
        }

        public void ShowBOMExplorer(int iBOMId, CEnum.BOMCategory eCategory, int iObjectType, ref string rsErr) { }

        public int CompleteBOMOnTaskRelease(int iBOMId, bool bCompleteSingle, ref string rsBOMStatus, ref string rsErr) { return 1; }

        public int ReleaseBOMOnTaskRelease(int iBOMId, Enumerators.BOM_Actions eAction, ref string rsBOMStatus, ref string rsErr) { return 1; }
    }

    public class frmBOMPropertyValues : WrenchWindow
    {
        public CEnum.BOMCategory BOMCategory { get; set; }
        public int GenoKey { get; set; }
        int iBOMId = 0;
        public int BOM_ID { get { return iBOMId; } set { iBOMId = value; ShowIds("BOM ID", value); } }
        public int WS_CalledFromWorkspace { get; set; }

        public frmBOMPropertyValues(ref Tools roTools) : base(ref roTools, "BOM Properties")
        {
        }

        public frmBOMPropertyValues(ref Tools roTools, CEnum.Action eAction) : this(ref roTools)
        {
        }
    }

    public class frmBOMDisplay : PickWindow
    {
        public DataSet coDs { get { return coDsPicked; } }

        public frmBOMDisplay(ref Tools roTools) : base(ref roTools, "BOM Search", "*,SELECT BOM_ID, PART_NO FROM BOM_HDR BH INNER JOIN PART_MASTER PM ON BH.PARENT_PART_ID = PM.PART_ID")
        {
        }
    }

    public class frmBOMDetails : WrenchWindow
    {
        public frmBOMDetails(int iBOMId, CEnum.Action eAction, ref Tools roTools) : base(ref roTools, "BOM Details")
        {
            ShowIds("BOM ID", iBOMId);
        }
    }

    public class frmNewBOM : WrenchWindow
    {
        public bool IsNew { get; set; }
        public int iBOM_iD { get; set; }

        public frmNewBOM(ref Tools roTools, int iPartGenoKey, DataTable oDtGenealogy, Enumerators.ObjectType eObject, bool bLink) : base(ref roTools, "New BOM")
        {
            ShowIds("Part genealogy", iPartGenoKey);
        }
    }
}

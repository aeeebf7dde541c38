// Stand-in for the Wrench Enterprise client's Nucleus_GateWay.cUtilities: the explorer query of the
// Wrench server, run on the stand-in database's EXPLORER_OBJECTS view.
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    public class cUtilities
    {
        Tools oTools = null;

        public cUtilities(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Lists the fields asked of the objects under a genealogy key, filtered and limited to the row count (-1: all).
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetObjectExplorerDetails(int iGenoKey, string sFilterCondition, int iRowCount, string sFieldList, ref DataSet roDsExplorer, ref string rsErr)
        {
            if (string.IsNullOrWhiteSpace(sFieldList))
            {
                rsErr = "No fields to display.";
                return NucleusEnumerators.ReturnCode_Nucleus.Fail;
            }
            string sSql = "*,SELECT " + sFieldList.Trim().TrimEnd(',') + " FROM EXPLORER_OBJECTS WHERE GENO_KEY = " + iGenoKey
                + (string.IsNullOrWhiteSpace(sFilterCondition) ? "" : " AND (" + sFilterCondition + ")")
                + (iRowCount > 0 ? " LIMIT " + iRowCount : "");
            roDsExplorer = new DataSet();
            if (oTools.GetData(oTools.Native, new string[] { sSql }, ref roDsExplorer, ref rsErr) != 1)
                return NucleusEnumerators.ReturnCode_Nucleus.Fail;
            return NucleusEnumerators.ReturnCode_Nucleus.Pass;
        }
    }
}

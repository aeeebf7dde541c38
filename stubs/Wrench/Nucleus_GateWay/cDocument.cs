// Stand-in for the Wrench server's document calls (Nucleus_GateWay.cDocument) on the stand-in database.
using System;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    public class cDocument
    {
        Tools oTools = null;

        public cDocument(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// The input tables of AddAssoDocument.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaAddAssoDocument(ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            roDs.Tables.Add(NewTable("INPUT_MAIN", "PROCESS_ID", "MAIN_DOC_ID", "MAIN_DOC_REV_NO"));
            roDs.Tables.Add(NewTable("INPUT_DOC_ATTACHMENTS", "PROCESS_ID", "ASSO_TYPE", "SHARE_TYPE", "FILE_NAME", "FILE_ID", "DESCRIPTION", "ASSO_PURPOSE", "RUN_ID", "ROUTING_ID", "ROUTING_SUB_ID"));
            return NucleusEnumerators.ReturnCode_Nucleus.SUCCESS;
        }

        /// <summary>
        /// Attaches each INPUT_DOC_ATTACHMENTS file to its main document (DOC_ASSOCIATION).
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus AddAssoDocument(ref DataSet roDs, ref string rsErr)
        {
            foreach (DataRow oMain in roDs.Tables["INPUT_MAIN"].Rows)
                foreach (DataRow oAsso in roDs.Tables["INPUT_DOC_ATTACHMENTS"].Select("PROCESS_ID = " + oMain["PROCESS_ID"]))
                {
                    DataSet oDs = new DataSet();
                    if (oTools.GetData(oTools.Native, new string[] { "*,INSERT INTO DOC_ASSOCIATION (IDOC_ID, REVISION_NO, ASSO_TYPE, FILE_ID, DESCRIPTION) VALUES (" + Convert.ToInt32(oMain["MAIN_DOC_ID"]) + ", " + Convert.ToInt32(oMain["MAIN_DOC_REV_NO"]) + ", " + Convert.ToInt32(oAsso["ASSO_TYPE"]) + ", " + Convert.ToInt32(oAsso["FILE_ID"]) + ", N'" + oTools.CompileSQL(oAsso["DESCRIPTION"].ToString()) + "')" }, ref oDs, ref rsErr) != 1)
                        return NucleusEnumerators.ReturnCode_Nucleus.Fail;
                }
            return NucleusEnumerators.ReturnCode_Nucleus.SUCCESS;
        }

        static DataTable NewTable(string sName, params string[] saColumns)
        {
            DataTable oTable = new DataTable(sName);
            foreach (string sColumn in saColumns)
                oTable.Columns.Add(sColumn);
            return oTable;
        }
    }
}

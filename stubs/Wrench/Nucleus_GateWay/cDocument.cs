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

        /// <summary>
        /// Points the file (a new FILE_INDEX row when iFileID is not one) at the uploaded file.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus ManageFile(ref int riFileID, string sFileName, string sReference, string sSourcePath, int iFileSize, out string rsErr, string sExtension, NucleusEnumerators.Document.DocumentType eDocType, int iMode)
        {
            rsErr = string.Empty;
            string sName = "N'" + oTools.CompileSQL(sFileName) + "'", sVaultPath = "N'" + oTools.CompileSQL(sReference) + "'";
            DataSet oDs = new DataSet();
            string sSql = riFileID > 0
                ? "*,UPDATE FILE_INDEX SET ORIGINAL_F_NAME = " + sName + ", VAULT_PATH = " + sVaultPath + ", FILE_SIZE = " + iFileSize + " WHERE FILE_ID = " + riFileID + "; SELECT " + riFileID + " WHERE changes() > 0"
                : "*,INSERT INTO FILE_INDEX (ORIGINAL_F_NAME, VAULT_PATH, FILE_SIZE) VALUES (" + sName + ", " + sVaultPath + ", " + iFileSize + "); SELECT last_insert_rowid()";
            if (oTools.GetData(oTools.Native, new string[] { sSql }, ref oDs, ref rsErr) != 1)
                return NucleusEnumerators.ReturnCode_Nucleus.Fail;
            if (oDs.Tables[0].Rows.Count == 0)
            {
                rsErr = "File " + riFileID + " does not exist.";
                return NucleusEnumerators.ReturnCode_Nucleus.Fail;
            }
            riFileID = Convert.ToInt32(oDs.Tables[0].Rows[0][0]);
            return NucleusEnumerators.ReturnCode_Nucleus.SUCCESS;
        }

        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaReplace(ref DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty;
            roDs = new DataSet();
            roDs.Tables.Add(NewTable("INPUT_MAIN", "PROCESS_ID", "FILE_ID", "TEMP_FILE_URL", "ORIGINAL_F_NAME", "FILE_TYPE", "SOURCE_LOCATION"));
            return NucleusEnumerators.ReturnCode_Nucleus.SUCCESS;
        }

        /// <summary>
        /// Each file's stored content becomes the uploaded one (TEMP_FILE_URL).
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus Replace(ref DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty;
            foreach (DataRow oRow in roDs.Tables["INPUT_MAIN"].Rows)
            {
                DataSet oDs = new DataSet();
                if (oTools.GetData(oTools.Native, new string[] { "*,UPDATE FILE_INDEX SET VAULT_PATH = N'" + oTools.CompileSQL(oRow["TEMP_FILE_URL"].ToString()) + "', ORIGINAL_F_NAME = N'" + oTools.CompileSQL(oRow["ORIGINAL_F_NAME"].ToString()) + "' WHERE FILE_ID = " + Convert.ToInt32(oRow["FILE_ID"]) }, ref oDs, ref rsErr) != 1)
                    return NucleusEnumerators.ReturnCode_Nucleus.Fail;
            }
            return NucleusEnumerators.ReturnCode_Nucleus.SUCCESS;
        }

        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaLinkCorrespondence(out DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty;
            roDs = new DataSet();
            roDs.Tables.Add(NewTable("INPUT_MAIN", "PROCESS_ID", "REPLY_CORR_ID", "PARENT_CORR_ID"));
            return NucleusEnumerators.ReturnCode_Nucleus.SUCCESS;
        }

        /// <summary>
        /// Makes each reply correspondence a reply to its parent, in the parent's group.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus LinkCorrespondence(ref DataSet roDs, out string rsErr)
        {
            rsErr = string.Empty;
            foreach (DataRow oRow in roDs.Tables["INPUT_MAIN"].Rows)
            {
                int iReply = Convert.ToInt32(oRow["REPLY_CORR_ID"]), iParent = Convert.ToInt32(oRow["PARENT_CORR_ID"]);
                DataSet oDs = new DataSet();
                if (oTools.GetData(oTools.Native, new string[] { "*,UPDATE DOC_CORRESPONDENCE SET PARENT_CORR_ID = " + iParent + " WHERE CORR_ID = " + iReply
                    + "; INSERT INTO DOC_CORRESPONDENCE_DET (CORR_ID, GROUP_CORR_ID, GROUP_CAPTION) SELECT " + iReply + ", GROUP_CORR_ID, GROUP_CAPTION FROM DOC_CORRESPONDENCE_DET WHERE CORR_ID = " + iParent }, ref oDs, ref rsErr) != 1)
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

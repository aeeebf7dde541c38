using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace WrenchoutLookAddIn
{

    public class FrameworkTools
    {
        /// <summary>
        /// Shared helper object set by the constructor. It supplies the login name, the feature
        /// flags (ProjectSecurity, ShowProjIndependentDocs, IntegratePart, IntegrateBOM), data
        /// access through GetData and error logging, and most methods here rely on it being
        /// non-null.
        /// </summary>
        Shared.Tools oTools = null;

        /// <summary>
        /// Cache of custom characteristic metadata rows (CHAR_NAME, FIELD_NAME, CHAR_ID, CLASS_ID,
        /// TABLE_ID, DATA_TYPE, FIELD_SIZE, DECIMAL_SIZE, LOV_TYPE), filled by FillCustomChar.
        /// GetCustomCharSQL and AppendAddJoins reload it only when it is null, has no tables, or
        /// its first table has no rows. Otherwise they reuse it as it is, whatever object type or
        /// key it was loaded for.
        /// </summary>
        DataSet oDsCustom = null;

        /// <summary>
        /// Get or set the Custom char DataSet
        /// </summary>
        public DataSet DsCustom
        {
            get { return oDsCustom; }
            // Assigning null or an empty DataSet here makes the next GetCustomCharSQL or
            // AppendAddJoins call query the metadata again. Assigning a filled set makes them use
            // it without querying.
            set { oDsCustom = value; }
        }

        /// <summary>
        /// Value 1 makes GetObjectTypeSQL add the WBS_TASK_RULES columns and join (alias WSD) and
        /// makes GetFieldstoDisplay add the RULE_ field names for WBS; any other value leaves them
        /// out. AppendAddJoins also reads it, so that it does not add a second WSD join.
        /// </summary>
        int iIncludePlanningTamplate = 0;

        /// <summary>
        /// Get or set the Planning Template flag
        /// </summary>
        public int IncludePlanningTamplate
        {
            get { return iIncludePlanningTamplate; }
            set { iIncludePlanningTamplate = value; }
        }

        /// <summary>
        /// Value 1 makes GetObjectTypeSQL call GetCurrentStageSQL and makes GetFieldstoDisplay add
        /// the current stage and user columns; any other value skips both.
        /// </summary>
        int iIncludeCurrentStage = 0;

        /// <summary>
        /// Get or set the Current Stage flag
        /// </summary>
        public int IncludeCurrentStage
        {
            get { return iIncludeCurrentStage; }
            set { iIncludeCurrentStage = value; }
        }
        /// <summary>
        /// Initializes a new instance of the FrameworkTools class
        /// </summary>
        /// <param name="roTools"></param>
        public FrameworkTools(ref Shared.Tools roTools)
        {
            // Keeps the caller's Tools reference. The ref keyword only affects this call, so if
            // the caller later reassigns its variable this class does not see it, although changes
            // made through the same object are seen.
            oTools = roTools;
        }

        /// <summary>
        /// Gets the Command String to be used in Explorer ListView
        /// </summary>
        /// <param name="eObjectType">
        /// Object Type
        /// Document (Shared.Enumerators.Objects.Document)
        /// WBS (Shared.Enumerators.Objects.WBS) 
        /// Change request (Shared.Enumerators.Objects.ChangeRequest) 
        /// Change notification (Shared.Enumerators.Objects.ChangeNotification)
        /// Part (Shared.Enumerators.Objects.Part)
        /// Project (Shared.Enumerators.Objects.Project)
        /// </param>
        /// <param name="iGenoKey_OR_BOMCategory">For Document , part,project this will be a relevant Genealogy key for other object this has no signifcance and can be -1</param>
        /// <param name="eExplorerView">
        /// Explorer View : Files (Shared.Enumerators.EnumExplorerView.Files)
        /// Filter (Shared.Enumerators.EnumExplorerView.Filter)
        /// Grouping (Shared.Enumerators.EnumExplorerView.Grouping)
        /// Publish (Shared.Enumerators.EnumExplorerView.Publish)
        /// Task Manager (Shared.Enumerators.EnumExplorerView.TaskManager)
        /// TaskList (Shared.Enumerators.EnumExplorerView.TaskList)
        /// TaskManager (Shared.Enumerators.EnumExplorerView.WBS_Task)
        /// WbsTaskList (Shared.Enumerators.EnumExplorerView.Wbs_TaskList)
        /// </param>
        /// <param name="sFields">Output Select Query</param>
        /// <param name="sJoins">Output Joins</param>
        /// <param name="sWhere">Output Where Condition</param>
        /// <param name="sOrderBy">Output Order By</param>
        /// <param name="rsErr">Error message</param>
        /// <returns>
        /// 1 on sucess
        /// -1 on Error
        /// </returns>
        public int GetObjectTypeSQL(Shared.Enumerators.Objects eObjectType, int iGenoKey_OR_BOMCategory, Shared.Enumerators.EnumExplorerView eExplorerView, ref string sFields, ref string sJoins, ref string sWhere, ref string sOrderBy, ref string rsErr)
        {
            // Stays -1 unless every step in the try block completes. Any thrown exception,
            // including a helper failure turned into one, leaves -1.
            int iReturn = -1;
            // Holds each helper's 1/-1 result. Anything other than 1 is rethrown as an exception
            // that carries that helper's rsErr text.
            int iRetVal = -1;
            Shared.Enumerators.Document.DocumentBrand eDocBrand = Shared.Enumerators.Document.DocumentBrand.Reference;
            // Agency replaces Reference as the brand value used, so the Document filter below
            // excludes the Agency and IKD brands.
            eDocBrand = Shared.Enumerators.Document.DocumentBrand.Agency;
            Shared.Enumerators.Document.DocumentBrand eIKD = Shared.Enumerators.Document.DocumentBrand.IKD;

            // The object-type branches are exclusive and build the base query. The steps after
            // them add to it in a fixed order: current stage, planning template, filter-view
            // extras, then security. An object type that no branch matches leaves the four output
            // strings as the caller passed them, and the later steps still run.
            try
            {
                #region DOCUMENT
                // Document listing. Date columns go through CONVERT with style 106 and back to
                // DATETIME, which drops the time of day. Several columns fall back to another
                // source: LCS_USER_REV_NO to USER_REV_NO; STATUS_DESC to the raw STATUS_CODE when
                // the project lifecycle has no description; DESCRIPTION to the approval master
                // when the order map has none; and CLIENT_CODE to the level map when the document
                // has no order. DOC_BRAND is 'Incoming' for mail direction 0, 'Outgoing' for 1 and
                // null otherwise. The stored brand is returned as DOC_BRAND1.
                if (eObjectType.Equals(Shared.Enumerators.Objects.Document))
                {
                    // These five views are the capped ones: the select starts with DISTINCT TOP
                    // 1500, matching the 1500 row count that GetFieldstoDisplay sets for the same
                    // views. Documents in any other view get a plain SELECT with no DISTINCT and
                    // no cap. The leading '*,' is kept as part of the text in every branch.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT DISTINCT TOP 1500 ";
                    else
                        sFields = "*, SELECT ";

                    // ATTACHMENTS is 1 when ASSOCIATION_STATUS is positive, or the document has
                    // DRD rows, or it has DXREF links for its revision; otherwise it is 0. For
                    // example, a null status with DOC_COUNT 2 gives 1. FILE_ICONS is
                    // '.CHECKOUTICON' when COUT_BY is non-empty. Otherwise it is '.UNKNOWN' for an
                    // empty file type, '.FOLDER' when DOC_OBJECT_TYPE is 1, or else the
                    // upper-cased file type, so '.pdf' gives '.PDF'. COUT_STATUS is 'IN' only when
                    // COUT_BY is null. OBJECT, LEVEL_NUMBER, SHORTCUT and OBJECT_KEY are fixed
                    // columns that every object branch supplies.
                    sFields = sFields + " DOC_INFO.IDOC_ID AS ITEM_ID,  (CASE  WHEN ISNULL(DOC_INFO.ASSOCIATION_STATUS,0) = 0 AND DRD.DOC_COUNT IS NULL"
                                                                         + "\tAND DXREF.XREF_COUNT  IS NULL THEN 0  WHEN ISNULL(DOC_INFO.ASSOCIATION_STATUS,0) > 0 OR DRD.DOC_COUNT > 0"
																		 + "\t\tOR DXREF.XREF_COUNT  > 0\t  THEN 1  ELSE '0' END)as ATTACHMENTS, UPPER(CASE ISNULL(DOC_INFO.COUT_BY,'')" 
																		 + " WHEN '' THEN (CASE ISNULL(DOC_INFO.FILE_TYPE,'') WHEN '' THEN '.UNKNOWN' ELSE CASE DOC_OBJECT_TYPE WHEN 1 THEN '.FOLDER' ELSE DOC_INFO.FILE_TYPE END END) ELSE '.CHECKOUTICON' END) AS FILE_ICONS, DRD.DOC_COUNT REFERRED_DOC_COUNT ,XREF_COUNT , " 
                                                                         + " DOC_INFO.DOC_NO AS ITEM_NO,OM.ORDER_ID, " 
                                                                         + " CASE WHEN ISNULL(DOC_INFO.DOC_DESCRIPTION,'')='' THEN '' ELSE DOC_INFO.DOC_DESCRIPTION END AS ITEM_DESCR, 0 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY,DOC_INFO.USER_REV_NO,DOC_INFO.REVISION_NO,DOC_INFO.DOC_BRAND as DOC_BRAND1,CASE ISNULL(DOC_INFO.LCS_USER_REV_NO,'') WHEN '' THEN DOC_INFO.USER_REV_NO ELSE DOC_INFO.LCS_USER_REV_NO END AS LCS_USER_REV_NO,CONVERT(VARCHAR,DOC_INFO.SHEET_NO)SHEET_NO,DOC_INFO.ORIGINAL_F_NAME,  LOWER(FILE_TYPE) AS FILE_TYPE,CASE WHEN  ISNULL(DOC_INFO.CLIENT_DOC_NO,'')= '' then '' else DOC_INFO.CLIENT_DOC_NO END AS CLIENT_DOC_NO,  CASE WHEN  ISNULL(DOC_INFO.VENDOR_DOC_NO,'')= '' then '' else DOC_INFO.VENDOR_DOC_NO END AS VENDOR_DOC_NO, " 
                                                                         + " CASE ISNULL(COUT_BY,'-1') WHEN '-1' THEN 'IN' ELSE 'OUT' END AS COUT_STATUS,COUT_BY,CONVERT(DATETIME,CONVERT(VARCHAR,COUT_ON,106))AS COUT_ON, COUT_MCID,COUT_PATH,G.GENEALOGY_STRING,G.GENO_KEY,G1.GENEALOGY_STRING AS PROJECT_GENEALOGY ,OM.ORDER_NO, DSM.DOC_STATUS_DESC AS DOC_STATUS, DOC_INFO.LAST_EDITED_BY,DOC_INFO.APR_REQ_CODE, DOC_INFO.OBSOLETE_BY, DOC_INFO.OBSOLETE_ON, CONVERT(DATETIME,CONVERT(VARCHAR,DOC_INFO.LAST_EDITED_ON,106)) AS LAST_EDITED_ON,DOC_INFO.CREATED_BY,DOC_INFO.ASSOCIATION_STATUS, CONVERT(DATETIME,CONVERT(VARCHAR,DOC_INFO.CREATED_ON,106)) AS CREATED_ON,DOC_INFO.RELEASED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_INFO.RELEASED_ON,106))AS RELEASED_ON, CASE WHEN  ISNULL(PROJ_LCS.STATUS_DESC,'')= '' then DOC_INFO.STATUS_CODE else PROJ_LCS.STATUS_DESC END AS STATUS_DESC,CONVERT(VARCHAR,DOC_INFO.VERSION_NO) AS VERSION_NO,OM.ORDER_NAME,CASE WHEN ISNULL(OM.ORDER_DESC,'')= '' then '' else OM.ORDER_DESC END AS ORDER_DESC,CONVERT(VARCHAR,DOC_INFO.NO_OF_SHEETS)AS NO_OF_SHEETS,DOC_SIZE_MSTR.SHT_DESC AS SHEET_SIZE ,DOC_INFO.SHEET_SIZE SHEET_SIZE_VAL,CONVERT(VARCHAR, DOC_INFO.DOC_PERCENT) AS DOC_PERCENT,CASE WHEN  ISNULL(DOC_INFO.INT_APPR_STATUS_CODE,'')= '' then '' else DOC_INFO.INT_APPR_STATUS_CODE END AS INT_APPR_STATUS_CODE, ISNULL(ORDER_ISC_MAPP.INTR_STAT_DESC,INT_STAT_MSTR.INTR_STAT_DESC) AS INTR_STAT_DESC , CASE WHEN  ISNULL(DOC_INFO.EXT_AGENCY_TRN_NO,'')= '' then '' else DOC_INFO.EXT_AGENCY_TRN_NO END AS EXT_AGENCY_TRN_NO,  DOC_INFO.EXT_AGENCY_TRN_RCPT_DATE,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_INFO.EXPECTED_RCPT_DATE,106))AS EXPECTED_RCPT_DATE,case when isnull(DOC_INFO.PUBLISH_TYPE,0)=0 then 'No' else 'Yes' end as PUBLISH_TYPE,CASE WHEN  ISNULL(DOC_INFO.SCALE_VALUE,'')= '' then '' else DOC_INFO.SCALE_VALUE END AS SCALE_VALUE, CONVERT(DATETIME,CONVERT(VARCHAR,DOC_INFO.RECIVE_BACK_ON,106))AS RECIVE_BACK_ON,CASE WHEN  ISNULL(DOC_INFO.APP_STAT_CODE,'')= '' then '' else DOC_INFO.APP_STAT_CODE END AS APP_STAT_CODE,CASE WHEN ISNULL(ORDER_APPR_MAP.DESCRIPTION,'')=  '' THEN APPROV_STAT_MSTR.DESCRIPTION ELSE ORDER_APPR_MAP.DESCRIPTION END DESCRIPTION ,CASE WHEN ISNULL(OM.ORDER_ID,-2)=-2 THEN CASE WHEN ISNULL(DM.CLIENT_CODE,'')='' THEN '' ELSE  DM.CLIENT_CODE END ELSE CASE WHEN ISNULL(ORDER_APPR_MAP.CLIENT_CODE,'')='' THEN '' ELSE  ORDER_APPR_MAP.CLIENT_CODE END END AS CLIENT_CODE, CASE WHEN isnull(DOC_CORRESPONDENCE.MAIL_DIRECTION,2)=0 THEN 'Incoming' ELSE (CASE WHEN isnull(DOC_CORRESPONDENCE.MAIL_DIRECTION,2)=1 then  'Outgoing' end) END as DOC_BRAND,case when isnull(DOC_CORRESPONDENCE.REPLY_REQUIRED,0)=0 then 'No' else 'Yes' end as REPLY_REQUIRED,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.EXPT_REPLAY_DATE,106))as EXPT_REPLAY_DATE,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.RCV_BACK_DATE,106))AS RCV_BACK_DATE,DOC_CORRESPONDENCE.REPLAY_EXPECTED_FROM,DOC_CORRESPONDENCE.TO_BE_REPLIED_BY,DOC_CORRESPONDENCE.MAIL_FROM,DOC_CORRESPONDENCE.MAIL_TO,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.LETTER_DATE,106))as LETTER_DATE,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.ISSUE_RECEIPT_DATE,106))as ISSUE_RECEIPT_DATE,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.RECEIPT_DATE,106))as RECEIPT_DATE,CONVERT(DATETIME,CONVERT(VARCHAR,DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE,106))as REPLAY_RECEIPT_DATE, TEMP_TABLE.GROUP_CODE AS SYSTEM_CODE_DESCRIPTION, TEMP_TABLE.DESCRIPTION AS SYSTEM_DESCRIPTION,  FILE_INDEX.VAULT_PATH,FILE_INDEX.SERVER_ID,FILE_INDEX.IS_ENCRYPTED,FILE_INDEX.TN_STATUS,FILE_INDEX.TN_FILE_PATH, DOC_INFO.FILE_ID,'' AS DETAILS, '' AS DOC_VIEW  "
                                                                         + " ,TRANSMITTAL_DETIALS.TRANS_REF_NO_CT,TRANSMITTAL_DETIALS.CREATED_ON_CT,TRANSMITTAL_DETIALS.RELEASED_ON_CT,TRANSMITTAL_DETIALS.TRANS_TYPE_CODE_CT  ";
                    // The OUTER APPLY picks, for each document, the most recently created
                    // transmittal that carries the document's current revision. It yields nulls
                    // when there is none, so documents without a transmittal stay listed. DRD
                    // counts referring rows per document and DXREF counts links per document and
                    // revision; a missing count is null, which ATTACHMENTS treats like zero.
                    // TEMP_TABLE links a document through a WBS task that has a system id to that
                    // system's group code and description. DOC_STATUS_MSTR is an inner join, so a
                    // document whose status has no master row is not listed.
                    sJoins = " FROM DOC_INFO LEFT JOIN ORDER_MASTER OM ON DOC_INFO.ORDER_ID=OM.ORDER_ID  INNER JOIN DOC_STATUS_MSTR DSM ON DOC_INFO.DOC_STATUS = DSM.DOC_STATUS_ID " 
                                                                         + " OUTER APPLY (SELECT TOP 1 TM.TRANS_REF_NO AS TRANS_REF_NO_CT, CONVERT(DATETIME,CONVERT(VARCHAR,TM.CREATED_ON,106))  AS CREATED_ON_CT,  CONVERT(DATETIME,CONVERT(VARCHAR,TM.RELEASED_ON,106)) AS RELEASED_ON_CT, TM.TRANS_TYPE_CODE AS TRANS_TYPE_CODE_CT " 
	                                                                     + " FROM TRANS_DOC_DET TDD LEFT OUTER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID=TDD.TRANS_ID "
	                                                                     + " WHERE TDD.IDOC_ID = DOC_INFO.IDOC_ID "
                                                                         + "\t AND TDD.DOC_REV_NO = DOC_INFO.REVISION_NO ORDER BY TM.CREATED_ON DESC ) AS TRANSMITTAL_DETIALS LEFT JOIN GENEALOGY G ON DOC_INFO.GENO_KEY=G.GENO_KEY " 
                                                                         + " LEFT JOIN GENEALOGY G1 ON OM.GENO_KEY=G1.GENO_KEY " 
                                                                         + " LEFT JOIN FILE_INDEX ON DOC_INFO.FILE_ID = FILE_INDEX.FILE_ID LEFT OUTER JOIN INT_STAT_MSTR on DOC_INFO.INT_APPR_STATUS_CODE=INT_STAT_MSTR.INTR_STAT_CODE " 
                                                                         + " LEFT OUTER JOIN ORDER_ISC_MAPP ON ORDER_ISC_MAPP.ORDER_ID=DOC_INFO.ORDER_ID AND ORDER_ISC_MAPP.INTR_STAT_CODE=DOC_INFO.INT_APPR_STATUS_CODE LEFT OUTER JOIN DOC_CORRESPONDENCE ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID LEFT OUTER JOIN USER_MSTR ON USER_MSTR.LOGIN_NAME = DOC_CORRESPONDENCE.REPLIED_RECEIVED_BY LEFT OUTER JOIN PROJ_LCS ON PROJ_ID=OM.ORDER_ID AND "
                                                                         + " DOC_INFO.STATUS_CODE= PROJ_LCS.STATUS_CODE LEFT OUTER JOIN ORDER_APPR_MAP ON "
                                                                         + " DOC_INFO.APP_STAT_CODE = ORDER_APPR_MAP.APP_STAT_CODE and DOC_INFO.ORDER_ID = ORDER_APPR_MAP.ORDER_ID LEFT OUTER JOIN "
                                                                         + " DP_LEVEL_DOC_APPR_MAP DM ON  DOC_INFO.GENO_KEY = DM.GENO_KEY and DM.APP_STAT_CODE = DOC_INFO.APP_STAT_CODE LEFT OUTER JOIN DOC_SIZE_MSTR ON SHT_SIZE=DOC_INFO.SHEET_SIZE " 
                                                                         + " LEFT OUTER JOIN APPROV_STAT_MSTR ON DOC_INFO.APP_STAT_CODE=APPROV_STAT_MSTR.APP_STAT_CODE " 
                                                                         + " LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS DOC_COUNT,IDOC_ID FROM DOC_REF_DOC GROUP BY IDOC_ID) AS DRD ON DRD.IDOC_ID=DOC_INFO.IDOC_ID" 
                                                                         + " LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS XREF_COUNT ,IDOC_ID,REVISION_NO from DOC_INFO_LINKS " 
                                                                         + " GROUP BY IDOC_ID,REVISION_NO) AS DXREF ON DXREF.IDOC_ID=DOC_INFO.IDOC_ID " 
                                                                         + " AND DXREF.REVISION_NO =DOC_INFO.REVISION_NO " 
                                                                        + "  left JOIN(SELECT  OBJECT_ID ,ORDER_STRUCTURE.GROUP_CODE,PART_GROUP_MSTR.GROUP_DESC " 
                                                                        + " DESCRIPTION FROM   WBS_OBJECTS INNER JOIN "
                                                                        + " WBS_DETAILS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID  INNER JOIN ORDER_STRUCTURE "
                                                                        + " ON WBS_DETAILS.SYSTEM_ID =  ORDER_STRUCTURE.STRUCTURE_ID "
                                                                        + " inner join PART_GROUP_MSTR on PART_GROUP_MSTR.GROUP_CODE = ORDER_STRUCTURE.GROUP_CODE "
                                                                        + " WHERE WBS_OBJECTS.OBJECT_TYPE =0 AND WBS_OBJECTS.LINK_TYPE =0 AND WBS_DETAILS.SYSTEM_ID IS NOT NULL "
                                                                        + " ) AS TEMP_TABLE ON TEMP_TABLE.OBJECT_ID=DOC_INFO.IDOC_ID ";

                    // Select-list aliases are not visible in a WHERE clause, so DOC_BRAND here
                    // refers to a table column, not the 'Incoming'/'Outgoing' alias. This branch
                    // always starts sWhere with WHERE, which GetProjectSecuritySQL relies on when
                    // it appends its document filter with AND.
                    sWhere = " WHERE DOC_BRAND <> " + Convert.ToInt32(eDocBrand) + " and DOC_BRAND <> " + Convert.ToInt32(eIKD);

                    // Only a positive key narrows the list to one genealogy node. A key of 0 or -1
                    // lists documents from every node.
                    if (iGenoKey_OR_BOMCategory > 0)
                    {
                        sWhere = sWhere + " AND DOC_INFO.GENO_KEY = " + iGenoKey_OR_BOMCategory;
                    }
                    // Rows whose IS_DEPENDENT is null or non-zero are left out.
                    sWhere = sWhere + " AND DOC_INFO.IS_DEPENDENT=0";
                    sOrderBy = " ORDER BY CREATED_ON DESC";
                }
                #endregion
                #region PART
                else if (eObjectType.Equals(Shared.Enumerators.Objects.Part))
                {
                    // Part listing. Both variants use DISTINCT, which collapses the identical rows
                    // that the PART_DOCUMENTS and DOC_INFO joins repeat for each linked document.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT DISTINCT TOP 1500 ";
                    else
                        sFields = "*, SELECT DISTINCT ";

                    // PART_STATUS maps '0' to 'WORK IN PROGRESS', '1' to Approved, '2' to
                    // Released, '3' to Obsoleted, and anything else to 'WIP'. The IS_ flags show
                    // 'Yes' only for '1'. LINK_DOC and REFER_DOC are 1 when the part has
                    // PART_DOCUMENTS rows of link type 0 or 1 respectively. LINK_REFER is 1, and
                    // IMAGE_INDEX is 26 rather than 3, when the joined document id is positive.
                    // ERP_STATUS_DESC spells out codes 0 to 2 and calls any other code 'Data
                    // Error'. LAST_EDITED_ON falls back to CREATED_ON for parts that were never
                    // edited.
                    sFields = sFields + " PART_MASTER.PART_ID AS ITEM_ID, PART_NO AS ITEM_NO,  PART_DESC AS ITEM_DESCR, 2 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY,'' as  COUT_STATUS,CONVERT(DATETIME,ISNULL(PART_MASTER.LAST_EDITED_ON,PART_MASTER.CREATED_ON),106) AS LAST_EDITED_ON,  PART_LONG_DESC,PLM.PLANT_DESC,GENEALOGY_STRING,EXTERNAL_REV_NO,UOM_MSTR.UOM,SOURCE_MASTER.SOURCE_NAME,PART_TYPE_MASTER.PART_TYPE_CODE,  (SELECT CASE PART_MASTER.PART_STATUS WHEN '0' THEN 'WORK IN PROGRESS' WHEN '1' THEN  'Approved' WHEN '2' THEN  'Released' WHEN '3' THEN  'Obsoleted' ELSE 'WIP' END) AS PART_STATUS,  CASE WHEN  ISNULL(OLD_PART_NO,'')= '' then '' else OLD_PART_NO END AS OLD_PART_NO,CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.END_OF_LIFE,106)) as END_OF_LIFE,CLBTR_PART_NO,MANUFACTURER_PART_NO,COST,SHAPE_DESC, SHAPE_CODE,(SELECT CASE PART_MASTER.IS_UNDER_REV WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_UNDER_REV,  (SELECT CASE PART_MASTER.IS_DESIGN_DRIVEN WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_DESIGN_DRIVEN,  (SELECT CASE PART_MASTER.IS_CONFIGURABLE WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_CONFIGURABLE,  (SELECT CASE PART_MASTER.IS_APPROVAL_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_APPROVAL_REQD,  (SELECT CASE PART_MASTER.IS_CIR_REF_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_CIR_REF_REQD,  (SELECT CASE PART_MASTER.IS_ASSEMBLY WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_ASSEMBLY,  (SELECT CASE PART_MASTER.IS_WF_REQD WHEN '1' THEN 'Yes' ELSE 'No' END) AS IS_WF_REQD,  PART_MASTER.CREATED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.CREATED_ON,106))as CREATED_ON, PART_MASTER.LAST_EDITED_BY, PART_MASTER.APPROVED_BY, CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.APPROVED_ON,106))as APPROVED_ON , PART_MASTER.REJECTED_BY, CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.REJECTED_ON,106))as REJECTED_ON,  PART_MASTER.RELEASED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.RELEASED_ON,106))as RELEASED_ON , PART_MASTER.REVISED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.REVISED_ON,106))as REVISED_ON, PART_MASTER.OBSOLETED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,PART_MASTER.OBSOLETED_ON,106))as OBSOLETED_ON  ,CASE WHEN(SELECT TOP 1 PD.IDOC_ID)>0 THEN 1 ELSE 0 END AS LINK_REFER, CASE WHEN(SELECT COUNT( PD_LINK.IDOC_ID) FROM PART_DOCUMENTS PD_LINK  WHERE PD_LINK.LINK_TYPE=0  AND PD_LINK.PART_ID =PD.PART_ID )>0  THEN 1 ELSE 0 END AS LINK_DOC ,  CASE WHEN (SELECT COUNT( PD_REFER.IDOC_ID) FROM PART_DOCUMENTS PD_REFER  WHERE PD_REFER.LINK_TYPE=1 AND PD_REFER.PART_ID =PD.PART_ID)>0  THEN 1 ELSE 0 END AS REFER_DOC, CASE WHEN(SELECT TOP 1 PD.IDOC_ID)>0 THEN 26 ELSE 3 END AS IMAGE_INDEX  ,PART_MASTER.ERP_STATUS, CASE PART_MASTER.ERP_STATUS WHEN 0 then 'Created in Wrench' when 1 then 'Available in Wrench and ERP' when 2 then 'Available in Interface Tables' else 'Data Error' END AS ERP_STATUS_DESC ";
                    // The plant comes from PLANT_OBJECTS rows with OPERATION_TYPE 0 and
                    // OBJECT_TYPE equal to the Part enum value, so a part linked to several plants
                    // gives one row per plant. Every join is outer, so parts without a shape,
                    // source, revision series, type, unit, genealogy, plant or documents are still
                    // listed.
                    sJoins = " FROM PART_MASTER LEFT OUTER JOIN SHAPE_MASTER  ON SHAPE_MASTER.SHAPE_ID=PART_MASTER.SHAPE_ID  LEFT OUTER JOIN SOURCE_MASTER  ON SOURCE_MASTER.SOURCE_ID=PART_MASTER.SOURCE_ID LEFT OUTER JOIN REV_SERIES_DTL_MSTR   ON REV_SERIES_DTL_MSTR.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID and REV_SERIES_DTL_MSTR.INTERNAL_REV_NO=PART_MASTER.INT_REV_NO_INDEX  LEFT OUTER JOIN PART_TYPE_MASTER  ON PART_TYPE_MASTER.PART_TYPE_ID=PART_MASTER.PART_TYPE_ID  LEFT OUTER JOIN UOM_MSTR  ON UOM_MSTR.UOM_CODE=PART_MASTER.UOM_CODE  LEFT OUTER JOIN REV_SERIES_HDR_MST  ON REV_SERIES_HDR_MST.REV_SERIES_ID=PART_MASTER.REV_SERIES_ID  LEFT OUTER JOIN GENEALOGY ON PART_MASTER.GENO_KEY = GENEALOGY.GENO_KEY  LEFT OUTER JOIN PLANT_OBJECTS PO ON PART_MASTER.PART_ID=PO.OBJECT_ID AND PO.OPERATION_TYPE= 0 AND PO.OBJECT_TYPE=" + Convert.ToInt32(Shared.Enumerators.Objects.Part) + " LEFT OUTER JOIN PLANT_MASTER PLM ON PO.PLANT_ID=PLM.PLANT_ID  LEFT OUTER JOIN PART_DOCUMENTS PD ON PART_MASTER.PART_ID=PD.PART_ID   LEFT OUTER JOIN DOC_INFO DI ON DI.IDOC_ID=PD.IDOC_ID ";
                    // The Part branch sets sWhere only for a positive genealogy key. Otherwise
                    // sWhere keeps whatever the caller passed, and the security step tests it
                    // against string.Empty.
                    if (iGenoKey_OR_BOMCategory > 0)
                    {
                        sWhere = " WHERE PART_MASTER.GENO_KEY= " + iGenoKey_OR_BOMCategory;
                    }

                    sOrderBy = " ORDER BY PART_MASTER.PART_ID DESC ";
                }
                #endregion
                #region WBS
                else if (eObjectType.Equals(Shared.Enumerators.Objects.WBS))
                {
                    // WBS task listing over WBS_HEADER and WBS_DETAILS (alias WD). GetAdvancedSQL,
                    // GetCurrentStageSQL, GetPlanningTemplateSQL and the custom characteristic
                    // joins all refer to WD. This branch sets no WHERE clause.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT DISTINCT TOP 1500 ";
                    else
                        sFields = "*, SELECT DISTINCT ";

                    // IS_DOCUMENTTASK is recomputed. A task with any WBS_OBJECTS rows gives 3 when
                    // its flag is 0 and 2 when its flag is 1; a task without objects keeps its
                    // stored flag. So flag 1 with two linked objects gives 2. ORIGIN_NAME looks
                    // ORGIN_NAME_CODE up in the customer, vendor, discipline or other-unit master,
                    // chosen by origin code 0 to 3; any other code gives null. PRIORITY maps 0 to
                    // High, 1 to Low and 2 to Medium.
                    sFields = sFields + " WD.TASK_ID AS ITEM_ID, WD.TASK_NAME AS ITEM_NO,  OM.ORDER_NO AS ITEM_DESCR, 1 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,  -999 AS OBJECT_KEY, '' AS  COUT_STATUS ,CONVERT(DATETIME,WD.LAST_EDITED_ON,106) AS LAST_EDITED_ON,OM.ORDER_ID,  OM.ORDER_NAME AS ORDER_DESC,WD.STATUS,WD.WF_TEAM_ID,WD.IS_SUMMARY ,WD.TASK_LEVEL, CASE WHEN (((SELECT COUNT(*) FROM WBS_OBJECTS WHERE WBS_OBJECTS.TASK_ID = WD.TASK_ID) > 0 ) AND WD.IS_DOCUMENTTASK = 0 ) THEN 3 ELSE(CASE WHEN (((SELECT COUNT(*) FROM WBS_OBJECTS WHERE WBS_OBJECTS.TASK_ID = WD.TASK_ID) > 0 ) AND WD.IS_DOCUMENTTASK = 1 ) THEN 2 ELSE WD.IS_DOCUMENTTASK END)END AS IS_DOCUMENTTASK, WD.TASK_CODE,OM.ORDER_NO AS WBS_REF_NO,OM.ORDER_DESCRIPTION AS WBS_NAME,WH.WBS_ID,WH.STATUS WBS_STATUS,  WD.FORECAST_START_DATE,WD.FORECAST_FINISH_DATE,WD.PERCENT_COMPLETED,WD.WORK_PERCENT,WD.PLANNED_PERCENT, WD.ACT_START_DATE,WD.ACT_FINISH_DATE,G2.GENEALOGY_STRING AS TASK_GENEALOGY,G2.GENO_KEY,  OAC.AREA_DESCRIPTION,WD.TASK_REVNO,WD.DOC_NO, WD.SHEET_NO,G3.GENEALOGY_STRING AS DOC_GENEALOGY,  WD.VENDOR_DOC_NO,WD.CLIENT_DOC_NO,WD.BUDGETED_DURATION,G4.GENEALOGY_STRING AS PART_GENEALOGY,  PGM.GROUP_DESC,CASE WD.DOC_ORGIN_CODE WHEN 0 THEN 'Customer' WHEN 1 THEN 'Vendor'  WHEN 2 THEN 'Internal' WHEN 3 THEN 'Other Unit' END AS ORIGIN_TYPE,  CASE WD.DOC_ORGIN_CODE WHEN 0 THEN  (SELECT  NAME FROM  CUSTOMER_MSTR WHERE CUSTOMER_CODE = WD.ORGIN_NAME_CODE)  WHEN 1 THEN (SELECT VENDOR_NAME FROM VENDOR_HDR_MST  WHERE VENDOR_CODE = WD.ORGIN_NAME_CODE)  WHEN 2 THEN (SELECT DISPLN_NAME FROM DISCIPLINE_MSTR WHERE DISPLN_CODE = WD.ORGIN_NAME_CODE)  WHEN 3 THEN (SELECT OTHER_UNIT_NAME FROM OTHUNIT_HDR_MSTR WHERE OTHER_UNIT_CODE = WD.ORGIN_NAME_CODE) END AS ORIGIN_NAME,  WD.APP_STATUS_CODE,ARM.DESCRIPTION AS APP_REQ_DESCRIPTION,WD.RECIVE_BACK_ON,  WD.INTR_START_DATE,WD.INTR_FINISH_DATE,  CASE WD.PRIORITY WHEN 0 THEN 'High' WHEN 1 THEN 'Low' WHEN 2 THEN 'Medium' END AS PRIORITY, WD.IS_MILESTONE, WD.IS_CUST_SCH,WD.CUST_WTFACT,WD.REMARKS,WTM.WF_TEAM_NAME,  WD.BUDGETED_COST,WD.BASELINE_START_DATE,WD.BASELINE_FINISH_DATE,WD.APPROVED_BY,WD.DOC_CREATED_ON,  WD.ACT_START_DATE_MANUAL,WD.ACT_FINISH_DATE_MANUAL,WD.NEXT_MAND_DATE,CASE WD.STATUS WHEN 0 THEN 'Un Scheduled' WHEN 1 THEN 'Scheduled' WHEN 2 THEN 'Work In Progress' WHEN 3 THEN 'Issued' WHEN 4 THEN 'Completed' END AS TASK_STATUS ";
                    // G1 to G4 are separate genealogy joins for the order, the task, the task's
                    // document and the task's part. ARM supplies the approval-request description
                    // and WTM the team name. Every join except header-to-detail is outer, so tasks
                    // with missing references are still listed.
                    sJoins = " FROM WBS_HEADER WH INNER JOIN WBS_DETAILS WD ON WH.WBS_ID = WD.WBS_ID  LEFT JOIN ORDER_MASTER OM ON WH.ORDER_ID = OM.ORDER_ID  LEFT JOIN GENEALOGY G1 ON G1.GENO_KEY = OM.GENO_KEY  LEFT JOIN GENEALOGY G2 ON G2.GENO_KEY = WD.GENO_KEY  LEFT JOIN GENEALOGY G3 ON G3.GENO_KEY = WD.DOC_GENO_KEY  " +
                            "LEFT JOIN GENEALOGY G4 ON G4.GENO_KEY = WD.PART_GENO_KEY  LEFT JOIN ORDER_AREACODES OAC ON OAC.AREACODE_ID = WD.AREACODE_ID  LEFT OUTER JOIN ORDER_STRUCTURE  OS ON WD.SYSTEM_ID = OS.STRUCTURE_ID  LEFT OUTER JOIN PART_GROUP_MSTR  PGM ON OS.GROUP_CODE = PGM.GROUP_CODE  " +
                            "LEFT JOIN APPROV_STAT_MSTR ASM ON WD.APP_STATUS_CODE = ASM.APP_STAT_CODE  " +
                            "LEFT JOIN APPROV_STAT_MSTR ARM ON WD.APR_REQ_CODE = ARM.APP_STAT_CODE  LEFT JOIN WBS_TASK_RULE_SET WTRS ON WD.TASK_ID = WTRS.TASK_ID AND WD.TASK_REVNO = WTRS.TASK_REV_NO  LEFT JOIN WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = WD.WF_TEAM_ID ";
                    sOrderBy = " ORDER BY WD.TASK_ID DESC ";
                }
                #endregion
                #region CHANGE REQUEST
                else if (eObjectType.Equals(Shared.Enumerators.Objects.ChangeRequest))
                {
                    // Change request listing with a category description and a status text. No
                    // WHERE is set here, so any filter comes from the caller's sWhere or from
                    // GetProjectSecuritySQL.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT DISTINCT TOP 1500 ";
                    else
                        sFields = "*, SELECT DISTINCT ";

                    // CR_STATUS maps 0 Open, 1 Forwarded, 2 Approved, 3 Rejected, 4 Submitted, 5
                    // Closed, and anything else to 'Unknown'. ITEM_DESCR is always empty for
                    // change requests.
                    sFields = sFields + " CR_MST.CR_ID AS ITEM_ID, CR_MST.CR_REF_NO AS ITEM_NO,  '' AS ITEM_DESCR, 3 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY,'' as  COUT_STATUS, CONVERT(DATETIME,CONVERT(VARCHAR,CR_MST.RAISED_ON,106)) AS RAISED_ON,  CONVERT(DATETIME,CONVERT(VARCHAR,CR_MST.LAST_EDITED_ON,106)) AS LAST_EDITED_ON,CR_MST.RAISED_BY ,CR_MST.REMARKS,CATEGORY_DESCR,  CASE CR_MST.STATUS WHEN 0 THEN 'Open' WHEN 1 THEN 'Forwarded' WHEN 2 THEN 'Approved' WHEN 3 THEN 'Rejected' WHEN 4 THEN 'Submitted' WHEN 5 THEN 'Closed' ELSE 'Unknown' END AS CR_STATUS,CR_MST.RAISED_BY ";
                    // The base table keeps the name CR_MST with no alias, because GetAdvancedSQL,
                    // GetCurrentStageSQL, the custom characteristic joins and the security filter
                    // all refer to CR_MST columns.
                    sJoins = " FROM CR_MST    LEFT JOIN CR_CATEGORY_MSTR CRCM ON CR_MST.CR_CATEGORY = CRCM.CATEGORY_ID ";
                    sOrderBy = " ORDER BY CR_MST.CR_ID DESC ";
                }
                #endregion
                #region CHANGE NOTIFICATION
                else if (eObjectType.Equals(Shared.Enumerators.Objects.ChangeNotification))
                {
                    // Change notification listing. Like change requests, this branch sets no WHERE
                    // clause.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT DISTINCT TOP 1500 ";
                    else
                        sFields = "*, SELECT DISTINCT ";

                    // CN_STATUS maps codes 0 to 3 to text and anything else to 'Unkown', as
                    // spelled. The linked request's CR_STATUS calls status 0 'Action Pending'
                    // here, and REMARKS turns null into an empty string.
                    sFields = sFields + " DCN_MST.DCN_ID AS ITEM_ID, DCN_MST.DCN_REF_NO AS ITEM_NO,  '' AS ITEM_DESCR, 4 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY,'' as  COUT_STATUS, CONVERT(DATETIME,CONVERT(VARCHAR,DCN_MST.RAISED_ON,106)) AS RAISED_ON, CONVERT(DATETIME,CONVERT(VARCHAR,DCN_MST.LAST_EDITED_ON,106)) AS LAST_EDITED_ON,  CASE DCN_MST.STATUS WHEN 0 THEN 'Open' WHEN 1 THEN 'Work In Progress' WHEN 2 THEN 'Approved' WHEN 3 THEN 'Rejected' ELSE 'Unkown' END AS CN_STATUS,DCN_MST.RAISED_BY,CR_MST.CR_REF_NO,CASE WHEN  ISNULL(DCN_MST.REMARKS,'')= '' then '' else DCN_MST.REMARKS END AS REMARKS , CASE CR_MST.STATUS WHEN 0 THEN 'Action Pending' WHEN 1 THEN 'Work in Progress' WHEN 2 THEN 'Approved' WHEN 3 THEN 'Rejected' WHEN 4 THEN 'Submitted' WHEN 5 THEN 'Closed' ELSE 'Unknown' END AS CR_STATUS ";
                    // The inner join to DCN_OBJECTS lists only notifications with at least one
                    // object row, and DISTINCT folds the repeated rows back to one per
                    // notification. The left join to CR_MST keeps notifications raised without a
                    // request.
                    sJoins = " FROM DCN_MST  INNER JOIN DCN_OBJECTS ON DCN_OBJECTS.DCN_ID=DCN_MST.DCN_ID  LEFT JOIN CR_MST ON DCN_MST.CR_ID=CR_MST.CR_ID ";
                    sOrderBy = " ORDER BY DCN_MST.DCN_ID DESC ";
                }
                #endregion
                #region PROJECT
                else if (eObjectType.Equals(Shared.Enumerators.Objects.Project))
                {
                    // Project listing from ORDER_MASTER under alias OM, which GetCustomCharSQL and
                    // GetProjectSecuritySQL also refer to.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT DISTINCT TOP 1500 ";
                    else
                        sFields = "*, SELECT DISTINCT ";

                    // ORDER_STATUS maps 0 to 'Work in Progress', 2 to 'Approved', and every other
                    // value, 1 included, to 'Released'. When CUSTOMER_CODE is null, both the code
                    // and the name columns show ENQUIRY_CUSTOMER. TOTAL_PERCENT is cut to two
                    // decimals, with null shown as 0.00. LAST_MODIFIED keeps the full timestamp,
                    // while LAST_EDITED_ON is cut to the day.
                    sFields = sFields + " OM.ORDER_ID AS ITEM_ID, OM.ORDER_NO AS ITEM_NO, OM.ORDER_NAME AS ITEM_DESCR,  5 AS OBJECT ,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY,'' as  COUT_STATUS,CONVERT(DATETIME,CONVERT(VARCHAR,OM.LAST_EDITED_ON,106)) AS LAST_EDITED_ON,OM.LAST_EDITED_ON AS LAST_MODIFIED,OM.ORDER_DESC,ISNULL(convert(decimal(10,2),OM.TOTAL_PERCENT),0.00) AS TOTAL_PERCENT,  CASE OM.STATUS WHEN 0 THEN 'Work in Progress' WHEN 2 THEN 'Approved' ELSE 'Released' END AS ORDER_STATUS,OM.PM_NAME AS PROJECT_MANAGER,CONVERT(DATETIME,CONVERT(VARCHAR,OM.START_DATE,106))AS START_DATE,CONVERT(DATETIME,CONVERT(VARCHAR,OM.END_DATE,106))AS END_DATE,  CASE WHEN OM.CUSTOMER_CODE  IS NULL  THEN OM.ENQUIRY_CUSTOMER ELSE OM.CUSTOMER_CODE END AS CUSTOMER_CODE, CASE WHEN OM.CUSTOMER_CODE  IS NULL  THEN OM.ENQUIRY_CUSTOMER ELSE CU.NAME  END CUSTOEMR_NAME,G1.GENEALOGY_STRING AS PROJECT_GENEALOGY,OM.PROJECT_ENQUIRY ,CASE OM.PROJECT_ENQUIRY WHEN 0 THEN 'Project' ELSE 'Enquiry' END AS PROJECT_ENQUIRY_DESC ,TBL_CAT.ORDER_TYPE_DESC ";
                    // TBL_CAT builds one row per ORDER_MASTER record holding a list of the order
                    // type descriptions of its lines. FOR XML PATH('') concatenates ', A, B', and
                    // SUBSTRING from position 3 drops the leading separator to leave 'A, B', up to
                    // 1000 characters. Because TBL_CAT has a row for every order, the inner join
                    // drops no project; an order without lines gets a null ORDER_TYPE_DESC.
                    sJoins = " FROM ORDER_MASTER OM LEFT JOIN CUSTOMER_MSTR CU ON OM.CUSTOMER_CODE=CU.CUSTOMER_CODE  LEFT JOIN GENEALOGY G1 ON OM.GENO_KEY=G1.GENO_KEY  INNER JOIN(" +
                                " SELECT ORDER_ID, "+
                                "  SUBSTRING((SELECT (', ' + ORDER_TYPE_DESC )  "+
                                "  FROM  "+
                                "  (SELECT  ORDER_TYPE_DESC ,ORDER_TYPE_MSTR.ORDER_TYPE_ID,ORDER_ID  "+
                                "        FROM ORDER_LINE_DET " + 
                                "        INNER JOIN ORDER_TYPE_MSTR ON ORDER_LINE_DET.ORDER_TYPE_ID =ORDER_TYPE_MSTR.ORDER_TYPE_ID ) "+
                                " TBL_TPYPE "+
                                " WHERE TBL_TPYPE.ORDER_ID = TBL_TPYPE_MST.ORDER_ID "+
                                " FOR XML PATH ('')),3,1000) AS ORDER_TYPE_DESC "+
                                " FROM ORDER_MASTER TBL_TPYPE_MST ) As TBL_CAT ON TBL_CAT.ORDER_ID  =  OM.ORDER_ID ";

                    // Only a positive genealogy key sets the project filter; otherwise the
                    // caller's sWhere is kept.
                    if (iGenoKey_OR_BOMCategory > 0)
                    {
                        sWhere = " WHERE OM.GENO_KEY=" + iGenoKey_OR_BOMCategory;
                    }

                    // Projects sort by ascending ORDER_ID, unlike most other types, which sort
                    // descending.
                    sOrderBy = " ORDER BY OM.ORDER_ID ";
                }
                #endregion
                #region PROJEC_ISSUE
                else if (eObjectType.Equals(Shared.Enumerators.Objects.ProjectIssue))
                {
                    // Project issue listing: one row per WBS_HEADER, with its project's number,
                    // name, customer and manager. Neither variant uses DISTINCT.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT TOP 1500 ";
                    else
                        sFields = "*, SELECT ";
                    // ITEM_NO is the project's ORDER_NO, and ISSUE_LEVEL is the header revision as
                    // text. ISSUE_STATUS maps 0 to 'CREATED', 1 to 'SCHEDULED and BASELINED' and
                    // anything else to 'CLOSED'. The customer name falls back to ENQUIRY_CUSTOMER
                    // when CUSTOMER_CODE is null.
                    sFields = sFields + " WBS.WBS_ID AS ITEM_ID, OM.ORDER_NO /*AS WBS_REF_NO*/ AS ITEM_NO,  WBS.WBS_NAME AS ITEM_DESCR,ISNULL(convert(decimal(10,2),OM.TOTAL_PERCENT),0.00) AS TOTAL_PERCENT , 6 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT ,-999 AS OBJECT_KEY,'' as  COUT_STATUS,CONVERT(DATETIME,CONVERT(VARCHAR,WBS.LAST_EDITED_ON,106)) AS LAST_EDITED_ON,WBS.LAST_EDITED_ON AS LAST_MODIFIED,  G1.GENEALOGY_STRING AS PROJECT_GENEALOGY,OM.ORDER_NO AS PROJECT_ID, OM.ORDER_NAME AS ORDER_DESC, CASE WHEN OM.CUSTOMER_CODE  IS NULL  THEN OM.ENQUIRY_CUSTOMER ELSE CU.NAME  END  CUSTOEMR_NAME,OM.PM_NAME AS PROJECT_MANAGER,CONVERT(VARCHAR,WBS.WBS_REVNO,50) AS ISSUE_LEVEL,  CASE WBS.STATUS WHEN 0 THEN 'CREATED' WHEN 1 THEN 'SCHEDULED and BASELINED' ELSE 'CLOSED' END ISSUE_STATUS,OM.START_DATE,CASE WHEN  ISNULL(WBS.REMARKS,'')= '' then '' else WBS.REMARKS END AS REMARKS ";
                    // The order is joined as OM because the project-issue custom characteristic
                    // joins and the security filter refer to OM. Headers without an order keep
                    // null project columns.
                    sJoins = " FROM WBS_HEADER WBS  LEFT JOIN ORDER_MASTER OM ON WBS.ORDER_ID=OM.ORDER_ID  LEFT JOIN GENEALOGY G1 ON OM.GENO_KEY=G1.GENO_KEY  LEFT JOIN CUSTOMER_MSTR CU ON OM.CUSTOMER_CODE=CU.CUSTOMER_CODE";

                    sOrderBy = " ORDER BY  WBS.WBS_ID DESC";
                }
                #endregion
                #region BOM
                else if (eObjectType.Equals(Shared.Enumerators.Objects.BOM))
                {
                    // BOM listing over BOM_HDR (alias BH), joined to its parent part as PM.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT TOP 1500 ";
                    else
                        sFields = "*, SELECT ";
                    // ITEM_NO is the parent PART_NO followed by the usage in brackets and, for BOM
                    // category 1 only, the alternate or variant number. For example, part 'P1',
                    // usage 'U', category 1, IS_VARIANT 0 and BOM_ALT 2 give 'P1 (U) (ALT: 2) ';
                    // 'VAR' is used when IS_VARIANT is not 0. ITEM_DESCR follows the same pattern
                    // with the part description and longer labels. BOM_STATUS maps 0 and 1 to text
                    // and anything else to 'RELEASED'. IMAGE_INDEX is fixed at 7.
                    sFields = sFields + " BOM_ID AS ITEM_ID, PM.PART_NO + ' ('+ BOM_USAGE +')' + CASE BOM_CATEGORY_ID WHEN 1 THEN CASE IS_VARIANT WHEN 0 THEN ' (ALT: '+CONVERT(NVARCHAR(20), BOM_ALT)+') ' ELSE" +
							"\t' (VAR: '+CONVERT(NVARCHAR(20), BOM_ALT)+') ' END" +
								"\tELSE '' END ITEM_NO, "
                                + "   PM.PART_DESC + ' (BOM Usage - '+ BOM_USAGE +')' + CASE BOM_CATEGORY_ID" + 
								"\tWHEN 1 THEN CASE IS_VARIANT WHEN 0 THEN ' (Alternate No.: '+CONVERT(NVARCHAR(20), BOM_ALT)+') ' ELSE " + 
								" ' (Variant No.: '+CONVERT(NVARCHAR(20), BOM_ALT)+') ' END"+
								"\tELSE ''"+
								"\tEND ITEM_DESCR, " 
                                + " 8 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT,-999 AS OBJECT_KEY ,'' as  COUT_STATUS, " 
                                + " CONVERT(DATETIME,CONVERT(VARCHAR,ISNULL(BH.LAST_EDITED_ON,BH.CREATED_ON),106)) AS LAST_EDITED_ON, " 
                                + " PM.PART_NO,PM.PART_DESC,PLM.PLANT_DESC,BUM.BOM_USAGE,BGM.BOM_GROUP,EXTERNAL_REV_NO, 7 AS IMAGE_INDEX, " 
                                + " CASE BOM_STATUS WHEN 0 THEN 'WORK IN PROGRESS' WHEN 1 THEN 'COMPLETED' ELSE 'RELEASED' END BOM_STATUS, CASE BH.IS_VARIANT WHEN 0 THEN 'ALTERNATE' ELSE 'VARIANT' END BOM_TYPE,CONVERT(NVARCHAR(20),BOM_ALT) AS BOM_ALT,BH.CREATED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,BH.CREATED_ON,106))AS CREATED_ON,BH.APPROVED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,BH.APPROVED_ON,106))AS APPROVED_ON,BH.RELEASED_BY,CONVERT(DATETIME,CONVERT(VARCHAR,BH.RELEASED_ON,106)) AS RELEASED_ON  ,BH.BOM_ERP_STATUS, CASE BH.BOM_ERP_STATUS WHEN 0 then 'Created in Wrench' when 1 then 'Available in Wrench and ERP' when 2 then 'Available in Interface Tables' else 'Data Error' END AS BOM_ERP_STATUS_DESC ";

                    // The inner join to PART_MASTER drops headers whose parent part is missing.
                    // Usage, group, plant and revision series are outer joins.
                    sJoins = " FROM BOM_HDR BH INNER JOIN PART_MASTER PM ON BH.PARENT_PART_ID = PM.PART_ID " 
                                + " LEFT JOIN BOM_USAGE_MASTER BUM ON BH.BOM_USAGE_ID= BUM.BOM_USAGE_ID  " 
                                + " LEFT JOIN BOM_GROUP_MASTER BGM ON BH.BOM_GROUP_ID= BGM.BOM_GROUP_ID " 
                                + " LEFT JOIN PLANT_MASTER PLM on BH.PLANT_ID = PLM.PLANT_ID " 
                                + " LEFT JOIN REV_SERIES_DTL_MSTR RM ON BH.REV_SERIES_ID= RM.REV_SERIES_ID AND BH.INT_REV_NO_INDEX=RM.INTERNAL_REV_NO ";

                    // For BOM, the integer argument is a category, not a genealogy key. The values
                    // 1 and 0 select that category, and any other value, such as -1, lists all
                    // categories. The text is appended to sWhere, so it begins the WHERE clause
                    // only when sWhere arrives empty.
                    if (iGenoKey_OR_BOMCategory == 1)
                    {
                        sWhere = sWhere + " WHERE BOM_CATEGORY_ID =" + 1;
                    }
                    else if (iGenoKey_OR_BOMCategory == 0)
                    {
                        sWhere = sWhere + " WHERE BOM_CATEGORY_ID =" + 0;
                    }

                    // Sorts by last edit, or by creation when never edited, at day precision,
                    // newest first.
                    sOrderBy = " ORDER BY CONVERT(DATETIME,CONVERT(VARCHAR,ISNULL(BH.LAST_EDITED_ON,BH.CREATED_ON),106)) DESC ";
                }
                #endregion
                #region CBS
                else if (eObjectType.Equals(Shared.Enumerators.Objects.CBS))
                {
                    // CBS listing with only the common columns. GetProjectSecuritySQL joins
                    // CBS_RESOURCES against the CBS alias.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT TOP 1500 ";
                    else
                        sFields = "*, SELECT ";

                    sFields = sFields + " CBS.CBS_ID AS ITEM_ID, CBS_REF_NO AS ITEM_NO, CBS_NAME AS ITEM_DESCR, 17 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT ,-999 AS OBJECT_KEY,'' AS  COUT_STATUS, CBS.LAST_EDITED_ON AS LAST_EDITED_ON ";
                    sJoins = " FROM CBS_HEADER CBS ";

                    sOrderBy = "  ORDER BY CBS.CBS_ID DESC ";
                }
                #endregion
                else if (eObjectType.Equals(Shared.Enumerators.Objects.FactoryOrder))
                {
                    // Factory order listing. No DISTINCT is used, and only the five capped views
                    // get TOP 1500.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT TOP 1500 ";
                    else
                        sFields = "*, SELECT ";

                    // FO_STATUS maps 1 to OPEN, 2 to RELEASED and 3 to CANCELLED, and leaves other
                    // values null. LAST_EDITED_ON here is the creation time, and ITEM_DESCR is the
                    // project number.
                    sFields = sFields + " FO_ID AS ITEM_ID, FO_NO AS ITEM_NO,  OM.ORDER_NO AS ITEM_DESCR, 26 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT , -999 AS OBJECT_KEY,'' as  COUT_STATUS, CREATED_ON AS LAST_EDITED_ON,  CREATED_BY, RELEASED_BY, RELEASED_ON, CASE FO_STATUS WHEN 1 THEN 'OPEN' WHEN 2 THEN 'RELEASED' WHEN 3 then 'CANCELLED' END FO_STATUS ";
                    // The outer join keeps factory orders that have no project, with a null
                    // ITEM_DESCR.
                    sJoins = " FROM FO_HDR LEFT OUTER JOIN ORDER_MASTER OM ON OM.ORDER_ID = FO_HDR.ORDER_ID ";

                    sOrderBy = " ORDER BY FO_ID DESC ";
                }
                #region Transmittal
                else if (eObjectType.Equals(Shared.Enumerators.Objects.Transmittal))
                {
                    // Transmittal listing. Both variants use DISTINCT because the joins below
                    // repeat each transmittal.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT DISTINCT TOP 1500 ";
                    else
                        sFields = "*, SELECT DISTINCT ";

                    // TRANS_CATEGORY maps 1 General, 2 Released, 3 Final Released. TO, CC and DL
                    // list USER_ID values for TO_CC_DL 0, 1 and 2. Each list is sorted,
                    // concatenated with FOR XML PATH(''), and stripped of its leading ', ' by
                    // SUBSTRING from position 3, so users a and b give 'a, b'. STATUS maps
                    // TRANS_STATUS 0 to 3 to text.
                    sFields = sFields + " TM.TRANS_ID AS ITEM_ID, TM.TRANS_REF_NO AS ITEM_NO,OM.ORDER_NO AS ITEM_DESCR, 13 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT , -999 AS OBJECT_KEY,'' as  COUT_STATUS, TM.LAST_EDITED_ON,  CASE TM.TRANS_CATEGORY WHEN 1 THEN 'General' WHEN 2 THEN 'Released' WHEN 3 THEN 'Final Released' END AS TRANS_CATEGORY , " +
                        " TTM.TRANS_DESC AS TRANS_TYPE_DESC,NTM.TEMPLATE_DESC AS TMPL_DESC,LCSM.STATUS_DESC, " +
                        " SUBSTRING((SELECT (', '+TRANS_TO_CC_DL_DET.USER_ID) " +
                        " FROM TRANS_TO_CC_DL_DET WHERE TRANS_TO_CC_DL_DET.TRANS_ID = TM.TRANS_ID AND TO_CC_DL = 0 ORDER BY  USER_ID FOR XML PATH ('')),3,10000) AS [TO], " +
                        " SUBSTRING((SELECT (', '+TRANS_TO_CC_DL_DET.USER_ID) " +
                        " FROM TRANS_TO_CC_DL_DET WHERE TRANS_TO_CC_DL_DET.TRANS_ID = TM.TRANS_ID AND TO_CC_DL = 1 ORDER BY  USER_ID FOR XML PATH ('')),3,10000) AS CC, " +
                        " SUBSTRING((SELECT (', '+TRANS_TO_CC_DL_DET.USER_ID) " +
                        " FROM TRANS_TO_CC_DL_DET WHERE TRANS_TO_CC_DL_DET.TRANS_ID = TM.TRANS_ID AND TO_CC_DL = 2 ORDER BY  USER_ID FOR XML PATH ('')),3,10000) AS DL, " +
                        " TM.TRANS_DESC,TM.CREATED_BY,TM.CREATED_ON,TM.RELEASED_BY,TM.RELEASED_ON, " +
                        " CASE TM.TRANS_STATUS WHEN 0 THEN 'Not Released' WHEN 1 THEN 'Released' WHEN 2 THEN 'Acknowledged' WHEN 3 THEN 'Deleted' END AS STATUS ";
                    // TDD, TRANS_TO, TRANS_CC, TRANS_DL, DI and G add no selected columns. They
                    // repeat a transmittal once per matching row, and DISTINCT folds those repeats
                    // back to one row. OM is the alias GetProjectSecuritySQL uses for the
                    // transmittal's project.
                    sJoins = " FROM TRANSMITTAL_MST TM LEFT JOIN TRANS_DOC_DET TDD ON TM.TRANS_ID = TDD.TRANS_ID " +
                        " LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = TM.ORDER_ID " +
                        " LEFT JOIN TRANSMITTAL_TYPE_MSTR TTM ON TTM.TRANS_CODE = TM.TRANS_TYPE_CODE " +
                        " LEFT JOIN NGEN_TEMPLATE_MASTER NTM ON NTM.TEMPLATE_ID = TM.TEMPLATE_ID " +
                        " LEFT JOIN TRANS_TO_CC_DL_DET TRANS_TO ON TRANS_TO.TRANS_ID = TM.TRANS_ID AND TRANS_TO.TO_CC_DL = 0 " +
                        " LEFT JOIN TRANS_TO_CC_DL_DET TRANS_CC ON TRANS_CC.TRANS_ID = TM.TRANS_ID AND TRANS_CC.TO_CC_DL = 1 " +
                        " LEFT JOIN TRANS_TO_CC_DL_DET TRANS_DL ON TRANS_DL.TRANS_ID = TM.TRANS_ID AND TRANS_DL.TO_CC_DL = 2 " +
                        " LEFT JOIN LIFECYCLE_STATUS_MASTER LCSM ON LCSM.STATUS_CODE = TM.STATUS_CODE " +
                        " LEFT JOIN DOC_INFO DI ON DI.IDOC_ID = TDD.IDOC_ID " +
                        " LEFT JOIN GENEALOGY G ON G.GENO_KEY = DI.GENO_KEY ";
                    sOrderBy = " ORDER BY TM.TRANS_ID DESC ";
                }
                #endregion
                #region Report_Config_View
                else if (eObjectType.Equals(Shared.Enumerators.Objects.ReportConfigView))
                {
                    // Report configuration views with only the common columns.
                    if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Files) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Grouping) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.WBS_Task) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Publish))
                        sFields = "*, SELECT DISTINCT TOP 1500 ";
                    else
                        sFields = "*, SELECT DISTINCT ";

                    // LAST_EDITED_ON is returned twice, the second time as LAST_MODIFIED, matching
                    // the names GetFieldstoDisplay lists for report views.
                    sFields = sFields + " RCV.VIEW_ID AS ITEM_ID, RCV.VIEW_NAME AS ITEM_NO,RCV.VIEW_DES AS ITEM_DESCR, 16 AS OBJECT,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT , -999 AS OBJECT_KEY,'' as  COUT_STATUS, RCV.LAST_EDITED_ON, RCV.LAST_EDITED_ON LAST_MODIFIED ";
                    sJoins = " FROM REPORT_CONFIG_VIEW RCV ";
                    sOrderBy = " ORDER BY RCV.VIEW_ID DESC ";
                }
                #endregion

                #region Planning Tamplate

                // Runs after the base branch because the stage joins refer to the base aliases and
                // table names. GetCurrentStageSQL adds nothing for unhandled types and still
                // returns 1.
                if (iIncludeCurrentStage == 1)
                {
                    iRetVal = GetCurrentStageSQL(eObjectType, ref sFields, ref sJoins, ref rsErr);
                    // Throwing here jumps to the catch, so the later steps are skipped and the
                    // method returns -1 with the helper's message.
                    if (iRetVal != 1) { throw new Exception(rsErr); }
                }

                // Only WBS gets planning-template columns. Its join uses alias WSD, which is why
                // AppendAddJoins skips its own WSD join when this flag is 1.
                if (iIncludePlanningTamplate == 1)
                {
                    iRetVal = GetPlanningTemplateSQL(eObjectType, ref sFields, ref sJoins, ref rsErr);
                    if (iRetVal != 1) { throw new Exception(rsErr); }
                }

                #endregion

                #region Advanced

                // Filter, TaskList and Wbs_TaskList get the extra aggregated columns and the
                // custom characteristic columns together with their joins. AppendAddJoins adds the
                // custom characteristic joins for the remaining views instead.
                if (eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Filter) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.TaskList) || eExplorerView.Equals(Shared.Enumerators.EnumExplorerView.Wbs_TaskList))
                {
                    iRetVal = GetAdvancedSQL(eObjectType, ref sFields, ref rsErr);
                    if (iRetVal != 1)
                    { throw new Exception(rsErr); }

                    // GetCustomCharSQL loads metadata with the same integer argument. For
                    // documents, parts and projects, a positive genealogy key limits the custom
                    // columns to that node's characteristics; for BOM the argument is read as the
                    // category.
                    iRetVal = GetCustomCharSQL(eObjectType, iGenoKey_OR_BOMCategory, ref sFields, ref sJoins, ref rsErr);
                    if (iRetVal != 1)
                    { throw new Exception(rsErr); }
                }
                #endregion

                #region Security

                // Security runs last so that its clauses follow the base WHERE. Only the flag
                // value 1 turns it on.
                if (oTools.ProjectSecurity == 1)
                {
                    iRetVal = GetProjectSecuritySQL(eObjectType, ref sJoins, ref sWhere, ref rsErr);
                    if (iRetVal != 1)
                    {
                        throw new Exception(rsErr);
                    }
                }
                #endregion

                // Reached only when every enabled step returned 1. The output strings hold the
                // full query parts only in this case; after a failure they may be partly built.
                iReturn = 1;
            }
            catch (Exception e)
            {
                // The logging call has its own try, so a failure inside ErrorLog cannot replace
                // the original error, and rsErr still gets the first exception's message.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "GetObjectTypeSQL", "FrameWorkTools", "FrameWork");
                }
                catch { }
                rsErr = e.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Gets the Advanced SQL
        /// </summary>
        /// <param name="eObjectType">
        /// Object Type
        /// Document (Shared.Enumerators.Objects.Document)
        /// WBS (Shared.Enumerators.Objects.WBS) 
        /// Change request (Shared.Enumerators.Objects.ChangeRequest) 
        /// Change notification (Shared.Enumerators.Objects.ChangeNotification)
        /// Part (Shared.Enumerators.Objects.Part)
        /// Project (Shared.Enumerators.Objects.Project)
        /// </param>
        /// <param name="sFields">SQL Fields</param>
        /// <param name="sErr">Error Message</param>
        /// <returns>
        /// 1 on sucess
        /// -1 on Error
        /// </returns>
        private int GetAdvancedSQL(Shared.Enumerators.Objects eObjectType, ref string sFields, ref string sErr)
        {
            // Adds aggregated columns only, with no joins, for WBS, change requests and change
            // notifications. Other types return 1 with sFields unchanged. The subqueries refer to
            // WD, CR_MST and DCN_MST, so the base query must use those names.
            int iReturn = -1;

            try
            {
                #region WBS
                if (eObjectType.Equals(Shared.Enumerators.Objects.WBS))
                {
                    // WORKFLOW_STAGE_DETAILS comes from the database function
                    // GET_STAGE_DETAILS_STRING, with null shown as empty. The LINK_ columns list
                    // the numbers of documents linked to the task, sorted and joined by ', '
                    // through FOR XML PATH(''), with the first separator removed by SUBSTRING from
                    // position 3. Empty client or vendor numbers add nothing, so 'A', '' and 'B'
                    // give 'A, B'. TASK_RESOURCE lists the task's distinct login names in the same
                    // way.
                    sFields = sFields + " ,ISNULL(DBO.GET_STAGE_DETAILS_STRING(WD.TASK_ID), '')  AS WORKFLOW_STAGE_DETAILS " +
                                    " ,SUBSTRING((SELECT (', '+DI1.DOC_NO)  FROM WBS_OBJECTS WO1 LEFT JOIN DOC_INFO DI1 ON DI1.IDOC_ID = WO1.OBJECT_ID AND WO1.OBJECT_TYPE = 0  AND WO1.LINK_TYPE = 0 WHERE WO1.TASK_ID =WD.TASK_ID  ORDER BY " +
                                    " DI1.DOC_NO FOR XML PATH ('')),3,10000) AS LINK_DOC_NO " +
                                    " ,SUBSTRING((SELECT (CASE WHEN ISNULL(DI1.CLIENT_DOC_NO,'')='' THEN '' ELSE ', '+DI1.CLIENT_DOC_NO END)  FROM WBS_OBJECTS WO1 LEFT JOIN DOC_INFO DI1 ON DI1.IDOC_ID = WO1.OBJECT_ID AND WO1.OBJECT_TYPE = 0  AND WO1.LINK_TYPE = 0 WHERE WO1.TASK_ID = WD.TASK_ID  ORDER BY " +
                                    " DI1.CLIENT_DOC_NO FOR XML PATH ('')),3,10000) AS LINK_CLIENT_DOC_NO " +
                                    " ,SUBSTRING((SELECT (CASE WHEN ISNULL(DI1.VENDOR_DOC_NO,'')='' THEN '' ELSE ', '+DI1.VENDOR_DOC_NO END)  FROM WBS_OBJECTS WO1 LEFT JOIN DOC_INFO DI1 ON DI1.IDOC_ID = WO1.OBJECT_ID AND WO1.OBJECT_TYPE = 0  AND WO1.LINK_TYPE = 0 WHERE WO1.TASK_ID = WD.TASK_ID  ORDER BY " +
                                    " DI1.VENDOR_DOC_NO FOR XML PATH ('')),3,10000) AS LINK_VENDOR_DOC_NO " +
                                    " ,SUBSTRING(( SELECT ', '+ RES.LOGIN_NAME FROM(SELECT DISTINCT  RD.LOGIN_NAME FROM WBS_TASK_RESOURCE_DUR RD WHERE RD.TASK_ID = WD.TASK_ID) RES ORDER BY RES.LOGIN_NAME FOR XML PATH ('')),3,10000) AS TASK_RESOURCE ";
                }
                #endregion
                #region CHANGE REQUEST
                else if (eObjectType.Equals(Shared.Enumerators.Objects.ChangeRequest))
                {
                    // PENDING_USERS joins the SENT_TO values of routing rows still at STATUS 0 for
                    // the request's workflow runs. The separator is a single comma with no space,
                    // so SUBSTRING starts at position 2: users a and b give ',a,b' and then 'a,b'.
                    // DCN_REF_NO lists the notifications raised against the request, separated by
                    // ', '.
                    sFields = sFields + " ,SUBSTRING((SELECT (','+WF_RH.SENT_TO) FROM WF_RUN LEFT JOIN WF_RUN_ROUTING_HISTORY WF_RH ON WF_RUN.RUN_ID=WF_RH.RUN_ID WHERE WF_RUN.OBJECT_TYPE='DCR' AND WF_RUN.OBJECT_ID=CR_MST.CR_ID AND WF_RH.STATUS=0  FOR XML PATH ('')),2,10000) AS PENDING_USERS " +
                        " ,SUBSTRING((SELECT (', '+DCN.DCN_REF_NO)  FROM DCN_MST DCN  WHERE DCN.CR_ID=CR_MST.CR_ID  ORDER BY  DCN.DCN_REF_NO  FOR XML PATH ('')),3,10000) AS DCN_REF_NO ";
                }
                #endregion
                #region CHANGE NOTIFICATION
                else if (eObjectType.Equals(Shared.Enumerators.Objects.ChangeNotification))
                {
                    // The same pending-user list for notifications, using workflow object type
                    // 'DCN'.
                    sFields = sFields + " ,SUBSTRING((SELECT (','+WF_RH.SENT_TO) FROM WF_RUN LEFT JOIN WF_RUN_ROUTING_HISTORY WF_RH ON WF_RUN.RUN_ID=WF_RH.RUN_ID WHERE WF_RUN.OBJECT_TYPE='DCN' AND WF_RUN.OBJECT_ID=DCN_MST.DCN_ID AND WF_RH.STATUS=0  FOR XML PATH ('')),2,10000) AS PENDING_USERS ";
                }
                #endregion

                iReturn = 1;
            }
            catch (Exception e)
            {
                // Unlike most builders here, this one does not log. It appends the message to
                // whatever sErr already holds.
                sErr = sErr + e.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Gets the Custom Char SQL
        /// </summary>
        /// <param name="eObjectType">
        /// Object Type
        /// Document (Shared.Enumerators.Objects.Document)
        /// WBS (Shared.Enumerators.Objects.WBS) 
        /// Change request (Shared.Enumerators.Objects.ChangeRequest) 
        /// Change notification (Shared.Enumerators.Objects.ChangeNotification)
        /// Part (Shared.Enumerators.Objects.Part)
        /// Project (Shared.Enumerators.Objects.Project)
        /// </param>
        /// <param name="iGenoKey_OR_BOMCategory">For Document , part,project this will be a relevant Genealogy key for other object this has no signifcance and can be -1</param>
        /// <param name="sFields">SQL Fields</param>
        /// <param name="sJoins">SQL Joins</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        /// 1 on sucess
        /// -1 on Error
        /// </returns>
        public int GetCustomCharSQL(Shared.Enumerators.Objects eObjectType, int iGenoKey_OR_BOMCategory, ref string sFields, ref string sJoins, ref string rsErr)
        {
            // Appends one select column per distinct custom characteristic and one left join per
            // custom detail table, keyed to the base query's alias for the object type. It returns
            // 1 with nothing added when no metadata is found.
            int iReturn = -1;
            int iRetVal = -1;
            // Parsed FIELD_SIZE for the VARCHAR case; it stays 0 when the value is empty or not a
            // number.
            int iFIELD_SIZE = 0;

            DataTable dtDistinctCustomChar = new DataTable();
            DataView dvDistinctCustomChar = new DataView();

            try
            {
                // Metadata is loaded only when the cache is empty. Once filled, it is reused as it
                // is, whatever object type or key it was loaded for.
                if (oDsCustom == null || oDsCustom.Tables.Count == 0 || oDsCustom.Tables[0].Rows.Count == 0)
                {
                    // FillCustomChar receives the field itself by reference, so it replaces the
                    // cache directly.
                    iRetVal = FillCustomChar(eObjectType, iGenoKey_OR_BOMCategory, ref oDsCustom, ref rsErr);
                    if (iRetVal != 1)
                    {
                        throw new Exception(rsErr);
                    }
                }

                // Checked again because FillCustomChar can succeed and still leave an empty set,
                // for example for object types it builds no query for.
                if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                {
                    dvDistinctCustomChar = oDsCustom.Tables[0].DefaultView;
                    // ToTable with distinct set to true keeps one row per characteristic over
                    // these columns. CLASS_ID is left out, so a characteristic linked to several
                    // classes yields one select column rather than one per class.
                    dtDistinctCustomChar = dvDistinctCustomChar.ToTable(true, "CHAR_NAME", "FIELD_NAME", "CHAR_ID", "TABLE_ID", "DATA_TYPE", "FIELD_SIZE", "DECIMAL_SIZE", "LOV_TYPE");

                    foreach (DataRow dr in dtDistinctCustomChar.Rows)
                    {
                        // These conversions apply only when LOV_TYPE is a number no greater than
                        // 0. DATA_TYPE 3 becomes a date without time (style 106), 0 becomes INT,
                        // and 2 with a positive DECIMAL_SIZE becomes
                        // DECIMAL(FIELD_SIZE,DECIMAL_SIZE). For TABLE_ID 3, FIELD_NAME F1 and
                        // sizes 10 and 2, that gives
                        // ',CONVERT(DECIMAL(10,2),CUSTOM_OBJECT_CHAR_DETAILS_3.F1) AS F1'. A
                        // non-numeric LOV_TYPE or DECIMAL_SIZE makes Convert.ToInt16 throw, which
                        // ends in the catch and returns -1.
                        if (dr["DATA_TYPE"].ToString() == "3" && dr["LOV_TYPE"].ToString().Length > 0 && Convert.ToInt16(dr["LOV_TYPE"].ToString()) <= 0)
                            sFields = sFields + ",CONVERT(DATETIME,CONVERT(VARCHAR,CUSTOM_OBJECT_CHAR_DETAILS_" + dr["TABLE_ID"] + "." + dr["FIELD_NAME"].ToString() + ",106)) AS " + dr["FIELD_NAME"].ToString() + "";
                        else if (dr["DATA_TYPE"].ToString() == "0" && dr["LOV_TYPE"].ToString().Length > 0 && Convert.ToInt16(dr["LOV_TYPE"].ToString()) <= 0)
                            sFields = sFields + ",CONVERT(INT,CUSTOM_OBJECT_CHAR_DETAILS_" + dr["TABLE_ID"] + "." + dr["FIELD_NAME"].ToString() + ") AS " + dr["FIELD_NAME"].ToString() + "";
                        else if (dr["DATA_TYPE"].ToString() == "2" && dr["DECIMAL_SIZE"].ToString().Length>0 && Convert.ToInt16(dr["DECIMAL_SIZE"].ToString())>0 && dr["LOV_TYPE"].ToString().Length > 0 && Convert.ToInt16(dr["LOV_TYPE"].ToString()) <= 0)
                            sFields = sFields + ",CONVERT(DECIMAL(" + dr["FIELD_SIZE"].ToString() + "," + dr["DECIMAL_SIZE"].ToString() + "),CUSTOM_OBJECT_CHAR_DETAILS_" + dr["TABLE_ID"] + "." + dr["FIELD_NAME"].ToString() + ") AS " + dr["FIELD_NAME"].ToString() + "";
                        else
                        {
                            // All other characteristics come here, including list-of-values
                            // fields. LOV_TYPE 1 gives the right-trimmed raw value, and any other
                            // or empty LOV_TYPE gives a VARCHAR conversion.
                            if (dr["LOV_TYPE"].ToString().Length > 0 && Convert.ToInt16(dr["LOV_TYPE"].ToString()) == 1)
                            {
                                sFields = sFields + ", RTRIM( CUSTOM_OBJECT_CHAR_DETAILS_" + dr["TABLE_ID"] + "." + dr["FIELD_NAME"].ToString() + ") AS " + dr["FIELD_NAME"].ToString() + "";
                            }
                            else
                            {
                                // With a positive size the column is VARCHAR(size). Otherwise
                                // plain VARCHAR is used, which in a SQL Server CONVERT means a
                                // length of 30.
                                int.TryParse(dr["FIELD_SIZE"].ToString(), out iFIELD_SIZE);
                                sFields = sFields + ",CONVERT(VARCHAR" + (iFIELD_SIZE > 0 ? "(" + dr["FIELD_SIZE"].ToString() + ")" : "") + ", CUSTOM_OBJECT_CHAR_DETAILS_" + dr["TABLE_ID"] + "." + dr["FIELD_NAME"].ToString() + ") AS " + dr["FIELD_NAME"].ToString() + "";
                            }
                        }
                    }

                    // The detail tables are numbered from 1, and every table up to the highest
                    // TABLE_ID in the metadata is joined. For example, a maximum of 3 adds joins
                    // for _1, _2 and _3.
                    int iMaxRows = Convert.ToInt32(oDsCustom.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());

                    for (int i = 1; i <= iMaxRows; i++)
                    {
                        // Each join matches OBJECT_ID to the base row's key and OBJECT to the
                        // type's enum value; the document, WBS and part joins also match the
                        // revision. Project issues join on OM.ORDER_ID with the Project type
                        // value, and BOM uses the literal 502. CBS, factory order, transmittal and
                        // report view queries get no joins here.
                        switch (eObjectType)
                        {
                            case Shared.Enumerators.Objects.WBS:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=WD.TASK_ID   AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.WBS) + " AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + " .OBJECT_REV_NO=WD.TASK_REVNO ";
                                break;
                            case Shared.Enumerators.Objects.Project:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=OM.ORDER_ID   AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.Project) + "";
                                break;
                            case Shared.Enumerators.Objects.ProjectIssue:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=OM.ORDER_ID   AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.Project) + "";
                                break;
                            case Shared.Enumerators.Objects.Document:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=DOC_INFO.IDOC_ID   AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.Document) + " AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + " .OBJECT_REV_NO=DOC_INFO.REVISION_NO ";
                                break;
                            case Shared.Enumerators.Objects.ChangeRequest:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=CR_MST.CR_ID AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.ChangeRequest) + "";
                                break;
                            case Shared.Enumerators.Objects.ChangeNotification:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=DCN_MST.DCN_ID AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.ChangeNotification) + "";
                                break;
                            case Shared.Enumerators.Objects.Part:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=PART_MASTER.PART_ID  AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.Part) + " AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + " .OBJECT_REV_NO=PART_MASTER.INT_REV_NO ";
                                break;
                            case Shared.Enumerators.Objects.BOM:
                                sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=BH.BOM_ID AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + 502;
                                break;

                            default:
                                break;
                        }
                    }
                }

                iReturn = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetCustomCharSQL", "FrameWorkTools", "FrameWork");
                }
                catch { }
                rsErr = ex.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Gets the Project Security SQL based on current Nucleus security
        /// </summary>
        /// <param name="eObjectType">
        /// Object Type
        /// Document (Shared.Enumerators.Objects.Document)
        /// WBS (Shared.Enumerators.Objects.WBS) 
        /// Change request (Shared.Enumerators.Objects.ChangeRequest) 
        /// Change notification (Shared.Enumerators.Objects.ChangeNotification)
        /// Part (Shared.Enumerators.Objects.Part)
        /// Project (Shared.Enumerators.Objects.Project)
        /// </param>
        /// <param name="sJoins">SQL Joins</param>
        /// <param name="sWhere">SQL Where Condition</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        /// 1 on sucess
        /// -1 on Error
        /// </returns>
        public int GetProjectSecuritySQL(Shared.Enumerators.Objects eObjectType, ref string sJoins, ref string sWhere, ref string rsErr)
        {
            int iReturn = -1;
            try
            {
                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                string sJoinResources = string.Empty;
                string sJoinROV = string.Empty;
                // The security helper receives the join kind 'LEFT JOIN', the login name and the
                // alias 'OM', and fills two fragments. sJoinResources is appended to the joins,
                // and sJoinROV is placed inside the user condition for the WBS, project and
                // transmittal types.
                oSecurity.ProjectViewResourcesSecurity(ref sJoinResources, ref sJoinROV, "LEFT JOIN", oTools.LoginName.ToString(), "OM");
                        
                #region DOCUMENT
                if (eObjectType.Equals(Shared.Enumerators.Objects.Document))
                {
                    // Documents pass when their project lists the user in ORDER_RES or
                    // ORDER_VIEW_RESOURCES, when the project has ALL_RESOURCES 1, or when the user
                    // created them. The clause starts with AND, which works because the Document
                    // branch of GetObjectTypeSQL always begins sWhere with WHERE. UNION ALL can
                    // repeat ids, which does not change an IN test.
                    sWhere = sWhere + " AND DOC_INFO.IDOC_ID IN (SELECT IDOC_ID FROM DOC_INFO DI1 INNER JOIN ORDER_MASTER OM1 ON OM1.ORDER_ID = DI1.ORDER_ID " +
                        " INNER JOIN  (SELECT ORDER_ID,LOGIN_NAME FROM " +
                        "      ORDER_RES UNION " +
                        "      SELECT ORDER_ID,LOGIN_NAME FROM " +
                        "      ORDER_VIEW_RESOURCES) ORV ON ORV.ORDER_ID = OM1.ORDER_ID WHERE (ORV.LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' OR OM1.ALL_RESOURCES =1 )" +
                        "   UNION ALL SELECT IDOC_ID FROM DOC_INFO WHERE CREATED_BY = N'" + oTools.CompileSQL(oTools.LoginName) + "'";

                    // With the flag at 1, documents with no project are also visible to everyone:
                    // ORDER_ID null, 0 or negative, with null counted as -2.
                    if (oTools.ShowProjIndependentDocs == 1)
                    {
                        sWhere = sWhere + " UNION ALL SELECT IDOC_ID FROM DOC_INFO WHERE ISNULL(DOC_INFO.ORDER_ID,-2) <= 0 ";
                    }
                    
                    // Closes the IN list opened above, after the optional third part has been
                    // added.
                    sWhere = sWhere + " ) ";
                }
                #endregion
                #region WBS
                else if (eObjectType.Equals(Shared.Enumerators.Objects.WBS))
                {
                    // For WBS, RES is left joined on the task's project, and the WHERE below then
                    // requires the user's login there, with sJoinROV inside the same parentheses.
                    sJoins = sJoins + " LEFT JOIN ORDER_RES RES ON OM.ORDER_ID=RES.ORDER_ID  ";
                    sJoins = sJoins + sJoinResources;
                    // The WBS branch of GetObjectTypeSQL sets no WHERE, so an empty sWhere means
                    // this condition must start one. A non-empty sWhere is extended with AND.
                    if (sWhere == string.Empty)
                    {
                        sWhere = sWhere + " WHERE (RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' " + sJoinROV + ") ";
                    }
                    else
                    {
                        sWhere = sWhere + " AND (RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' " + sJoinROV + ") ";
                    }
                }
                #endregion
                #region CHANGE REQUEST
                else if (eObjectType.Equals(Shared.Enumerators.Objects.ChangeRequest))
                {
                    // With flag 0, a change request is visible when one of its document objects,
                    // matched on INT_REV_NO in DOC_INFO or DOC_INFO_REV, meets one of two
                    // conditions. Either it is a project-less document (ORDER_ID below 1) created
                    // by the user, or it belongs to a project where the user is in ORDER_RES.
                    // Requests with no document objects pass through the last UNION part. The
                    // clause starts its own 'where', which relies on the change request branch
                    // leaving sWhere empty.
                    if(oTools.ShowProjIndependentDocs == 0)
                    {
                        sWhere = sWhere + " where CR_MST.CR_ID in  "+
                            " ( "+
                            " select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0 and  CREATED_BY=N'" + oTools.CompileSQL(oTools.LoginName) + "' and ORDER_ID <1 and  CO.INT_REV_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0  " +
                            " union "+
                            " select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RES.order_id from ORDER_RES where ORDER_RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' ) and  CO.INT_REV_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0 " +
                            " union " +
                            " select distinct CR_ID from CR_OBJECTS CO  inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0 and CREATED_BY=N'" + oTools.CompileSQL(oTools.LoginName) + "' and ORDER_ID <1 and  CO.INT_REV_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0 " +
                            " union " +
                            " select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RES.order_id from ORDER_RES where ORDER_RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' ) and  CO.INT_REV_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0 " +
                            " UNION (SELECT DISTINCT CR_OBJECTS.CR_ID FROM CR_OBJECTS WHERE CR_ID NOT IN(SELECT DISTINCT  CR_OBJECTS.CR_ID FROM CR_OBJECTS WHERE OBJECT_TYPE=0))) ";
                    }
                    else if (oTools.ShowProjIndependentDocs == 1)
                    {
                        // With flag 1 the created-by test is dropped, so requests on any
                        // project-less document become visible; the project-member and no-document
                        // parts stay the same. Other flag values add no filter.
                        sWhere = sWhere + " where CR_MST.CR_ID in  " +
                            " ( " +
                            " select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0  and ORDER_ID <1 and  CO.INT_REV_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0  " +
                            " union " +
                            " select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RES.order_id from ORDER_RES where ORDER_RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' ) and  CO.INT_REV_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0 " +
                            " union " +
                            " select distinct CR_ID from CR_OBJECTS CO  inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0  and ORDER_ID <1 and  CO.INT_REV_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0 " +
                            " union " +
                            " select distinct CR_ID from CR_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RES.order_id from ORDER_RES where ORDER_RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' ) and  CO.INT_REV_NO = Di.INT_REV_NO and CO.OBJECT_TYPE=0 " +
                            " UNION (SELECT DISTINCT CR_OBJECTS.CR_ID FROM CR_OBJECTS WHERE CR_ID NOT IN(SELECT DISTINCT  CR_OBJECTS.CR_ID FROM CR_OBJECTS WHERE OBJECT_TYPE=0))) ";
                    }
                }
                #endregion
                #region CHANGE NOTIFICATION
                else if (eObjectType.Equals(Shared.Enumerators.Objects.ChangeNotification))
                {
                    // Change notifications follow the same rules as change requests, but match
                    // document objects on REVISION_NO instead of INT_REV_NO.
                    if(oTools.ShowProjIndependentDocs == 0)
                    {
                        sWhere = sWhere +
                        "  where  DCN_MST.DCN_ID in( select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id " +
                        " and object_type=0 and CREATED_BY=N'" + oTools.CompileSQL(oTools.LoginName) + "' and ORDER_ID <1 and  CO.REVISION_NO = Di.REVISION_NO and CO.OBJECT_TYPE=0 " +
                        " union " +
                        " select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id " +
                        " and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RES.order_id from ORDER_RES where ORDER_RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' ) and  CO.REVISION_NO = Di.REVISION_NO and CO.OBJECT_TYPE=0 " +
                        " union select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id " +
                        " and object_type=0 and CREATED_BY=N'" + oTools.CompileSQL(oTools.LoginName) + "' and ORDER_ID <1 and  CO.REVISION_NO = Di.REVISION_NO and CO.OBJECT_TYPE=0 " +
                        " union " +
                        " select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id " +
                        " and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RES.order_id from ORDER_RES where ORDER_RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' ) and  CO.REVISION_NO = Di.REVISION_NO and CO.OBJECT_TYPE=0 " +
                        " UNION " +
                        " SELECT DISTINCT DCN_OBJECTS.DCN_ID FROM DCN_OBJECTS WHERE DCN_OBJECTS.DCN_ID NOT IN " +
                        " (SELECT DISTINCT DCN_OBJECTS.DCN_ID FROM DCN_OBJECTS WHERE OBJECT_TYPE=0))";
                    }
                    else if (oTools.ShowProjIndependentDocs == 1)
                    {
                        // Flag 1 again drops the created-by test for project-less documents.
                        sWhere = sWhere +
                        "  where  DCN_MST.DCN_ID in( select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id " +
                        " and object_type=0  and ORDER_ID <1 and  CO.REVISION_NO = Di.REVISION_NO and CO.OBJECT_TYPE=0 " +
                        " union " +
                        " select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO DI on object_id=idoc_id " +
                        " and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RES.order_id from ORDER_RES where ORDER_RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' ) and  CO.REVISION_NO = Di.REVISION_NO and CO.OBJECT_TYPE=0 " +
                        " union select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id " +
                        " and object_type=0  and ORDER_ID <1 and  CO.REVISION_NO = Di.REVISION_NO and CO.OBJECT_TYPE=0 " +
                        " union " +
                        " select distinct DCN_ID from DCN_OBJECTS CO inner join DOC_INFO_REV DI on object_id=idoc_id " +
                        " and object_type=0 and ORDER_ID >0 and ORDER_ID in (select ORDER_RES.order_id from ORDER_RES where ORDER_RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' ) and  CO.REVISION_NO = Di.REVISION_NO and CO.OBJECT_TYPE=0 " +
                        " UNION " +
                        " SELECT DISTINCT DCN_OBJECTS.DCN_ID FROM DCN_OBJECTS WHERE DCN_OBJECTS.DCN_ID NOT IN " +
                        " (SELECT DISTINCT DCN_OBJECTS.DCN_ID FROM DCN_OBJECTS WHERE OBJECT_TYPE=0))";
                    }
                }
                #endregion
                #region PROJECT
                else if (eObjectType.Equals(Shared.Enumerators.Objects.Project))
                {
                    // For projects, the inner join to ORDER_RES keeps only projects with resource
                    // rows. The WHERE then requires the user's login among them, with sJoinROV
                    // inside the same parentheses.
                    sJoins = sJoins + " INNER JOIN ORDER_RES RES ON OM.ORDER_ID=RES.ORDER_ID ";
                    sJoins = sJoins + sJoinResources;
                    if (sWhere == string.Empty)
                        sWhere = " WHERE ( RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "'" + sJoinROV + " )";
                    else
                        sWhere = sWhere + " AND ( RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "'" + sJoinROV + " )";
                }
                #endregion
                #region PROJECT ISSUE
                else if (eObjectType.Equals(Shared.Enumerators.Objects.ProjectIssue))
                {
                    // Chooses WHERE or AND according to whether sWhere is empty; the project issue
                    // branch itself sets no WHERE.
                    if (sWhere != string.Empty)
                        sWhere = sWhere + " AND ";
                    else
                        sWhere = " WHERE ";

                    // A header passes when its project lists the user in ORDER_RES or
                    // ORDER_VIEW_RESOURCES, or when the outer row's OM.ALL_RESOURCES is 1. Headers
                    // with a null ORDER_ID pass through the second UNION part.
                    sWhere = sWhere + " WBS.WBS_ID IN ( SELECT W_H.WBS_ID FROM WBS_HEADER W_H "
                                                                        + " INNER JOIN (SELECT ORDER_ID,LOGIN_NAME FROM "
                                                                        + "      ORDER_RES UNION "
                                                                        + "      SELECT ORDER_ID,LOGIN_NAME FROM "
                                                                        + "      ORDER_VIEW_RESOURCES) ORV on ORV.ORDER_ID=W_H.ORDER_ID "
                                                                        + "      AND (ORV.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' OR OM.ALL_RESOURCES =1)"
                                                                        + " UNION SELECT WBS_ID FROM "
                                                                        + "  WBS_HEADER W_H1 WHERE ISNULL(W_H1.ORDER_ID,'')='')";

                }
                #endregion
                #region CBS
                else if (eObjectType.Equals(Shared.Enumerators.Objects.CBS))
                {
                    // CBS rows are kept only when CBS_RESOURCES lists the user; the inner join
                    // also drops CBS records without resource rows.
                    sJoins = sJoins + "  INNER JOIN CBS_RESOURCES RES ON RES.CBS_ID=CBS.CBS_ID ";

                    if (sWhere == string.Empty)
                        sWhere = " WHERE RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' ";
                    else
                        sWhere = sWhere + " AND RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' ";
                }
                #endregion
                #region TRANSMITTAL
                else if (eObjectType.Equals(Shared.Enumerators.Objects.Transmittal))
                {
                    // Transmittals use the same resource rule as WBS, keyed through the
                    // transmittal's project OM. A transmittal without a project gets a null
                    // RES.LOGIN_NAME, which does not equal the login name.
                    sJoins = sJoins + " LEFT JOIN ORDER_RES RES ON OM.ORDER_ID=RES.ORDER_ID ";
                    sJoins = sJoins + sJoinResources;

                    if (sWhere == string.Empty)
                        sWhere = " WHERE ( RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' " + sJoinROV + ")";
                    else
                        sWhere = sWhere + " AND ( RES.LOGIN_NAME=N'" + oTools.CompileSQL(oTools.LoginName) + "' " + sJoinROV + ")";

                }
                #endregion

                iReturn = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetProjectSecuritySQL", "FrameWorkTools", "FrameWork");
                }
                catch { }
                rsErr = ex.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Gets the Personal Folder SQL
        /// </summary>
        /// <param name="iPersonalFoderId">Personal folder Id</param>
        /// <param name="PersonalFolderSql">Personal folder SQL</param>
        public void GetPersonalFolderSQL(int iPersonalFoderId, ref string PersonalFolderSql)
        {
            // Builds, into PersonalFolderSql, a three-part UNION of the child folders of one
            // folder that the user owns, that are published to the user, or that are published to
            // a group the user belongs to. UNION removes the repeats when a folder is reachable in
            // more than one way. Nothing is returned; on an exception the error is logged and
            // PersonalFolderSql keeps its earlier value.
            StringBuilder sbPersonalfolderQuery = new StringBuilder();
            try
            {
                // The '*,' prefix is written once, before the first SELECT, as in the other
                // builders.
                sbPersonalfolderQuery.Append("*,");
				// The same select text is reused in all three parts so the UNION columns line up.
				// IMAGE_INDEX is OBJECT_TYPE plus 1, and FILE_TYPE and FILE_ICONS are '.DOCUMENT'
				// for object type 0 and empty otherwise. The date and user columns are empty
				// placeholders.
				string sSelect = "SELECT DISTINCT 27 AS OBJECT, EP.FOLDER_ID AS ITEM_ID,EP.FOLDER_NAME AS ITEM_NO, EP.FOLDER_NAME AS ITEM_DESCR,'-999' AS LEVEL_NUMBER,0 AS SHORTCUT, "
									+ " -999 AS OBJECT_KEY,'' AS COUT_STATUS, '' AS LAST_EDITED_ON ,'' AS  CREATED_BY, '' AS RELEASED_BY, " 
									+ "'' AS RELEASED_ON,EP.OBJECT_TYPE + 1 AS IMAGE_INDEX,  CASE EP.OBJECT_TYPE WHEN 0 THEN '.DOCUMENT' ELSE '' END FILE_TYPE, " 
									+ " CASE EP.OBJECT_TYPE WHEN 0 THEN '.DOCUMENT' ELSE '' END FILE_ICONS ";
				string sJoin = " FROM PERSONAL_FOLDER EP ";
                // sCondition is shared by all three parts, so the parent folder test and the type
                // exclusions apply to each part of the UNION.
                string sCondition = " EP.PARENT_FOLDER_ID = " + iPersonalFoderId;
				// When part or BOM integration is off (flag 0), entries of that object type are
				// left out; any other flag value keeps them.
				if (oTools.IntegratePart == 0) { sCondition = sCondition + " AND OBJECT_TYPE <> " + Convert.ToInt32(Shared.Enumerators.Objects.Part); }
				if (oTools.IntegrateBOM == 0) { sCondition = sCondition + " AND OBJECT_TYPE <> " + Convert.ToInt32(Shared.Enumerators.Objects.BOM); }
				
				sbPersonalfolderQuery.Append(sSelect);
				sbPersonalfolderQuery.Append(sJoin);
				sbPersonalfolderQuery.Append(" WHERE EP.LOGIN_NAME =N'" + oTools.CompileSQL(oTools.LoginName) + "' AND " + sCondition);
				sbPersonalfolderQuery.Append(" union ");												
				sbPersonalfolderQuery.Append(sSelect);
				sbPersonalfolderQuery.Append(sJoin);
				// Second part: folders shared with the user directly through PUBLISH_FOLDER_USER.
				sbPersonalfolderQuery.Append(" INNER JOIN PUBLISH_FOLDER_USER PU ON EP.FOLDER_ID= PU.FOLDER_ID ");
				sbPersonalfolderQuery.Append(" WHERE PU.LOGIN_NAME =N'" + oTools.CompileSQL(oTools.LoginName) + "' AND " + sCondition);
				sbPersonalfolderQuery.Append(" union ");
				sbPersonalfolderQuery.Append(sSelect);
				sbPersonalfolderQuery.Append(sJoin);
				// Third part: folders shared with a group. The user must be in USERS_IN_GROUP for
				// that group and must exist in USER_MSTR.
				sbPersonalfolderQuery.Append(" INNER JOIN PUBLISH_FOLDER_GROUP PG ON EP.FOLDER_ID= PG.FOLDER_ID ");
				sbPersonalfolderQuery.Append(" INNER JOIN USERS_IN_GROUP UIG ON UIG.GROUP_CODE = PG.GROUP_CODE ");				
				sbPersonalfolderQuery.Append(" INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = UIG.LOGIN_NAME ");
				sbPersonalfolderQuery.Append(" WHERE UIG.LOGIN_NAME =N'" + oTools.CompileSQL(oTools.LoginName) + "' AND " + sCondition);

                PersonalFolderSql = sbPersonalfolderQuery.ToString();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetPersonalFolderSQL", "FrameWorkTools", "FrameWork");
                }
                catch { }
            }
            finally
            {
                sbPersonalfolderQuery = null;
            }
        }

        /// <summary>
        /// Appends the joins required by the rule query and the custom char joins
        /// </summary>
        /// <param name="sRuleQuery">Rule query</param>
        /// <param name="sJoins">SQL Joins</param>
        /// <param name="eObjectType">Object Type</param>
        /// <param name="eExplorerView">Explorer View</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        /// 1 on sucess
        /// -1 on Error
        /// </returns>
        private int AppendAddJoins(string sRuleQuery, ref string sJoins, Shared.Enumerators.Objects eObjectType, Shared.Enumerators.EnumExplorerView eExplorerView, ref string rsErr)
        {
            // Adds the workflow joins that a rule query needs, chosen by searching the query text
            // for the aliases it uses. It then adds custom characteristic joins for the views
            // where GetObjectTypeSQL did not already add them. Both parts only append to sJoins.
            int iReturn = -1;
            int iRetVal = -1;

            try
            {
                if (eObjectType == Shared.Enumerators.Objects.Document)
                {
                    // WR and WRRH join the document's active workflow run (STATUS 0) and its open
                    // routing rows (STATUS 0), with object type 'DOC'.
                    if (sRuleQuery.Contains("WRRH.SENT_TO"))
                    {
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=DOC_INFO.IDOC_ID"
                                            + " AND WR.STATUS=0 LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH"
                                                + " ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0"
                                                + " AND WR.OBJECT_TYPE = N'DOC'";
                    }

                    // WR1 and WRRH1 join every run and routing row without status filters, so a
                    // document can repeat once per routing row.
                    if (sRuleQuery.Contains("WRRH1.SENT_BY"))
                    {
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR1 ON WR1.OBJECT_ID=DOC_INFO.IDOC_ID "
                                     + " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH1 ON WR1.RUN_ID=WRRH1.RUN_ID"
                                    + " AND WR1.OBJECT_TYPE = N'DOC'";
                    }

                    // WR2 and WRRH2 are a third, independent copy for rule text that mentions
                    // WRRH2.REQUEST.
                    if (sRuleQuery.Contains("WRRH2.REQUEST"))
                    {
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR2 ON WR2.OBJECT_ID=DOC_INFO.IDOC_ID "
                                    + " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH2 ON WR2.RUN_ID=WRRH2.RUN_ID"
                                    + " AND WR2.OBJECT_TYPE = N'DOC'";
                    }

   
                    // The stage join needs WR and WRRH, so they are added first unless the join
                    // text already contains them. The test is a plain substring match, so any
                    // earlier join text containing 'WF_RUN WR' counts as present.
                    if (sRuleQuery.Contains("WFTS.STAGE_NAME"))  
                    {
                            if (!sJoins.Contains("WF_RUN WR"))
                            {
                                sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=DOC_INFO.IDOC_ID"
                                                + " AND WR.STATUS=0";
                            }
                            if (!sJoins.Contains("WF_RUN_ROUTING_HISTORY WRRH"))
                            {
                                 sJoins = sJoins + " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH"
                                                + " ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0"
                                                + " AND WR.OBJECT_TYPE = N'DOC'";
                            }
                        // WFTS then gives the name of the stage the open routing row was sent to,
                        // within the run's workflow team.
                        sJoins = sJoins + " LEFT JOIN WF_TEAM_STAGE_DET WFTS ON WRRH.SENT_TO_STAGE_ID=WFTS.STAGE_ID AND WR.WF_TEAM_ID=WFTS.WF_TEAM_ID";
                    }
                }
                else if (eObjectType == Shared.Enumerators.Objects.WBS)
                {
                    // The same workflow joins for WBS tasks, keyed on WD.TASK_ID with object type
                    // 'TSK'.
                    if (sRuleQuery.Contains("WRRH.SENT_TO"))
                    {
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=WD.TASK_ID AND WR.STATUS=0 "
                                                    + " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0"
                                                    + " AND WR.OBJECT_TYPE = N'TSK'";
                    }
                    if (sRuleQuery.Contains("WRRH1.SENT_BY"))
                    {
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR1 ON WR1.OBJECT_ID=WD.TASK_ID "
                                                + " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH1 ON WR1.RUN_ID=WRRH1.RUN_ID AND WR1.OBJECT_TYPE = N'TSK'";
                    }

                    if (sRuleQuery.Contains("WRRH2.REQUEST"))
                    {
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR2 ON WR2.OBJECT_ID=WD.TASK_ID "
                                                + " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH2 ON WR2.RUN_ID=WRRH2.RUN_ID AND WR2.OBJECT_TYPE = N'TSK'";
                    }

   
                    if (sRuleQuery.Contains("WFTS.STAGE_NAME"))
                    {
                            if (!sJoins.Contains("WF_RUN WR"))
                            {
                                sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=WD.TASK_ID"
                                                + " AND WR.STATUS=0";
                            }
                            if(!sJoins.Contains("WF_RUN_ROUTING_HISTORY WRRH"))
                            {
                                 sJoins = sJoins + " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH"
                                                + " ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0"
                                                + " AND WR.OBJECT_TYPE = N'TSK'";
                            }
                        sJoins = sJoins + " LEFT JOIN WF_TEAM_STAGE_DET WFTS ON WRRH.SENT_TO_STAGE_ID=WFTS.STAGE_ID AND WR.WF_TEAM_ID=WFTS.WF_TEAM_ID";
                    }

   
                    // Rule text that uses WSD dates needs WBS_TASK_RULES. When the planning
                    // template is on, GetPlanningTemplateSQL has already joined it as WSD, and SQL
                    // Server does not accept the same alias twice.
                    if ((sRuleQuery.Contains("WSD.PLAN_FINISH_DATE") || sRuleQuery.Contains("WSD.FORECAST_FINISH_DATE") || sRuleQuery.Contains("WSD.ACT_FINISH_DATE")) 
                        && iIncludePlanningTamplate != 1 )
                    {
                        sJoins = sJoins + " LEFT JOIN WBS_TASK_RULES WSD ON WD.TASK_ID=WSD.TASK_ID AND WD.TASK_REVNO = WSD.TASK_REV_NO";
                    }


                }
                else if (eObjectType == Shared.Enumerators.Objects.ChangeRequest)
                {
                    // Change requests need only the pending-routing join, with alias WF_RH and
                    // object type 'DCR'.
                    if (sRuleQuery.Contains("WF_RH.SENT_TO"))
                    {
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=CR_MST.CR_ID"
                                            +" LEFT JOIN WF_RUN_ROUTING_HISTORY WF_RH ON WR.RUN_ID=WF_RH.RUN_ID AND WR.OBJECT_TYPE = N'DCR' AND WF_RH.STATUS=0";
                    }
                }
                else if (eObjectType == Shared.Enumerators.Objects.ChangeNotification)
                {
                    // Change notifications use the same WF_RH join with object type 'DCN'.
                    if (sRuleQuery.Contains("WF_RH.SENT_TO"))
                    {
                        sJoins = sJoins + " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=DCN_MST.DCN_ID "
                                            + " LEFT JOIN WF_RUN_ROUTING_HISTORY WF_RH ON WR.RUN_ID=WF_RH.RUN_ID AND WR.OBJECT_TYPE = N'DCN' AND WF_RH.STATUS=0";
                    }
                }

                // Filter, TaskList and Wbs_TaskList are skipped because, for those views,
                // GetObjectTypeSQL already runs GetCustomCharSQL, which adds these same joins.
                switch (eExplorerView)
                {
                    case Shared.Enumerators.EnumExplorerView.Filter:
                    case Shared.Enumerators.EnumExplorerView.TaskList:
                    case Shared.Enumerators.EnumExplorerView.Wbs_TaskList:
                        break;
                    default:
                        // Metadata is loaded with key -1, so for key-filtered types every
                        // characteristic of the object type is read. A cache already filled by any
                        // earlier call is reused.
                        if(oDsCustom == null || oDsCustom.Tables.Count == 0 || oDsCustom.Tables[0].Rows.Count == 0)
                        {
                            iRetVal = FillCustomChar(eObjectType, -1, ref  oDsCustom, ref  rsErr);
                            if (iRetVal != 1) 
                            {
                                throw new Exception(rsErr); 
                            }
                        }
 
                        if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                        {
                            // Joins every detail table from 1 to the highest TABLE_ID, as
                            // GetCustomCharSQL does.
                            int iMaxRows = Convert.ToInt32(oDsCustom.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());

                            for (int i = 1; i <= iMaxRows; i++)
                            {
                                // The join conditions are the same as in GetCustomCharSQL, except
                                // that parts are not matched on revision here. CBS and the other
                                // unlisted types get no joins.
                                switch (eObjectType)
                                {
                                    case Shared.Enumerators.Objects.Project:
                                        sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=OM.ORDER_ID   AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.Project) + "";
                                        break;
                                    case Shared.Enumerators.Objects.ProjectIssue:
                                        sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=OM.ORDER_ID   AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.Project) + "";
                                        break;
                                    case Shared.Enumerators.Objects.Document:
                                        sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=DOC_INFO.IDOC_ID   AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.Document) + " AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + " .OBJECT_REV_NO=DOC_INFO.REVISION_NO ";
                                        break;
                                    case Shared.Enumerators.Objects.WBS:
                                        sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=WD.TASK_ID   AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.WBS) + " AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + " .OBJECT_REV_NO=WD.TASK_REVNO ";
                                        break;
                                    case Shared.Enumerators.Objects.ChangeRequest:
                                        sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=CR_MST.CR_ID AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.ChangeRequest) + "";
                                        break;
                                    case Shared.Enumerators.Objects.ChangeNotification:
                                        sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=DCN_MST.DCN_ID AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.ChangeNotification) + "";
                                        break;
                                    case Shared.Enumerators.Objects.Part:
                                        sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=PART_MASTER.PART_ID  AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + Convert.ToInt32(Shared.Enumerators.Objects.Part) + "";
                                        break;
                                    case Shared.Enumerators.Objects.BOM:
                                        sJoins = sJoins + " LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_" + i + "  ON CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT_ID=BH.BOM_ID AND CUSTOM_OBJECT_CHAR_DETAILS_" + i + ".OBJECT=" + 502;
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                        break;
                }
                iReturn = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetPersonalFolderContents", "FrameWorkTools", "FrameWork");
                }
                catch { }
                rsErr = ex.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Gets the Custom Char Fields based on Related Object Type and Stores in the dataset
        /// </summary>
        /// <param name="eObjectType">
        /// Object Type
        /// Document (Shared.Enumerators.Objects.Document)
        /// WBS (Shared.Enumerators.Objects.WBS) 
        /// Change request (Shared.Enumerators.Objects.ChangeRequest) 
        /// Change notification (Shared.Enumerators.Objects.ChangeNotification)
        /// Part (Shared.Enumerators.Objects.Part)
        /// Project (Shared.Enumerators.Objects.Project)
        /// </param>
        /// <param name="iGenoKey_OR_BOMCategory">For Document , part,project this will be a relevant Genealogy key for other object this has no signifcance and can be -1</param>
        /// <param name="oDsCustomChar">DataSet the store the custom char fields</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        /// 1 on sucess
        /// -1 on Error
        /// </returns>
        public int FillCustomChar(Shared.Enumerators.Objects eObjectType, int iGenoKey_OR_BOMCategory, ref DataSet oDsCustomChar, ref string rsErr)
        {
            // Reads the custom characteristic metadata for an object type into a new DataSet and
            // stores it as the shared cache. Types without a query leave an empty DataSet and
            // still return 1.
            int iReturn = -1;
            string[] saSQL = null;
            StringBuilder sbCustomCharSQL = null;
            StringBuilder sbStaticCustomCharSQL = null;
            try
            {
                sbCustomCharSQL = new StringBuilder();
                sbStaticCustomCharSQL = new StringBuilder();
                // The out DataSet is replaced before any query runs. When the caller passes the
                // oDsCustom field by reference, as GetCustomCharSQL and AppendAddJoins do, the
                // cache is emptied at this point and stays empty if the query fails or the type is
                // not handled.
                oDsCustomChar = new DataSet();

                // The shared select joins characteristic definitions through their classes to the
                // object-type class links. The field name comes from the object-type char link
                // whose OBJECT_TYPE equals the class link's FIELD_OBJECT_TYPE, so characteristics
                // without such a link are dropped. CLASS_ID is selected, so DISTINCT still returns
                // one row per class a characteristic belongs to.
                sbStaticCustomCharSQL.Append("*, SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID, CCCM.CLASS_ID, CCM.TABLE_ID, CCM.DATA_TYPE, CCM.FIELD_SIZE, CCM.DECIMAL_SIZE, CCM.LOV_TYPE ");
                sbStaticCustomCharSQL.Append(" FROM dbo.CUSTOM_CHAR_MSTR AS CCM LEFT OUTER JOIN dbo.CUSTOM_CLASS_CHAR_MSTR AS CCCM ON CCM.CHAR_ID = CCCM.CHAR_ID ");
                sbStaticCustomCharSQL.Append(" LEFT OUTER JOIN dbo.CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID ");
                sbStaticCustomCharSQL.Append(" INNER JOIN dbo.CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = COTCL.FIELD_OBJECT_TYPE ");

                switch (eObjectType)
                {
                    case Shared.Enumerators.Objects.Document:
                        {
                            sbCustomCharSQL.Append(sbStaticCustomCharSQL);
                            // A positive key narrows the result to class links whose OBJ_TYPE_ID
                            // is that key. Otherwise every characteristic of the document type is
                            // read.
                            if (iGenoKey_OR_BOMCategory > 0)
                                sbCustomCharSQL.Append("WHERE (COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.Document) + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                            else
                                sbCustomCharSQL.Append("WHERE (COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.Document) + ")");
                            break;
                        }
                    case Shared.Enumerators.Objects.WBS:
                        {
                            sbCustomCharSQL.Append(sbStaticCustomCharSQL);
                            if (iGenoKey_OR_BOMCategory > 0)
                                sbCustomCharSQL.Append("WHERE (COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.WBS) + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                            else
                                sbCustomCharSQL.Append("WHERE (COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.WBS) + ")");
                            break;
                        }
                    case Shared.Enumerators.Objects.Part:
                        {
                            sbCustomCharSQL.Append(sbStaticCustomCharSQL);
                            if (iGenoKey_OR_BOMCategory > 0)
                                sbCustomCharSQL.Append("WHERE (COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.Part) + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                            else
                                sbCustomCharSQL.Append("WHERE (COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.Part) + ")");
                            break;
                        }
                    case Shared.Enumerators.Objects.Project:
                        {
                            sbCustomCharSQL.Append(sbStaticCustomCharSQL);
                            if (iGenoKey_OR_BOMCategory > 0)
                                sbCustomCharSQL.Append("WHERE (COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.Project) + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                            else
                                sbCustomCharSQL.Append("WHERE COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.Project));
                            break;
                        }
                    // Project issues read the Project type's characteristics, matching the
                    // project-based custom joins used for them.
                    case Shared.Enumerators.Objects.ProjectIssue:
                        {
                            sbCustomCharSQL.Append(sbStaticCustomCharSQL);
                            if (iGenoKey_OR_BOMCategory > 0)
                                sbCustomCharSQL.Append("WHERE (COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.Project) + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                            else
                                sbCustomCharSQL.Append("WHERE COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.Project));
                            break;
                        }
                    // BOM characteristics are class links with OBJ_TYPE 502 whose OBJ_TYPE_ID is a
                    // usage found on some BOM_HDR row. Category 1 or 0 restricts the headers to
                    // that category; other values add nothing. Each matching header repeats the
                    // row, and DISTINCT folds the repeats.
                    case Shared.Enumerators.Objects.BOM:
                        {
                            sbCustomCharSQL.Append(sbStaticCustomCharSQL);
                            sbCustomCharSQL.Append("INNER JOIN BOM_HDR AS BH ON BH.BOM_USAGE_ID=COTCL.OBJ_TYPE_ID ");
                            sbCustomCharSQL.Append("WHERE(COTCL.OBJ_TYPE =" + 502 + ")");
                            if (iGenoKey_OR_BOMCategory == 1)
                                sbCustomCharSQL.Append("AND BOM_CATEGORY_ID=1");
                            else if (iGenoKey_OR_BOMCategory == 0)
                                sbCustomCharSQL.Append("AND BOM_CATEGORY_ID=0");

                            break;
                        }
                    // Change notifications read class links whose OBJ_TYPE_ID is a change request
                    // id, with no key filter.
                    case Shared.Enumerators.Objects.ChangeNotification:
                        {
                            sbCustomCharSQL.Append(sbStaticCustomCharSQL);
                            sbCustomCharSQL.Append("INNER JOIN CR_MST AS CM ON CM.CR_ID=COTCL.OBJ_TYPE_ID ");
                            sbCustomCharSQL.Append("WHERE (COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.ChangeNotification) + ")");
                            break;
                        }
                    // Change requests accept the key filter in the same way as documents.
                    case Shared.Enumerators.Objects.ChangeRequest:
                        {
                            sbCustomCharSQL.Append(sbStaticCustomCharSQL);
                            if (iGenoKey_OR_BOMCategory > 0)
                                sbCustomCharSQL.Append("WHERE (COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.ChangeRequest) + " AND COTCL.OBJ_TYPE_ID = " + iGenoKey_OR_BOMCategory + ")");
                            else
                                sbCustomCharSQL.Append("WHERE (COTCL.OBJ_TYPE = " + Convert.ToInt32(Shared.Enumerators.Objects.ChangeRequest) + ")");
                            break;
                        }
                    default:
                        break;
                }

                // Empty for unhandled types, which skip the query.
                if (sbCustomCharSQL.Length > 0)
                {
                    saSQL = new string[1];
                    saSQL[0] = sbCustomCharSQL.ToString();
                    // GetData takes an array of statements along with oTools.Native. Any result
                    // other than 1 becomes an exception, logged in the catch.
                    int iReturn1 = oTools.GetData(oTools.Native, saSQL, ref oDsCustomChar, ref rsErr);
                    if (iReturn1 != 1) { throw new Exception(rsErr); }
                    // Publishes the result as the cache even when a different DataSet variable was
                    // passed in.
                    oDsCustom = oDsCustomChar;
                }
                iReturn = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillCustomChar", "FrameWorkTools", "FrameWork");
                }
                catch { }
                rsErr = ex.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Gets the Planning Template SQl
        /// </summary>
        /// <param name="eObjectType">
        /// Object Type
        /// Document (Shared.Enumerators.Objects.Document)
        /// WBS (Shared.Enumerators.Objects.WBS) 
        /// Change request (Shared.Enumerators.Objects.ChangeRequest) 
        /// Change notification (Shared.Enumerators.Objects.ChangeNotification)
        /// Part (Shared.Enumerators.Objects.Part)
        /// Project (Shared.Enumerators.Objects.Project)
        /// </param>
        /// <param name="sFields">SQL Fields</param>
        /// <param name="sJoins">SQL joins</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        /// 1 on sucess
        /// -1 on Error
        /// </returns>
        private int GetPlanningTemplateSQL(Shared.Enumerators.Objects eObjectType, ref string sFields, ref string sJoins, ref string rsErr)         
        {
            // Only WBS gets rule columns. The stage name, dates and RULE_DESCRIPTION come from the
            // task's WBS_TASK_RULES row at the same revision. Other types return 1 unchanged, and
            // errors are appended to rsErr without logging.
            int iReturn = -1;
            try
            { 
                if (eObjectType == Shared.Enumerators.Objects.WBS)
                {
                    sFields = sFields + " ,WSD.STAGE_NAME,WSD.FORECAST_FINISH_DATE,WSD.ACT_FINISH_DATE,WSD.PLAN_FINISH_DATE,WSD.RULE_DESCRIPTION ";
                    sJoins = sJoins + " LEFT JOIN WBS_TASK_RULES WSD ON WD.TASK_ID=WSD.TASK_ID AND WD.TASK_REVNO = WSD.TASK_REV_NO";
                }
                iReturn = 1;

            }
            catch (Exception e)
            {
                rsErr = rsErr + e.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Gets the Current Stage SQL
        /// </summary>
        /// <param name="eObjectType">
        /// Object Type
        /// Document (Shared.Enumerators.Objects.Document)
        /// WBS (Shared.Enumerators.Objects.WBS) 
        /// Change request (Shared.Enumerators.Objects.ChangeRequest) 
        /// Change notification (Shared.Enumerators.Objects.ChangeNotification)
        /// Part (Shared.Enumerators.Objects.Part)
        /// Project (Shared.Enumerators.Objects.Project)
        /// </param>
        /// <param name="sFields">SQL Fields</param>
        /// <param name="sJoins">SQL joins</param>
        /// <param name="rsErr">Error Message</param>
        /// <returns>
        /// 1 on sucess
        /// -1 on Error
        /// </returns>
        private int GetCurrentStageSQL(Shared.Enumerators.Objects eObjectType, ref string sFields, ref string sJoins, ref string rsErr)
        {
            // Adds CURRENT_STAGE and CURRENT_USER_NAME from the object's open routing rows (STATUS
            // 0) for documents, WBS tasks, change requests, change notifications, parts and BOMs.
            // Each is keyed by its base alias and workflow object type code; other types return 1
            // unchanged. The _S aliases differ from the WR, WRRH and WFTS aliases used by
            // AppendAddJoins, so both sets can be present in one query.
            int iReturn = -1;
            try
            {
                if (eObjectType == Shared.Enumerators.Objects.Document)
                {
                    sFields = sFields + " ,WTSD_S.STAGE_NAME AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                    // WF_RUN is matched on object id and type only, not on run status. An object
                    // with several open routing rows gives one row per routing row, each with its
                    // own stage and recipient.
                    sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON DOC_INFO.IDOC_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'DOC' " +
                                        " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0 " +
                                        " LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";
                }
                else if (eObjectType == Shared.Enumerators.Objects.WBS)
                {
                    // WBS tasks use WD.TASK_ID with type code 'TSK'. The remaining branches differ
                    // only in key and code: 'DCR', 'DCN', 'PRT' and 'BOM'.
                    sFields = sFields + " ,WTSD_S.STAGE_NAME  AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                    sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON WD.TASK_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'TSK' " +
                                        " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0 " +
                                        " LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";
                }
                else if (eObjectType == Shared.Enumerators.Objects.ChangeRequest)
                {
                    sFields = sFields + " ,WTSD_S.STAGE_NAME  AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                    sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON CR_MST.CR_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'DCR' " +
                                        " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0 " +
                                        " LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";
                }
                else if (eObjectType == Shared.Enumerators.Objects.ChangeNotification)
                {
                    sFields = sFields + " ,WTSD_S.STAGE_NAME  AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                    sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON DCN_MST.DCN_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'DCN' " +
                                        " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0 " +
                                        " LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";
                }
                else if (eObjectType == Shared.Enumerators.Objects.Part)
                {
                    sFields = sFields + " ,WTSD_S.STAGE_NAME  AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                    sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON PART_MASTER.PART_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'PRT' " +
                                        " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0 " +
                                        " LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";
                }
                else if (eObjectType == Shared.Enumerators.Objects.BOM)
                {
                    sFields = sFields + " ,WTSD_S.STAGE_NAME  AS CURRENT_STAGE,WRRH_S.SENT_TO AS CURRENT_USER_NAME ";
                    sJoins = sJoins + " LEFT JOIN WF_RUN WR_S ON BOM_ID = WR_S.OBJECT_ID AND WR_S.OBJECT_TYPE = 'BOM' " +
                                         " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH_S ON WRRH_S.RUN_ID = WR_S.RUN_ID AND WRRH_S.STATUS = 0 " +
                                        " LEFT JOIN WF_TEAM_STAGE_DET WTSD_S ON WTSD_S.STAGE_ID =  WRRH_S.SENT_TO_STAGE_ID AND WTSD_S.WF_TEAM_ID = WR_S.WF_TEAM_ID ";

                }

                iReturn = 1;

            }
            catch (Exception e)
            {
                rsErr = rsErr + e.Message;
            }
            return iReturn;
        }

        /// <summary>
        /// Get the Object Id from Object Number
        /// </summary>
        /// <param name="sObjNo">Object Key(Unique Key)</param>
        /// <param name="iObjType">
        /// Object Type Eg: Document (0)
        /// WBS (1) 
        /// Change request (3) 
        /// Change notification (4)
        /// Part (2)
        /// Project (5) Project Issue(6)
        /// </param>
        /// <param name="iObjId">Output Object Id</param>
        /// <param name="sErr">Error message</param>
        public void GetObjectIDFromObjectNo(string sObjNo, int iObjType,ref int iObjId, ref string sErr )
        {
            // Looks up an object's id from its number and type and writes it to iObjId. It returns
            // nothing and has no catch, so exceptions thrown here reach the caller. iObjId stays
            // unchanged when the type is not handled or no row is found.
            int iReturn = -1;
            string[] saSQL = new string[1];
            DataSet dsObject = new DataSet();
            try
            {


                // The integer type is compared with enum values cast to int. Only project, project
                // issue, change request, change notification, BOM, document and part are handled;
                // any other type returns at once.
                switch (iObjType)
                {
                    case (int)Shared.Enumerators.Objects.Project:
                        saSQL[0] = string.Format("*,SELECT ORDER_ID AS OBJECT_ID FROM ORDER_MASTER WHERE ORDER_NO= N'{0}'", oTools.CompileSQL(sObjNo));
                        break;
                    case (int)Shared.Enumerators.Objects.ProjectIssue:
                        // A project number can match several WBS headers, and a part number
                        // several BOMs. Only the first returned row is read, and these queries set
                        // no ORDER BY.
                        saSQL[0] = string.Format("*,SELECT WBS_ID AS OBJECT_ID FROM WBS_HEADER WH INNER JOIN ORDER_MASTER OM ON OM.ORDER_ID=WH.ORDER_ID WHERE OM.ORDER_NO = N'{0}'", oTools.CompileSQL(sObjNo));
                        break;
                    case (int)Shared.Enumerators.Objects.ChangeRequest:
                        saSQL[0] = string.Format("*,SELECT CR_ID AS OBJECT_ID  FROM CR_MST WHERE CR_REF_NO = N'{0}'", oTools.CompileSQL(sObjNo));
                        break;
                    case (int)Shared.Enumerators.Objects.ChangeNotification:
                        saSQL[0] = string.Format("*,SELECT DCN_ID AS OBJECT_ID  FROM DCN_MST WHERE DCN_REF_NO = N'{0}'", oTools.CompileSQL(sObjNo));
                        break;
                    case (int)Shared.Enumerators.Objects.BOM:
                        saSQL[0] = string.Format("*,SELECT BOM_ID AS OBJECT_ID  FROM BOM_HDR BH INNER JOIN PART_MASTER PM ON BH.PARENT_PART_ID = PM.PART_ID WHERE PART_NO = N'{0}'", oTools.CompileSQL(sObjNo));
                        break;
                    case (int)Shared.Enumerators.Objects.Document:
                        // Documents and parts also return GEN_STR_DISP_STYLE_DESCR, but only
                        // OBJECT_ID is read. The inner join to GENEALOGY means records without a
                        // genealogy row are not found.
                        saSQL[0] = string.Format("*,SELECT IDOC_ID AS OBJECT_ID ,GEN_STR_DISP_STYLE_DESCR FROM DOC_INFO INNER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY WHERE DOC_NO = N'{0}'", oTools.CompileSQL(sObjNo));
                        break;
                    case (int)Shared.Enumerators.Objects.Part:
                        saSQL[0] = string.Format("*,SELECT PART_ID AS OBJECT_ID ,GEN_STR_DISP_STYLE_DESCR FROM PART_MASTER INNER JOIN GENEALOGY ON PART_MASTER.GENO_KEY = GENEALOGY.GENO_KEY WHERE PART_NO = N'{0}'", oTools.CompileSQL(sObjNo));
                        break;
                    default:
                        return;
                }
                if (string.IsNullOrWhiteSpace(saSQL[0])) return;
                // Success is judged by whether rows came back rather than by the returned code.
                // sErr holds whatever GetData wrote.
                iReturn = oTools.GetData(oTools.Native, saSQL, ref dsObject, ref sErr);

                if (dsObject != null && dsObject.Tables.Count > 0 && dsObject.Tables[0].Rows.Count > 0)
                {
                    // int.TryParse writes 0 when OBJECT_ID is null or not a number, so a found row
                    // with an empty id sets iObjId to 0.
                    int.TryParse(dsObject.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObjId);
                }



            }
            finally
            {
                dsObject = null;
                saSQL  = null;
            }
        }
        #region NUCLEUS
        /// <summary>
        /// Get the Object Explorer Details (Folder Contents) For a Project (NUCLUES).
        /// </summary>
        /// <param name="iGenokey">Genealogy key (GENO_KEY) of the Project</param>
        /// <param name="oObjectType">Object Type Eg: Document/WBS/Change request/Change notification/Part/Project</param>
        /// <param name="sFilterCondition">Filter criteria, Can be empty.</param>
        /// <param name="sFieldList">List of fields to be displayed.</param>
        /// <param name="iViewType">Explorer view :</param>
        /// <param name="iRowCount">Returned row count.</param>
        /// <param name="sCustomCharFields">Custom Char Fields</param>
        /// <param name="oDsExplorer">Wrench Dataset containing the result.(out)</param>
        /// <param name="sError">Error message. (out)</param>
        /// <returns>
        /// 1 for success 
        /// -1 for Error
        /// </returns>
        /// <example>                     
        /// This sample shows how to call the <see cref="GetExplorerObjectDetailsNucleus"/> method.
        /// <code>     
        /// int iRetVal = -1;
        /// int iViewType = 1;
        /// int iRowCount = -1;                    
        /// string sFilterCondition = string.Empty;
        /// string sFieldList = string.Empty;
        /// string sCustomCharFields = string.Empty;
        /// string sError = string.Empty;
        /// WrenchoutLookAddIn.FrameworkTools FTools = new WrenchoutLookAddIn.FrameworkTools(ref _tools);
        /// DataSet oData = new DataSet();
        /// 
        /// iRetVal = FTools.GetExplorerObjectDetailsNucleus(Convert.ToInt32(treeItem.Cells[13].Value), Shared.NucleusEnumerators.Nucleus_Objects.ProjectIssue, sFilterCondition
        ///                                                  , ref sFieldList, iViewType, ref iRowCount, sCustomCharFields,ref oData, ref sError);
        ///  
        /// 
        /// if (iRetVal == 1)
        /// {
        ///  // Make Use of oData 
        /// }
        /// else
        /// {
        ///  // Display sError
        /// }
        /// </code>        
        /// </example>
        public int GetExplorerObjectDetailsNucleus(int iGenokey, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, string sFilterCondition, ref string sFieldList, int iViewType, ref int iRowCount, string sCustomCharFields, ref DataSet oDsExplorer, ref string sError)
        {
            // Lists an object type's records under one genealogy node through the gateway utility.
            // GetFieldstoDisplay first turns sFieldList and iRowCount into the column list and row
            // cap; GetObjectExplorerDetails then runs with them and fills oDsExplorer. Returns 1
            // only when the utility reports Pass.
            Nucleus_GateWay.cUtilities oUtility = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus iRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail;

            int iReturn = -1;

            int iObjectType = -1;
            try
            {
                // sFieldList is rewritten in place, so the caller sees the final list. For
                // documents in any view other than the five capped ones, it comes back empty with
                // a row count of -1.
                this.GetFieldstoDisplay(ref sFieldList, oObjectType, iViewType, ref iRowCount, sCustomCharFields);

                iObjectType = (int)oObjectType;
                // iRowCount is now 1500 for Files, Filter, Grouping, WBS_Task and Publish, and -1
                // for other views.
                iRetCode = oUtility.GetObjectExplorerDetails(iGenokey, sFilterCondition, iRowCount, sFieldList, ref oDsExplorer, ref sError);

                if (iRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Pass)
                {
                    iReturn = 1;
                }
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "GetExplorerObjectDetailsNucleus", "", "Explorer");
                }
                catch { }
                // On an exception, sError gets the message and -1 is returned. A non-Pass result
                // keeps whatever sError the utility set.
                sError = e.Message;
            }

            return iReturn;

        }

        /// <summary>
        /// Get the Fields to display based on view
        /// </summary>
        /// <param name="sFields">Output Select Query</param>
        /// <param name="oObjectType">
        /// Object Type
        /// Document (Shared.NucleusEnumerators.Nucleus_Objects.Document)
        /// WBS (Shared.NucleusEnumerators.Nucleus_Objects.WBS) 
        /// Change request (Shared.NucleusEnumerators.Nucleus_Objects.ChangeRequest) 
        /// Change notification (Shared.NucleusEnumerators.Nucleus_Objects.ChangeNotification)
        /// Part (Shared.NucleusEnumerators.Nucleus_Objects.Part)
        /// Project (Shared.NucleusEnumerators.Nucleus_Objects.Project)
        /// </param>
        /// <param name="iViewType">
        /// Explorer View : Files (Shared.Enumerators.EnumExplorerView.Files)
        /// Filter (Shared.Enumerators.EnumExplorerView.Filter)
        /// Grouping (Shared.Enumerators.EnumExplorerView.Grouping)
        /// Publish (Shared.Enumerators.EnumExplorerView.Publish)
        /// Task Manager (Shared.Enumerators.EnumExplorerView.TaskManager)
        /// TaskList (Shared.Enumerators.EnumExplorerView.TaskList)
        /// TaskManager (Shared.Enumerators.EnumExplorerView.WBS_Task)
        /// WbsTaskList (Shared.Enumerators.EnumExplorerView.Wbs_TaskList)
        /// </param>
        /// <param name="iRowCount">Output row count</param>
        /// <param name="sCustomCharFields">Custom Char Fields</param>
        /// <returns>
        /// 1 on sucess
        /// -1 on Error
        /// </returns>
        public int GetFieldstoDisplay(ref string sFields, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, int iViewType, ref int iRowCount, string sCustomCharFields)
        {
            // Rewrites the caller's comma-separated field list for one object type and sets the
            // row cap for the view. The type blocks are separate ifs, but only the one matching
            // oObjectType runs. Types without a block return 1 with both values unchanged.
            int iReturn = -1;
       
            try
            {
                #region Document
                // Documents are the only type whose incoming names are filtered and renamed one by
                // one. Other types keep the caller's list and add a fixed set of columns.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.Document))
                {
                    string sRetVal = string.Empty;
                    string sCustomFields = string.Empty;
                    // The incoming list is moved aside, and sFields is rebuilt from scratch.
                    sRetVal = sFields;
                    sFields = string.Empty;

                    if (sRetVal.Length > 0)
                    {
                        string sRetColumn = "";
                        // The list is split on commas without trimming, and the switch compares
                        // the upper-cased name untrimmed. So ' DOC_NO' with a leading space misses
                        // the DOC_NO case and passes through the default as 'DOC_NO' instead of
                        // becoming ITEM_NO.
                        string[] sField = sRetVal.Split(',');
                        for (int i = 0; i < sField.Length; i++)
                        {                          
                            sRetColumn = "";
                            switch ((sField[i].ToUpper()))
                            {
                                // Every name in this group, ITEM_NO and ITEM_ID included, is
                                // written as WF_OBJ, so 'ITEM_NO,OBJECT' gives 'WF_OBJ,WF_OBJ,'.
                                // The fixed columns OBJECT to DOC_VIEW are appended once at the
                                // end. ITEM_ID and ITEM_NO arrive through the IDOC_ID and DOC_NO
                                // cases.
                                case "ITEM_NO":
                                case "ITEM_ID":  
                                case "OBJECT":
                                case "LEVEL_NUMBER":
                                case "SHORTCUT":
                                case "OBJECT_KEY":
                                case "IMAGE_INDEX":
                                case "DETAILS":
                                case "DOC_VIEW":
                                case "ADDED_BY_USER":
                                case "WF_OBJ":
                                    {
                                        sRetColumn = "WF_OBJ";
                                        break;
                                    }
                                // Written with a trailing space, which the length test below
                                // ignores.
                                case "CURRENT_STAGE_RESOURCES":
                                    {
                                        sRetColumn = "CURRENT_STAGE_RESOURCES ";
                                        break;
                                    }
                                case "CURRENT_STAGE":
                                    {
                                        sRetColumn = "CURRENT_STAGE";
                                        break;
                                    }
                                case "STAGE_ID":
                                    {
                                        sRetColumn = "STAGE_ID";
                                        break;
                                    }
                                case "WF_TEAM_NAME":
                                    {
                                        sRetColumn = "WF_TEAM_NAME";
                                        break;
                                    }
                                // These transmittal names without the _CT suffix are dropped:
                                // sRetColumn stays empty, so nothing is written for them.
                                case "TRANS_REF_NO":
                                case "TRANS_CREATED_ON":
                                case "TRANS_RELEASED_ON":
                                case "TRANSMITTAL_TYPE_CODE":
                                    {
                                        break;
                                    }
                                // Stored names are mapped to the listing's aliases: IDOC_ID
                                // becomes ITEM_ID and DOC_NO becomes ITEM_NO.
                                case "IDOC_ID":
                                    {
                                        sRetColumn = "ITEM_ID";
                                        break;
                                    }                               
                                case "DOC_NO":
                                    {
                                        sRetColumn = "ITEM_NO";
                                        break;
                                    }

                                // This group and several that follow pass the name through
                                // upper-cased and trimmed. That is the same result the default
                                // case gives for names that do not start with CHAR_.
                                case "USER_REV_NO_INDEX":
                                case "USER_REV_SERIES_ID":
                                case "REV_NO_VALUE":
                                case "INT_REV_NO":
                                case "LAST_EDITED_BY":
                                case "APR_REQ_CODE":
                                case "OBSOLETE_BY":                                
                                case "OBSOLETE_ON":                                
                                case "CREATED_BY":                              
                                case "ASSOCIATION_STATUS":                              
                                case "RELEASED_BY":                              
                                case "EXT_AGENCY_TRN_RCPT_DATE":                          
                                case "FILE_ID":
                                    {
                                        sRetColumn = sField[i].ToUpper().Trim();
                                        break;
                                    }

                                case "ORDER_ID":
                                case "ORDER_NO":
                                    {
                                        sRetColumn = sField[i].ToUpper().Trim();
                                        break;
                                    }
                                // ORDER_DESCRIPTION and ORDER_NAME both become ORDER_NAME;
                                // ORDER_SHORT_DESCRIPTION and ORDER_DESC both become ORDER_DESC.
                                case "ORDER_DESCRIPTION":
                                case "ORDER_NAME":
                                    {
                                        sRetColumn = "ORDER_NAME";                                      
                                        break;
                                    }

                                case "DOC_TYPE":                          
                                case"ORIGINAL_F_NAME":                      
                                case"VAULT_PATH":                      
                                case"SERVER_ID":                      
                                case"IS_ENCRYPTED":                      
                                case"TN_STATUS":                      
                                case"TN_FILE_PATH":
                                    {
                                        sRetColumn = sField[i].ToUpper().Trim();
                                        break;
                                    }

                                 case "GENEALOGY_STRING":                      
                                case"GENO_KEY":
                                    {
                                        sRetColumn = sField[i].ToUpper().Trim();
                                        break;
                                    }
                                     

               
                                case"REPLAY_EXPECTED_FROM":
                                case"TO_BE_REPLIED_BY":
                                case"MAIL_FROM":
                                case"MAIL_TO":
                                    {
                                        sRetColumn = sField[i].ToUpper().Trim();
                                        break;
                                    }
                                     
                                case"TRANS_REF_NO_CT":
                                case"CREATED_ON_CT":
                                case"RELEASED_ON_CT":
                                case"TRANS_TYPE_CODE_CT":
                                    {
                                        sRetColumn = sField[i].ToUpper().Trim();
                                        break;
                                    }
                                     




                                case "CREATED_ON":
                                case "RELEASED_ON":
                                case "LAST_EDITED_ON":
                                case "RECIVE_BACK_ON":
                                case "EXPECTED_RCPT_DATE":
                                    {
                                        sRetColumn = sField[i].ToUpper();
                                        break;
                                    }

                                case "EXPECTED_REPLY_DATE":
                                case "EXPECTED_REPLY_RECEIPT_DATE":
                                case "LETTER_DATE":
                                case "CORR_ISSUE_DATE":
                                case "CORR_RECEIPT_DATE":
                                case "REPLAY_RECEIPT_DATE":
                                    {
                                        sRetColumn = sField[i].ToUpper();
                                        break;
                                    }

                                case "SHEET_NO":
                                case "VERSION_NO":
                                case "NO_OF_SHEETS":
                                case "PERCENTAGE_COMPLETED_DOC":
                                    {
                                        sRetColumn = sField[i].ToUpper();
                                        break;
                                    }

                                case "CLIENT_REF":
                                case "CLIENT_DOC_NO":
                                case "VENDOR_DOC_NO":
                                case "APP_STAT_CODE":
                                case "EXT_AGENCY_TRN_NO":
                                case "INT_APPR_STATUS_CODE":
                                    {
                                        sRetColumn = sField[i].ToUpper();
                                        break;
                                    }

                                // From here on, each case writes a fixed name equal to the name it
                                // matched.
                                case "ITEM_DESCR":
                                    {
                                        sRetColumn = "ITEM_DESCR";
                                        break;
                                    }
                                case "ORDER_SHORT_DESCRIPTION":
                                case "ORDER_DESC":
                                    {
                                        sRetColumn = "ORDER_DESC";
                                        break;
                                    }
                                
                                case "ATTACHMENTS":
                                    {
                                        sRetColumn = "ATTACHMENTS";
                                        break;
                                    }

                                case "FILE_ICONS":
                                    {
                                        sRetColumn = "FILE_ICONS";
                                        break;
                                    }
                                case "REFERRED_DOC_COUNT":
                                    {
                                        sRetColumn = "REFERRED_DOC_COUNT";
                                        break;
                                    }
                                case "USER_REV_NO_VALUE":
                                    {
                                        sRetColumn = "USER_REV_NO_VALUE";
                                        break;
                                    }
                                case "FILE_TYPE":
                                    {
                                        sRetColumn = "FILE_TYPE";
                                        break;
                                    }
                                case "COUT_STATUS":
                                    {
                                        sRetColumn = "COUT_STATUS";
                                        break;
                                    }
                                case "COUT_ON":
                                    {
                                        sRetColumn = "COUT_ON";
                                        break;
                                    }

                                case "PROJECT_GENEALOGY":
                                    {
                                        sRetColumn = "PROJECT_GENEALOGY";
                                        break;
                                    }
                                                              

                                case "DOC_STATUS":
                                    {
                                        sRetColumn = "DOC_STATUS";
                                        break;
                                    }

                                case "STATUS_DESC":
                                    {
                                        sRetColumn = "STATUS_DESC";
                                        break;
                                    }

                                case "SHEET_SIZE":
                                    {
                                        sRetColumn = "SHEET_SIZE";
                                        break;
                                    }
                                case "SHEET_SIZE_VAL":
                                    {
                                        sRetColumn = "SHEET_SIZE_VAL";
                                        break;
                                    }
                                case "IS_PUBLISHED":
                                    {
                                        sRetColumn = "IS_PUBLISHED";
                                        break;
                                    }

                                case "DESCRIPTION":
                                    {
                                        sRetColumn = "DESCRIPTION";
                                        break;
                                    }
                                case "CLIENT_CODE":
                                    {
                                        sRetColumn = "CLIENT_CODE";
                                        break;
                                    }
                                case "DOC_BRAND":
                                    {
                                        sRetColumn = "DOC_BRAND";
                                        break;
                                    }
                                case "REPLY_REQUIRED":
                                    {
                                        sRetColumn = "REPLY_REQUIRED";
                                        break;
                                    }

                                case "SYSTEM_CODE_DESCRIPTION":
                                    {
                                        sRetColumn = "SYSTEM_CODE_DESCRIPTION";
                                        break;
                                    }

                                case "SYSTEM_DESCRIPTION":
                                    {
                                        sRetColumn = "SYSTEM_DESCRIPTION";
                                        break;
                                    }

                                // Names that start with CHAR_ after trimming are held back in
                                // sCustomFields and appended after the fixed columns. Any other
                                // unknown name passes through upper-cased and trimmed.
                                default:
                                    {
                                        //Custom chars Select
                                        if (sField[i].ToUpper().Trim().StartsWith("CHAR_"))
                                        {
                                            if (sCustomFields.Length > 0)
                                                sCustomFields = sCustomFields + "," + sField[i].ToUpper().Trim();
                                            else
                                                sCustomFields = sField[i].ToUpper().Trim();
                                        }
                                        else
                                            sRetColumn = sField[i].ToUpper().Trim();
                                        break;
                                    }
                            }

                            // Only non-blank results are written, each followed by a comma, so the
                            // fixed trailer can follow directly.
                            if (sRetColumn.Trim().Length > 0)
                                sFields = sFields + sRetColumn + ",";
                        }

                        // Reached only when the incoming list was non-empty; an empty list leaves
                        // sFields empty.
                        sFields = sFields + "OBJECT ,LEVEL_NUMBER,SHORTCUT, OBJECT_KEY,IMAGE_INDEX,DETAILS, DOC_VIEW ";
                    }
                   
                    // The stage columns are added only to a non-empty list.
                    if (IncludeCurrentStage == 1)
                    {
                        if (sFields.Length > 0)
                        {
                            sFields = sFields + ",CURRENT_USER_NAME,CURRENT_STAGE";
                        }
                    }
                    // CHAR_ names go last. The sCustomCharFields parameter is not used for
                    // documents.
                    if (sCustomFields.Length > 0)
                    {
                        sFields = sFields + "," + sCustomFields;
                    }
                    // Capped views get 1500 rows. Any other view gets -1 and, for documents only,
                    // an empty field list; the other types keep their list.
                    switch (iViewType)
                    {
                        case (int)Shared.Enumerators.EnumExplorerView.Files:
                        case (int)Shared.Enumerators.EnumExplorerView.Filter:
                        case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                        case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                        case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                        default:
                            {
                                iRowCount = -1;
                                sFields = string.Empty;
                                break;
                            }
                    }

                }
                #endregion
                #region  Project
                // Project: the caller's list, if any, is kept and the fixed project columns follow
                // it after a comma. Entries such as 'LAST_EDITED_ON AS LAST_MODIFIED' are passed
                // on as written.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.Project))
                {
                    if (sFields.Length > 0)
                    {
                        sFields = sFields + ",ITEM_ID,ITEM_NO,ITEM_DESCR,OBJECT,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY, COUT_STATUS,LAST_EDITED_ON,LAST_EDITED_ON AS LAST_MODIFIED" +
                                            ",ORDER_SHORT_DESCRIPTION,TOTAL_PERCENT, ORDER_STATUS" +
                                            ",PROJECT_MANAGER,START_DATE,END_DATE,CUSTOMER,CUSTOEMR_NAME,PROJECT_GENEALOGY,PROJECT_ENQUIRY,PROJECT_ENQUIRY AS PROJECT_ENQUIRY_DESC,ORDER_TYPE_DESC";
                    }
                    else
                    {
                        sFields = "ITEM_ID,ITEM_NO, ITEM_DESCR,OBJECT,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY, COUT_STATUS,LAST_EDITED_ON,LAST_EDITED_ON AS LAST_MODIFIED" +
                                        ",ORDER_SHORT_DESCRIPTION,TOTAL_PERCENT, ORDER_STATUS" +
                                        ",PROJECT_MANAGER,START_DATE,END_DATE,CUSTOMER,CUSTOEMR_NAME,PROJECT_GENEALOGY,PROJECT_ENQUIRY,PROJECT_ENQUIRY AS PROJECT_ENQUIRY_DESC,ORDER_TYPE_DESC";
                    }

                    // Custom characteristic names from the parameter go after the fixed columns.
                    if (sCustomCharFields.Length > 0)
                    {
                        sFields = sFields + "," + sCustomCharFields;
                    }
                   
                    switch (iViewType)
                    {
                        case (int)Shared.Enumerators.EnumExplorerView.Files:
                        case (int)Shared.Enumerators.EnumExplorerView.Filter:
                        case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                        case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                        case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                        default:
                            {
                                iRowCount = -1;
                                break;
                            }
                    }
                
                  
                }
                #endregion
                #region  Project Issue
                // Project issue: the same pattern, with the issue columns.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.ProjectIssue))
                {
                    if (sFields.Length > 0)
                    {
                        sFields = sFields + ",ITEM_ID,ITEM_NO, ITEM_DESCR ,TOTAL_PERCENT,OBJECT, LEVEL_NUMBER,SHORTCUT,OBJECT_KEY, COUT_STATUS, LAST_EDITED_ON,LAST_EDITED_ON AS LAST_MODIFIED, PROJECT_GENEALOGY,PROJECT_ID,ORDER_DESC,CUSTOEMR_NAME" +
                                          ",PROJECT_MANAGER ,ISSUE_LEVEL,  ISSUE_STATUS,START_DATE,REMARKS";
                    }
                    else
                    {
                        sFields = "ITEM_ID,ITEM_NO, ITEM_DESCR ,TOTAL_PERCENT,OBJECT, LEVEL_NUMBER,SHORTCUT,OBJECT_KEY, COUT_STATUS, LAST_EDITED_ON,LAST_EDITED_ON AS LAST_MODIFIED, PROJECT_GENEALOGY,PROJECT_ID,ORDER_DESC,CUSTOEMR_NAME" +
                                         ",PROJECT_MANAGER ,ISSUE_LEVEL,  ISSUE_STATUS,START_DATE,REMARKS";
                    }

                    if (sCustomCharFields.Length > 0)
                    {
                        sFields = sFields + "," + sCustomCharFields;
                    }

                    switch (iViewType)
                    {
                        case (int)Shared.Enumerators.EnumExplorerView.Files:
                        case (int)Shared.Enumerators.EnumExplorerView.Filter:
                        case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                        case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                        case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                        default:
                            {
                                iRowCount = -1;

                                break;
                            }

                    }
                }
                #endregion
                #region  Change Request
                // Change request: the stage option adds CURRENT_STAGE_RESOURCES rather than
                // CURRENT_USER_NAME.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.ChangeRequest))
                {
                    if (sFields.Length > 0)
                    {
                        sFields = sFields + ",ITEM_ID,ITEM_NO,ITEM_DESCR,OBJECT ,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY,COUT_STATUS,RAISED_ON,  LAST_EDITED_ON,RAISED_BY,REMARKS,CATEGORY_DESCR,  CR_STATUS,RAISED_BY";
                    }
                    else
                    {
                        sFields = "ITEM_ID,ITEM_NO,ITEM_DESCR,OBJECT ,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY,COUT_STATUS,RAISED_ON,  LAST_EDITED_ON,RAISED_BY,REMARKS,CATEGORY_DESCR,  CR_STATUS,RAISED_BY";
                    }
                    if (iIncludeCurrentStage == 1)
                    {
                        sFields = sFields + ",CURRENT_STAGE_RESOURCES,CURRENT_STAGE";
                    }
                    if (sCustomCharFields.Length > 0)
                    {
                        sFields = sFields + "," + sCustomCharFields;
                    }
                    switch (iViewType)
                    {
                        case (int)Shared.Enumerators.EnumExplorerView.Files:
                        case (int)Shared.Enumerators.EnumExplorerView.Filter:
                        case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                        case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                        case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                        default:
                            {
                                iRowCount = -1;
                                break;
                            }
                    }

   
                }
                #endregion
                #region  Change Notification
                // Change notification: the same pattern as change requests.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.ChangeNotification))
                {
                    if (sFields.Length > 0)
                    {
                        sFields = sFields + ",ITEM_ID,ITEM_NO,  ITEM_DESCR,OBJECT ,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY,COUT_STATUS,RAISED_ON,LAST_EDITED_ON,  CN_STATUS,RAISED_BY,CR_REF_NO,REMARKS,CR_STATUS ";
                    }
                    else
                    {
                        sFields = "ITEM_ID,ITEM_NO,  ITEM_DESCR,OBJECT ,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY,COUT_STATUS,RAISED_ON,LAST_EDITED_ON,  CN_STATUS,RAISED_BY,CR_REF_NO,REMARKS,CR_STATUS";
                    }
                    if (iIncludeCurrentStage == 1)
                    {
                        sFields = sFields + ",CURRENT_STAGE_RESOURCES,CURRENT_STAGE";
                    }
                    if (sCustomCharFields.Length > 0)
                    {
                        sFields = sFields + "," + sCustomCharFields;
                    }
                    switch (iViewType)
                    {
                        case (int)Shared.Enumerators.EnumExplorerView.Files:
                        case (int)Shared.Enumerators.EnumExplorerView.Filter:
                        case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                        case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                        case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                        default:
                            {
                                iRowCount = -1;
                                break;
                            }
                    }
   
                }
                #endregion
                #region  CBS
                // CBS takes no stage or custom columns.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.CBS))
                {
                    if (sFields.Length > 0)
                    {
                        sFields = sFields + ", ITEM_ID, ITEM_NO, ITEM_DESCR,OBJECT,LEVEL_NUMBER,SHORTCUT ,OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON ";
                    }
                    else
                    {
                        sFields = " ITEM_ID, ITEM_NO, ITEM_DESCR,OBJECT,LEVEL_NUMBER,SHORTCUT ,OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON ";
                    }
                    switch (iViewType)
                    {
                        case (int)Shared.Enumerators.EnumExplorerView.Files:
                        case (int)Shared.Enumerators.EnumExplorerView.Filter:
                        case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                        case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                        case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                        default:
                            {
                                iRowCount = -1;
                                break;
                            }
                    }


                }
                #endregion
                #region  FO
                // Factory orders likewise take no stage or custom columns.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.FactoryOrder))
                {
                    if (sFields.Length > 0)
                    {
                        sFields = sFields + ",ITEM_ID, ITEM_NO,  ITEM_DESCR, OBJECT,LEVEL_NUMBER,SHORTCUT , OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,  CREATED_BY, RELEASED_BY,RELEASED_ON,FO_STATUS ";
                    }
                    else
                    {
                        sFields = "ITEM_ID, ITEM_NO,  ITEM_DESCR, OBJECT,LEVEL_NUMBER,SHORTCUT , OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,  CREATED_BY, RELEASED_BY,RELEASED_ON,FO_STATUS ";
                    }
                    switch (iViewType)
                    {
                        case (int)Shared.Enumerators.EnumExplorerView.Files:
                        case (int)Shared.Enumerators.EnumExplorerView.Filter:
                        case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                        case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                        case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                        default:
                            {
                                iRowCount = -1;
                                break;
                            }
                    }


                }
                #endregion
                #region  Part
                // Part: stage columns come before the custom characteristic names.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.Part))
                {
                    if (sFields.Length > 0)
                    {
                        sFields = sFields + ",ITEM_ID, ITEM_NO, ITEM_DESCR,OBJECT ,LEVEL_NUMBER,SHORTCUT, OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,  PART_LONG_DESC,PLANT_DESC,GENEALOGY_STRING,EXTERNAL_REV_NO,UOM,SOURCE_NAME,PART_TYPE_CODE,  PART_STATUS,OLD_PART_NO,END_OF_LIFE,CLBTR_PART_NO,MANUFACTURER_PART_NO,COST,SHAPE_DESC, SHAPE_CODE, IS_UNDER_REV,  IS_DESIGN_DRIVEN,IS_CONFIGURABLE,IS_APPROVAL_REQD,IS_CIR_REF_REQD,IS_ASSEMBLY,IS_WF_REQD,  CREATED_BY,CREATED_ON, LAST_EDITED_BY,APPROVED_BY, APPROVED_ON ,REJECTED_BY,REJECTED_ON,  RELEASED_BY,RELEASED_ON ,REVISED_BY,REVISED_ON,OBSOLETED_BY,OBSOLETED_ON  ,LINK_REFER,LINK_DOC ,REFER_DOC,IMAGE_INDEX ,ERP_STATUS, ERP_STATUS_DESC ";
                    }
                    else
                    {
                        sFields = " ITEM_ID, ITEM_NO, ITEM_DESCR,OBJECT ,LEVEL_NUMBER,SHORTCUT, OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,  PART_LONG_DESC,PLANT_DESC,GENEALOGY_STRING,EXTERNAL_REV_NO,UOM,SOURCE_NAME,PART_TYPE_CODE,  PART_STATUS,OLD_PART_NO,END_OF_LIFE,CLBTR_PART_NO,MANUFACTURER_PART_NO,COST,SHAPE_DESC, SHAPE_CODE, IS_UNDER_REV,  IS_DESIGN_DRIVEN,IS_CONFIGURABLE,IS_APPROVAL_REQD,IS_CIR_REF_REQD,IS_ASSEMBLY,IS_WF_REQD,  CREATED_BY,CREATED_ON, LAST_EDITED_BY,APPROVED_BY, APPROVED_ON ,REJECTED_BY,REJECTED_ON,  RELEASED_BY,RELEASED_ON ,REVISED_BY,REVISED_ON,OBSOLETED_BY,OBSOLETED_ON  ,LINK_REFER,LINK_DOC ,REFER_DOC,IMAGE_INDEX ,ERP_STATUS, ERP_STATUS_DESC ";
                    }

                    if (iIncludeCurrentStage == 1)
                    {
                        sFields = sFields + ",CURRENT_USER_NAME,CURRENT_STAGE";
                    }

                    if (sCustomCharFields.Length > 0)
                    {
                        sFields = sFields + "," + sCustomCharFields;
                    }
                    switch (iViewType)
                    {
                        case (int)Shared.Enumerators.EnumExplorerView.Files:
                        case (int)Shared.Enumerators.EnumExplorerView.Filter:
                        case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                        case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                        case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                        default:
                            {
                                iRowCount = -1;
                                break;
                            }
                    }

  
                }
                #endregion
                #region  BOM
                // BOM: the row count is set before the stage and custom names are appended.
                // Because the list is never cleared here, the order of these steps does not change
                // the result.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.BOM))
                {
                    if (sFields.Length > 0)
                    {
                        sFields = sFields + ",ITEM_ID,ITEM_NO,ITEM_DESCR,OBJECT,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY ,COUT_STATUS, LAST_EDITED_ON,PART_NO,PART_DESC,PLANT_DESC,BOM_USAGE,BOM_GROUP,EXTERNAL_REV_NO,IMAGE_INDEX, BOM_STATUS,BOM_TYPE,BOM_ALT,CREATED_BY,CREATED_ON,APPROVED_BY,APPROVED_ON,RELEASED_BY,RELEASED_ON, BOM_ERP_STATUS,BOM_ERP_STATUS AS BOM_ERP_STATUS_DESC ";
                    }
                    else
                    {
                        sFields = "ITEM_ID,ITEM_NO,ITEM_DESCR,OBJECT,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY ,COUT_STATUS, LAST_EDITED_ON,PART_NO,PART_DESC,PLANT_DESC,BOM_USAGE,BOM_GROUP,EXTERNAL_REV_NO,IMAGE_INDEX, BOM_STATUS,BOM_TYPE,BOM_ALT,CREATED_BY,CREATED_ON,APPROVED_BY,APPROVED_ON,RELEASED_BY,RELEASED_ON, BOM_ERP_STATUS,BOM_ERP_STATUS AS BOM_ERP_STATUS_DESC ";
                    }
                
                        switch (iViewType)
                        {
                            case (int)Shared.Enumerators.EnumExplorerView.Files:
                            case (int)Shared.Enumerators.EnumExplorerView.Filter:
                            case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                            case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                            case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                            default:
                            {
                                iRowCount = -1;
                                break;
                            }
                        }

                    if (iIncludeCurrentStage == 1)
                    {
                        sFields = sFields + ",CURRENT_USER_NAME,CURRENT_STAGE";
                    }
                    if (sCustomCharFields.Length > 0)
                    {
                        sFields = sFields + "," + sCustomCharFields;
                    }
                }
                #endregion
                #region  WBS
                // WBS: stage names are appended, and the RULE_ names are added when the planning
                // template is on. Custom characteristic names from the parameter are not added.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.WBS))
                {
                    if (sFields.Length > 0)
                    {
                        sFields = sFields + ",ITEM_ID,ITEM_NO,ITEM_DESCR, OBJECT,LEVEL_NUMBER,SHORTCUT,  OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,ORDER_ID,  ORDER_DESC,STATUS,WF_TEAM_ID,IS_SUMMARY,TASK_LEVEL,IS_DOCUMENTTASK, TASK_CODE,WBS_REF_NO,WBS_NAME,WBS_ID,WBS_STATUS,  FORECAST_START_DATE,FORECAST_FINISH_DATE,PERCENT_COMPLETED,WORK_PERCENT,PLANNED_PERCENT, ACT_START_DATE,ACT_FINISH_DATE,TASK_GENEALOGY,GENO_KEY,  AREA_DESCRIPTION,TASK_REVNO,DOC_NO,SHEET_NO,DOC_GENEALOGY,  VENDOR_DOC_NO,CLIENT_DOC_NO,BUDGETED_DURATION,PART_GENEALOGY,  GROUP_DESC,ORIGIN_TYPE,ORIGIN_NAME,APP_STATUS_CODE,APP_REQ_DESCRIPTION,RECIVE_BACK_ON,INTR_START_DATE,INTR_FINISH_DATE,  PRIORITY, IS_MILESTONE,IS_CUST_SCH,CUST_WEIGHTAGE,REMARKS,WF_TEAM_NAME,  BUDGETED_COST,BASELINE_START_DATE,BASELINE_FINISH_DATE,APPROVED_BY,DOC_CREATED_ON,  ACT_START_DATE_MANUAL,ACT_FINISH_DATE_MANUAL,NEXT_MAND_DATE,TASK_STATUS";
                    }
                    else
                    {
                        sFields = "ITEM_ID,ITEM_NO,ITEM_DESCR, OBJECT,LEVEL_NUMBER,SHORTCUT,  OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,ORDER_ID,  ORDER_DESC,STATUS,WF_TEAM_ID,IS_SUMMARY,TASK_LEVEL,IS_DOCUMENTTASK, TASK_CODE,WBS_REF_NO,WBS_NAME,WBS_ID,WBS_STATUS,  FORECAST_START_DATE,FORECAST_FINISH_DATE,PERCENT_COMPLETED,WORK_PERCENT,PLANNED_PERCENT, ACT_START_DATE,ACT_FINISH_DATE,TASK_GENEALOGY,GENO_KEY,  AREA_DESCRIPTION,TASK_REVNO,DOC_NO,SHEET_NO,DOC_GENEALOGY,  VENDOR_DOC_NO,CLIENT_DOC_NO,BUDGETED_DURATION,PART_GENEALOGY,  GROUP_DESC,ORIGIN_TYPE,ORIGIN_NAME,APP_STATUS_CODE,APP_REQ_DESCRIPTION,RECIVE_BACK_ON,INTR_START_DATE,INTR_FINISH_DATE,  PRIORITY, IS_MILESTONE,IS_CUST_SCH,CUST_WEIGHTAGE,REMARKS,WF_TEAM_NAME,  BUDGETED_COST,BASELINE_START_DATE,BASELINE_FINISH_DATE,APPROVED_BY,DOC_CREATED_ON,  ACT_START_DATE_MANUAL,ACT_FINISH_DATE_MANUAL,NEXT_MAND_DATE,TASK_STATUS";
                    }
                    switch (iViewType)
                    {
                        case (int)Shared.Enumerators.EnumExplorerView.Files:
                        case (int)Shared.Enumerators.EnumExplorerView.Filter:
                        case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                        case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                        case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                        default:
                            {
                                iRowCount = -1;
                                break;
                            }
                    }
                    if (iIncludeCurrentStage == 1)
                    {
                        sFields = sFields + ",CURRENT_USER_NAME,CURRENT_STAGE";
                    }
                    if (iIncludePlanningTamplate == 1)
                    {
                        sFields = sFields + ",STAGE_NAME,RULE_FORECAST_FINISH_DATE,RULE_ACT_FINISH_DATE, RULE_PLAN_FINISH_DATE,RULE_DESCRIPTION";
                    }
                }
                #endregion
                #region  Transmittal
                // Transmittal: a fixed list with no optional columns.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.Transmittal))
                {
                    if (sFields.Length > 0)
                    {
                        sFields = sFields + ",TRANS_ID,TRANS_REF_NO,ORDER_NO,OBJECT,LEVEL_NUMBER,SHORTCUT ,OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,  TRANS_CATEGORY ,TRANS_DESC,STATUS_DESC,TO,CC,DL,TRANS_DESC,CREATED_BY,CREATED_ON,RELEASED_BY,RELEASED_ON,TRANS_STATUS";
                    }
                    else
                    {
                        sFields = "TRANS_ID,TRANS_REF_NO,ORDER_NO,OBJECT,LEVEL_NUMBER,SHORTCUT ,OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,  TRANS_CATEGORY ,TRANS_DESC,STATUS_DESC,TO,CC,DL,TRANS_DESC,CREATED_BY,CREATED_ON,RELEASED_BY,RELEASED_ON,TRANS_STATUS";
                    }
                   
                    switch (iViewType)
                    {
                        case (int)Shared.Enumerators.EnumExplorerView.Files:
                        case (int)Shared.Enumerators.EnumExplorerView.Filter:
                        case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                        case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                        case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                        default:
                            {
                                iRowCount = -1;
                                break;
                            }
                    }
                }
                #endregion
                #region  Report_Config_View
                // Report views: a fixed list with no optional columns.
                if (oObjectType.Equals(Shared.NucleusEnumerators.Nucleus_Objects.ReportConfigView))
                {
                    if (sFields.Length > 0)
                    {
                        sFields = sFields + ",VIEW_ID,VIEW_NAME,VIEW_DES, OBJECT,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,LAST_MODIFIED";
                    }
                    else
                    {
                        sFields = "VIEW_ID,VIEW_NAME,VIEW_DES, OBJECT,LEVEL_NUMBER,SHORTCUT,OBJECT_KEY,COUT_STATUS,LAST_EDITED_ON,LAST_MODIFIED";
                    }
                    switch (iViewType)
                    {
                        case (int)Shared.Enumerators.EnumExplorerView.Files:
                        case (int)Shared.Enumerators.EnumExplorerView.Filter:
                        case (int)Shared.Enumerators.EnumExplorerView.Grouping:
                        case (int)Shared.Enumerators.EnumExplorerView.WBS_Task:
                        case (int)Shared.Enumerators.EnumExplorerView.Publish:
                            {
                                iRowCount = 1500;
                                break;
                            }
                        default:
                            {
                                iRowCount = -1;
                                break;
                            }
                    }
                }
                #endregion

                iReturn = 1;
            }
            catch (Exception e)
            {
                // An exception is logged and -1 is returned. sFields and iRowCount may hold a
                // partial result.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "GetFieldstoDisplay", "", "FameWork");
                }
                catch { }
            }

            return iReturn;
        }
        #endregion
    }
}

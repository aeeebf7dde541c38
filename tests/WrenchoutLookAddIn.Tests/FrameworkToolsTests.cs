/*
 * Tests FrameworkTools' SQL builders and lookups directly, each on a fresh Tools from
 * TestServer.NewTools, with no connection and no windows. The builders return their pieces through
 * ref strings, so the assertions check fragments of the generated text: selected fields, joins,
 * where clauses and row caps. The lookups and GetExplorerObjectDetailsNucleus run against
 * genealogy 10 and the seeded documents in the test database. The last test calls Tools.GetData
 * with a bad column to check the error path.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Shared;
using Xunit;

namespace WrenchoutLookAddIn.Tests
{
    public class FrameworkToolsTests
    {
        [Fact]
        public void GetObjectTypeSQL_builds_explorer_sql_for_known_types()
        {
            Tools oTools = TestServer.NewTools();
            oTools.LoginName = "admin";
            FrameworkTools oFrameworkTools = new FrameworkTools(ref oTools);
            string sFields = "", sJoins = "", sWhere = "", sOrderBy = "", sErr = "";

            Assert.Equal(1, oFrameworkTools.GetObjectTypeSQL(Enumerators.Objects.Document, 10, Enumerators.EnumExplorerView.Files, ref sFields, ref sJoins, ref sWhere, ref sOrderBy, ref sErr));
            // For genealogy 10 the field list starts with "*, " followed by a SELECT DISTINCT
            // capped at 1500 rows, and items are exposed as ITEM_ID.
            Assert.StartsWith("*, SELECT DISTINCT TOP 1500 ", sFields);
            Assert.Contains("DOC_INFO.IDOC_ID AS ITEM_ID", sFields);
            Assert.Contains("FROM DOC_INFO", sJoins);

            // The ref strings are cleared, so the second result is checked on its own.
            sFields = sJoins = sWhere = sOrderBy = "";
            // With genealogy -1 and the task-list view, transmittals come from TM with no 1500-row
            // cap.
            Assert.Equal(1, oFrameworkTools.GetObjectTypeSQL(Enumerators.Objects.Transmittal, -1, Enumerators.EnumExplorerView.TaskList, ref sFields, ref sJoins, ref sWhere, ref sOrderBy, ref sErr));
            Assert.Contains("TM.TRANS_ID AS ITEM_ID", sFields);
            Assert.DoesNotContain("TOP 1500", sFields);
        }

        [Fact]
        public void GetObjectTypeSQL_leaves_unknown_type_empty()
        {
            Tools oTools = TestServer.NewTools();
            FrameworkTools oFrameworkTools = new FrameworkTools(ref oTools);
            string sFields = "", sJoins = "", sWhere = "", sOrderBy = "", sErr = "";

            // Objects.None matches no known type, so both outputs stay empty.
            oFrameworkTools.GetObjectTypeSQL(Enumerators.Objects.None, -1, Enumerators.EnumExplorerView.Files, ref sFields, ref sJoins, ref sWhere, ref sOrderBy, ref sErr);

            Assert.Equal("", sFields);
            Assert.Equal("", sJoins);
        }

        [Fact]
        public void FillCustomChar_and_GetCustomCharSQL_use_custom_characteristics_of_the_genealogy()
        {
            Tools oTools = TestServer.NewTools();
            FrameworkTools oFrameworkTools = new FrameworkTools(ref oTools);
            DataSet oDsCustom = null;
            string sFields = "", sJoins = "", sErr = "";

            // Genealogy 10 has two custom characteristics. Genealogy 99 has none, and the table
            // still comes back, only empty.
            Assert.Equal(1, oFrameworkTools.FillCustomChar(Enumerators.Objects.Document, 10, ref oDsCustom, ref sErr));
            Assert.Equal(2, oDsCustom.Tables[0].Rows.Count);
            oFrameworkTools.FillCustomChar(Enumerators.Objects.Document, 99, ref oDsCustom, ref sErr);
            Assert.Equal(0, oDsCustom.Tables[0].Rows.Count);

            // DsCustom is reset after the genealogy-99 call, before the SQL for genealogy 10 is
            // built.
            oFrameworkTools.DsCustom = null;
            Assert.Equal(1, oFrameworkTools.GetCustomCharSQL(Enumerators.Objects.Document, 10, ref sFields, ref sJoins, ref sErr));
            // Each characteristic becomes a converted column from CUSTOM_OBJECT_CHAR_DETAILS_1,
            // CHAR_1 as text of up to 50 characters and CHAR_2 as a date, joined to the document
            // by OBJECT_ID.
            Assert.Contains("CONVERT(VARCHAR(50), CUSTOM_OBJECT_CHAR_DETAILS_1.CHAR_1) AS CHAR_1", sFields);
            Assert.Contains("CONVERT(DATETIME,CONVERT(VARCHAR,CUSTOM_OBJECT_CHAR_DETAILS_1.CHAR_2,106)) AS CHAR_2", sFields);
            Assert.Contains("LEFT JOIN CUSTOM_OBJECT_CHAR_DETAILS_1  ON CUSTOM_OBJECT_CHAR_DETAILS_1.OBJECT_ID=DOC_INFO.IDOC_ID", sJoins);
        }

        [Fact]
        public void GetProjectSecuritySQL_limits_to_the_users_projects()
        {
            Tools oTools = TestServer.NewTools();
            // The apostrophe tests quoting: it must be doubled inside the N'...' literals of both
            // the ORDER_RES and ORDER_VIEW_RESOURCES conditions.
            oTools.LoginName = "o'brien";
            FrameworkTools oFrameworkTools = new FrameworkTools(ref oTools);
            string sJoins = "", sWhere = "", sErr = "";

            Assert.Equal(1, oFrameworkTools.GetProjectSecuritySQL(Enumerators.Objects.Project, ref sJoins, ref sWhere, ref sErr));
            Assert.Contains("INNER JOIN ORDER_RES RES ON OM.ORDER_ID=RES.ORDER_ID", sJoins);
            Assert.Contains("LEFT JOIN ORDER_VIEW_RESOURCES ROV ON ROV.ORDER_ID = OM.ORDER_ID", sJoins);
            Assert.Equal(" WHERE ( RES.LOGIN_NAME=N'o''brien' OR ROV.LOGIN_NAME = N'o''brien'  )", sWhere);

            // sWhere already holds a condition here. With ShowProjIndependentDocs at 1, documents
            // the user created without a project are also allowed, meaning ORDER_ID is null (read
            // as -2) or at most 0.
            sWhere = " WHERE 1=1";
            oTools.ShowProjIndependentDocs = 1;
            oFrameworkTools.GetProjectSecuritySQL(Enumerators.Objects.Document, ref sJoins, ref sWhere, ref sErr);
            Assert.Contains("CREATED_BY = N'o''brien'", sWhere);
            Assert.Contains("ISNULL(DOC_INFO.ORDER_ID,-2) <= 0", sWhere);
        }

        [Fact]
        public void GetPersonalFolderSQL_skips_parts_and_boms_when_not_integrated()
        {
            Tools oTools = TestServer.NewTools();
            oTools.LoginName = "admin";
            FrameworkTools oFrameworkTools = new FrameworkTools(ref oTools);
            string sSql = "";

            // With IntegratePart and IntegrateBOM off, personal folder 4 excludes object types 2
            // and 8. Turning both on drops those exclusions.
            oFrameworkTools.GetPersonalFolderSQL(4, ref sSql);
            Assert.StartsWith("*,SELECT DISTINCT 27 AS OBJECT", sSql);
            Assert.Contains("EP.PARENT_FOLDER_ID = 4 AND OBJECT_TYPE <> 2 AND OBJECT_TYPE <> 8", sSql);

            oTools.IntegratePart = 1;
            oTools.IntegrateBOM = 1;
            oFrameworkTools.GetPersonalFolderSQL(4, ref sSql);
            Assert.DoesNotContain("OBJECT_TYPE <>", sSql);
        }

        [Fact]
        public void GetObjectIDFromObjectNo_finds_an_existing_number_only()
        {
            Tools oTools = TestServer.NewTools();
            FrameworkTools oFrameworkTools = new FrameworkTools(ref oTools);
            int iObjId = -1;
            string sErr = "";

            // Numbers resolve to ids by object type: DOC-0102 gives 102 and PRJ-001 gives 1. An
            // unknown number leaves iObjId unchanged, which is why it is reset to -1 first.
            oFrameworkTools.GetObjectIDFromObjectNo("DOC-0102", (int)Enumerators.Objects.Document, ref iObjId, ref sErr);
            Assert.Equal(102, iObjId);
            oFrameworkTools.GetObjectIDFromObjectNo("PRJ-001", (int)Enumerators.Objects.Project, ref iObjId, ref sErr);
            Assert.Equal(1, iObjId);

            iObjId = -1;
            oFrameworkTools.GetObjectIDFromObjectNo("DOC-9999", (int)Enumerators.Objects.Document, ref iObjId, ref sErr);
            Assert.Equal(-1, iObjId);
        }

        [Fact]
        public void GetExplorerObjectDetailsNucleus_lists_the_documents_of_the_genealogy()
        {
            Tools oTools = TestServer.NewTools();
            FrameworkTools oFrameworkTools = new FrameworkTools(ref oTools);
            DataSet oDs = new DataSet();
            string sFieldList = "IDOC_ID,DOC_NO,ITEM_DESCR,FILE_ID", sErr = "";
            int iRowCount = 0;

            // iRowCount is set to the 1500-row cap. Genealogy 10 has two documents, and the first
            // is described as General arrangement.
            Assert.Equal(1, oFrameworkTools.GetExplorerObjectDetailsNucleus(10, NucleusEnumerators.Nucleus_Objects.Document, "", ref sFieldList, (int)Enumerators.EnumExplorerView.Files, ref iRowCount, "", ref oDs, ref sErr));
            Assert.Equal(1500, iRowCount);
            Assert.Equal(2, oDs.Tables[0].Rows.Count);
            Assert.Equal("General arrangement", oDs.Tables[0].Rows[0]["ITEM_DESCR"]);

            sFieldList = "IDOC_ID";
            // A field list of IDOC_ID alone, with the task-list view, returns -1.
            Assert.Equal(-1, oFrameworkTools.GetExplorerObjectDetailsNucleus(10, NucleusEnumerators.Nucleus_Objects.Document, "", ref sFieldList, (int)Enumerators.EnumExplorerView.TaskList, ref iRowCount, "", ref oDs, ref sErr));
        }

        [Fact]
        public void GetFieldstoDisplay_keeps_each_listings_columns_apart_after_the_callers()
        {
            Tools oTools = TestServer.NewTools();
            // IncludeCurrentStage and IncludePlanningTamplate are on, so stage and planning
            // columns appear in the listings that have them.
            FrameworkTools oFrameworkTools = new FrameworkTools(ref oTools) { IncludeCurrentStage = 1, IncludePlanningTamplate = 1 };
            int iRowCount = 0;
            Dictionary<NucleusEnumerators.Nucleus_Objects, string[]> oExpected = new Dictionary<NucleusEnumerators.Nucleus_Objects, string[]>
            {
                { NucleusEnumerators.Nucleus_Objects.Document, new[] { "DOC_VIEW", "CURRENT_USER_NAME", "CURRENT_STAGE" } },
                { NucleusEnumerators.Nucleus_Objects.ChangeRequest, new[] { "ITEM_NO", "ITEM_DESCR", "CURRENT_STAGE_RESOURCES" } },
                { NucleusEnumerators.Nucleus_Objects.ChangeNotification, new[] { "ITEM_ID", "ITEM_NO", "CURRENT_STAGE" } },
                { NucleusEnumerators.Nucleus_Objects.CBS, new[] { "ITEM_ID" } },
                { NucleusEnumerators.Nucleus_Objects.FactoryOrder, new[] { "ITEM_ID" } },
                { NucleusEnumerators.Nucleus_Objects.Part, new[] { "ITEM_ID", "CURRENT_USER_NAME" } },
                { NucleusEnumerators.Nucleus_Objects.BOM, new[] { "ITEM_ID", "CURRENT_STAGE" } },
                { NucleusEnumerators.Nucleus_Objects.WBS, new[] { "ITEM_ID", "ORDER_DESC", "CURRENT_USER_NAME", "STAGE_NAME", "RULE_PLAN_FINISH_DATE", "RULE_DESCRIPTION" } },
                { NucleusEnumerators.Nucleus_Objects.Transmittal, new[] { "TRANS_ID" } },
                { NucleusEnumerators.Nucleus_Objects.ReportConfigView, new[] { "VIEW_ID" } }
            };

            foreach (KeyValuePair<NucleusEnumerators.Nucleus_Objects, string[]> oListing in oExpected)
            {
                // Each listing starts from the caller's CHAR_1 column. Afterward every
                // comma-separated column must be a plain name or "name AS alias", CHAR_1 must
                // still be there, and the listing's own columns must be present.
                string sFields = "CHAR_1";
                oFrameworkTools.GetFieldstoDisplay(ref sFields, oListing.Key, (int)Enumerators.EnumExplorerView.Files, ref iRowCount, "");
                string[] saColumns = sFields.Split(',').Select(c => c.Trim()).ToArray();

                Assert.All(saColumns, c => Assert.Matches(@"^\w+( AS \w+)?$", c));
                Assert.Contains("CHAR_1", saColumns);
                Assert.All(oListing.Value, c => Assert.Contains(c, saColumns));
            }
            string sPersonalFolder = string.Empty;
            // The personal-folder listing adds nothing to an empty field list.
            oFrameworkTools.GetFieldstoDisplay(ref sPersonalFolder, NucleusEnumerators.Nucleus_Objects.PersonalFolder, (int)Enumerators.EnumExplorerView.Files, ref iRowCount, "");
            Assert.Equal(string.Empty, sPersonalFolder);
        }

        [Fact]
        public void GetData_gives_minus_one_and_the_message_for_bad_sql()
        {
            Tools oTools = TestServer.NewTools();
            DataSet oDs = new DataSet();
            string sErr = "";

            // The "*," prefix matches the builders' output. A missing column gives -1 and an error
            // message that names the column.
            Assert.Equal(-1, oTools.GetData(oTools.Native, new[] { "*,SELECT NO_SUCH_COLUMN FROM DOC_INFO" }, ref oDs, ref sErr));
            Assert.Contains("NO_SUCH_COLUMN", sErr);
        }
    }
}

// Stand-in for the Wrench Enterprise client's Shared.NucleusEnumerators: the members the add-in uses.
namespace Shared
{
    public class NucleusEnumerators
    {
        public enum Nucleus_Objects
        {
            Document = 0,
            DOCUMENT_MASTER = Document,
            WBS = 1,
            Part = 2,
            PART = Part,
            ChangeRequest = 3,
            ChangeNotification = 4,
            Project = 5,
            ProjectIssue = 6,
            BOM = 8,
            Transmittal = 13,
            ReportConfigView = 16,
            CBS = 17,
            FactoryOrder = 26,
            PersonalFolder = 27
        }

        public enum ReturnCode_Nucleus
        {
            Fail = -1,
            Pass = 1,
            SUCCESS = Pass
        }

        public class Document
        {
            public enum DocumentType
            {
                NA = 0
            }

            public enum Objects
            {
                Document = 0
            }

            public enum ObjectSubType
            {
                None = 0
            }
        }

        public class s_Document
        {
            public enum ASSOCIATION_TYPE
            {
                eCLIENT_COMMENT = 1
            }
        }

        public class Nucleus_Routing
        {
            public enum ROUTE_TYPE
            {
                NOTIFY = 2
            }
        }

        public class Utilities
        {
            public enum WrenchDriveSecurityOperation
            {
                Add = 0
            }
        }
    }
}

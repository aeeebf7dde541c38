// Stand-in for the Wrench Enterprise client's Shared.Enumerators: the members the add-in uses,
// valued as the add-in's SQL and comments give them.
namespace Shared
{
    public class Enumerators
    {
        public enum Objects
        {
            None = -1,
            Document = 0,
            DOC = Document,
            WBS = 1,
            TSK = WBS,
            Part = 2,
            ChangeRequest = 3,
            ChangeNotification = 4,
            Project = 5,
            ProjectIssue = 6,
            BOM = 8,
            Transmittal = 13,
            ReportConfigView = 16,
            CBS = 17,
            FactoryOrder = 26
        }

        public enum EnumExplorerView
        {
            Files = 0,
            Filter = 1,
            Grouping = 2,
            Publish = 3,
            TaskManager = 4,
            TaskList = 5,
            WBS_Task = 6,
            Wbs_TaskList = 7
        }

        public enum DownloadStatus
        {
            Downloaded = 0,
            OpenFile = 1
        }

        public enum AddFileType
        {
            eNone = -1,
            Normal = 0,
            NORMAL_FILE = Normal,
            Outlook = 1,
            Composer = 2
        }

        public enum ObjectType
        {
            DocumentMaster = 0
        }

        public enum FileOperationType
        {
            Add = 0,
            CheckOut = 1
        }

        public enum DocumentTabs
        {
            FILE_RECEIPTS = 5
        }

        public enum BOM_Actions
        {
            Release = 0
        }

        public struct DocumentTaskRevsionData
        {
        }

        public class Document
        {
            public enum DocumentBrand
            {
                Reference = 0,
                Agency = 1,
                IKD = 2
            }
        }

        public class ChangeManagement
        {
            public enum EDCR_ORIGINS
            {
                eDocumentMaster = 0
            }
        }

        public class ControlSettings
        {
            public enum ViewerSettings
            {
                Default = 0
            }
        }

        public class Transmittal
        {
            public enum UICalledFrom
            {
                Explorer = 0
            }
        }
    }
}

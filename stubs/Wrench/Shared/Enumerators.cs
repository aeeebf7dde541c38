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
            WBS = 1,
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

        public class Document
        {
            public enum DocumentBrand
            {
                Reference = 0,
                Agency = 1,
                IKD = 2
            }
        }
    }
}

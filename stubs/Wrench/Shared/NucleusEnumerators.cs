// Stand-in for the Wrench Enterprise client's Shared.NucleusEnumerators: the members the add-in uses.
namespace Shared
{
    public class NucleusEnumerators
    {
        public enum Nucleus_Objects
        {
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
            FactoryOrder = 26,
            PersonalFolder = 27
        }

        public enum ReturnCode_Nucleus
        {
            Fail = -1,
            Pass = 1
        }
    }
}

// Stand-in for the Wrench Enterprise client's WBizLogics: its enumerations and the access gateway.
using Shared;

namespace WBizLogics
{
    public class CEnum
    {
        public enum AppLocation { OutlookAddIn = 0, WrenchOutLook = 1 }
        public enum Action { DETAILS = 0 }
        public enum BOMCategory { EBOM = 0, MBOM = 1 }
        public enum CAStatus { RevMajorMinorNotConfigured = 2 }
        public enum MultipleDocumentAccessMode { OfficeAdd = 0, LinkToTask = 1 }
        public enum ReturnCodes { Failure = -1, Success = 1 }
        public enum Status { NO = 0, YES = 1 }
    }

    public class CAccessGateway
    {
        /// <summary>
        /// Tells the business layer where it runs; the stand-in has nothing to set up.
        /// </summary>
        public static void Initialise(CEnum.AppLocation eLocation, ref Tools roTools)
        {
        }
    }
}

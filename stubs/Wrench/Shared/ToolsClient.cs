// Stand-in for the Wrench Enterprise client's Shared.Tools: session state, client helpers, the framework's
// events and the authentication look-up, all on the stand-in server's database.
using System;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace Shared
{
    public partial class Tools
    {
        #region Session

        public int AuthenticationType { get; set; }
        public bool LDAPAuthentication { get; set; }
        public bool LoginSuccessStatus { get; set; }
        public bool bShowAttachments { get; set; }
        public int IntegrateWrenchDrive { get; set; }

        #endregion

        #region Framework events

        public delegate void OpenProject(object sender, ToolsProjectArgs oProjectArg);
        public event OpenProject oOpenProject;

        /// <summary>
        /// Raises oOpenProject the way the framework does when the user opens a project or transmittal.
        /// </summary>
        public void RaiseOpenProject(ToolsProjectArgs oProjectArg)
        {
            if (oOpenProject != null) oOpenProject(this, oProjectArg);
        }

        #endregion

        #region Client helpers

        /// <summary>
        /// This machine's MAC address.
        /// </summary>
        public string GetMAC_ID()
        {
            NetworkInterface oNic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length > 0);
            return oNic == null ? string.Empty : oNic.GetPhysicalAddress().ToString();
        }

        /// <summary>
        /// The server's date and time.
        /// </summary>
        public int GetDate(ref string rsDate, ref string rsErr)
        {
            DataSet oDs = new DataSet();
            if (GetData(Native, new string[] { "*,SELECT GETDATE() AS SERVER_DATE" }, ref oDs, ref rsErr) != 1)
                return -1;
            rsDate = oDs.Tables[0].Rows[0][0].ToString();
            return 1;
        }

        /// <summary>
        /// Maps the operating-system user to a Wrench login: -1 on failure, 0 when unmapped, 1 when mapped.
        /// </summary>
        public int ValidateAuthentication(ref string rsOSUser, ref string rsLoginName, ref string rsPassword, ref string rsErr)
        {
            DataSet oDs = new DataSet();
            rsOSUser = Environment.UserName;
            if (GetData(Native, new string[] { "*,SELECT LOGIN_NAME FROM USER_MSTR WHERE OS_USER_NAME = N'" + CompileSQL(rsOSUser) + "'" }, ref oDs, ref rsErr) != 1)
                return -1;
            if (oDs.Tables[0].Rows.Count == 0)
                return 0;
            rsLoginName = oDs.Tables[0].Rows[0]["LOGIN_NAME"].ToString();
            rsPassword = string.Empty;
            return 1;
        }

        /// <summary>
        /// The client reads its control and display texts; the stand-in has none to read.
        /// </summary>
        public int ReadAndPopulateControlData()
        {
            return 1;
        }

        /// <summary>
        /// Fills the image list with the file-type icons; the connection hands in none.
        /// </summary>
        public int LoadFilesIcons(ImageList oImageList)
        {
            return 1;
        }

        /// <summary>
        /// Lets the user interface catch up (the client pumps its messages here).
        /// </summary>
        public void Msg()
        {
            Application.DoEvents();
        }

        /// <summary>
        /// The message text for a module's message.
        /// </summary>
        public string GetMessage(string sMessage, int iModule, bool bShowCode)
        {
            return bShowCode ? sMessage + " (" + iModule + ")" : sMessage;
        }

        /// <summary>
        /// The share type given by default to a comment of the association type.
        /// </summary>
        public int GetDefaultCommentShareType(int iAssociationType)
        {
            return 0;
        }

        #endregion
    }

    /// <summary>
    /// The object the framework asks the add-in to open.
    /// </summary>
    public class ToolsProjectArgs : EventArgs
    {
        public int iProjectId { get; set; }
        public Enumerators.Objects eObType { get; set; }
        public string sOrderName { get; set; }
    }
}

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
        public int ShowUploadManager { get; set; }

        /// <summary>
        /// "SUCCESS" once the add-document window has added its document.
        /// </summary>
        public string DOC_OPERATION { get; set; } = string.Empty;

        /// <summary>
        /// The genealogy tree the client has loaded.
        /// </summary>
        public static DataSet oDsGenealogy = new DataSet();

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

        public delegate void Revise_Documents(object sender, DCRArgs oArgs);
        public delegate void Fasttrack_Documents(object sender, DCRArgs oArgs);
        public event Revise_Documents ReviseDocuments;
        public event Fasttrack_Documents FastTrackDocuments;

        /// <summary>
        /// Raises ReviseDocuments the way the framework does when the user revises documents.
        /// </summary>
        public void RaiseReviseDocuments(DCRArgs oArgs)
        {
            if (ReviseDocuments != null) ReviseDocuments(this, oArgs);
        }

        /// <summary>
        /// Raises FastTrackDocuments the way the framework does when the user fast-tracks documents.
        /// </summary>
        public void RaiseFastTrackDocuments(DCRArgs oArgs)
        {
            if (FastTrackDocuments != null) FastTrackDocuments(this, oArgs);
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
        /// One value of one column from the table named (the first row matching the condition).
        /// </summary>
        public int GetFieldValue(string sColumn, string sTable, string sWhere, out int riValue, out string rsErr)
        {
            DataSet oDs = new DataSet();
            riValue = -1;
            rsErr = string.Empty;
            if (GetData(Native, new string[] { "*,SELECT " + sColumn + " FROM " + sTable + (sWhere.Length > 0 ? " WHERE " + sWhere : "") }, ref oDs, ref rsErr) != 1)
                return -1;
            if (oDs.Tables[0].Rows.Count == 0 || !int.TryParse(oDs.Tables[0].Rows[0][0].ToString(), out riValue))
                return 0;
            return 1;
        }

        /// <summary>
        /// Ends the session on the server and forgets the login.
        /// </summary>
        public int LogOut(ref string rsErr)
        {
            Tools oTools = this;
            if (new Nucleus_GateWay.cAccessControl(ref oTools).Logout(sToken, ref rsErr) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                return -1;
            LoginName = string.Empty;
            sLogin_ID = string.Empty;
            sToken = string.Empty;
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
    /// The documents (IDOC_ID) the framework asks to revise or fast-track.
    /// </summary>
    public class DCRArgs : EventArgs
    {
        public DataTable voDtObjects { get; set; }
        public int viCalledFrom { get; set; }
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

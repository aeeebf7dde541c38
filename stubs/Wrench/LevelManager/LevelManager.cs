// Stand-in for the Wrench Enterprise client's LevelManager: genealogy tools, the admin-group look-up on
// the stand-in server, and the group customisation window (plain).
using System.Data;
using Shared;

namespace LevelManager
{
    public class LevelTools
    {
        Tools oTools = null;

        public LevelTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        public void MakeCacheDirty() { }
    }

    public class LevelSecurity
    {
        Tools oTools = null;

        public LevelSecurity(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// 1 when the user is in the ADMIN group, 0 when not, -1 on error.
        /// </summary>
        public int GetAdminAccess(string sLoginName, ref string rsErr)
        {
            DataSet oDs = new DataSet();
            if (oTools.GetData(oTools.Native, new string[] { "*,SELECT LOGIN_NAME FROM USERS_IN_GROUP WHERE GROUP_CODE = 'ADMIN' AND LOGIN_NAME = N'" + oTools.CompileSQL(sLoginName) + "'" }, ref oDs, ref rsErr) != 1)
                return -1;
            return oDs.Tables[0].Rows.Count > 0 ? 1 : 0;
        }
    }

    public class frmCustomizedGroup : WrenchWindow
    {
        public DataSet oDsGroupDetails { get; set; }
        public int ObjectType { get; set; }
        public int iGroupUpdated { get; set; }
        public string sDeletedGroups { get; set; } = string.Empty;
        public string sRenamedGroups { get; set; } = string.Empty;

        public frmCustomizedGroup(ref Tools roTools) : base(ref roTools, "Customize Groups")
        {
        }
    }
}

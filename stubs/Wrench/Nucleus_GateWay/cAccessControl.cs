// Stand-in for the Wrench server's access control (Nucleus_GateWay.cAccessControl): checks logins against
// USER_MSTR and keeps the sessions in LOGIN_SESSION; a session's idle expiry is its login time plus
// SYS_CONFIG.IDLE_TIME_MINUTES.
using System;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    public class cAccessControl
    {
        Tools oTools = null;

        public cAccessControl(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Logs in with the login name and password.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus Login(int iServerID, string sLoginName, string sPassword, string sWorkStationId, string sWorkStationName, ref string rsToken, ref string rsLoginId, ref int riActionFlag, ref string rsLanguage, ref string rsErr)
        {
            return StartSession("LOGIN_NAME = N'" + oTools.CompileSQL(sLoginName) + "' AND PASSWORD = N'" + oTools.CompileSQL(sPassword) + "'", "Invalid login name or password.", ref rsToken, ref rsLoginId, ref rsErr);
        }

        public NucleusEnumerators.ReturnCode_Nucleus Login(int iServerID, string sOTP, int iUserId, string sLoginName, string sPassword, string sWorkStationId, string sWorkStationName, ref string rsToken, ref string rsLoginId, ref int riActionFlag, ref string rsLanguage, ref string rsErr)
        {
            return Login(iServerID, sLoginName, sPassword, sWorkStationId, sWorkStationName, ref rsToken, ref rsLoginId, ref riActionFlag, ref rsLanguage, ref rsErr);
        }

        /// <summary>
        /// Logs in the operating-system user sOSUser as the login it is mapped to.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus Login(int iServerID, string sOSUser, string sLoginName, string sWorkStationId, string sWorkStationName, ref string rsToken, ref string rsLoginId, ref string rsLanguage, ref string rsErr)
        {
            return StartSession("LOGIN_NAME = N'" + oTools.CompileSQL(sLoginName) + "' AND OS_USER_NAME = N'" + oTools.CompileSQL(sOSUser) + "'", "The operating-system user is not mapped to this login.", ref rsToken, ref rsLoginId, ref rsErr);
        }

        NucleusEnumerators.ReturnCode_Nucleus StartSession(string sUserCondition, string sRefusal, ref string rsToken, ref string rsLoginId, ref string rsErr)
        {
            try
            {
                DataTable oUser = oTools.Query("SELECT USER_ID, LOGIN_NAME FROM USER_MSTR WHERE " + sUserCondition, ref rsErr);
                if (oUser.Rows.Count == 0)
                    throw new Exception(sRefusal);
                rsToken = Guid.NewGuid().ToString("N");
                rsLoginId = oUser.Rows[0]["USER_ID"].ToString();
                oTools.Query("INSERT INTO LOGIN_SESSION (TOKEN, LOGIN_NAME, LOGIN_TIME) VALUES ('" + rsToken + "', N'" + oTools.CompileSQL(oUser.Rows[0]["LOGIN_NAME"].ToString()) + "', GETDATE())", ref rsErr);
                oTools.sToken = rsToken;
                return NucleusEnumerators.ReturnCode_Nucleus.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return NucleusEnumerators.ReturnCode_Nucleus.Fail;
            }
        }

        /// <summary>
        /// Ends the session of the token.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus Logout(string sToken, ref string rsErr)
        {
            try
            {
                if (oTools.Query("SELECT TOKEN FROM LOGIN_SESSION WHERE TOKEN = '" + oTools.CompileSQL(sToken) + "'", ref rsErr).Rows.Count == 0)
                    throw new Exception("No session for this token.");
                oTools.Query("DELETE FROM LOGIN_SESSION WHERE TOKEN = '" + oTools.CompileSQL(sToken) + "'", ref rsErr);
                return NucleusEnumerators.ReturnCode_Nucleus.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return NucleusEnumerators.ReturnCode_Nucleus.Fail;
            }
        }

        /// <summary>
        /// When the current session goes idle: its login time plus the idle period.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetLoginTimeExpiry(ref DateTime rdExpiry, ref string rsErr)
        {
            try
            {
                DataTable oTable = oTools.Query("SELECT LS.LOGIN_TIME, SC.IDLE_TIME_MINUTES FROM LOGIN_SESSION LS, SYS_CONFIG SC WHERE LS.TOKEN = '" + oTools.CompileSQL(oTools.sToken) + "'", ref rsErr);
                if (oTable.Rows.Count == 0)
                    throw new Exception("No session for this token.");
                rdExpiry = Convert.ToDateTime(oTable.Rows[0]["LOGIN_TIME"]).AddMinutes(Convert.ToInt32(oTable.Rows[0]["IDLE_TIME_MINUTES"]));
                return NucleusEnumerators.ReturnCode_Nucleus.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return NucleusEnumerators.ReturnCode_Nucleus.Fail;
            }
        }
    }

    public class cWorkBreakdownStructure
    {
        Tools oTools = null;

        public cWorkBreakdownStructure(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// The tasks in the user's workspace that match the condition.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetTaskWorkspace(string sLoginName, int iMode, string sFields, string sWhere, ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            return oTools.GetData(oTools.Native, new string[] { "*,SELECT * FROM (SELECT TASK_ID AS OBJECT_ID, TASK_NAME FROM WBS_DETAILS) WHERE 1 = 1 " + sWhere }, ref roDs, ref rsErr) == 1
                ? NucleusEnumerators.ReturnCode_Nucleus.SUCCESS : NucleusEnumerators.ReturnCode_Nucleus.Fail;
        }
    }
}

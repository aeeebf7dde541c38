// Stand-in for the Wrench Enterprise client's WSecurity.CSecurity: project view-resource security SQL and
// the object security check (the stand-in server keeps no object rights: every object may be read and
// modified).
namespace WSecurity
{
    public class CSecurity
    {
        public enum SecurityAccess { READ = 0, MODIFY = 1 }

        Shared.Tools oTools = null;

        public CSecurity(ref Shared.Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Gives the join onto the project's view resources and the condition that lets them see it.
        /// </summary>
        public void ProjectViewResourcesSecurity(ref string rsJoinResources, ref string rsJoinROV, string sJoinType, string sLoginName, string sOrderAlias)
        {
            rsJoinResources = " " + sJoinType + " ORDER_VIEW_RESOURCES ROV ON ROV.ORDER_ID = " + sOrderAlias + ".ORDER_ID ";
            rsJoinROV = " OR ROV.LOGIN_NAME = N'" + oTools.CompileSQL(sLoginName) + "' ";
        }

        public bool SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects eObject, int iObjectId, string sLoginName, SecurityAccess eAccess, ref string rsErr)
        {
            return true;
        }
    }
}

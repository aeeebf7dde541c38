// Stand-in for the Wrench Enterprise client's WSecurity.CSecurity: project view-resource security SQL.
namespace WSecurity
{
    public class CSecurity
    {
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
    }
}

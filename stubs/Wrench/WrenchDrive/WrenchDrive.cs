// Stand-in for the Wrench Enterprise client's WrenchDrive: the drive's security flag is an action that
// reports its success.
using Shared;

namespace WrenchDrive
{
    public class WrenchDrive
    {
        Tools oTools = null;

        public WrenchDrive(ref Tools roTools)
        {
            oTools = roTools;
        }

        public FunctionReturn CreateWrenchDriveSecurityFlag(int iObjectId, NucleusEnumerators.Nucleus_Objects eObjectType, int iOrderId, NucleusEnumerators.Utilities.WrenchDriveSecurityOperation eOperation, string sLoginName, string sRemark)
        {
            return new FunctionReturn();
        }
    }
}

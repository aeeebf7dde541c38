// Stand-in for the Wrench Enterprise client's Utilities.DocumentTools.
using Shared;

namespace Utilities
{
    public class DocumentTools
    {
        Tools oTools = null;

        public DocumentTools(ref Tools roTools)
        {
            oTools = roTools;
        }
    }
}

// Stand-in for the Wrench Enterprise client's message catalogue (WMsg.MsgManager): the texts of the
// messages the add-in shows.
using System.Collections.Generic;

namespace WMsg
{
    public class MsgManager
    {
        static readonly Dictionary<string, string> dMessages = new Dictionary<string, string>
        {
            { "M_825", "The workflow has been assigned." },
            { "M_1653", "The document does not exist." },
            { "M_4811", "You do not have rights to view this BOM." },
            { "M_4813", "You do not have rights to view this BOM." },
            { "M_4816", "You do not have rights to modify the part (" },
            { "M_6064", "The part of this BOM could not be found." },
            { "M_6192", "Failed to assign the workflow." },
            { "M_6607", "Workflow assignment cancelled." },
            { "M_6609", "Workflow assignment cancelled." },
            { "M_9099", "The document does not exist." }
        };

        public static string GetMessage(string sCode)
        {
            string sText;
            return dMessages.TryGetValue(sCode, out sText) ? sText : sCode;
        }
    }
}

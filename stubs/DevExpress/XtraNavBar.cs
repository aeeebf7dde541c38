// Replacement for the DevExpress XtraNavBar members that the add-in uses: nav-bar items and groups that
// the add-in enables or hides.
using System.ComponentModel;

namespace DevExpress.XtraNavBar
{
    public class NavBarItem : Component
    {
        public bool Enabled { get; set; } = true;
    }

    public class NavBarGroup : Component
    {
        public bool Visible { get; set; } = true;
    }
}

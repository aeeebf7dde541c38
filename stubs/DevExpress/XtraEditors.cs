// Replacement for the DevExpress.XtraEditors namespace: the add-in imports it (cSaveAndSendLibrary.cs)
// and uses none of its members, so it holds only this marker.
namespace DevExpress.XtraEditors
{
    public static class XtraEditorsNamespace
    {
    }
}

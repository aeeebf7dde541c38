// Stand-in for the Wrench Enterprise client's Shared.IShowObjects: how the framework calls the add-in
// (through Tools.oIShowObj).
namespace Shared
{
    public interface IShowObjects
    {
    }
}

/*
 * Declares an internal class in the application namespace that has no members.
 */
namespace PDANetApp
{
    class UcetFactory
    {
    }
}

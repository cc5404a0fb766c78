/*
 * Declares the internal RuleChecker class, which has no members.
 */
namespace BrilaRa.Functions.RuleExport
{
    internal class RuleChecker
    {
    }
}

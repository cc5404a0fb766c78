/*
 * Declares an int-backed COM enumeration whose members take implicit values 0 through 7 in
 * declaration order, so reordering them changes marshalled values.
 */
using System.Runtime.InteropServices;

namespace EA
{
    [Guid("05AE1D6D-BF0D-4174-88D6-C563CBE79316")]
    [TypeIdentifier("64FB2BF4-9EFA-11D2-8307-C45586000000", "EA.EnumScenarioDiagramType")]
    public enum EnumScenarioDiagramType : int
    {
        sdActivity,
        sdActivityWithActivityParameter,
        sdActivityWithAction,
        sdActivityhWithActionPin,
        sdRuleFlow,
        sdState,
        sdSequence,
        sdRobustness
    }
}

// Stand-in for the host EA's automation enumeration ConstLayoutStyles: the layout options of
// Project.LayoutDiagramEx, with EA's values.
namespace EA
{
    public enum ConstLayoutStyles
    {
        lsDiagramDefault = 0x00000000,
        lsProgramDefault = -1,
        lsCycleRemoveGreedy = unchecked((int)0x80000000),
        lsCycleRemoveDFS = 0x40000000,
        lsLayeringLongestPathSink = 0x30000000,
        lsLayeringLongestPathSource = 0x20000000,
        lsLayeringOptimalLinkLength = 0x10000000,
        lsInitializeNaive = 0x08000000,
        lsInitializeDFSOut = 0x04000000,
        lsInitializeDFSIn = 0x0C000000,
        lsCrossReduceAggressive = 0x02000000,
        lsLayoutDirectionUp = 0x00010000,
        lsLayoutDirectionDown = 0x00020000,
        lsLayoutDirectionLeft = 0x00040000,
        lsLayoutDirectionRight = 0x00080000
    }
}

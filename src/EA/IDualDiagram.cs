/*
 * Describes a COM dual interface for a diagram, exposing its IDs, name, type strings, two
 * Collection views of its contents, and an Update call. It links to a package only through the
 * integer PackageID. Collections come back as COM interface pointers rather than .NET lists.
 */
using System.Runtime.InteropServices;

namespace EA
{
    [ComImport]
    [Guid("EF30CEFE-A5EA-4CF6-B90E-6B2E19A99FFF")]
    [TypeIdentifier]
    public interface IDualDiagram
    {
        [DispId(1)]
        int DiagramID { [DispId(1)] get; }

        [DispId(2)]
        int PackageID
        {
            [DispId(2)]
            get;
            [DispId(2)]
            [param: In]
            set;
        }

        /// <summary>
        /// Type is read-only through this interface, whereas MetaType further down has both a
        /// getter and a setter.
        /// </summary>
        [DispId(4)]
        string Type
        {
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(5)]
        string Name
        {
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(5)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(20)]
        bool HighlightImports
        {
            [DispId(20)]
            get;
            [DispId(20)]
            [param: In]
            set;
        }

        [DispId(24)]
        string DiagramGUID
        {
            [DispId(24)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(24)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Marshalled as UnmanagedType.Interface, so callers receive the COM Collection object
        /// itself and enumerate it through that interface.
        /// </summary>
        [DispId(26)]
        Collection DiagramObjects
        {
            [DispId(26)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// A bool comes back from the COM object. Without PreserveSig, a failing HRESULT raises a
        /// COMException instead of returning false.
        /// </summary>
        [DispId(29)]
        bool Update();

        [DispId(31)]
        Collection SelectedObjects
        {
            [DispId(31)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(36)]
        string MetaType
        {
            [DispId(36)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(36)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}

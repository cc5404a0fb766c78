/*
 * Describes a COM dual interface for a model element, with scalar string and int properties,
 * several Collection-typed views of related items, and the Update, Refresh and Clone calls.
 * Strings are marshalled as BSTRs, collections as interface pointers, and Header1 as a VARIANT.
 * Each value crosses the COM boundary through the dispatch ID declared on its member and
 * accessors. Elements refer to packages, parents and classifiers only through integer IDs such as
 * PackageID, ParentID and ClassifierID, not through object references.
 */
using System.Runtime.InteropServices;

namespace EA
{
    [ComImport]
    [Guid("20073882-CCA7-4E64-BE9C-D381216A4225")]
    [TypeIdentifier]
    public interface IDualElement
    {
        /// <summary>
        /// Each property repeats its DispId on both getter and setter, so late-bound callers reach
        /// both accessors through one dispatch ID.
        /// </summary>
        [DispId(1)]
        string Name
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Collection properties here are get-only, so callers can read the returned Collection but
        /// cannot assign a different one through the property.
        /// </summary>
        [DispId(4)]
        Collection Scenarios
        {
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(11)]
        Collection TaggedValues
        {
            [DispId(11)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(12)]
        Collection Connectors
        {
            [DispId(12)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(13)]
        string Notes
        {
            [DispId(13)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(13)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(15)]
        string Version
        {
            [DispId(15)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(15)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// ElementGUID has no setter, so the GUID string can be read but never assigned from .NET.
        /// </summary>
        [DispId(17)]
        string ElementGUID
        {
            [DispId(17)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(21)]
        string Stereotype
        {
            [DispId(21)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(21)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(24)]
        string Alias
        {
            [DispId(24)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(24)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(29)]
        string Phase
        {
            [DispId(29)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(29)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Subtype is a raw int with no enumeration attached here, so its values pass through
        /// exactly as the COM object supplies them.
        /// </summary>
        [DispId(35)]
        int Subtype
        {
            [DispId(35)]
            get;
            [DispId(35)]
            [param: In]
            set;
        }

        [DispId(36)]
        string Type
        {
            [DispId(36)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(36)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(44)]
        string Gentype
        {
            [DispId(44)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(44)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Typed object and marshalled as UnmanagedType.Struct, meaning a VARIANT. The runtime type
        /// of the value depends on what the COM side stores, so check it before casting.
        /// </summary>
        [DispId(45)]
        object Header1
        {
            [DispId(45)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(45)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// ElementID is read-only, unlike PackageID, ParentID and ClassifierID, which can be
        /// reassigned by setting the integer.
        /// </summary>
        [DispId(47)]
        int ElementID { [DispId(47)] get; }

        [DispId(48)]
        int PackageID
        {
            [DispId(48)]
            get;
            [DispId(48)]
            [param: In]
            set;
        }

        [DispId(49)]
        Collection Methods
        {
            [DispId(49)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(50)]
        Collection Attributes
        {
            [DispId(50)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(52)]
        string StyleEx
        {
            [DispId(52)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(52)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(55)]
        int ClassifierID
        {
            [DispId(55)]
            get;
            [DispId(55)]
            [param: In]
            set;
        }

        /// <summary>
        /// Update returns a bool from the COM object. Because the declaration does not use
        /// PreserveSig, a failed HRESULT raises a COMException rather than yielding false.
        /// </summary>
        [DispId(58)]
        bool Update();

        /// <summary>
        /// Refresh is void and reports nothing back, so any failure surfaces only as a COM
        /// exception.
        /// </summary>
        [DispId(60)]
        void Refresh();

        [DispId(62)]
        Collection Elements
        {
            [DispId(62)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(63)]
        Collection Diagrams
        {
            [DispId(63)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(64)]
        int ParentID
        {
            [DispId(64)]
            get;
            [DispId(64)]
            [param: In]
            set;
        }

        [DispId(67)]
        Collection CustomProperties
        {
            [DispId(67)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(69)]
        Collection EmbeddedElements
        {
            [DispId(69)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// TaggedValuesEx is a separate dispatch member from TaggedValues at DispId 11. This
        /// interface does not state how their contents relate.
        /// </summary>
        [DispId(72)]
        Collection TaggedValuesEx
        {
            [DispId(72)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(80)]
        string StereotypeEx
        {
            [DispId(80)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(80)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(81)]
        int PropertyType
        {
            [DispId(81)]
            get;
            [DispId(81)]
            [param: In]
            set;
        }

        /// <summary>
        /// FQStereotype is read-only, whereas Stereotype and StereotypeEx both have setters.
        /// </summary>
        [DispId(111)]
        string FQStereotype
        {
            [DispId(111)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Clone returns its result typed as Element rather than IDualElement, marshalled back as a
        /// COM interface pointer.
        /// </summary>
        [DispId(114)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Element Clone();
    }
}

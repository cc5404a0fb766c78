/*
 * Describes a COM dual interface for a connector, reached through dispatch IDs, with integer ID
 * properties, name, type and stereotype strings, and an Update call. Strings cross the COM
 * boundary as BSTRs, and each accessor carries the same DispId as its property so late-bound calls
 * find it.
 */
using System.Runtime.InteropServices;

namespace EA
{
    [ComImport]
    [Guid("5607FBB6-7752-4E2C-9A48-59FAD53A14E6")]
    [TypeIdentifier]
    public interface IDualConnector
    {
        /// <summary>
        /// Only a getter is declared, so assigning ConnectorID from .NET code will not compile.
        /// </summary>
        [DispId(1)]
        int ConnectorID { [DispId(1)] get; }

        [DispId(2)]
        string Name
        {
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(5)]
        string Type
        {
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(5)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(7)]
        int ClientID
        {
            [DispId(7)]
            get;
            [DispId(7)]
            [param: In]
            set;
        }

        [DispId(8)]
        int SupplierID
        {
            [DispId(8)]
            get;
            [DispId(8)]
            [param: In]
            set;
        }

        [DispId(10)]
        string Stereotype
        {
            [DispId(10)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(10)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The bool is the method's own return value. A failing HRESULT surfaces as a COMException
        /// instead, because PreserveSig is not used.
        /// </summary>
        [DispId(26)]
        bool Update();

        /// <summary>
        /// StereotypeEx uses DispId 33, apart from Stereotype at 10, so the two are distinct
        /// dispatch members even though both carry BSTR strings.
        /// </summary>
        [DispId(33)]
        string StereotypeEx
        {
            [DispId(33)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(33)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}

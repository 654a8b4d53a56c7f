/*
 * Declares COM interfaces for the DAO database engine object model, so managed code can call the
 * engine through interop. Navigation starts at _DBEngine, which either opens a Database directly
 * or exposes Workspaces. Each Workspace leads to its Databases, and each Database leads to its
 * TableDefs and QueryDefs collections, all indexed by a VARIANT key. Every member is bound by its
 * DispId and implemented by the runtime, so the attribute values must match the engine's type
 * library for calls to resolve.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DAO
{
    /// <summary>
    /// Guid plus TypeIdentifier let the runtime treat this interface as equivalent to any other
    /// declaration carrying the same GUID, and DefaultMember makes TableDefs the member reached
    /// when the object is used without naming one.
    /// </summary>
    [ComImport]
    [Guid("00000071-0000-0010-8000-00AA006D2EA4")]
    [DefaultMember("TableDefs")]
    [TypeIdentifier]
    public interface Database : _DAO
    {
        [DispId(0)]
        TableDefs TableDefs
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x6003000A)]
        QueryDefs QueryDefs
        {
            [DispId(0x6003000A), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(0x6003000E), MethodImpl(MethodImplOptions.InternalCall)]
        void Close();
        /// <summary>
        /// Query is marshaled as a BSTR, while Options is a VARIANT marked Optional, so callers may
        /// leave it out.
        /// </summary>
        [DispId(0x6003000F), MethodImpl(MethodImplOptions.InternalCall)]
        void Execute([In, MarshalAs(UnmanagedType.BStr)] string Query, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Options);
        /// <summary>
        /// Both Name and SQLText are optional VARIANTs; the new QueryDef comes back as a COM
        /// interface pointer.
        /// </summary>
        [DispId(0x60030018), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        QueryDef CreateQueryDef([In, Optional, MarshalAs(UnmanagedType.Struct)] object Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object SQLText);
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("00000073-0000-0010-8000-00AA006D2EA4")]
    public interface Databases : _Collection
    {
        /// <summary>
        /// Item is marshaled as a VARIANT, so whatever runtime type the caller supplies as the key
        /// is handed to the engine as is.
        /// </summary>
        [DispId(0)]
        Database this[[In, MarshalAs(UnmanagedType.Struct)] object Item]
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("0000007B-0000-0010-8000-00AA006D2EA4")]
    public interface QueryDefs : _DynaCollection
    {
        /// <summary>
        /// Unlike the indexers, Delete takes the query's name as a plain BSTR rather than a VARIANT
        /// key.
        /// </summary>
        [DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall)]
        void Delete([In, MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(0)]
        QueryDef this[[In, MarshalAs(UnmanagedType.Struct)] object Item]
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("0000004B-0000-0010-8000-00AA006D2EA4")]
    public interface TableDefs : _DynaCollection
    {
        [DispId(0)]
        TableDef this[[In, MarshalAs(UnmanagedType.Struct)] object Item]
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Databases")]
    [Guid("00000039-0000-0010-8000-00AA006D2EA4")]
    public interface Workspace : _DAO
    {
        [DispId(0)]
        Databases Databases
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("0000003B-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    public interface Workspaces : _DynaCollection
    {
        [DispId(0)]
        Workspace this[[In, MarshalAs(UnmanagedType.Struct)] object Item]
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Root of the chain; Workspaces is the default member, so indexing the engine itself yields a
    /// Workspace.
    /// </summary>
    [ComImport]
    [DefaultMember("Workspaces")]
    [TypeIdentifier]
    [Guid("00000021-0000-0010-8000-00AA006D2EA4")]
    public interface _DBEngine : _DAO
    {
        [DispId(0)]
        Workspaces Workspaces
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Only Name is required; Options, ReadOnly and Connect are optional VARIANTs that may be
        /// omitted.
        /// </summary>
        [DispId(0x6003000E), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        Database OpenDatabase([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Options, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Connect);
        [DispId(0x60030011), MethodImpl(MethodImplOptions.InternalCall)]
        void BeginTrans();

        /// <summary>
        /// Pairs with BeginTrans above; Option defaults to 0 in C#, so callers that omit it pass
        /// zero.
        /// </summary>
        [DispId(0x60030012), MethodImpl(MethodImplOptions.InternalCall)]
        void CommitTrans([In] int Option = 0);
    }
}

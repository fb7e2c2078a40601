using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>
    /// DispIds must match the Windows Firewall COM interface; calls go through IDispatch by
    /// DispId, so renumbering breaks calls.
    /// </summary>
    [ComImport, Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2"),
	TypeLibType(2), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetFwRule
	{
		[DispId(1)]
		string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(2)]
		string Description { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(9)]
		string RemoteAddresses { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(9)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
		/// <summary>
		/// Only inbound and outbound are valid here; the MAX member of the enum is a bound, not a
		/// direction.
		/// </summary>
		[DispId(11)]
		NET_FW_RULE_DIRECTION_ Direction { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] [param: In] set; }
		[DispId(13)]
		string InterfaceTypes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(13)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
		[DispId(14)]
		bool Enabled { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)] [param: In] set; }
		/// <summary>
		/// Block is 0 and Allow is 1, matching the native action values.
		/// </summary>
		[DispId(18)]
		NET_FW_ACTION_ Action { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(18)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(18)] [param: In] set; }
	}

	[ComImport, TypeLibType(2), Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetFwRules : IEnumerable
	{
		/// <summary>
		/// Add and Remove are declared with their native DispIds 2 and 3, so the other members of
		/// the native interface are not reachable through this declaration.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
		void Add([In, MarshalAs(UnmanagedType.Interface)] INetFwRule rule);
		/// <summary>
		/// Rules are removed by name, so two rules sharing a name cannot be told apart through this
		/// call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
		void Remove([In, MarshalAs(UnmanagedType.BStr)] string Name);
	}

    [ComImport, TypeLibType(2), Guid("98325047-C671-4174-8D81-DEFCD3F03186"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwPolicy2
    {
        [DispId(7)]
        INetFwRules Rules { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Indexed by profile; the generated accessor is named DefaultOutboundAction, so callers
        /// use the indexer, e.g. policy[NET_FW_PROFILE2_PUBLIC].
        /// </summary>
        [IndexerName("DefaultOutboundAction")]
        [DispId(13)]
        NET_FW_ACTION_ this[[In]NET_FW_PROFILE_TYPE2_ profileType] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(13)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(13)] [param: In] set; }
    }


	/// <summary>
	/// Values are passed as-is to the firewall, so the implicit 0, 1, 2 numbering must not shift.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	public enum NET_FW_ACTION_
	{
		NET_FW_ACTION_BLOCK,
		NET_FW_ACTION_ALLOW,
		NET_FW_ACTION_MAX
	}

    [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public enum NET_FW_RULE_DIRECTION_
    {
        /// <summary>
        /// Starts at 1 so the values match the native direction codes; 0 is not a valid direction.
        /// </summary>
        NET_FW_RULE_DIR_IN = 1,
        NET_FW_RULE_DIR_OUT,
        NET_FW_RULE_DIR_MAX
    }

    [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public enum NET_FW_PROFILE_TYPE2_
    {
        /// <summary>
        /// Profile values are bit flags (1, 2, 4) and can be combined, e.g. DOMAIN | PRIVATE = 3.
        /// </summary>
        NET_FW_PROFILE2_DOMAIN = 1,
        NET_FW_PROFILE2_PRIVATE = 2,
        NET_FW_PROFILE2_PUBLIC = 4,
        /// <summary>
        /// Equals int.MaxValue, so every profile bit is set.
        /// </summary>
        NET_FW_PROFILE2_ALL = 2147483647
    }
}

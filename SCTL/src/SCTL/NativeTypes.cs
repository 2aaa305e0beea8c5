using System;
using System.Runtime.InteropServices;

// Native record types of the engine. Only the Load(native*) methods name the list records; the
// engine itself works on the managed classes, so the records are declared without fields.
namespace SCTL
{
	internal struct tagListModul { }
	internal struct tagListParam { }
	internal struct tagListDigit { }
	internal struct tagListParamItem { }
	internal struct tagListVariant { }
	internal struct tagListVariantGroup { }
	internal struct tagListDevice { }
	internal struct tagDeviceModuleDataSelect { }
	internal struct T_SCTL_DEVICE_SET { }

	/// <summary>
	/// Holds the last error text as a NUL-terminated single-byte string.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CMessageBuilder
	{
		public sbyte* m_pszMessage;
	}

	/// <summary>
	/// The native configurator block: the float epsilon and the message builder.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CSafeConfigurator
	{
		public float m_fEpsilon;
		public CMessageBuilder m_tMessageBuilder;
	}
}

namespace Scripting
{
	/// <summary>
	/// The native network configuration read by EtherCAT.EniConfigType.Load.
	/// </summary>
	internal struct ECC_EniConfig { }
}

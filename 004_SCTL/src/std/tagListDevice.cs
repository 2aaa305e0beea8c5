using System;

namespace std
{
	/// <summary>
	/// The native value is 28 bytes, the same size as the string slots in the network records.
	/// Copying and destruction go through native helpers.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
	[System.Runtime.CompilerServices.UnsafeValueType]
	[Microsoft.VisualC.MiscellaneousBits(64)]
	[System.Runtime.CompilerServices.NativeCppClass]
	[Microsoft.VisualC.DebugInfoInPDB]
	internal struct NativeSizedValue
	{
		[System.Runtime.CompilerServices.SpecialName]
		unsafe public static void CopyFrom(NativeSizedValue* self, NativeSizedValue* source) { Module1.mw(self, source); }
		[System.Runtime.CompilerServices.SpecialName]
		unsafe public static void Destroy(NativeSizedValue* self) { Module1.mx(self); }
	}

	[Microsoft.VisualC.DebugInfoInPDB]
	[Microsoft.VisualC.MiscellaneousBits(64)]
	[System.Runtime.CompilerServices.NativeCppClass]
	internal struct NativeCopyable
	{
		[System.Runtime.CompilerServices.SpecialName]
		unsafe public static void CopyFrom(NativeCopyable* self, NativeCopyable* source) { Module1.nb(self, source); }
	}

	[Microsoft.VisualC.DebugInfoInPDB]
	[Microsoft.VisualC.MiscellaneousBits(64)]
	[System.Runtime.CompilerServices.NativeCppClass]
	internal struct NativeAssignable
	{
		[System.Runtime.CompilerServices.SpecialName]
		unsafe public static void CopyFrom(NativeAssignable* self, NativeAssignable* source) { Module1.nh(self, source); }
	}
}
namespace SCTL
{
	[Serializable]
	public class DeviceDescription
	{
		public string DeviceName;
		public string DeviceID;
		public UInt16 AddressAvailable;
		public Int32 BusAddress;
		public Int32 BusAddressMin;
		public Int32 BusAddressMax;
		public Int32 BusSpeed;

		unsafe internal void Load(tagListDevice* native)
		{
			// The device name starts at offset 84 and the ID at 164. Bytes before 84 are not read.
			this.DeviceName = Module1.ConvertString((SByte*)((IntPtr)native+84));
			this.DeviceID = Module1.ConvertString((SByte*)((IntPtr)native+164));
			// This is a 16-bit field at 196. The four Int32 bus values follow at 200, 204, 208 and
			// 212.
			this.AddressAvailable = *(UInt16*)((IntPtr)native+196);
			this.BusAddress = *(Int32*)((IntPtr)native+200);
			this.BusAddressMin = *(Int32*)((IntPtr)native+204);
			this.BusAddressMax = *(Int32*)((IntPtr)native+208);
			this.BusSpeed = *(Int32*)((IntPtr)native+212);
		}
	};
}

/*
 * Fills a serializable device description from a native tagListDevice record by reading its fields
 * at fixed byte offsets.
 */
using System;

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
			// The two names are NUL-terminated ANSI text at offsets 84 and 164. The numeric fields
			// follow at offsets 196 to 212.
			this.DeviceName = NativeHelpers.ConvertString((SByte*)((IntPtr)native+84));
			this.DeviceID = NativeHelpers.ConvertString((SByte*)((IntPtr)native+164));
			this.AddressAvailable = *(UInt16*)((IntPtr)native+196);
			this.BusAddress = *(Int32*)((IntPtr)native+200);
			this.BusAddressMin = *(Int32*)((IntPtr)native+204);
			this.BusAddressMax = *(Int32*)((IntPtr)native+208);
			this.BusSpeed = *(Int32*)((IntPtr)native+212);
		}
	};
}

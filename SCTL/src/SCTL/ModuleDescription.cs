/*
 * Holds a module description copied out of a native tagListModul record, whose text and number
 * fields sit at fixed byte offsets.
 */
using System;


namespace SCTL
{
	[Serializable]
	public class ModuleDescription
	{
		public string ModulName;
		public string ModulID;
		public UInt16 MajorVersion;
		public UInt16 MinorVersion;
		public bool ParamGrouping;
		public string IOType;
		public Int32 PlcAddress;
		public Int32 PlcAddressMin;
		public Int32 PlcAddressMax;
		public UInt16 LenParamStreamModul;
		public UInt16 LenParamStreamUser;
		public ParameterType[] Parameters;

		/// <summary>
		/// Strings come from +4, +84 and +122, and numbers from +116 to +202. ParamGrouping is true
		/// for any nonzero 16-bit value. Parameters is not filled here.
		/// </summary>
		unsafe internal void Load(tagListModul* native)
		{
			this.ModulName = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 4));
			this.ModulID = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 84));
			this.MajorVersion = *(UInt16*)((IntPtr)native+116);
			this.MinorVersion = *(UInt16*)((IntPtr)native+118);
			ParamGrouping = (*(UInt16*)((IntPtr)native+120) != 0);
			this.IOType = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 122));
			this.PlcAddress = *(Int32*)((IntPtr)native+188);
			this.PlcAddressMin = *(Int32*)((IntPtr)native+192);
			this.PlcAddressMax = *(Int32*)((IntPtr)native+196);
			this.LenParamStreamModul = *(UInt16*)((IntPtr)native+200);
			this.LenParamStreamUser = *(UInt16*)((IntPtr)native + 202);
		}
	};
}

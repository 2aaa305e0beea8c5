/*
 * Holds one digit of a "Digits" parameter, read from a native tagListDigit record. Only when the
 * digit's view is "Enum" does it also read a linked list of items into ItemTypes.
 */
using System;

namespace SCTL
{
	[Serializable]
	public class ParameterDigitType
	{
		public string DigitName;
		public string DigitUnit;
		public string DigitType;
		public string DigitView;
		public Int32 ParamDefaultValue;
		public Int32 ParamValueMin;
		public Int32 ParamValueMax;
		public UInt32 ParamBitOffset;
		public UInt32 ParamBitLength;
		public bool IsSelected;
		public ParameterItemType[] ItemTypes;

		unsafe internal void Load(tagListDigit* native)
		{
			this.DigitName = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 4));
			this.DigitUnit = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 132));
			this.DigitType = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 212));
			this.DigitView = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 232));
			this.ParamDefaultValue = *(Int32*)((IntPtr)native+252);
			this.ParamValueMin = *(Int32*)((IntPtr)native + 256);
			this.ParamValueMax = *(Int32*)((IntPtr)native + 260);
			this.ParamBitOffset = (UInt32)(*(Int32*)((IntPtr)native + 264));
			this.ParamBitLength = (UInt32)(*(Int32*)((IntPtr)native + 268));
			this.IsSelected = (*(byte*)((IntPtr)native + 272) != 0);
			// For any other view, ItemTypes keeps its earlier value, which is null on a fresh
			// object.
			if (this.DigitView == "Enum")
			{
				// The array is sized from the 16-bit count at +280. The list starts at the pointer
				// at +276, and each item's next pointer sits at +88, so the chain must not hold
				// more entries than that count.
				this.ItemTypes = new ParameterItemType[*(UInt16*)((IntPtr)native + 280)];
				tagListParamItem* pParamItem = *(tagListParamItem**)((IntPtr)native + 276);
				uint i = 0;
				while (pParamItem != null)
				{
					this.ItemTypes[i] = new ParameterItemType();
					this.ItemTypes[i].Load(pParamItem);
					pParamItem = *(tagListParamItem**)((IntPtr)pParamItem + 88);
					i++;
				}
			}
		}
	};
}

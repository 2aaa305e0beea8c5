/*
 * Holds the value-choice types shared by parameters, digits and variants. ParameterItemType is one
 * enum entry with its text and number. ParameterVariantType is one variant option, which can carry
 * its own enum items. ParamVariantGroup gathers the variant options of a "Variant" parameter. Each
 * Load reads its native record at fixed byte offsets and recurses into child lists.
 */
using System;

namespace SCTL
{
	[Serializable]
	public class ParameterItemType
	{
		public string ParamItemValueText;
		public Int32 ParamItemValue;

		/// <summary>
		/// Reads only the text at +4 and the value at +84. The callers that walk the item list read
		/// the next pointer at +88 themselves.
		/// </summary>
		unsafe internal void Load(tagListParamItem* native)
		{
			this.ParamItemValueText = NativeHelpers.ConvertString((SByte*)((IntPtr)native+4));
			this.ParamItemValue = *(Int32*)((IntPtr)native+84);
		}
	};

	[Serializable]
	public class ParameterVariantType
	{
		public string ParamItemValueText;
		public Int32 ParamItemValue;
		public string VariantUnit;
		public string VariantType;
		public string VariantView;
		public Int32 VariantDefaultValue;
		public Int32 VariantValueMin;
		public Int32 VariantValueMax;
		public float fVariantValueDefault;
		public float fVariantValueMin;
		public float fVariantValueMax;
		public bool IsSelected;
		public ParameterItemType[] ItemTypes;

		/// <summary>
		/// The offsets are +4 and +84 for the item text and value, then unit, type and view text,
		/// then int limits at +208 to +216 and float limits at +220 to +228.
		/// </summary>
		unsafe internal void Load(tagListVariant* native)
		{
			this.ParamItemValueText = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 4));
			this.VariantUnit = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 88));
			this.VariantType = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 168));
			this.VariantView = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 188));
			this.ParamItemValue = *(Int32*)((IntPtr)native + 84);
			this.VariantDefaultValue = *(Int32*)((IntPtr)native + 208);
			this.VariantValueMin = *(Int32*)((IntPtr)native + 212);
			this.VariantValueMax = *(Int32*)((IntPtr)native + 216);
			this.fVariantValueDefault = *(float*)((IntPtr)native + 220);
			this.fVariantValueMin = *(float*)((IntPtr)native + 224);
			this.fVariantValueMax = *(float*)((IntPtr)native + 228);
			this.IsSelected = (*(byte*)((IntPtr)native + 232) != 0);
			// Enum items are read only for the "Enum" view: the count at +240, the head at +236
			// and the next pointer at +88. For other views, ItemTypes stays null.
			if (this.VariantView == "Enum")
			{
				this.ItemTypes = new ParameterItemType[*(UInt16*)((IntPtr)native + 240)];
				tagListParamItem* pParamItem = *(tagListParamItem**)((IntPtr)native + 236);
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

	[Serializable]
	public class ParamVariantGroup
	{
		public string ParamNameRef;
		public string DigitNameRef;
		public ParameterVariantType[] VariantTypes;

		/// <summary>
		/// The two reference names are strings at offset 0 and +128.
		/// </summary>
		unsafe internal void Load(tagListVariantGroup* native)
		{
			this.ParamNameRef = NativeHelpers.ConvertString((SByte*)native);
			this.DigitNameRef = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 128));
			// Unlike the other lists, this record stores no count. A first pass counts the chain
			// through the next pointer at +244, and a second pass from the same head fills the
			// array. A null head leaves VariantTypes null instead of making an empty array.
			if (*(IntPtr *)((IntPtr)native + 256) != IntPtr.Zero)
			{
				uint ui32Count = 0;
				tagListVariant* pVariant = *(tagListVariant**)((IntPtr)native + 256);
				while (pVariant != null)
				{
					pVariant = *(tagListVariant**)((IntPtr)pVariant + 244);
					ui32Count++;
				}
				this.VariantTypes = new ParameterVariantType[ui32Count];
				uint i = 0;
				pVariant = *(tagListVariant**)((IntPtr)native + 256);
				while (pVariant != null)
				{
					this.VariantTypes[i] = new ParameterVariantType();
					this.VariantTypes[i].Load(pVariant);
                    pVariant = *(tagListVariant**)((IntPtr)pVariant + 244);
					i++;
				}
			}
		}
	};
}

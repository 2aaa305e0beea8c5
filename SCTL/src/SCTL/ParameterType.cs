/*
 * Converts one native tagListParam record into a managed parameter: its name, unit, type, view,
 * int, float and string values, visibility flags and group text. The parameter type chooses which
 * child collection is loaded. "Variant" loads a ParamVariantGroup, "Digits" loads
 * ParameterDigitType entries, and an "Enum" view loads ParameterItemType entries. Each child's own
 * Load reads its record, so one call builds the whole tree.
 */
using System;

namespace SCTL
{
	[Serializable]
	public class ParameterType
	{
		public string ParamName;
		public string ParamUnit;
		public UInt16 ParamIdent;
		public string ParamType;
		public string ParamView;
		public Int32 ParamValue;
		public Int32 ParamDefaultValue;
		public Int32 ParamValueMin;
		public Int32 ParamValueMax;
		public float fParamValue;
		public float fParamValueDefault;
		public float fParamValueMin;
		public float fParamValueMax;
		public string sParamValue;
		public string sParamValueDefault;
		public UInt32 ParamBitLength;
		public bool ParamVisible;
		public bool ParamEditable;
		public string ParamCustomInfo;
		public string ParamGroupName;
		public string ParamGroupDesc;
		public bool ParamGroupVisible;
		public ParamVariantGroup VariantGroup;
		public ParameterDigitType[] DigitTypes;
		public ParameterItemType[] ItemTypes;
		public bool ParamModified;

		/// <summary>
		/// Every read is at a fixed byte offset into the native record. Strings go through
		/// NativeHelpers.ConvertString, and the byte at each flag offset counts as true when
		/// nonzero.
		/// </summary>
		unsafe internal void Load(tagListParam* native)
		{
			this.ParamName = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 4));
			this.ParamUnit = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 132));
			this.ParamType = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 214));
			this.ParamView = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 234));
			this.ParamIdent = *(UInt16*)((IntPtr)native + 212);
			this.ParamValue = *(Int32*)((IntPtr)native + 1208);
			this.ParamDefaultValue = *(Int32*)((IntPtr)native + 1212);
			this.ParamValueMin = *(Int32*)((IntPtr)native + 1216);
			this.ParamValueMax = *(Int32*)((IntPtr)native + 1220);
			this.fParamValue = *(float*)((IntPtr)native + 1256);
			this.fParamValueDefault = *(float*)((IntPtr)native + 1260);
			this.fParamValueMin = *(float*)((IntPtr)native + 1264);
			this.fParamValueMax = *(float*)((IntPtr)native + 1268);
			this.sParamValue = NativeHelpers.ConvertString((SByte*)((IntPtr)native+254));
			this.sParamValueDefault = NativeHelpers.ConvertString((SByte*)((IntPtr)native+510));
			this.ParamBitLength = (UInt32)(*(Int32*)((IntPtr)native + 1308));
			this.ParamVisible = (*(byte*)((IntPtr)native + 1313) != 0);
			this.ParamEditable = (*(byte*)((IntPtr)native + 1314) != 0);
			this.ParamCustomInfo = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 1046));
			this.ParamGroupName = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 766));
			this.ParamGroupDesc = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 846));
			this.ParamGroupVisible = (*(byte*)((IntPtr)native + 1315) != 0);
			// A freshly loaded parameter always starts as unmodified.
			this.ParamModified = false;
			// The branches exclude each other and are tested in order. A parameter of type
			// "Variant" or "Digits" whose view is "Enum" therefore gets no ItemTypes.
			if (this.ParamType == "Variant")
			{
				// A null group pointer at +1316 leaves VariantGroup unset, so a "Variant"
				// parameter can come back with no group.
				if (*(tagListVariantGroup**)((IntPtr)native + 1316) != null)
				{
					this.VariantGroup = new ParamVariantGroup();
					this.VariantGroup.Load(*(tagListVariantGroup **)(((IntPtr)native + 1316)));
				}

			}
			else if (this.ParamType == "Digits")
			{
				// The array is sized from the 16-bit count at +1328, the list head is at +1324 and
				// each digit's next pointer is at +284. Walking stops at the first null, so the
				// count must be at least the list length.
				this.DigitTypes = new ParameterDigitType[*(UInt16*)((IntPtr)native + 1328)];
				tagListDigit* pDigit = *(tagListDigit**)((IntPtr)native + 1324);
				uint i = 0;
				while (pDigit != null)
				{
					this.DigitTypes[i] = new ParameterDigitType();
					this.DigitTypes[i].Load(pDigit);
					pDigit = *(tagListDigit**)((IntPtr)pDigit + 284);
					i++;
				}
			}
			else if (this.ParamView == "Enum")
			{
				// Uses the same item-list layout as the digit and variant loaders: the count at
				// +1336, the head at +1332 and the next pointer at +88 in each item.
				this.ItemTypes = new ParameterItemType[*(UInt16*)((IntPtr)native + 1336)];
				tagListParamItem* pParamItem = *(tagListParamItem**)((IntPtr)native + 1332);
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

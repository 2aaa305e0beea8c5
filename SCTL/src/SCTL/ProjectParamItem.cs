/*
 * Holds the stored selection for one parameter of a data set: its ident, bit length, int, float
 * and string values, formula text and accepted flag. Load fills these from a native tagListParam
 * record, and Copy duplicates them from another item.
 */
using System;

namespace SCTL
{
	[Serializable]
	public class ProjectParamItem
	{
		public UInt16 m_ParamIdent;
		public UInt32 m_ParamBitLength;
		public Int32 m_iSelectedValue;
		public float m_fSelectedValue;
		public string m_sSelectedValue;
		public string m_sParamFormula;
		public bool m_Accepted;

		/// <summary>
		/// Uses the same offsets as ParameterType.Load for ident, bit length and values (+212,
		/// +1308, +1208, +1256, +254). It also reads the formula at +1126 and the accepted byte at
		/// +1312.
		/// </summary>
		unsafe internal void Load(tagListParam* native)
		{
			this.m_ParamIdent = *(UInt16*)((IntPtr)native + 212);
			this.m_ParamBitLength = (UInt32)(*(Int32*)((IntPtr)native + 1308));
			this.m_iSelectedValue = *(Int32*)((IntPtr)native + 1208);
			this.m_fSelectedValue = *(float*)((IntPtr)native + 1256);
			this.m_sSelectedValue = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 254));
			this.m_sParamFormula = NativeHelpers.ConvertString((SByte*)((IntPtr)native + 1126));
			this.m_Accepted = (*(byte*)((IntPtr)native + 1312) != 0);
		}

		/// <summary>
		/// Every field is a value type or an immutable string, so this field-by-field copy leaves
		/// the two items independent.
		/// </summary>
		public void Copy(ProjectParamItem source)
		{
			this.m_ParamIdent = source.m_ParamIdent;
			this.m_ParamBitLength = source.m_ParamBitLength;
			this.m_iSelectedValue = source.m_iSelectedValue;
			this.m_fSelectedValue = source.m_fSelectedValue;
			this.m_sSelectedValue = source.m_sSelectedValue;
			this.m_sParamFormula = source.m_sParamFormula;
			this.m_Accepted = source.m_Accepted;
		}
	}
}

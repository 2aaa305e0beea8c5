namespace SCTL
{
	public class BitMasking
	{
		/// <summary>
		/// Shift right and mask
		/// </summary>
		/// <param name="iValue">Value to shift and mask</param>
		/// <param name="iShift">Shiftcount</param>
		/// <param name="iMask">Bitmask</param>
		/// <returns></returns>
		public static int ShiftRightAndMask(int iValue, int iShift, int iMask)
		{
			return (iValue >> iShift) & iMask;
		}

		/// <summary>
		/// Shift left and mask
		/// </summary>
		/// <param name="iValue">Value to shift and mask</param>
		/// <param name="iShift">Shiftcount</param>
		/// <param name="iMask">Bitmask</param>
		/// <returns></returns>
		public static int ShiftLeftAndMask(int iValue, int iShift, int iMask)
		{
			return (iValue << iShift) & iMask;
		}
	};
}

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
			int iRtVal;

			// Shift right and mask
			iRtVal = ((iValue >> iShift) & iMask);

			// Return value
			return iRtVal;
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
			int iRtVal;

			// Shift left and mask
			iRtVal = ((iValue << iShift) & iMask);

			// Return value
			return iRtVal;
		}
	};
}

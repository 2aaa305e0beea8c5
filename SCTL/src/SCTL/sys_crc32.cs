namespace SCTL
{
	/// <summary>
	/// Bitwise 32-bit CRC register, used for the safe container and the download checksums.
	/// </summary>
	public class sys_crc32
	{
		public const byte CRC32_FORWARD = 0;

		/// <summary>
		/// PolynomialCCITT (ucPolynomialType != 0) selects 0x04C11DB7, otherwise 0x1EDC6F41.
		/// </summary>
		public struct CRC32_PARAMS
		{
			public byte ucPolynomialType;
			public uint ulInit;
			public byte ucReflectIn;
			public byte ucReflectOut;
			public uint ulXorOut;
			public byte ucCalcDirection;
		}

		/// <summary>
		/// Runs the register from ulInit over the data; without reflected output and final XOR the
		/// result can be given as ulInit to continue over further bytes.
		/// </summary>
		public static uint CalculateCRC(CRC32_PARAMS tParams, byte[] abyData)
		{
			uint uiPolynomial = (tParams.ucPolynomialType != 0) ? 0x04C11DB7u : 0x1EDC6F41u;
			uint uiCrc = tParams.ulInit;
			foreach (byte byData in abyData)
			{
				uint uiByte = (tParams.ucReflectIn != 0) ? Reflect(byData, 8) : byData;
				uiCrc ^= uiByte << 24;
				for (int iBit = 0; iBit < 8; iBit++)
				{
					uiCrc = ((uiCrc & 0x80000000u) != 0) ? ((uiCrc << 1) ^ uiPolynomial) : (uiCrc << 1);
				}
			}
			if (tParams.ucReflectOut != 0)
			{
				uiCrc = Reflect(uiCrc, 32);
			}
			return uiCrc ^ tParams.ulXorOut;
		}

		private static uint Reflect(uint uiValue, int iBits)
		{
			uint uiResult = 0;
			for (int iBit = 0; iBit < iBits; iBit++)
			{
				uiResult = (uiResult << 1) | ((uiValue >> iBit) & 1u);
			}
			return uiResult;
		}
	}
}

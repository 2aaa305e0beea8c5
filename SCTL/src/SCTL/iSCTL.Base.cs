using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace SCTL
{
	public partial class iSCTL
	{
		// Key of the password cipher; the stored values must stay readable across runs.
		private static readonly byte[] s_abyCipherKey = Encoding.ASCII.GetBytes("SCTL-Safety-Parameter-Cipher-Key");

		/// <summary>
		/// Creates the engine with its native configurator block; SCTL_Initialize loads the
		/// definitions.
		/// </summary>
		unsafe public iSCTL()
		{
			m_pSCTL = (CSafeConfigurator*)Marshal.AllocHGlobal(sizeof(CSafeConfigurator));
			m_pSCTL->m_fEpsilon = 0.00001F;
			m_pSCTL->m_tMessageBuilder.m_pszMessage = null;
			m_pucExchangeBuffer = null;
			m_bShowMsgBox = false;
			m_strConfigPath = "";
			m_ptSSCript = null;
			m_bSScriptCheck = true;
			SetLastErrorMessage("");
		}

		public iSCTL(string ConfigFile) : this()
		{
			m_strConfigPath = ConfigFile;
		}

		protected void vDebug()
		{
			Debug.WriteLine("SCTL configuration: " + m_strConfigPath);
		}

		/// <summary>
		/// Frees the native configurator block and the exchange buffer; safe to call twice.
		/// </summary>
		unsafe private void ReleaseNative()
		{
			if (m_pSCTL != null)
			{
				if (m_pSCTL->m_tMessageBuilder.m_pszMessage != null)
				{
					Marshal.FreeHGlobal((IntPtr)m_pSCTL->m_tMessageBuilder.m_pszMessage);
				}
				Marshal.FreeHGlobal((IntPtr)m_pSCTL);
				m_pSCTL = null;
			}
			if (m_pucExchangeBuffer != null)
			{
				Marshal.FreeHGlobal((IntPtr)m_pucExchangeBuffer);
				m_pucExchangeBuffer = null;
			}
		}

		/// <summary>
		/// Stores the text in the native message builder, where SCTL_GetLastErrorMessage reads it.
		/// </summary>
		unsafe protected void SetLastErrorMessage(string strMessage)
		{
			if (m_pSCTL == null)
				return;
			CMessageBuilder* pErrorMessageBuilder = NativeHelpers.GetMessageBuilder(m_pSCTL);
			if (pErrorMessageBuilder->m_pszMessage != null)
			{
				Marshal.FreeHGlobal((IntPtr)pErrorMessageBuilder->m_pszMessage);
			}
			pErrorMessageBuilder->m_pszMessage = (sbyte*)Marshal.StringToHGlobalAnsi(strMessage);
		}

		/// <summary>
		/// Encrypts the text with AES under the fixed key; the result is the IV and the cipher text
		/// as upper-case hex.
		/// </summary>
		public string SCTL_EncryptToAsciiHex(string strPlain)
		{
			using (Aes tAes = Aes.Create())
			{
				tAes.Key = s_abyCipherKey;
				tAes.GenerateIV();
				byte[] abyPlain = Encoding.UTF8.GetBytes(strPlain);
				byte[] abyCipher = tAes.CreateEncryptor().TransformFinalBlock(abyPlain, 0, abyPlain.Length);
				StringBuilder sbHex = new StringBuilder();
				foreach (byte byValue in tAes.IV)
					sbHex.Append(byValue.ToString("X2"));
				foreach (byte byValue in abyCipher)
					sbHex.Append(byValue.ToString("X2"));
				return sbHex.ToString();
			}
		}

		/// <summary>
		/// Reverses SCTL_EncryptToAsciiHex; returns null for any text it did not produce.
		/// </summary>
		public string SCTL_DecryptFromAsciiHex(string strHex)
		{
			try
			{
				if (strHex == null || strHex.Length < 64 || strHex.Length % 32 != 0)
					return null;
				byte[] abyData = new byte[strHex.Length / 2];
				for (int i = 0; i < abyData.Length; i++)
					abyData[i] = Convert.ToByte(strHex.Substring(i * 2, 2), 16);
				using (Aes tAes = Aes.Create())
				{
					tAes.Key = s_abyCipherKey;
					byte[] abyIV = new byte[16];
					Array.Copy(abyData, abyIV, 16);
					tAes.IV = abyIV;
					byte[] abyPlain = tAes.CreateDecryptor().TransformFinalBlock(abyData, 16, abyData.Length - 16);
					return new UTF8Encoding(false, true).GetString(abyPlain);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}

using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;

namespace SCTL
{
	public partial class iSCTL : IDisposable
	{
		// Safe configurator
		unsafe protected CSafeConfigurator* m_pSCTL;

		unsafe protected byte* m_pucExchangeBuffer;

		protected int m_modelLock;
		protected bool m_bShowMsgBox;
		protected string m_strConfigPath;
		protected object m_ptSSCript;
		protected bool m_bSScriptCheck;

		private void ReleaseAll()
		{
			ReleaseNative();
		}

		/// <summary>
		/// Calculate the MD5 hash of the data as a hexadecimal string
		/// </summary>
		protected string SCTL_CalculateMD5Hash(byte[] abData)
		{
			int iIndex;

			// Hash the byte array
			byte[] abyHash = MD5.Create().ComputeHash(abData);

			// Create a new Stringbuilder to collect the bytes
			// and create a string.
			StringBuilder sbHash = new StringBuilder();

			// Loop through each byte of the hashed data 
			// and format each one as a hexadecimal string.
			for (iIndex = 0; iIndex < abyHash.Length; iIndex++)
			{
				// The "x2" format keeps leading zeros, so 0x0A becomes "0a" and not "a".
				sbHash.Append(abyHash[iIndex].ToString("x2"));
			}

			// Return the hexadecimal string.
			return sbHash.ToString();
		}

		/// <summary>
		/// Load dll version from assembly 
		/// </summary>
		public virtual E_SCTL_RET SCTL_GetVersionInfo(ref string VersionInfo)
		{
			// Set version info from the current assembly
			VersionInfo = Assembly.GetExecutingAssembly().GetName().Version.ToString();

			return E_SCTL_RET.OK;
		}

		unsafe public void SCTL_GetLastErrorMessage(ref string ErrorMessage)
		{
			// The message is read from the native message builder of the configurator, so m_pSCTL
			// must be valid when this is called.
			CMessageBuilder* pErrorMessageBuilder = NativeHelpers.GetMessageBuilder(m_pSCTL);
			ErrorMessage = NativeHelpers.ConvertString(NativeHelpers.GetMessageText(pErrorMessageBuilder));
		}

		public void SCTL_DisablePlausibilityCheck()
		{
			this.m_bSScriptCheck = false;
		}

		unsafe public float SCTL_GetFloatEpsilon()
		{
			// This default is returned only when no native configurator exists.
			float fEps = 0.00001F;

			if (m_pSCTL != null)
			{
				fEps = NativeHelpers.GetFloatEpsilon(m_pSCTL);
			}

			return fEps;
		}

		/// <summary>
		/// Release unmanaged resources
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Dispose managed resources
				ReleaseAll();
			}
			else
			{
				// Release unmanaged resources
				ReleaseNative();
			}
		}

		/// <summary>
		/// Release managed and unmanaged resources
		/// </summary>
		public void Dispose()
		{
			// Release managed and unmanaged resources
			Dispose(true);
			// Prevent GC from running the finalizer
			GC.SuppressFinalize(this);
		}
	}
}

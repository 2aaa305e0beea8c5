using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data;
using System.Data.SqlTypes;


using System.IO;

using System.Security.Cryptography;

namespace SCTL
    {
    public class PasswordGenerator
    {
        private string m_strDictionaryPath;
        private List<string> m_lstDictionary;
        private int m_iMinLength;
        private int m_iMaxLength;
        private bool m_bAddNumber;

        public PasswordGenerator(string strDictionaryPath, int iMinLength, int iMaxLength, bool bAddNumber)
        {
            string strWord = null;
            HashSet<string> hsDictionary = null;

            int iCounter = 0;

            StreamReader srReader = null;

            m_strDictionaryPath = strDictionaryPath;
            m_iMinLength = iMinLength;
            m_iMaxLength = iMaxLength;
            m_bAddNumber = bAddNumber;

            hsDictionary = new HashSet<string>();
            m_lstDictionary = new List<string>();
            strWord = null;

            iCounter = 0;

            srReader = new StreamReader(m_strDictionaryPath);

            while ((strWord = srReader.ReadLine()) != null)
            {
                if (strWord.Length >= m_iMinLength)
                {
                    if (strWord.Length > m_iMaxLength)
                    {
                        hsDictionary.Add(strWord.Substring(0, m_iMaxLength));
                    }
                    else
                    {
                        hsDictionary.Add(strWord);
                    }

                    ++iCounter;
                }
            }

            srReader.Close();

            Console.WriteLine("\nThere were {0} lines.", iCounter);

            foreach (string strWord1 in hsDictionary)
            {
                m_lstDictionary.Add(strWord1);
            }
        }

        public string GenerateDictionaryPassword(string strName)
        {
            string strResult = null;
            string strMD5 = null;

            int i;
            UInt32 uint32_1;
            UInt16[] rgu16 = null;

            UInt32 uint32_2;
            UInt32 uint32_3;

            if (strName.Length < 5)
            {
                strResult = "Invalid name length: " + strName.Length;
            }
            else if (m_iMinLength < 5 || m_iMaxLength < m_iMinLength)
            {
                strResult = "Invalid password length: " + m_iMinLength;
            }
            else if (m_lstDictionary.Count < 1000)
            {
                strResult = "Invalid dictionary length: " + m_lstDictionary.Count;
            }
            else
            {
                strMD5 = CalculateMD5Hash(strName);
                uint32_1 = 0;

                rgu16 = new UInt16[8];
                for (i = 0; i < rgu16.Length; ++i)
                {
                    rgu16[i] = Convert.ToUInt16(strMD5.Substring(i * 4, 4), 16);

                    if (i == 0)
                    {
                        uint32_1 = rgu16[i];
                    }
                    else
                    {
                        uint32_1 = uint32_1 ^ rgu16[i];
                    }
                }

                uint32_2 = 0xFFFFF;
                while (uint32_2 >= m_lstDictionary.Count)
                {
                    uint32_2 = uint32_2 >> 1;
                }

                uint32_3 = (uint32_2 & 0xF0000);
                if (uint32_3 > 0)
                {
                    uint32_3 = uint32_3 >> 16;
                    uint32_1 = uint32_1 | (((UInt32)rgu16[7] & uint32_3) << 16);
                }

                uint32_1 = uint32_1 & uint32_2;
                strResult = m_lstDictionary[(int)uint32_1];
                strResult = Char.ToUpper(strResult[0]) + strResult.Substring(1);       // capitalize the first letter

                if (m_bAddNumber)
                {
                    uint32_3 = (UInt32)(0xF000 & rgu16[7]);

                    uint32_3 = uint32_3 >> 12;

                    strResult += uint32_3.ToString();
                }
            }

            return strResult;
        }

        private string CalculateMD5Hash(string strInput)
        {
            int i;
            byte[] rgbyData = null;     // ASCII bytes
            byte[] rgbyHash = null;     // MD5 hash

            StringBuilder sbHash = null;

            MD5 md5State = null;

            md5State = MD5.Create();

            rgbyData = Encoding.ASCII.GetBytes(strInput);
            rgbyHash = md5State.ComputeHash(rgbyData);

            sbHash = new StringBuilder();

            for (i = 0; i < rgbyHash.Length; ++i)
            {
                sbHash.Append(rgbyHash[i].ToString("x2"));
            }

            return sbHash.ToString();
        }
    }

    public partial class PasswordSctl : iSCTL
    {
        PasswordGenerator m_ptPwGen;

        public PasswordSctl(string ConfigFile) : base (ConfigFile)
        {
            bool Success = false;
            try
            {
                m_ptPwGen = null;

                Success = true;
            }
            finally
            {
                if (!Success) base.Dispose(true);
            }
        }
        private void AnyModuleMethod()
        { vDebug();}

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                try
                {
                    AnyModuleMethod();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    vDebug();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}

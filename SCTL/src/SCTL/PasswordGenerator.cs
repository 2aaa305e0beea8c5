/*
 * Turns a name into a repeatable dictionary password. The constructor reads a word file once,
 * skips words shorter than the minimum, cuts longer ones to the maximum length and drops
 * duplicates. GenerateDictionaryPassword then hashes the name with MD5, folds the hash into a word
 * index, picks that word, capitalizes it and can add a number. If the name, length limits or
 * dictionary size fail a check, it returns a message string instead of throwing. PasswordSctl
 * keeps a generator field and passes disposal on to its base.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace SCTL
{
    public class PasswordGenerator
    {
        private string m_strDictionaryPath;
        /// <summary>
        /// Holds the distinct words in the order the HashSet enumerates them; the hashed index
        /// selects from this list.
        /// </summary>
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

            srReader = new StreamReader(m_strDictionaryPath);

            // Cutting words to the maximum length can make two of them equal, for example
            // "elephants" and "elephant" with a maximum of 5, and the set keeps only one.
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

                    // Counts the lines that were kept before duplicates were removed, so the
                    // printed number can be larger than the list size.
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
            UInt32 uiWordIndex;
            UInt16[] rgu16HashWords = null;

            UInt32 uiIndexMask;
            UInt32 uiNibble;

            // The checks run in order, and only the first one that fails sets the returned
            // message.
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
                uiWordIndex = 0;

                rgu16HashWords = new UInt16[8];
                // The 32 hex characters become eight 16-bit words, which are XORed together, so
                // the index fits in 16 bits before masking.
                for (i = 0; i < rgu16HashWords.Length; ++i)
                {
                    rgu16HashWords[i] = Convert.ToUInt16(strMD5.Substring(i * 4, 4), 16);

                    if (i == 0)
                    {
                        uiWordIndex = rgu16HashWords[i];
                    }
                    else
                    {
                        uiWordIndex = uiWordIndex ^ rgu16HashWords[i];
                    }
                }

                // Shifts the mask down to the largest 2^k-1 below Count; for 3000 words, 0xFFF is
                // 4095, which is too big, so 0x7FF (2047) is used and only the first 2048 words
                // can be chosen.
                uiIndexMask = 0xFFFFF;
                while (uiIndexMask >= m_lstDictionary.Count)
                {
                    uiIndexMask = uiIndexMask >> 1;
                }

                // Only when the list has more than 65536 words does the mask go past 16 bits;
                // those extra index bits are then taken from the last hash word, for example mask
                // 0x1FFFF copies its bit 0 into bit 16.
                uiNibble = (uiIndexMask & 0xF0000);
                if (uiNibble > 0)
                {
                    uiNibble = uiNibble >> 16;
                    uiWordIndex = uiWordIndex | ((rgu16HashWords[7] & uiNibble) << 16);
                }

                uiWordIndex = uiWordIndex & uiIndexMask;
                strResult = m_lstDictionary[(int)uiWordIndex];
                strResult = Char.ToUpper(strResult[0]) + strResult.Substring(1);       // capitalize the first letter

                if (m_bAddNumber)
                {
                    // The top four bits of the last hash word give a number from 0 to 15, so one
                    // or two digits are added.
                    uiNibble = (UInt32)(0xF000 & rgu16HashWords[7]);

                    uiNibble = uiNibble >> 12;

                    strResult += uiNibble.ToString();
                }
            }

            return strResult;
        }

        /// <summary>
        /// Returns the MD5 of the ASCII bytes as 32 lowercase hex characters; characters outside
        /// ASCII are encoded as '?' first.
        /// </summary>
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

        /// <summary>
        /// The generator field stays null; if the body throws before Success is set, the finally
        /// block disposes the base object.
        /// </summary>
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
        private void LogConfiguration()
        { vDebug();}

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                try
                {
                    LogConfiguration();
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

/*
 * Keeps the file as a list of raw lines, loaded once in the constructor, and answers every lookup
 * by scanning that list through FindKey. WriteValue edits the list in place, either replacing a
 * key's line or inserting one into its section, and then rewrites the whole file. Comments and the
 * layout of untouched lines therefore survive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Utilities
{
    /// <summary>
    /// Reads and writes an INI file: [sections] of key=value lines, both names case-insensitive,
    /// lines starting with ';' are comments. A missing file reads as empty and is created on the
    /// first write.
    /// </summary>
    public class IniFile
    {
        private readonly string m_strFilePath;
        private readonly List<string> m_lstLines = new List<string>();

        public IniFile(string strFilePath)
        {
            m_strFilePath = strFilePath;
            if (File.Exists(strFilePath))
                m_lstLines.AddRange(File.ReadAllLines(strFilePath));
        }

        public string GetString(string strSection, string strKey, string strDefault)
        {
            int iLine = FindKey(strSection, strKey);
            if (iLine < 0)
                return strDefault;
            string strLine = m_lstLines[iLine];
            // The text after the first '=' is the value, trimmed: "Path = a=b" gives "a=b".
            return strLine.Substring(strLine.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Decimal, negative or 0x-hex; hex beyond 0x7FFFFFFF wraps to a negative number.
        /// </summary>
        public int GetInt32(string strSection, string strKey, int iDefault)
        {
            string strValue = GetString(strSection, strKey, "");
            int iValue;
            uint uiValue;
            // A 0x text that fails the hex parse falls through to the decimal parse, which fails
            // as well and returns iDefault. A missing key arrives as empty text and also gives
            // iDefault.
            if (strValue.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                && uint.TryParse(strValue.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uiValue))
                return unchecked((int)uiValue);
            // Only a leading sign is allowed, so "-5" gives -5 while "1,000" gives iDefault.
            return int.TryParse(strValue, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out iValue) ? iValue : iDefault;
        }

        public void WriteValue(string strSection, string strKey, int iValue)
        {
            WriteValue(strSection, strKey, iValue.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteValue(string strSection, string strKey, string strValue)
        {
            int iLine = FindKey(strSection, strKey);
            if (iLine >= 0)
            {
                // The rewritten line drops any spacing the old line had around '='.
                m_lstLines[iLine] = strKey + "=" + strValue;
            }
            else
            {
                int iSection = m_lstLines.FindIndex(l => IsSection(l, strSection));
                if (iSection < 0)
                {
                    m_lstLines.Add("[" + strSection + "]");
                    iSection = m_lstLines.Count - 1;
                }
                // The new key goes after the section's last non-blank line. For "[A]", "x=1", "",
                // "[B]" the scan stops at "[B]" and steps back over the blank, so "y=2" lands
                // right after "x=1".
                int iEnd = iSection + 1;
                while (iEnd < m_lstLines.Count && !m_lstLines[iEnd].TrimStart().StartsWith("["))
                    iEnd++;
                while (iEnd > iSection + 1 && m_lstLines[iEnd - 1].Trim().Length == 0)
                    iEnd--;
                m_lstLines.Insert(iEnd, strKey + "=" + strValue);
            }
            try
            {
                // Each write saves every line, not just the changed one.
                File.WriteAllLines(m_strFilePath, m_lstLines);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // The value stays readable for this session.
            }
        }

        /// <summary>
        /// Expands %NAME% references to environment variables; other text stays as it is.
        /// </summary>
        public string ReplaceEnvironmentVars(string strText)
        {
            return Environment.ExpandEnvironmentVariables(strText ?? "");
        }

        private static bool IsSection(string strLine, string strSection)
        {
            return strLine.Trim().Equals("[" + strSection + "]", StringComparison.OrdinalIgnoreCase);
        }

        private int FindKey(string strSection, string strKey)
        {
            bool bInSection = false;
            for (int iLine = 0; iLine < m_lstLines.Count; iLine++)
            {
                string strLine = m_lstLines[iLine].Trim();
                int iEqual = strLine.IndexOf('=');
                // A section header switches matching on or off, so keys before the first header
                // never match. Lines starting with ';' are skipped, and so are lines with no name
                // before '='.
                if (strLine.StartsWith("["))
                    bInSection = IsSection(strLine, strSection);
                else if (bInSection && iEqual > 0 && !strLine.StartsWith(";")
                    && strLine.Substring(0, iEqual).Trim().Equals(strKey, StringComparison.OrdinalIgnoreCase))
                    return iLine;
            }
            return -1;
        }
    }
}

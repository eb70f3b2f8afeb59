/*
 * Static bridge to valrarix.ErrorTexts. It tests a code against TRS_RTCM_WAIT_SYS, fetches the
 * text of a code with or without an insert, and sets the language that later lookups use.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace CoreNET
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Matches native interface")]
    public class ErrorMsg
    {
        #region Member functions
        [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Matches native interface")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsError_TRS_RTCM_WAIT_SYS(uint errCode)
        {
            return (valrarix.ErrorTexts.TRS_RTCM_WAIT_SYS == errCode);
        }

        /// <summary>
        /// The text of an error code in the current language.
        /// </summary>
        public static string GetErrorText(uint errCode)
        {
            // Passes null as the insert, making this the no-insert form of the two-argument
            // overload.
            return valrarix.ErrorTexts.Get(errCode, null);
        }

        /// <summary>
        /// The text of an error code in the current language, with insert (e.g. a file path) put in.
        /// </summary>
        public static string GetErrorText(uint errCode, string insert)
        {
            return valrarix.ErrorTexts.Get(errCode, insert);
        }

        private static void SetMsgLang(valrarix.LangEnums.Languages lang)
        {
            valrarix.ErrorTexts.Language = lang;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Write-only; the current language cannot be read back through this class.
        /// </summary>
        public static Languages Language
        {
            set
            {
                // Stays 0 for any Languages value other than German or English, and 0 is then
                // passed on as the language.
                valrarix.LangEnums.Languages lang = 0;
                if (Languages.German == value)
                {
                    lang = valrarix.LangEnums.Languages.Lang_GER;
                }
                else if (Languages.English == value)
                {
                    lang = valrarix.LangEnums.Languages.Lang_GBR;
                }
                SetMsgLang(lang);
            }
        }
        #endregion
    }
}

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
            return (0xC1031012u == errCode);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Write-only. German and English map to their native language codes.
        /// </summary>
        public static Languages Language
        {
            set
            {
                valrarix.LangEnums.Languages lang = 0;
                if (Languages.German == value)
                {
                    lang = valrarix.LangEnums.Languages.Lang_GER;
                }
                else if (Languages.English == value)
                {
                    lang = valrarix.LangEnums.Languages.Lang_GBR;
                }
                // Sets the language used for native message texts.
                SetMsgLang(lang);
            }
        }
        #endregion
    }
}

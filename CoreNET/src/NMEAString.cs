/*
 * Base wrapper for a native NMEA sentence; the GGA and GSV wrappers pass their own pointer types
 * in as CNMEAString*. Each property checks HasValidPtr, reads one native value, and otherwise
 * returns null, false, 0 or NMEASources.User. ErrorText chains ErrorCode through
 * ErrorMsg.GetErrorText, so it follows the language set on ErrorMsg. IsTypeSetInMask is static and
 * maps the managed NMEATypes value to the native enum before calling the native test.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using valrarix;

namespace CoreNET
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Matches native interface")]
    public class NMEAString : NativeNmeaStringBase
    {
        #region Construction
        [System.CLSCompliant(false)]
        internal unsafe NMEAString(CNMEAString* pNative)
            : base(pNative, true, false)
        { }
        #endregion

        #region Properties
        public unsafe bool IsValid
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                if (HasValidPtr())
                {
                    return CNMEAString_IsValid(GetNativePtr());
                }
                else
                {
                    return false;
                }
            }
        }

        public unsafe string TypeName
        {
            get
            {
                if (HasValidPtr())
                {
                    return new string(CNMEAString_TypeName(GetNativePtr()));
                }
                else
                {
                    return null;
                }
            }
        }

        public unsafe string TalkerId
        {
            get
            {
                if (HasValidPtr())
                {
                    return new string(CNMEAString_TalkerId(GetNativePtr()));
                }
                else
                {
                    return null;
                }
            }
        }

        [CLSCompliant(false)]
        public unsafe NMEASources NMEASource
        {
            get
            {
                if (HasValidPtr())
                {
                    return (NMEASources)CNMEAString_NMEASource(GetNativePtr());
                }
                else
                {
                    // User is the fallback without a native object, so it cannot be told apart
                    // from a sentence whose real source is User.
                    return NMEASources.User;
                }
            }
        }

        public unsafe byte CheckSum
        {
            get
            {
                if (HasValidPtr())
                {
                    // Narrowed to byte, the width of an NMEA checksum.
                    return (byte)CNMEAString_CheckSum(GetNativePtr());
                }
                else
                {
                    return 0;
                }
            }
        }

        public unsafe uint ErrorCode
        {
            get
            {
                if (HasValidPtr())
                {
                    return CNMEAString_ErrorCode(GetNativePtr());
                }
                else
                {
                    // 0 without a native object; ErrorText then looks up the text of code 0.
                    return 0;
                }
            }
        }

        public string ErrorText
        {
            get
            {
                // Looked up again on each read, so a change of ErrorMsg.Language shows on the next
                // read.
                return ErrorMsg.GetErrorText(this.ErrorCode);
            }
        }
        #endregion

        #region Member functions
        [return: MarshalAs(UnmanagedType.U1)]
        [CLSCompliant(false)]
        public static bool IsTypeSetInMask(NMEATypes nmeaType, uint nmeaMask)
        {
            // Stays 0 for any NMEATypes value without a case below, and 0 is then passed to the
            // native test as is.
            valrarix.NMEAEnums.Types native_type = 0;

            switch (nmeaType)
            {
                case NMEATypes.GGA:
                    native_type = valrarix.NMEAEnums.Types.NT_GGA;
                    break;
                case NMEATypes.GSA:
                    native_type = valrarix.NMEAEnums.Types.NT_GSA;
                    break;
                case NMEATypes.GSV:
                    native_type = valrarix.NMEAEnums.Types.NT_GSV;
                    break;
                case NMEATypes.RMC:
                    native_type = valrarix.NMEAEnums.Types.NT_RMC;
                    break;
                case NMEATypes.VTG:
                    native_type = valrarix.NMEAEnums.Types.NT_VTG;
                    break;
                case NMEATypes.ZDA:
                    native_type = valrarix.NMEAEnums.Types.NT_ZDA;
                    break;
                case NMEATypes.HDT:
                    native_type = valrarix.NMEAEnums.Types.NT_HDT;
                    break;
                case NMEATypes.PTNL:
                    native_type = valrarix.NMEAEnums.Types.NT_PTNL;
                    break;
                case NMEATypes.DPT:
                    native_type = valrarix.NMEAEnums.Types.NT_DPT;
                    break;
                case NMEATypes.GST:
                    native_type = valrarix.NMEAEnums.Types.NT_GST;
                    break;
            }

            // Only the type is translated; the mask is handed on unchanged.
            return NMEAString_IsTypeSetInMask(native_type, nmeaMask);
        }
        #endregion
    }
}

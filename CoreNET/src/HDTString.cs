/*
 * Wraps a native HDT sentence object and exposes its heading as a float. HasValidPtr is checked
 * before the base's native pointer is cast to CHDTString* for the native call.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CoreNET
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Matches native interface")]
    public class HDTString : NMEAString
    {
        #region Construction
        /// <summary>
        /// The pointer is upcast for the base constructor. Heading and GetNativeHDT cast it back,
        /// which assumes an HDT object.
        /// </summary>
        internal unsafe HDTString(valrarix.CHDTString* pNative)
            : base((valrarix.CNMEAString*)pNative)
        { }

        [System.CLSCompliant(false)]
        internal unsafe valrarix.CHDTString* GetNativeHDT()
        {
            return (valrarix.CHDTString*)GetNativePtr();
        }
        #endregion

        #region Properties
        public unsafe float Heading
        {
            get
            {
                if (HasValidPtr())
                {
                    // Heading reads 0 when there is no native object, which is also a valid
                    // heading.
                    return CHDTString_Heading((valrarix.CHDTString*)GetNativePtr());
                }
                else
                {
                    return 0.0F;
                }
            }
        }
        #endregion
    }
}

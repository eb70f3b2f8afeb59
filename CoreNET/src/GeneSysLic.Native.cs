using System;
using System.Security.Cryptography;

namespace CoreNET
{
    public partial class GeneSysLic
    {
        unsafe void ReleaseNative()
        {
            if (null != m_pRSA)
            {
                valrarix.Heap.Delete(m_pRSA);
                m_pRSA = null;
            }
        }
    }

    /// <summary>
    /// The RSA check of licence keys (Module1.tc, td, te). The public key is RSA with exponent
    /// 65537 and the 2048-bit modulus below. The modulus was not made from primes: it is the four
    /// SHA-512 digests of the ASCII text "CoreNET licence check: a public modulus that no one holds
    /// the factors of" followed by one byte 0, 1, 2, 3, joined, with the top and the lowest bit set.
    /// So no one holds its private key, and no licence key verifies against it.
    /// </summary>
    internal unsafe partial struct CGSSimpleRSA
    {
        private const string PublicModulus =
            "suV+s5GJTUodoTVBLOxevBvNrx7xc3gmNYUcrMSlhQJcN8aBQWTP92GrO3zgNZeFXqOCA3/564x9dtgxGF2AQon5Yt00ehTFFJVgguBaXXBc" +
            "jN2YqmoOIudU3ThsDtqJG19A/UgiPMuZtPBr4W/mdmlILWm+5iVSWdhAX9qX13a9rz3SCL+Sxb3tCR+GWQ4NxKxCV9mFrkp+SVVzzZp9ZCK8" +
            "/jYW/XyPNvd8DDQ0O8kA+OD7LuIUMtnhp3RS3BTo/vMgRr5hrcDwAAr8pOZTVwSmISsPjMBq+LkbcCmvSqzs9b0bWZt7AGHVF6I94JPjCk5Q" +
            "kcwWgqI3GT2hP9x6bw==";

        /// <summary>The key text is Base64; null if it is not, or empty.</summary>
        internal static byte[] DecodeKey(string keyText)
        {
            try
            {
                byte[] key = Convert.FromBase64String(keyText);
                return 0 == key.Length ? null : key;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// Verifies an RSA PKCS#1 v1.5 SHA-256 signature of data. key is the signature as an
        /// unsigned little-endian number (as tc passes it).
        /// </summary>
        internal static bool Verify(byte[] data, byte[] key)
        {
            byte[] modulus = Convert.FromBase64String(PublicModulus);
            int length = key.Length;
            while (0 < length && 0 == key[length - 1])
            {
                length--;
            }
            if (0 == length || length > modulus.Length)
            {
                return false;
            }
            byte[] signature = new byte[modulus.Length];
            for (int i = 0; i < length; i++)
            {
                signature[modulus.Length - 1 - i] = key[i];
            }
            using (RSA rsa = RSA.Create())
            {
                try
                {
                    rsa.ImportParameters(new RSAParameters { Modulus = modulus, Exponent = new byte[] { 1, 0, 1 } });
                    return rsa.VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                }
                catch (CryptographicException)
                {
                    return false;
                }
            }
        }
    }
}

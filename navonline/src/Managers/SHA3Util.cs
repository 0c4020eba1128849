/*
 * Computes a SHA3-512 digest of a string's ASCII bytes with BouncyCastle's Sha3Digest and returns
 * it as 128 upper-case hex characters, with BitConverter's dashes removed.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Digests;

namespace navonline.Managers
{
    public class SHA3Util
    {
        public static string calcsha3_512(string stringinput)
        {
            var digest = new Sha3Digest(512);
            byte[] calcsigbytes = Encoding.ASCII.GetBytes(stringinput);
            digest.BlockUpdate(calcsigbytes, 0, calcsigbytes.Length);
            var mdOut = new byte[digest.GetDigestSize()];
            digest.DoFinal(mdOut, 0);
            return BitConverter.ToString(mdOut).Replace("-", "").ToUpperInvariant();
        }
    }
}

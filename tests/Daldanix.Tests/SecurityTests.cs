/*
 * Checks the 3DES helpers: a round trip with the built-in key, a round trip with a key made from
 * the MD5 of a password, and the string overload. It also checks that decrypting with a different
 * key does not return the plaintext. A further test checks that GZip compression shrinks
 * repetitive data and restores it exactly.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using IMLibrary.Security;
using Xunit;

namespace Daldanix.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void TripleDesRoundTripsWithBuiltInAndUserKeysAndAWrongKeyFails()
        {
            byte[] data = Encoding.UTF8.GetBytes("<P.Auth AuthID=\"10001\" Password=\"secret\" />");
            Assert.Equal(data, Encryption.Decrypt3DES(Encryption.Encrypt3DES(data)));

            // MD5 yields 16 bytes, a key length that 3DES accepts.
            byte[] key = Hasher.GetMD5Bytes("secret");
            byte[] sealedData = Encryption.Encrypt3DES(data, key);
            Assert.NotEqual(data, sealedData);
            Assert.Equal(data, Encryption.Decrypt3DES(sealedData, key));
            Assert.Equal("password", Encryption.Decrypt3DES(Encryption.Encrypt3DES("password")));

            byte[] wrong = null;
            // With the wrong key, decryption may throw on bad padding or return other bytes.
            // Either way, wrong ends up unequal to data, so both outcomes pass.
            try { wrong = Encryption.Decrypt3DES(sealedData, Hasher.GetMD5Bytes("other")); }
            catch (CryptographicException) { }
            Assert.NotEqual(data, wrong);
        }

        [Fact]
        public void GZipRoundTrips()
        {
            // Two thousand repeated characters make the compressed form certain to be shorter, and
            // the multi-byte tail checks that non-ASCII bytes survive.
            byte[] data = Encoding.UTF8.GetBytes(new string('x', 2000) + "消息");
            byte[] packed = IMLibrary.GZip.Stream.Compress(data);
            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, IMLibrary.GZip.Stream.Decompress(packed));
        }
    }
}

/*
 * Checks the TV cipher wrapper and the Hash helper. The tests cover round trips under each tested
 * Provider, a null result for a wrong key or a cut ciphertext, how GetKey fits Versao to the
 * provider's key sizes, and Base64 digests from both GetHash overloads.
 */
using System;
using System.IO;
using Mirevel.BridelixTvPlus;
using Mirevel.Hash;
using Xunit;

namespace DralaRel.Tests
{
    public class MirevelTests
    {
        [Theory]
        [InlineData(Provider.Bridelix)]
        [InlineData(Provider.RC2)]
        [InlineData(Provider.DES)]
        [InlineData(Provider.TripleDES)]
        public void TV_encrypts_and_decrypts_a_text_round_trip(Provider provider)
        {
            // Separate instances encrypt and decrypt, so the key in Versao alone is enough to
            // decrypt.
            string cifrado = new TV(provider) { Versao = "chave" }.BridelixTV("http://canal/stream.m3u8");

            Assert.NotEqual("http://canal/stream.m3u8", cifrado);
            Assert.Equal("http://canal/stream.m3u8", new TV(provider) { Versao = "chave" }.Plus(cifrado));
        }

        [Fact]
        public void Plus_gives_null_for_the_wrong_key_or_a_cut_text()
        {
            string cifrado = new TV { Versao = "chave" }.BridelixTV("texto secreto");

            Assert.Null(new TV { Versao = "outra chave" }.Plus(cifrado));
            // The ciphertext is Base64. Keeping only its first 15 bytes and re-encoding them gives
            // a truncated input, and Plus must return null for it instead of throwing.
            Assert.Null(new TV { Versao = "chave" }.Plus(Convert.ToBase64String(Convert.FromBase64String(cifrado), 0, 15)));
        }

        [Theory]
        [InlineData(Provider.Bridelix, "abc", "abc*************")]
        [InlineData(Provider.Bridelix, "12345678901234567", "12345678901234567*******")]
        [InlineData(Provider.Bridelix, "1234567890123456789012345678901234567890", "12345678901234567890123456789012")]
        [InlineData(Provider.DES, "abc", "abc*****")]
        [InlineData(Provider.DES, "1234567890", "12345678")]
        public void GetKey_cuts_a_key_past_the_largest_size_and_pads_a_shorter_one_with_stars(Provider provider, string versao, string chave)
        {
            var tv = new TV(provider) { Versao = versao };

            Assert.Equal(chave.Length, tv.GetKey().Length);
            // GetKey also rewrites Versao to the adjusted key.
            Assert.Equal(chave, tv.Versao);
            // A padded or cut key still gives a working round trip.
            Assert.Equal("texto", new TV(provider) { Versao = versao }.Plus(new TV(provider) { Versao = versao }.BridelixTV("texto")));
        }

        [Theory]
        [InlineData(HashProvider.MD5, "900150983cd24fb0d6963f7d28e17f72")]
        [InlineData(HashProvider.SHA1, "a9993e364706816aba3e25717850c26c9cd0d89d")]
        [InlineData(HashProvider.SHA256, "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad")]
        [InlineData(HashProvider.SHA384, "cb00753f45a35e8bb5a03d699ac65007272c32ab0eded1631a8b605a43ff5bed8086072ba1e7cc2358baeca134c825a7")]
        [InlineData(HashProvider.SHA512, "ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f")]
        public void Hash_of_a_text_and_of_a_file_is_the_published_digest_in_base64(HashProvider provider, string digest)
        {
            // GetHash returns Base64, so the hex digest is converted to Base64 before comparing.
            string esperado = Convert.ToBase64String(Convert.FromHexString(digest));
            string arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, "abc");

            Assert.Equal(esperado, new Hash(provider).GetHash("abc"));
            // The stream overload must give the same digest as the string overload for the file's
            // three bytes.
            Assert.Equal(esperado, new Hash(provider).GetHash(File.OpenRead(arquivo)));
            File.Delete(arquivo);
        }
    }
}

/*
 * Computes a digest of a string or a file stream with one hash algorithm chosen at construction,
 * SHA-1 by default, and returns it as Base64 text. Each instance keeps that algorithm in a field
 * that every GetHash call reuses.
 */
using System.IO;

namespace Mirevel.Hash
{
    public enum HashProvider
    {
        SHA1,
        SHA256,
        SHA384,
        SHA512,
        MD5
    }

    public class Hash
    {

        private System.Security.Cryptography.HashAlgorithm _algorithm;

        public Hash()
        {
            _algorithm = new System.Security.Cryptography.SHA1Managed();
        }

        public Hash(HashProvider hashProvider)
        {
            switch (hashProvider)
            {
                case HashProvider.MD5:
                    _algorithm = new System.Security.Cryptography.MD5CryptoServiceProvider();
                    break;

                case HashProvider.SHA1:
                    _algorithm = new System.Security.Cryptography.SHA1Managed();
                    break;

                case HashProvider.SHA256:
                    _algorithm = new System.Security.Cryptography.SHA256Managed();
                    break;

                case HashProvider.SHA384:
                    _algorithm = new System.Security.Cryptography.SHA384Managed();
                    break;

                case HashProvider.SHA512:
                    _algorithm = new System.Security.Cryptography.SHA512Managed();
                    break;
            }
        }

        public string GetHash(string plainText)
        {
            // Each character outside ASCII becomes '?' before hashing, so strings that differ only
            // in such characters give the same hash.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(plainText);

            byte[] hashValue = _algorithm.ComputeHash(bytes);

            // A SHA-256 digest of 32 bytes becomes 44 Base64 characters.
            return System.Convert.ToBase64String(hashValue, 0, hashValue.Length);
        }

        public string GetHash(FileStream fileStream)
        {
            // Reads from the stream's current position to its end, then closes it, so the caller
            // can't reuse the stream afterwards.
            byte[] hashValue = _algorithm.ComputeHash(fileStream);

            fileStream.Close();

            return System.Convert.ToBase64String(hashValue, 0, hashValue.Length);
        }

    }
}

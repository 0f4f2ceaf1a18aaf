/*
 * Offers two encryption schemes plus hashing helpers. EncryptText and DecryptText derive a 32-byte
 * key with PBKDF2 over 1000 iterations from a passphrase and a random 32-byte salt, then use
 * AES-CBC with PKCS7 and a random 16-byte IV, producing base64 of salt, IV and ciphertext joined
 * together. EncryptData and DecryptData store an object as JSON under AES with zero padding, using
 * the caller's key and IV or else the machine-id key and a fixed IV. It also provides padding,
 * random-string, MD5 and SHA-512 helpers.
 */
using Avalonia.Controls;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using LorriNex.Core.Models;

namespace LorriNex.Core.Functions
{
    public static class CryptoUtils
    {
        /// <summary>
        /// The machine id is fetched again on every access.
        /// </summary>
        private static byte[] CryptoKey => Encoding.UTF8.GetBytes(InteractionUtils.GetAesSafeMachineId());
        private static byte[] CryptoIv => Encoding.UTF8.GetBytes("IV_PLACEHOLDER16");
        private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private const int DerivationIterations = 1000;
        private const int SaltBytes = 32;
        private const int IvBytes = 16;

        public static string DecryptText(string cipherText, string passPhrase)
        {
            // Expects the layout EncryptText writes: 32 salt bytes, then 16 IV bytes, then the
            // ciphertext.
            var fullCipher = Convert.FromBase64String(cipherText);

            var salt = fullCipher.Take(SaltBytes).ToArray();
            var iv = fullCipher.Skip(SaltBytes).Take(IvBytes).ToArray();
            var cipher = fullCipher.Skip(SaltBytes + IvBytes)
                .Take(fullCipher.Length - SaltBytes - IvBytes).ToArray();

            using var keyDerivation = new Rfc2898DeriveBytes(passPhrase, salt, DerivationIterations);
            // SaltBytes doubles as the key length, so the key is 32 bytes and AES runs with a
            // 256-bit key.
            var key = keyDerivation.GetBytes(SaltBytes);

            using var aes = new AesCryptoServiceProvider
            {
                BlockSize = 128,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            };

            using var decryptor = aes.CreateDecryptor(key, iv);
            using var memoryStreamCipher = new MemoryStream(cipher);
            using var cryptoStream =
                new CryptoStream(memoryStreamCipher, decryptor, CryptoStreamMode.Read);
            // PKCS7 only ever adds bytes, so the ciphertext length bounds the plaintext, and
            // plainTextLength trims off the unused tail.
            var decipheredBytes = new byte[cipher.Length];
            var plainTextLength = cryptoStream.ReadAtLeast(decipheredBytes, decipheredBytes.Length, false);

            // End it
            memoryStreamCipher.Close();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(decipheredBytes, 0, plainTextLength);
        }

        public static string EncryptText(string plainText, string passPhrase)
        {
            var saltBytes = GenerateBitsOfRandomEntropy(SaltBytes);
            var ivBytes = GenerateBitsOfRandomEntropy(IvBytes);
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            using var keyDerivation = new Rfc2898DeriveBytes(passPhrase, saltBytes, DerivationIterations);
            var key = keyDerivation.GetBytes(SaltBytes);
            using var aes = new AesCryptoServiceProvider
            {
                BlockSize = 128,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.PKCS7
            };
            using var encryptor = aes.CreateEncryptor(key, ivBytes);
            using var memoryStream = new MemoryStream();
            using var cryptoStream =
                new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
            cryptoStream.FlushFinalBlock();
            // For example, 5 plaintext bytes fill one 16-byte block, giving 32 + 16 + 16 = 64
            // bytes before base64.
            var cipherTextBytes = saltBytes.Concat(ivBytes).ToArray().Concat(memoryStream.ToArray()).ToArray();
            memoryStream.Close();
            cryptoStream.Close();
            return Convert.ToBase64String(cipherTextBytes);
        }

        private static byte[] GenerateBitsOfRandomEntropy(int byteCount)
        {
            var bits = new byte[byteCount];

            using var rng = new RNGCryptoServiceProvider();
            rng.GetBytes(bits);

            return bits;
        }

        public static string PadStringMod(string str, int mod)
        {
            // Appends mod minus length mod mod, plus 16 spaces; for example, length 20 with mod 16
            // gains 12 + 16 = 28 spaces to reach 48, and length 32 gains 32, so at least 17 spaces
            // are always added.
            for (int i = 0, count = (mod - (str.Length % mod)) + IvBytes; i < count; i++, str += " ")
            {
            }

            return str;
        }

        public static byte[] EncryptData<T>(T obj, byte[] key = null, byte[] iv = null)
        {
            using var aes = Aes.Create();
            if (aes == null) return new byte[0];
            aes.Padding = PaddingMode.Zeros;
            aes.Key = key ?? CryptoKey;
            aes.IV = iv ?? CryptoIv;
            var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
            using var resultStream = new MemoryStream();
            {
                // The stream is disposed at the end of this block, which writes the final block
                // before ToArray reads resultStream.
                using var aesStream = new CryptoStream(resultStream, encrypt, CryptoStreamMode.Write);
                var serialized = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(obj));
                aesStream.Write(serialized, 0, serialized.Length);
            }

            return resultStream.ToArray();
        }

        public static T DecryptData<T>(byte[] data, byte[] key = null, byte[] iv = null)
        {
            using var aes = Aes.Create();
            if (aes == null) return default;
            aes.Padding = PaddingMode.Zeros;
            aes.Key = key ?? CryptoKey;
            aes.IV = iv ?? CryptoIv;
            var decrypt = aes.CreateDecryptor(aes.Key, aes.IV);

            using var resultStream = new MemoryStream(data);
            using var aesStream = new CryptoStream(resultStream, decrypt, CryptoStreamMode.Read);
            using var reader = new StreamReader(aesStream, Encoding.UTF8);
            // Zero padding leaves trailing NUL characters after decryption, which are stripped
            // before parsing.
            return JsonConvert.DeserializeObject<T>(reader.ReadToEnd().TrimEnd('\0'));
        }

        public static string RandomString(int length)
        {
            // Each character is drawn independently from the 62-character alphabet using the
            // cryptographic generator.
            return new string(Enumerable.Range(1, length).Select(_ => Chars[RandomNumberGenerator.GetInt32(Chars.Length)]).ToArray());
        }

        public static string CreateMD5(string input)
        {
            using var md5 = MD5.Create();
            // ASCII encoding turns every non-ASCII character into '?' before hashing; the result
            // is 32 uppercase hex digits.
            var inputBytes = Encoding.ASCII.GetBytes(input);
            var hashBytes = md5.ComputeHash(inputBytes);

            var sb = new StringBuilder();
            foreach (var hashByte in hashBytes)
            {
                sb.Append(hashByte.ToString("X2"));
            }

            return sb.ToString();
        }

        public static string ComputeSha512(string filename)
        {
            using var sha512 = SHA512.Create();
            using var fileStream = File.OpenRead(filename);
            // Hashes the whole file as a stream and returns 128 lowercase hex digits.
            return sha512.ComputeHash(fileStream).ToHashString();
        }

        private static string ToHashString(this System.Collections.Generic.IEnumerable<byte> bytes) => bytes.Aggregate("", (current, b) => current + b.ToString("x2"));
    }
}

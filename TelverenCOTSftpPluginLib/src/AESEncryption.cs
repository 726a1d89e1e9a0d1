/*
 * Encrypts and decrypts strings with a Rijndael cipher using 256-bit blocks and a 256-bit key that
 * PBKDF2 derives from a password plus optional extra key bytes, with the IV as salt. The output is
 * Base64 text. Decrypting needs the same password, extra bytes and IV, and the IV property exposes
 * the IV when one was generated. The encryptor and decryptor are reused once created and are
 * released in Dispose.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Telveren.COT.SftpPluginLib
{
    public class AESEncryption : IDisposable
    {

        private readonly RijndaelManaged _rijndaelManaged;
        private ICryptoTransform _encryptor;
        private ICryptoTransform _decryptor;

        public byte[] IV => _rijndaelManaged.IV;

        public AESEncryption(string userPassword, byte[] addedKeyInfo, byte[] iv)
        {
            _rijndaelManaged = GetManagedAes(userPassword, addedKeyInfo, iv);
        }

        public string Encrypt(string material)
        {
            // The encryptor is created on first use, so an instance used only for decryption never
            // builds one, and the same transform serves every later call.
            if (_encryptor == null)
            {
                _encryptor = _rijndaelManaged.CreateEncryptor();
            }

            using (var memStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memStream, _encryptor, CryptoStreamMode.Write))
                using (var streamWriter = new StreamWriter(cryptoStream))
                {
                    streamWriter.Write(material);
                }

                // The writer and crypto stream are closed first so the final padded block is
                // flushed into memStream. ToArray still works on the closed MemoryStream.
                return Convert.ToBase64String(memStream.ToArray()); //transform to Base64
            }
        }

        public string Decrypt(string b64Cipher)
        {
            if (_decryptor == null)
            {
                _decryptor = _rijndaelManaged.CreateDecryptor();
            }
            using (var memStream = new MemoryStream(Convert.FromBase64String(b64Cipher))) // b64Cipher from Base64
            using (var cryptoStream = new CryptoStream(memStream, _decryptor, CryptoStreamMode.Read))
            using (var streamReader = new StreamReader(cryptoStream))
            {
                return (streamReader.ReadToEnd());
            }
        }

        static RijndaelManaged GetManagedAes(string userPassword, byte[] addedKeyInfo, byte[] iv)
        {
            var managedAes = new RijndaelManaged
            {
                BlockSize = 256,
                KeySize = 256
            };

            // With a 256-bit block size, a supplied IV must be 32 bytes or the setter throws. A
            // null or empty IV is replaced by a random one, which then also salts the key.
            if ((iv == null) || (iv.Length == 0))
            {
                managedAes.GenerateIV();
                iv = managedAes.IV;
            }
            else
            {
                managedAes.IV = iv;
            }

            var rfc2898DeriveBytes = new Rfc2898DeriveBytes(userPassword + (addedKeyInfo != null ? Convert.ToBase64String(addedKeyInfo) : ""), iv);
            managedAes.Key = rfc2898DeriveBytes.GetBytes(managedAes.KeySize / 8);
            return managedAes;
        }

        #region IDisposable Support

        public void Dispose()
        {
            _encryptor?.Dispose();
            _decryptor?.Dispose();
            _rijndaelManaged.Dispose();
        }
        #endregion

    }
}

using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

/// <summary>
/// Provides method for encryption and decryption of text using the Data Encryption Standard implemented by <see cref="System.Security.Cryptography.DESCryptoServiceProvider"/> in combination with Password based key derivation functions <see cref="System.Security.Cryptography.Rfc2898DeriveBytes"/>.
/// </summary>
public class DESEncryption : IEncryption
{
    /// <summary>
    /// Specifies the number of iterations used to generate the secret key.
    /// </summary>
    private const int Iterations = 128;

    /// <summary>
    /// Initializes a new instance of the <see cref="DESEncryption"/> class.
    /// </summary>
    public DESEncryption()
    {
    }

    /// <summary>
    /// Encrypts the specified plain text using the specified password.
    /// </summary>
    /// <param name="plainText">The plain text to encrypt.</param>
    /// <param name="password">The password used as the encryption base.</param>
    /// <returns>The encrypted text.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="plainText" /> or <paramref name="password" /> is <c>null</c> or is empty.
    /// </exception>
    public string Encrypt(string plainText, string password)
    {
        // Empty plain text is accepted; only null is rejected.
        if (plainText == null)
        {
            throw new ArgumentNullException("plainText");
        }

        if (string.IsNullOrEmpty (password))
        {
            throw new ArgumentNullException("password");
        }

        // The provider's random IV also serves as the PBKDF2 salt, so every call derives a new key
        // and the same text encrypts differently each time.
        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        cryptoProvider.GenerateIV();
        Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(password, cryptoProvider.IV, Iterations);
        // DES takes an 8-byte key; TryDecrypt must derive the same 8 bytes with the same iteration
        // count.
        byte[] key = rfc2898DeriveBytes.GetBytes(8);

        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(key, cryptoProvider.IV), CryptoStreamMode.Write))
            {
                // This goes to the underlying stream before any cipher text, so the output is the
                // 8-byte IV followed by the cipher text. TryDecrypt reads it back in that order.
                memoryStream.Write(cryptoProvider.IV, 0, cryptoProvider.IV.Length);

                byte[] cypherBytes = Encoding.UTF8.GetBytes(plainText);
                cryptoStream.Write(cypherBytes, 0, cypherBytes.Length);
                // This writes the padded last block, so ToArray must come after it. For example,
                // empty text gives 8 IV bytes plus one 8-byte pad block, which is 16 bytes or 24
                // Base64 characters.
                cryptoStream.FlushFinalBlock();

                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }
    }

    /// <summary>
    /// Tries to decrypt the specified cipher text using the specified password.
    /// </summary>
    /// <param name="cipherText">The cipher text to decrypt.</param>
    /// <param name="password">The password.</param>
    /// <param name="plainText">The plain text resulting from the decryption.</param>
    /// <returns><c>true</c> if no error occurred <c>false</c> otherwise.</returns>
    public bool TryDecrypt(string cipherText, string password, out string plainText)
    {
        // Empty input returns false with an empty result and never throws.
        if (string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password))
        {
            plainText = string.Empty;
            return false;
        }

        try
        {
            byte[] data = Convert.FromBase64String(cipherText);
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
                byte[] iv = new byte[8];
                // This reads the IV prefix and leaves the stream at the first cipher byte, which
                // is where the decryptor must start.
                memoryStream.Read(iv, 0, iv.Length);

                Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(password, iv, Iterations);
                byte[] key = rfc2898DeriveBytes.GetBytes(8);

                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    using (StreamReader streamReader = new StreamReader(cryptoStream))
                    {
                        // StreamReader reads UTF-8 by default, which matches the encoding used in
                        // Encrypt.
                        plainText = streamReader.ReadToEnd();
                        return true;
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // Bad Base64, short data and padding failures all end here. The result is false with
            // empty text.
            Console.WriteLine(exception);
            plainText = string.Empty;
            return false;
        }
    }
}

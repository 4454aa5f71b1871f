using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Provides methods to save data securely encrypted in <see cref="PlayerPrefs"/>.
/// </summary>
public static class SecurePlayerPrefs
{
    /// <summary>
    /// Sets the value of the preference identified by key.
    /// </summary>
    /// <param name="key">The key used for the preference.</param>
    /// <param name="value">The value to set as string.</param>
    /// <param name="password">The password used to encrypt the value.</param>
    public static void SetString(string key, string value, string password)
    {
        DESEncryption encryption = new DESEncryption();

        // Entries are stored under the uppercase hex MD5 of the key, so the same key always finds
        // the same entry and the plain key is never stored.
        string hashedKey = GenerateMD5(key);

        // Encrypt throws for a null value or an empty password.
        string encryptedValue = encryption.Encrypt(value, password);
        PlayerPrefs.SetString(hashedKey, encryptedValue);
    }

    /// <summary>
    /// Returns the value corresponding to key in the preference file if it exists.
    /// </summary>
    /// <param name="key">The preference key.</param>
    /// <param name="password">The password used to encrypt the value.</param>
    /// <returns>The decrypted string.</returns>
    public static string GetString(string key, string password)
    {
        string hashedKey = GenerateMD5(key);

        if (PlayerPrefs.HasKey(hashedKey))
        {
            DESEncryption encryption = new DESEncryption();

            string encrypted = PlayerPrefs.GetString(hashedKey);

            string value;
            // A failed decryption yields an empty string, the same result as a missing key, so
            // callers cannot tell the two apart.
            encryption.TryDecrypt(encrypted, password, out value);

            return value;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Returns the value corresponding to key in the preference file if it exists; otherwise the specified default value is returned.
    /// </summary>
    /// <param name="key">The preference key.</param>
    /// <param name="defaultValue">The default value.</param>
    /// <param name="password">The password used to encrypt the value.</param>
    /// <returns>The decrypted string.</returns>
    public static string GetString(string key, string defaultValue, string password)
    {
        // A value that exists but will not decrypt returns an empty string, not defaultValue.
        if (HasKey(key))
        {
            return GetString(key, password);
        }

        return defaultValue;
    }

    /// <summary>
    /// Returns <c>true</c> if key exists in the preferences; otherwise returns <c>false</c>.
    /// </summary>
    /// <param name="key">The preference key.</param>
    /// <returns><c>true</c> if key exists in the preferences; otherwise returns <c>false</c>.</returns>
    public static bool HasKey(string key)
    {
        string hashedKey = GenerateMD5(key);
        return PlayerPrefs.HasKey(hashedKey);
    }

    /// <summary>
    /// Generates a MD5 hash of the specified text.
    /// </summary>
    /// <param name="text">The input text.</param>
    /// <returns>The md5 hashed input.</returns>
    private static string GenerateMD5(string text)
    {
        MD5 md5 = MD5.Create();
        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(text);
        byte[] hash = md5.ComputeHash(inputBytes);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // X2 gives two uppercase hex digits per byte, so a 16-byte hash becomes 32 characters.
            // Changing this format would stop existing entries from being found.
            sb.Append(hash[i].ToString("X2"));
        }

        return sb.ToString();
    }
}

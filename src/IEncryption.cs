/// <summary>
/// Encrypts and decrypts text with a password; SecurePlayerPrefs stores values through it.
/// </summary>
public interface IEncryption
{
    string Encrypt(string plainText, string password);

    bool TryDecrypt(string cipherText, string password, out string plainText);
}

using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-256-CBC text cipher shared with the game server. The key is the SHA-256 of the key text;
/// a random IV is put in front of the cipher bytes and the whole is sent as Base64.
/// </summary>
public static class DDAES256Cipher {
    private const int IvSize = 16;
    // Decrypting with a wrong key rarely passes the padding check; the bytes are then almost never
    // valid UTF-8, so this strict decoder makes that case throw too.
    private static readonly Encoding StrictUtf8 = new UTF8Encoding(false, true);

    public static string AES_encrypt(string plainText, string key) {
        using (Aes aes = CreateAes(key)) {
            byte[] iv = RandomNumberGenerator.GetBytes(IvSize);
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), iv, PaddingMode.PKCS7);

            byte[] result = new byte[IvSize + cipher.Length];
            Buffer.BlockCopy(iv, 0, result, 0, IvSize);
            Buffer.BlockCopy(cipher, 0, result, IvSize, cipher.Length);
            return Convert.ToBase64String(result);
        }
    }

    /// <summary>
    /// Throws on text that is not Base64, too short, or not made with the same key (callers catch).
    /// </summary>
    public static string AES_decrypt(string cipherText, string key) {
        byte[] data = Convert.FromBase64String(cipherText);
        if (data.Length < IvSize * 2 || data.Length % IvSize != 0) {
            throw new CryptographicException("The cipher text has a wrong length.");
        }

        using (Aes aes = CreateAes(key)) {
            byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(data, IvSize, data.Length - IvSize),
                                          new ReadOnlySpan<byte>(data, 0, IvSize), PaddingMode.PKCS7);
            return StrictUtf8.GetString(plain);
        }
    }

    private static Aes CreateAes(string key) {
        Aes aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
        return aes;
    }
}

using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts the save files' text with AES (CBC, PKCS7). The AES key is the SHA-256 of the key
/// text FileManager passes; each result is Base64 of a fresh random IV followed by the cipher text.
/// </summary>
public static class Encryptor
{
    const int IV_SIZE = 16;

    public static string Encrypt(string i_PlainText, string i_Key)
    {
        using (Aes aes = CreateAes(i_Key))
        {
            aes.GenerateIV();
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(aes.IV, 0, IV_SIZE);
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(i_PlainText);
                    cs.Write(plain, 0, plain.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }

    /// <summary>
    /// Throws CryptographicException when the text was written with another key.
    /// </summary>
    public static string Decrypt(string i_CipherText, string i_Key)
    {
        byte[] data = Convert.FromBase64String(i_CipherText);
        using (Aes aes = CreateAes(i_Key))
        {
            byte[] iv = new byte[IV_SIZE];
            Buffer.BlockCopy(data, 0, iv, 0, IV_SIZE);
            aes.IV = iv;
            using (ICryptoTransform dec = aes.CreateDecryptor())
            {
                byte[] plain = dec.TransformFinalBlock(data, IV_SIZE, data.Length - IV_SIZE);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }

    static Aes CreateAes(string i_Key)
    {
        Aes aes = Aes.Create();
        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        using (SHA256 sha = SHA256.Create())
        {
            aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(i_Key));
        }
        return aes;
    }
}

/*
 * Saves and loads one object per file under the persistent data path: Write serializes to XML,
 * passes it through Encryptor with the combined key and writes the text; Read reverses these
 * steps.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

public static class FileManager
{
    private static string clientKey = "CLIENT_KEY_PLACEHOLDER",
                          serverKey = "SERVER_KEY_PLACEHOLDER";

    private static string key {
        get {
            return clientKey+serverKey;
        }
    }

    /// <summary>
    /// A missing file is not an error: data stays default(T), null for reference types.
    /// </summary>
    public static void Read<T>(string fileName, out T data) {
        if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");
        string path = Application.persistentDataPath + "/" + fileName;
        data = default(T);
        if (File.Exists(path))
        {
            //  暗号化された文字列
            string encrypt = File.ReadAllText(path);
            //  復号された文字列
            string decrypt = Encryptor.Decrypt(encrypt, key);
            //  読み込んだデータをオブジェクト型に変更
            SerializerData.Deserialize(decrypt, out data);
        }
    }

    /// <summary>
    /// An existing file is overwritten; a null or empty name throws before anything is written.
    /// </summary>
    public static void Write<T>(string fileName, T data) {
        if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");

        string path = Application.persistentDataPath + "/" + fileName;
        //  オブジェクトをXMLに変換
        string serializer = SerializerData.Serialize(data);
        //  XMLを暗号化
        string encrypt = Encryptor.Encrypt(serializer, key);
        //  暗号化されたXMLを書き込み
        File.WriteAllText(path, encrypt);
    }
}

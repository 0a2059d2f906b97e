/*
 * Round-trips objects through byte arrays with BinaryFormatter, refusing types not marked
 * serializable. In that case Serialize returns null and Deserialize returns default(T).
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class CSerializeUtility
{
    // シリアライズ
    public static byte[] Serialize<T>(T i_SerializableObj)
    {
        // クラスがシリアライズ対応していなければ復帰
        if (typeof(T).IsSerializable == false)
        {
            // IsSerializable is tested on the static type T, not on the runtime type of the
            // argument.
            return null;
        }

        // シリアライズ結果を格納するストリーム
        MemoryStream stream = new MemoryStream();

        // バイナリデータに変換してストリームに出力
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(stream, i_SerializableObj);
        // ToArray still returns the buffer after Close, so closing first loses nothing.
        stream.Close();

        // 配列として返す
        return stream.ToArray();
    }

    // デシリアライズ
    public static T Deserialize<T>(byte[] i_Data)
    {
        // クラスがシリアライズ対応していなければ復帰
        if (typeof(T).IsSerializable == false)
        {
            return default(T);
        }

        T ResultObj = default(T);

        BinaryFormatter formatter = new BinaryFormatter();

        // 逆シリアライズで復元
        using (MemoryStream stream = new MemoryStream(i_Data))
        {
            try
            {
                // Any failure while reading, such as truncated or mismatched data, yields
                // default(T). A null i_Data throws from the MemoryStream constructor, which sits
                // outside the try.
                ResultObj = (T)formatter.Deserialize(stream);
            }
            catch
            {
                ResultObj = default(T);
            }
        }

        return ResultObj;
    }
}

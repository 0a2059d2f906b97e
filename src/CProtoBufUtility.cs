using System;
using System.Collections.Generic;
using Pb;

/// <summary>
/// Turns server replies into Pb messages. A reply is framed as on the Unix socket
/// (CUnixSocketManager): a 4-byte little-endian command number, then the protobuf body.
/// </summary>
public static class CProtoBufUtility
{
    public const int HEADER_SIZE = 4;

    /// <summary>
    /// Command number to message class, built once from the CmdNo of every Pb message.
    /// </summary>
    static Dictionary<uint, Type> s_CmdTypes;

    static Dictionary<uint, Type> CmdTypes
    {
        get
        {
            if (s_CmdTypes == null)
            {
                var map = new Dictionary<uint, Type>();
                foreach (Type t in typeof(PBBase).Assembly.GetTypes())
                {
                    // Only the messages of namespace Pb; game classes deriving from them carry no number of their own.
                    if (t.Namespace != "Pb" || t.IsAbstract || !typeof(PBBase).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null)
                    {
                        continue;
                    }
                    uint cmdNo = ((PBBase)Activator.CreateInstance(t)).CmdNo;
                    if (cmdNo != 0 && !map.ContainsKey(cmdNo))
                    {
                        map.Add(cmdNo, t);
                    }
                }
                s_CmdTypes = map;
            }
            return s_CmdTypes;
        }
    }

    /// <summary>
    /// Message class of a command number (requests, responses and errors).
    /// </summary>
    public static bool GetType(uint i_CmdNo, out Type o_Type)
    {
        return CmdTypes.TryGetValue(i_CmdNo, out o_Type);
    }

    /// <summary>
    /// Reads the command number and decodes the body into its message; false when the data is
    /// too short, the number unknown or the body malformed.
    /// </summary>
    public static bool ReadBytes(byte[] i_Data, out uint o_CmdNo, out object o_Obj)
    {
        o_CmdNo = 0;
        o_Obj = null;
        if (i_Data == null || i_Data.Length < HEADER_SIZE)
        {
            return false;
        }
        o_CmdNo = (uint)(i_Data[0] | (i_Data[1] << 8) | (i_Data[2] << 16) | (i_Data[3] << 24));
        Type type;
        if (!GetType(o_CmdNo, out type))
        {
            return false;
        }
        byte[] body = new byte[i_Data.Length - HEADER_SIZE];
        Buffer.BlockCopy(i_Data, HEADER_SIZE, body, 0, body.Length);
        try
        {
            o_Obj = ((PBBase)Activator.CreateInstance(type)).Deserializer(body);
        }
        catch (Exception e) when (e is SilentOrbit.ProtocolBuffers.ProtocolBufferException || e is System.IO.IOException)
        {
            return false;
        }
        return o_Obj != null;
    }

    /// <summary>
    /// Name and description for logs.
    /// </summary>
    public static string GetNameDesc(object i_Obj)
    {
        PBStrBase pb = i_Obj as PBStrBase;
        if (pb != null)
        {
            return pb.GetNameDesc();
        }
        return i_Obj == null ? "(null)" : i_Obj.ToString();
    }
}

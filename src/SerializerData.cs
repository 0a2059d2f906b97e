/*
 * Converts an object to and from an XML string with XmlSerializer, rejecting types whose
 * IsSerializable is false with a plain Exception.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System;

public static class SerializerData
{
    public static string Serialize<T>(T data)
    {
        if (!typeof(T).IsSerializable)
        {
            throw new Exception(typeof(T) + " is not serializable");
        }
        XmlSerializer sr = new XmlSerializer(typeof(T));
        using (StringWriter sw = new StringWriter())
        {
            sr.Serialize(sw, data);
            return sw.ToString();
        }
    }

    public static void Deserialize<T>(string xml, out T data) {
        if (!typeof(T).IsSerializable) {
            throw new Exception(typeof(T) + " is not serializable");
        }
        XmlSerializer sr = new XmlSerializer(typeof(T));
        XmlReaderSettings settings = new XmlReaderSettings();
        // Input holding a DTD is refused with an XmlException, and with no resolver no external
        // resource is loaded.
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        using (StringReader sw = new StringReader(xml))
        using (XmlReader reader = XmlReader.Create(sw, settings))
        {
            // A root element that does not match T makes Deserialize throw
            // InvalidOperationException.
            data = (T)sr.Deserialize(reader);
        }
    }
}

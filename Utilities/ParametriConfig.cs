/*
 * Reads one value from Agenda.exe.config in the program folder. The file is loaded again on every
 * call. The default is returned when the file is missing, the key is absent, or the value is
 * empty.
 */
using System;
using System.IO;
using System.Xml;

namespace Utilities
{
    /// <summary>
    /// The settings of Agenda.exe.config (configuration/parameters/add[@key]), read from the program's folder.
    /// </summary>
    public static class ParametriConfig
    {
        public static string Leggi(string key, string valorePredefinito)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Agenda.exe.config");
            if (!File.Exists(path))
                return valorePredefinito;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            // The key is placed inside the XPath literal, so the lookup matches the exact text of
            // the add element's key attribute.
            XmlAttribute value = doc.SelectSingleNode("configuration/parameters/add[@key='" + key + "']/@value") as XmlAttribute;
            return value == null || value.Value == "" ? valorePredefinito : value.Value;
        }
    }
}

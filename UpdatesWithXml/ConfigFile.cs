/*
 * Loads an XML file whose root element is configuration and edits the add elements, each with a
 * key and a value attribute, inside a section named by a path below that root. The constructor
 * loads the document into ObjDOM and remembers its path. The key methods then read, add, change or
 * remove add elements in memory only, and nothing reaches disk until a Store overload saves
 * ObjDOM. Section paths are joined to the root with a slash, so a nodePath of appSettings selects
 * configuration/appSettings.
 */
using System.Xml;
using System.Collections.Specialized;
using System.IO;

namespace UpdatesWithXml
{
    public class ConfigFile
    {

        /// <summary>
        /// Prefix of every XPath query in this class; callers pass section paths relative to it.
        /// </summary>
        private const string ROOTNODE = "configuration";

        private string vConfigFileName;
        /// <summary>
        /// Public, so callers can also work on the document directly; it stays null when the
        /// constructor found no file.
        /// </summary>
        public XmlDocument ObjDOM;

        // inizializza la classe identificando il file di configurazione
        public ConfigFile(string strPathConfigFile)
        {
            // When the file is missing nothing is loaded and both fields stay null, so every
            // method that uses ObjDOM needs a file that existed at construction.
            if (File.Exists(strPathConfigFile))
            {
                ObjDOM = new XmlDocument();
                ObjDOM.Load(strPathConfigFile);
                vConfigFileName = strPathConfigFile;
            }
        }

        public string ConfigFileName
        {
            get
            {
                return vConfigFileName;
            }
        }

        //aggiunge una chiave alla collezione
        public bool AddKey(string nodePath, string key, string value)
        {
            // Only the first element matching the section path is used.
            XmlNode objNode = ObjDOM.SelectSingleNode(ROOTNODE + "/" + nodePath);
            if (objNode == null)
            {
                return false;
            }
            // A key that is already present is refused: the method returns false and the document
            // is left unchanged.
            if (objNode.SelectSingleNode("add[@key=\"" + key + "\"]") != null)
            {
                return false;
            }
            XmlElement objElement = ObjDOM.CreateElement("add");
            objElement.SetAttribute("key", key);
            objElement.SetAttribute("value", value);
            // The new element goes after the section's existing children and stays in memory until
            // Store is called.
            objNode.AppendChild(objElement);
            return true;
        }

        //chiude la classe
        public void Close()
        {
            // After this the instance holds no document, so the other methods need a new
            // ConfigFile.
            vConfigFileName = "";
            ObjDOM = null;
        }

        //rende il valore di una chiave in una sezione
        public string GetValue(string nodePath, string key)
        {
            // Returns the value attribute of the first add with this key, or null when the section
            // or key is missing; GetValue("appSettings", "x") queries
            // configuration/appSettings/add[@key="x"].
            XmlNode objNode = ObjDOM.SelectSingleNode(ROOTNODE + "/" + nodePath + "/add[@key=\"" + key + "\"]");
            if (objNode == null)
            {
                return null;
            }
            return objNode.Attributes["value"].Value;
        }

        //rende una collezione di valori di una sezione
        public NameValueCollection GetValues(string nodePath)
        {
            NameValueCollection objCollection = new NameValueCollection();
            
            XmlNode objNode = ObjDOM.SelectSingleNode(ROOTNODE + "/" + nodePath);
            if (objNode == null)
            {
                return null;
            }
            XmlNodeList objChilds = objNode.SelectNodes("add");
            for (int i = 0; i <= objChilds.Count - 1; i++)
            {
                // NameValueCollection.Add keeps one entry per key, so two add elements with the
                // same key give one entry whose values are joined with a comma.
                objCollection.Add( objChilds[i].Attributes["key"].Value, objChilds[i].Attributes["value"].Value);
            }
            // A section with no add children also gives null, so callers cannot tell it from a
            // missing section.
            if (objCollection.Count == 0)
            {
                return null;
            }
            return objCollection;
        }

        //rimuove una chiave
        public bool RemoveKey(string nodePath, string key)
        {
            XmlNode objNode = ObjDOM.SelectSingleNode(ROOTNODE + "/" + nodePath);
            if (objNode == null)
            {
                return false;
            }
            XmlNode objChild = objNode.SelectSingleNode("add[@key=\"" + key + "\"]");
            // A missing key counts as success because it is already absent; only a missing section
            // returns false.
            if (objChild == null)
            {
                return true;
            }
            objNode.RemoveChild(objChild);
            return true;
        }

        //rimuove una sottosezione di chiavi
        //ad esempio: <connectionStrings></connectionStrings>
        public bool RemoveKeys(string nodePath)
        {
            XmlNode objNode = ObjDOM.SelectSingleNode(ROOTNODE + "/" + nodePath);
            if (objNode == null)
            {
                return false;
            }
            // Only add children are removed; the section element and any other children stay.
            XmlNodeList objChilds = objNode.SelectNodes("add");
            if (objChilds == null)
            {
                return true;
            }
            for (int i = 0; i <= objChilds.Count - 1; i++)
            {
                objNode.RemoveChild(objChilds[i]);
            }
            return true;
        }

        //imposta il valore di una chiave di una sezione
        public bool SetValue(string nodePath, string key, string value)
        {
            // Only changes an existing key: a missing key or section returns false and no element
            // is created, unlike AddKey.
            XmlNode objNode = ObjDOM.SelectSingleNode(ROOTNODE + "/" + nodePath + "/add[@key=\"" + key + "\"]");
            if (objNode == null)
            {
                return false;
            }
            objNode.Attributes["value"].Value = value;
            return true;
        }

        //memorizza il file di configurazioni
        public void Store()
        {
            // Saves to the path from the constructor or from the last Store(path) call.
            Store(vConfigFileName);
        }

        //memorizza il file di configurazione sotto un nuovo nome
        public void Store(string strPathConfigFile)
        {
            // The new path becomes the default for later Store() calls, and it is set before Save
            // runs.
            vConfigFileName = strPathConfigFile;
            ObjDOM.Save(strPathConfigFile);
        }


    }

}

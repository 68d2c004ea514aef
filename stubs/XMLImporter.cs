// Stand-in for the EIF XML importer library, which cannot be had here: reads the values that a
// schema names from an XML node.
using System.Collections.Generic;
using System.Xml;

namespace torneTec.EIF.XmlImporter
{
    public class XMLImporter
    {
        public enum XMLNodeImportType
        {
            Attribute,
            Element,
            Elements,
            SingleElement
        }

        public class XMLImportSchema
        {
            public XMLImportSchema(string name, XMLNodeImportType type)
            {
                Name = name;
                Type = type;
            }

            public XMLImportSchema(string name, XMLNodeImportType type, string defaultValue) : this(name, type)
            {
                HasDefault = true;
                Default = defaultValue;
            }

            public string Name { get; private set; }
            public XMLNodeImportType Type { get; private set; }
            public bool HasDefault { get; private set; }
            public string Default { get; private set; }
        }

        /// <summary>
        /// Gives each schema name its values: the attribute, the text of the first child element of
        /// that name, or of all of them for Elements. Where none is found, the default alone when
        /// the schema gives one, else no value. A missing node holds nothing.
        /// </summary>
        public static Dictionary<string, List<string>> GetXMLContent(XmlNode node, XMLImportSchema[] schema)
        {
            var content = new Dictionary<string, List<string>>();
            foreach (XMLImportSchema entry in schema)
            {
                var values = new List<string>();
                if (entry.Type == XMLNodeImportType.Attribute)
                {
                    XmlAttribute attribute = node == null ? null : node.Attributes[entry.Name];
                    if (attribute != null)
                        values.Add(attribute.Value);
                }
                else if (node != null)
                {
                    foreach (XmlNode child in node.SelectNodes(entry.Name))
                    {
                        values.Add(child.InnerText);
                        if (entry.Type != XMLNodeImportType.Elements)
                            break;
                    }
                }
                if (values.Count == 0 && entry.HasDefault)
                    values.Add(entry.Default);
                content[entry.Name] = values;
            }
            return content;
        }
    }
}

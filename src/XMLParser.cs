/*
 * Reads XML text into XMLNode tables. Parse returns a node standing for the document, whose only
 * entry is the list holding the document element under its tag name, so that paths begin with
 * the root's name: parser.Parse(text).GetValue("root>0>@type_size"). Comments and the
 * declaration are skipped; the text of an element is the text and CDATA directly inside it.
 */
using System.Xml;

public class XMLParser
{
    public XMLNode Parse(string content)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(content);

        XMLNode rootNode = new XMLNode();
        AddChild(rootNode, document.DocumentElement);
        return rootNode;
    }

    private void AddChild(XMLNode parent, XmlElement element)
    {
        XMLNode node = new XMLNode();
        node["_name"] = element.Name;

        foreach (XmlAttribute attribute in element.Attributes)
        {
            node["@" + attribute.Name] = attribute.Value;
        }

        string text = "";
        foreach (XmlNode child in element.ChildNodes)
        {
            if (child is XmlElement)
            {
                AddChild(node, (XmlElement)child);
            }
            else if (child is XmlText || child is XmlCDataSection)
            {
                text += child.Value;
            }
        }
        node["_text"] = text;

        XMLNodeList list = parent[element.Name] as XMLNodeList;
        if (list == null)
        {
            list = new XMLNodeList();
            parent[element.Name] = list;
        }
        list.Add(node);
    }
}

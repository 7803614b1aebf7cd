/*
 * One element of a document read by XMLParser, kept as a table: "_name" holds the tag name,
 * "_text" the text inside it, "@attr" each attribute's value, and each child tag name an
 * XMLNodeList of the child elements with that name, in document order. A path walks it by name
 * and index in turn, split by '>': "root>0>mission>2>@id" is the id attribute of the third
 * mission element of the first root element. GetValue returns the string at the end of the path
 * and GetNodeList the list there; either returns null when the path leads nowhere.
 */
using System.Collections;

public class XMLNode : Hashtable
{
    public XMLNodeList GetNodeList(string path)
    {
        return GetObject(path) as XMLNodeList;
    }

    public string GetValue(string path)
    {
        return GetObject(path) as string;
    }

    private object GetObject(string path)
    {
        string[] bits = path.Split('>');
        object current = this;

        for (int i = 0; i < bits.Length && current != null; i++)
        {
            if (current is XMLNode)
            {
                current = ((XMLNode)current)[bits[i]];
            }
            else
            {
                XMLNodeList list = (XMLNodeList)current;
                int index = int.Parse(bits[i]);
                current = (index >= 0 && index < list.Count) ? list[index] : null;
            }
        }
        return current;
    }
}

/*
 * The child elements of one XMLNode that share a tag name, in document order. Items are
 * XMLNode objects, read back with a cast: (XMLNode)list[i].
 */
using System.Collections;

public class XMLNodeList : ArrayList
{
}

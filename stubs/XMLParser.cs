// Stands in for the XML reader plug-in the scripts used (XMLParser, XMLNode, XMLNodeList); the parsing is handed to System.Xml.
using System.Linq;
using System.Xml.Linq;

public class XMLParser
{
    // The root node holds the document's top element, so paths start with its name: "ROOT>0>table".
    public XMLNode Parse(string text)
    {
        return new XMLNode(XDocument.Parse(text));
    }
}

public class XMLNode
{
    private readonly XContainer container;

    internal XMLNode(XContainer container) { this.container = container; }

    // "ROOT>0>table": the table elements inside the first ROOT element.
    public XMLNodeList GetNodeList(string path)
    {
        string[] parts = path.Split('>');
        XContainer parent = Walk(parts);
        return new XMLNodeList(parent == null ? 0 : parent.Elements(parts[parts.Length - 1]).Count());
    }

    // "ROOT>0>table>3>@wave": the wave attribute of the fourth table element, null when missing.
    public string GetValue(string path)
    {
        string[] parts = path.Split('>');
        string last = parts[parts.Length - 1];
        XElement element = Walk(parts) as XElement;
        if (element == null || !last.StartsWith('@')) return null;
        XAttribute attribute = element.Attribute(last.Substring(1));
        return attribute == null ? null : attribute.Value;
    }

    // Follows the name>index pairs before the path's last part.
    private XContainer Walk(string[] parts)
    {
        XContainer current = container;
        for (int i = 0; i + 2 < parts.Length && current != null; i += 2)
        {
            int index;
            if (!int.TryParse(parts[i + 1], out index)) return null;
            current = current.Elements(parts[i]).ElementAtOrDefault(index);
        }
        return current;
    }
}

public class XMLNodeList
{
    internal XMLNodeList(int count) { Count = count; }

    public int Count { get; private set; }
}

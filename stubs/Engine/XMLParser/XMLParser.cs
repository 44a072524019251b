// Stands in for the XML parser plug-in the scripts use, over System.Xml.Linq. Paths are split by
// '>': a name takes the child elements of that name, a number picks one of them, and "@name"
// reads an attribute, as in "ROOT>0>table>3>@en".
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class XMLParser
{
	public XMLNode Parse (string content)
	{
		return new XMLNode (XDocument.Parse (content));
	}
}

public class XMLNode
{
	readonly XContainer node;

	internal XMLNode (XContainer node) { this.node = node; }

	object Walk (string path)
	{
		object at = node;
		foreach (string part in path.Split ('>')) {
			int i;
			if (part.StartsWith ("@")) {
				XElement e = at as XElement;
				XAttribute a = e == null ? null : e.Attribute (part.Substring (1));
				return a == null ? null : a.Value;
			} else if (int.TryParse (part, out i)) {
				List<XElement> list = at as List<XElement>;
				at = list != null && i >= 0 && i < list.Count ? list[i] : null;
			} else {
				XContainer c = at as XContainer;
				at = c == null ? null : c.Elements (part).ToList ();
			}
			if (at == null) return null;
		}
		return at;
	}

	public string GetValue (string path)
	{
		object v = Walk (path);
		return v is XElement ? ((XElement)v).Value : v as string;
	}

	public XMLNodeList GetNodeList (string path)
	{
		return new XMLNodeList (Walk (path) as List<XElement> ?? new List<XElement> ());
	}
}

public class XMLNodeList
{
	readonly List<XElement> items;

	internal XMLNodeList (List<XElement> items) { this.items = items; }

	public int Count { get { return items.Count; } }
}

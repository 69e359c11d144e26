/*
 * XmlSerializer writes the dictionary element itself and calls WriteXml for the items only, while
 * ReadXml must consume that element's start and end. Entries already present are kept on read.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/// <summary>
/// A Dictionary that XmlSerializer can write and read, as &lt;item&gt;&lt;key&gt;..&lt;/key&gt;&lt;value&gt;..&lt;/value&gt;&lt;/item&gt; entries.
/// </summary>
[XmlRoot("dictionary")]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable {
	/// <summary>
	/// Static, so each key and value type pair builds its serializers once, not per dictionary.
	/// </summary>
	static readonly XmlSerializer _KeySerializer = new XmlSerializer(typeof(TKey), new XmlRootAttribute("key"));
	static readonly XmlSerializer _ValueSerializer = new XmlSerializer(typeof(TValue), new XmlRootAttribute("value"));

	public XmlSchema GetSchema() {
		return null;
	}

	public void ReadXml(XmlReader reader) {
		bool isEmpty = reader.IsEmptyElement;
		reader.ReadStartElement();
		// An empty element has no end tag, so reading on would fail at ReadEndElement.
		if(isEmpty)
			return;
		reader.MoveToContent();
		// Items are read until the wrapper's end tag, the first node that is not an element.
		while(reader.NodeType == XmlNodeType.Element) {
			reader.ReadStartElement("item");
			reader.MoveToContent();
			TKey key = (TKey)_KeySerializer.Deserialize(reader);
			reader.MoveToContent();
			TValue value = (TValue)_ValueSerializer.Deserialize(reader);
			reader.MoveToContent();
			reader.ReadEndElement();
			reader.MoveToContent();
			// The indexer lets a later duplicate key overwrite an earlier one, where Add would
			// throw.
			this[key] = value;
		}
		reader.ReadEndElement();
	}

	public void WriteXml(XmlWriter writer) {
		XmlSerializerNamespaces noNamespaces = new XmlSerializerNamespaces();
		// An empty prefix map keeps the xsi and xsd namespace declarations off each key and value.
		noNamespaces.Add("", "");
		foreach(KeyValuePair<TKey, TValue> kvp in this) {
			writer.WriteStartElement("item");
			_KeySerializer.Serialize(writer, kvp.Key, noNamespaces);
			_ValueSerializer.Serialize(writer, kvp.Value, noNamespaces);
			writer.WriteEndElement();
		}
	}
}

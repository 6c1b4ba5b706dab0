/*
 * Maps an XML document with an html root to objects through XmlSerializer: the root holds an array
 * of div items, each carrying an itemprop attribute and an integer Health element. The container
 * can write itself to a file and read itself back from a file or from a string, and both readers
 * set XmlResolver to null so external resources named in the XML are not fetched.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class EvreTra_GooglePlayAppDiv {
    [XmlAttribute("itemprop")]
    public string ItemProp;

    public int Health;
}

[XmlRoot("html")]
public class EvreTra_GooglePlayAppDivContainer {
    /// <summary>
    /// XmlArray with XmlArrayItem expects one wrapping div element whose child div elements each
    /// become one item.
    /// </summary>
    [XmlArray("div"), XmlArrayItem("div")]
    public EvreTra_GooglePlayAppDiv[] EvreTra_GooglePlayAppDivs;
    
    public void Save(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(EvreTra_GooglePlayAppDivContainer));
        // FileMode.Create overwrites any existing file at the path.
        using(FileStream stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }
    
    public static EvreTra_GooglePlayAppDivContainer Load(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(EvreTra_GooglePlayAppDivContainer));
        using(FileStream stream = new FileStream(path, FileMode.Open))
        {
            XmlTextReader reader = new XmlTextReader(stream);
            reader.XmlResolver = null;
            return serializer.Deserialize(reader) as EvreTra_GooglePlayAppDivContainer;
        }
    }
    
    //Loads the xml directly from the given string. Useful in combination with www.text.
    public static EvreTra_GooglePlayAppDivContainer LoadFromText(string text) 
    {
        XmlSerializer serializer = new XmlSerializer(typeof(EvreTra_GooglePlayAppDivContainer));
        XmlTextReader reader = new XmlTextReader(new StringReader(text));
        reader.XmlResolver = null;
        return serializer.Deserialize(reader) as EvreTra_GooglePlayAppDivContainer;
    }
} 

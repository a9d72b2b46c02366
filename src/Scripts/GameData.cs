/*
 * Keeps a small key/value store as an XML document shaped as root, then one element per item, then
 * one element per property holding a value attribute. Open must run first: it loads either a text
 * asset from Resources or a file under the persistent data path, and creates that file with an
 * empty root when it is absent. The Get and Set calls search the in-memory tree by element name
 * and take the first match, and the overloads without an item use "default". Nothing reaches disk
 * until Save.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class GameData : MonoBehaviour
{
	private XmlDocument m_contents	= null;
	private string m_fileName		= null;
	
	// Use this for initialization
	void Start()
	{
	}
	
	public void Open( string name )
	{
		Open( name, false );
	}
	
	public void Open( string name, bool bResource )
	{
		if(bResource)
		{
			// Resource paths are relative to a Resources folder and carry no extension, unlike the
			// file path built below.
			m_fileName	= "gameData/" + name;
		}
		else
		{
			string root		= Application.persistentDataPath;
			m_fileName	= root + "/gameData/" + name + ".xml";

			if(!Directory.Exists( root + "/gameData"))
				Directory.CreateDirectory( root + "/gameData" );
			
			if(!File.Exists( m_fileName ))
			{
				m_contents	= new XmlDocument();
				
				XmlNode rootNode	= m_contents.CreateElement("root");
				m_contents.AppendChild(rootNode);
				
				m_contents.Save(m_fileName);
				
				
			}
		}
						
		if( bResource )
		{
			TextAsset text = Resources.Load( m_fileName ) as TextAsset;

			m_contents = new XmlDocument();
			// A null resolver stops the parser from fetching external DTDs or entities while
			// loading.
			m_contents.XmlResolver = null;
			m_contents.LoadXml(text.text);
		}
		else
		{
			m_contents	= new XmlDocument();	
			m_contents.XmlResolver = null;
			m_contents.Load(m_fileName);
		}
	}
	
	public int GetNumberOfItems()
	{
		XmlNode root	= m_contents.DocumentElement;
		return root.ChildNodes.Count;
	}
	
	public string GetItemAt( int index )
	{
		XmlNode root	= m_contents.DocumentElement;
		if(root != null)
		{
			// An index at or past the count yields an empty string instead of an exception.
			if( root.ChildNodes.Count > index )
				return root.ChildNodes[index].Name;
		}
		
		return string.Empty;
	}
	
	public int GetNumberOfKeys()
	{
		return GetNumberOfKeys( "default" );
	}
	
	public int GetNumberOfKeys( string item )
	{
		XmlNode root		= m_contents.DocumentElement;
		XmlNode element		= null;
		
		foreach( XmlNode node in root.ChildNodes)
		{
			if(node.Name == item)
			{
				element		= node;
				break;
			}
		}
		
		if( element == null )
			return 0;
		
		return element.ChildNodes.Count;
	}
	
	public string GetKeyAt( int index )
	{
		return GetKeyAt( "default", index );
	}

	public string GetKeyAt( string item, int index )
	{
		XmlNode root		= m_contents.DocumentElement;
		XmlNode element		= null;
		
		foreach( XmlNode node in root.ChildNodes)
		{
			if(node.Name == item)
			{
				element		= node;
				break;
			}
		}
		
		if(element != null)
		{
			if( element.ChildNodes.Count > index )
				return element.ChildNodes[index].Name;
		}

		return string.Empty;
	}
	
	public void SetValue( string property, string value )
	{
		SetValue( "default", property, value );
	}
	
	public void SetValue( string item, string property, string value )
	{
		XmlNode root		= m_contents.DocumentElement;
		XmlNode element		= null;
		XmlNode node		= null;
		
		// Do we have an element matching the key?
		foreach( XmlNode current in root.ChildNodes)
		{
			if(current.Name == item)
			{
				element		= current;
				break;
			}
		}
		
		// A missing item gets both its own element and the property element; SetValue("player",
		// "score", "10") on an empty root gives <player><score value="10" /></player>.
		if( element == null )
		{
			node		= m_contents.CreateElement( property );
			XmlAttribute val	= m_contents.CreateAttribute("value");
			node.Attributes.Append( val );
			node.Attributes[0].Value	= value;
			
			element			= m_contents.CreateElement( item );
			element.AppendChild( node );
			root.AppendChild( element );
		}
		else
		{
			// Now does the element already have this property?
			foreach( XmlNode current in element.ChildNodes)
			{
				if(current.Name == property)
				{
					node		= current;
					break;
				}
			}
			
			if( node == null )
			{
				node		= m_contents.CreateElement( property );
				XmlAttribute val	= m_contents.CreateAttribute("value");
				node.Attributes.Append( val );
	
				element.AppendChild( node );
			}
			
			// Values are read and written through the node's first attribute, which is the value
			// attribute for elements created here.
			node.Attributes[0].Value	= value;
		}
	}
	
	public string GetValue( string property )
	{
		return GetValue( "default", property );
	}
	
	public string GetValue( string item, string property )
	{
		XmlNode root		= m_contents.DocumentElement;
		XmlNode element		= null;
		XmlNode node		= null;

		// First find the element with the item
		foreach( XmlNode current in root.ChildNodes)
		{
			if(current.Name == item)
			{
				element		= current;
				break;
			}
		}
		
		if( element == null )
		{
			return string.Empty;	
		}
		
		// Look for the property
		foreach( XmlNode current in element.ChildNodes)
		{
			if(current.Name == property)
			{
				node		= current;
				break;
			}
		}
		
		if( node == null )
		{
			return string.Empty;	
		}
		
		return node.Attributes[0].Value;
	}
	
	public int GetValueAsInt( string property )
	{
		return GetValueAsInt( "default", property );
	}
	
	public int GetValueAsInt( string item, string property )
	{
		string value	= GetValue( item, property );
		// A missing entry and text that will not parse, such as "abc", both come back as 0, so a 0
		// result cannot tell absence from a stored zero.
		if( value == string.Empty )
			return 0;
		
		try
		{
			return System.Convert.ToInt32(value);
		}
		catch
		{
			return 0;
		}
	}
	
	public void Save()
	{
		// Writes to the path Open stored; in file mode that is
		// persistentDataPath/gameData/<name>.xml.
		m_contents.Save(m_fileName);
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}

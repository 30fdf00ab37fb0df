/*
 * Wraps XmlReader and XmlWriter in small classes for reading and writing documents element by
 * element. The reader expects EnterNodeAttributes to inspect an element, EnterNodeContents to step
 * inside, then reads of children or text, then ExitNode; an empty element such as <a/> has no end
 * tag, so the reader tracks that case in one flag consulted by the later calls. The writer begins
 * the document in its constructor, nests BeginNode and EndNode calls, and Close ends the document;
 * most writer calls return false instead of throwing.
 */
using System.Xml;

namespace Support
{
	/// <summary>
	/// XML Container
	/// </summary>
	public class Xml
	{
		public Xml() {}


		/// <summary>
		/// XML Reader
		/// </summary>
		public class MyXmlReader
		{
			private XmlReader xmlReader=null;
			/// <summary>
			/// True after EnterNodeContents entered an empty element; it holds only the most
			/// recently entered element, so nested entries overwrite it.
			/// </summary>
			private bool _isEmptyNode=false;

			public MyXmlReader(XmlReader reader)
			{
				xmlReader=reader;
			}

			/// <summary>
			/// Closes the reader if Close was never called.
			/// </summary>
			~MyXmlReader()
			{
				if (xmlReader!=null) {
					xmlReader.Close();
					xmlReader=null;
				}
			}	

			public bool Close()
			{
				try{
					xmlReader.Close();
				} catch {}
				xmlReader=null;
				return true;
			}

			public bool EnterNodeAttributes( string nodeName )
			{
				try {
					xmlReader.MoveToContent();
					// Leaves the reader on the start tag, so GetAttribute reads that element's
					// attributes.
					return xmlReader.IsStartElement( nodeName );
				}
				catch {
					return false;
				}
			}

			public bool EnterNodeContents( string nodeName )
			{
				try
				{
					xmlReader.MoveToContent();
					// Must be captured before ReadStartElement moves past the tag.
					_isEmptyNode = xmlReader.IsEmptyElement;
					xmlReader.ReadStartElement( nodeName );
					return true;
				}
				catch
				{
					return false;
				}
			}

			public bool ExitNode()
			{
				try {
					// ReadStartElement already consumed an empty element whole, so ReadEndElement
					// here would act on whatever node follows, such as the parent's end tag; the
					// flag is reset instead.
					if ( ! _isEmptyNode )
					{
						xmlReader.ReadEndElement();
					}
					else _isEmptyNode = false;
					return true;
				}
				catch {
					return false;
				}
			}

			public bool AdvanceToNextSubNodeAttributes( string subNodeName )
			{
				if ( _isEmptyNode )
				{
					return false;
				}
				else
				{
					return xmlReader.ReadToNextSibling( subNodeName );
				}
			}

			public bool IsEmptyNode
			{
				get { return _isEmptyNode; }
			}

			public string GetAttribute( string attributeName )
			{
				return xmlReader.GetAttribute( attributeName );
			}

			public string GetNodeContentsAsString()
			{
				if ( _isEmptyNode )
				{
					return null;
				}
				else
				{
					xmlReader.MoveToContent();
					// Reads the text and consumes the end tag, so ExitNode is not needed for this
					// element.
					string str = xmlReader.ReadContentAsString();
					xmlReader.ReadEndElement();
					return str;
				}
			}

			public byte[] GetNodeContentsAsBinHex( string nodeName, int size )
			{
				// Returns an array of exactly size bytes; if the content decodes to fewer, the
				// rest stay zero.
				byte [] binHex = new byte[ size ];
				xmlReader.MoveToContent();
				xmlReader.ReadStartElement( nodeName );
				int bytesRead = xmlReader.ReadContentAsBinHex( binHex, 0, binHex.Length );
				byte [] ptr = new byte[ 1 ];
				bytesRead = xmlReader.ReadContentAsBinHex( ptr, 0, 1 );
				xmlReader.ReadEndElement();
				return binHex;
			}

		} // MyXmlReader

		/// <summary>
		/// XML Writer
		/// </summary>
		public class MyXmlWriter
		{
			private XmlWriter xmlWriter=null;

			public MyXmlWriter( XmlWriter writer, string docTypeName, string docTypeSysId )
			{
				xmlWriter = writer;
				try {
					xmlWriter.WriteStartDocument();
					if ( docTypeName != null )
					{
						xmlWriter.WriteDocType( docTypeName, null, docTypeSysId, null );
					}
				} catch {}
			}
			~MyXmlWriter()
			{
				if (xmlWriter!=null) {
					xmlWriter.Close();
					xmlWriter=null;
				}
			}

			public bool Close()
			{
				try{
					// WriteEndDocument closes any elements still open before flushing.
					xmlWriter.WriteEndDocument();
					xmlWriter.Flush();
					xmlWriter.Close() ;
				} catch {}
				xmlWriter=null;
				return true;
			}

			public bool WriteComment( string text )
			{
				try
				{
					xmlWriter.WriteComment( text );
					return true;
				}
				catch
				{
					return false;
				}
			}

			public bool WriteNodeContents( string text )
			{
				try
				{
					xmlWriter.WriteString( text );
					return true;
				}
				catch
				{
					return false;
				}
			}

			public bool WriteNodeContentsAsBinHex( ref byte [] Data )
			{
				try
				{
					xmlWriter.WriteBinHex( Data, 0, Data.Length );
					return true;
				}
				catch
				{
					return false;
				}
			}

			public bool BeginNode( string Name )
			{
				try
				{
					xmlWriter.WriteStartElement(Name);
					return true;
				}
				catch
				{
					return false;
				}
			}

			public bool BeginNode( string Name, string Namespace, string Prefix )
			{
				try
				{
					if ( Prefix != null )
					{
						xmlWriter.WriteStartElement( Prefix, Name, Namespace);
					}
					else
					{
						xmlWriter.WriteStartElement( Name, Namespace );
					}

					return true;
				}
				catch
				{
					return false;
				}
			}

			public bool EndNode()
			{
				try
				{
					xmlWriter.WriteEndElement();
					return true;
				}
				catch
				{
					return false;
				}
			}

			public bool WriteAttribute( string name, object value )
			{
				try {
					xmlWriter.WriteStartAttribute( name );
					// WriteValue turns the object into its XML text form, such as true for a bool.
					xmlWriter.WriteValue( value );
					xmlWriter.WriteEndAttribute();
					return true;
				}
				catch {
					return false;
				}
			}

			public bool WriteAttributeString( string Prefix, string Name, string Namespace, string Value )
			{
				try
				{
					xmlWriter.WriteAttributeString( Prefix, Name, Namespace, Value );
					return true;
				}
				catch
				{
					return false;
				}
			}

		} // MyXmlWriter

	}
}

/*
 * Wraps XmlReader and XmlWriter with calls for walking and writing nested elements by name. The
 * reader keeps one flag for whether the last entered element was empty, set by EnterNodeContents
 * and read by ExitNode, AdvanceToNextSubNodeAttributes and GetNodeContentsAsString. A typical read
 * enters an element, walks its children, then exits it. The writer starts the document in its
 * constructor, pairs BeginNode with EndNode, and finishes in Close. Most methods catch every
 * exception and return false instead, and both finalizers close the wrapped object when Close was
 * not called.
 */
using System.Xml;

namespace Support
{
    #region Xml Readers and Writers
    public class MyXmlReader
    {
        #region Private Data
        private XmlReader xmlReader = null;
        /// <summary>
        /// Tracks only the most recently entered element, because an empty element like &lt;a/&gt;
        /// has no end tag to read.
        /// </summary>
        private bool _isEmptyNode = false;
        #endregion

        #region Constructors and Destructors
        public MyXmlReader ( XmlReader reader )
        {
            xmlReader = reader;
        }

        ~MyXmlReader()
        {
            if ( xmlReader != null )
            {
                xmlReader.Close();
                xmlReader = null;
            }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Always returns true; a failing close, including a second call when the field is already
        /// null, is swallowed.
        /// </summary>
        public bool Close()
        {
            try
            {
                xmlReader.Close();
            }
            catch
            {
            }

            xmlReader = null;
            return true;
        }

        /// <summary>
        /// MoveToContent skips whitespace, comments and processing instructions; the reader stays
        /// on the start tag so GetAttribute can read its attributes.
        /// </summary>
        public bool EnterNodeAttributes( string nodeName )
        {
            try
            {
                xmlReader.MoveToContent();
                return ( xmlReader.IsStartElement( nodeName ) );
            }
            catch
            {
                return false;
            }
        }

        public bool EnterNodeContents( string nodeName )
        {
            try
            {
                xmlReader.MoveToContent();
                // Must be read before ReadStartElement, which moves the reader past the start tag.
                _isEmptyNode = xmlReader.IsEmptyElement;
                // Throws when the current element is not named nodeName, which the catch turns
                // into false.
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
            try
            {
                // For an empty element ReadStartElement already consumed the whole element, so
                // only the flag is reset.
                if ( _isEmptyNode == false )
                {
                    xmlReader.ReadEndElement();
                }
                else
                {
                    _isEmptyNode = false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// An empty element has no children, so no search is made; otherwise ReadToNextSibling
        /// returns false when no later sibling has that name.
        /// </summary>
        public bool AdvanceToNextSubNodeAttributes( string subNodeName )
        {
            if ( _isEmptyNode )
            {
                return false;
            }
            else
            {
                return ( xmlReader.ReadToNextSibling( subNodeName ) );
            }
        }

        public bool IsEmptyNode
        {
            get
            {
                return _isEmptyNode;
            }
        }

        public string GetAttribute( string attributeName )
        {
            return ( xmlReader.GetAttribute( attributeName ) );
        }
  
        /// <summary>
        /// Reads the text and also consumes the end tag; for an empty element it returns null and
        /// leaves the flag set for ExitNode to clear.
        /// </summary>
        public string GetNodeContentsAsString()
        {
            if ( _isEmptyNode )
            {
                return null;
            }
            else
            {
                xmlReader.MoveToContent();
                string str = xmlReader.ReadContentAsString();
                xmlReader.ReadEndElement();

                return str;
            }
        }

        /// <summary>
        /// Decodes at most size bytes; shorter content leaves the rest zero, so size 4 with content
        /// "0A0B" gives {0x0A, 0x0B, 0, 0}.
        /// </summary>
        public byte[] GetNodeContentsAsBinHex( string nodeName, int size )
        {
            byte[] Data = new byte[size];
            
            xmlReader.MoveToContent();
            xmlReader.ReadStartElement( nodeName );
            int BytesRead = xmlReader.ReadContentAsBinHex( Data, 0, Data.Length );
            byte[] Padding = new byte[1];
            // This second read lets the reader finish the binhex content so ReadEndElement can
            // find the end tag.
            BytesRead = xmlReader.ReadContentAsBinHex( Padding, 0, 1 );
            xmlReader.ReadEndElement();

            return Data; 
        }
        #endregion
    }

    public class MyXmlWriter
    {
        #region Private Data
        private XmlWriter xmlWriter = null;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Writes the XML declaration and, when docTypeName is not null, a DOCTYPE with only a
        /// system id; failures here are swallowed and leave no signal.
        /// </summary>
        public MyXmlWriter ( XmlWriter writer, string docTypeName, string docTypeSysId )
        {
            xmlWriter = writer;

            try
            {
                xmlWriter.WriteStartDocument();

                if ( docTypeName != null )
                {
                    xmlWriter.WriteDocType ( docTypeName, null, docTypeSysId, null );
                }
            }
            catch
            {
            }
        }

        ~MyXmlWriter()
        {
            if ( xmlWriter != null )
            {
                try
                {
                    xmlWriter.Close();
                }
                catch
                {
                }
                xmlWriter = null;
            }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// WriteEndDocument closes any elements still open before the flush and close; the result
        /// is always true.
        /// </summary>
        public bool Close()
        {
            try
            {
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
                xmlWriter.Close();
            }
            catch
            {
            }

            xmlWriter = null;
            return true;
        }

        public bool WriteComment ( string text )
        {
            try
            {
                xmlWriter.WriteComment ( text );
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool WriteNodeContents ( string text )
        {
            try
            {
                xmlWriter.WriteString ( text );
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A null array throws on Data.Length, which the catch turns into false.
        /// </summary>
        public bool WriteNodeContentsAsBinHex ( ref byte[] Data )
        {
            try
            {
                xmlWriter.WriteBinHex ( Data, 0, Data.Length );
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool BeginNode ( string Name )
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

        public bool BeginNode ( string Name, string Namespace, string Prefix )
        {
            try
            {
                // A non-null prefix is written as given; otherwise the writer picks or looks up
                // the prefix for Namespace.
                if(Prefix != null)
                {
                    xmlWriter.WriteStartElement(Prefix, Name, Namespace);
                }
                else
                {
                    xmlWriter.WriteStartElement(Name, Namespace);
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

        public bool WriteAttribute(string name, object value)
        {
            try
            {
                xmlWriter.WriteStartAttribute(name);
                // WriteValue converts using XML schema types, so a bool is written as "true" or
                // "false" rather than through ToString.
                xmlWriter.WriteValue(value);
                xmlWriter.WriteEndAttribute();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool WriteAttributeString(string Prefix, string Name, string Namespace, string Value)
        {
            try
            {
                xmlWriter.WriteAttributeString(Prefix, Name, Namespace, Value);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
    #endregion
}

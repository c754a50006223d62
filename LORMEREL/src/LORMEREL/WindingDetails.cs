/*
 * Holds the text of one winding element's attributes: the winding, its type and subtype, the IEC
 * vector and the terminal rotation. ParseFromNode forwards the node's attributes to
 * ParseAttributes, which stores each value or an empty string when the attribute is absent.
 */
using System.Xml;

namespace LORMEREL
{
    public class WindingDetails
    {
        private string _Winding = string.Empty;
        private string _WindingType = string.Empty;
        private string _WindingSubType = string.Empty;
        private string _IECVector = string.Empty;
        private string _TerminalRotation = string.Empty;

        public string Winding
        {
            get { return _Winding; }
            set { _Winding = value; }
        }

        public string WindingType
        {
            get { return _WindingType; }
            set { _WindingType = value; }
        }

        public string WindingSubType
        {
            get { return _WindingSubType; }
            set { _WindingSubType = value; }
        }

        public string IECVector
        {
            get { return _IECVector; }
            set { _IECVector = value; }
        }

        public string TerminalRotation
        {
            get { return _TerminalRotation; }
            set { _TerminalRotation = value; }
        }

        //------------------

        public void ParseFromNode(XmlNode DataNode)
        {
            // A null node leaves all values unchanged.
            if (DataNode != null)
            {
                ParseAttributes(DataNode.Attributes);
            }
        }

        public void ParseAttributes(XmlAttributeCollection AttrCollection)
        {
            if (AttrCollection != null)
            {
                // These attribute names are PascalCase, unlike the lower-case hyphenated names in
                // the other records. Since GetNamedItem is case-sensitive, an attribute named
                // "winding" would leave this property empty.
                Winding = AttrCollection.GetNamedItem("Winding")?.Value ?? "";
                WindingType = AttrCollection.GetNamedItem("WindingType")?.Value ?? "";
                WindingSubType = AttrCollection.GetNamedItem("WindingSubType")?.Value ?? "";
                IECVector = AttrCollection.GetNamedItem("IECVector")?.Value ?? "";
                TerminalRotation = AttrCollection.GetNamedItem("TerminalRotation")?.Value ?? "";
            }
        }
    }
}

/*
 * Holds one tap changer reference as the text of its id, position and type attributes, each empty
 * when the attribute is absent. LeakageReactanceNameplateRecord creates one per child of
 * "tc-reference-set" and calls ParseFromNode, which forwards the node's attributes to
 * ParseAttributes.
 */
using System.Xml;

namespace LORMEREL
{
    public class TapChangerReference
    {
        private string _TapChangerID = string.Empty;
        private string _TapChangerPosition = string.Empty;
        private string _TapChangerType = string.Empty;

        public string TapChangerID
        {
            get { return _TapChangerID; }
            set { _TapChangerID = value; }
        }

        public string TapChangerPosition
        {
            get { return _TapChangerPosition; }
            set { _TapChangerPosition = value; }
        }

        public string TapChangerType
        {
            get { return _TapChangerType; }
            set { _TapChangerType = value; }
        }

        //-------------

        public void ParseFromNode(XmlNode DataNode)
        {
            // For a null node the strings stay empty. A text or comment node has a null
            // Attributes, which ParseAttributes also skips.
            if (DataNode != null)
            {
                ParseAttributes(DataNode.Attributes);
            }
        }
        //-------------------------------
        public void ParseAttributes(XmlAttributeCollection AttrCollection)
        {
            if (AttrCollection != null)
            {
                // The type name here matches the "tapchanger-type" attribute read by
                // TapChangerNameplateRecord.
                TapChangerID = AttrCollection.GetNamedItem("tapchanger-id")?.Value ?? "";
                TapChangerPosition = AttrCollection.GetNamedItem("tapchanger-position")?.Value ?? "";
                TapChangerType = AttrCollection.GetNamedItem("tapchanger-type")?.Value ?? "";
            }
        }

    }
}

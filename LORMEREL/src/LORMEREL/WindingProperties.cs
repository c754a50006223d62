/*
 * Has a ParseFromNode method that takes an XML node and reads nothing from it.
 */
using System.Xml;

namespace LORMEREL
{
    public class WindingProperties
    {
        //--------------

        public void ParseFromNode(XmlNode DataNode)
        {
        }
    }
}

/*
 * Takes an XML node in ParseFromNode but reads nothing from it.
 */
using System.Xml;

namespace LORMEREL
{
    public class PhysicalLayout
    {

        //--------------

        public void ParseFromNode(XmlNode DataNode)
        {
        }
    }
}

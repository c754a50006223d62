/*
 * Loads a nameplate XML file and picks which child of its root element to read, based on the
 * apparatus type already held in WindingNameplateData. That element's attributes go to
 * WindingNameplateData.ParseAttributes, and the element itself is passed to the inherited
 * ReadNode.
 */
using System.Xml;

namespace LORMEREL
{
    public class ThreeWindingTransformerNameplate : TransformerNameplate
    {
        public ThreeWindingNameplate WindingNameplateData = new ThreeWindingNameplate();


        public void ReadFromXmlDoc(string path)
        {
            XmlDocument docControl = new XmlDocument();
            docControl.Load(path);

            XmlNode root = docControl.DocumentElement;
            // ApparatusType is read before ParseAttributes runs, so it must already be set when
            // this is called. Any value other than the three checked below keeps the three-winding
            // element chosen on the next line.
            string apparatusType = WindingNameplateData.ApparatusType;
            XmlNode node = root.SelectSingleNode("three-winding-transformer-nameplate");

            if (apparatusType == "ThreeWindingTransformer")
                node = root.SelectSingleNode("three-winding-transformer-nameplate");
            else if (apparatusType == "AutotransformerWithTertiary")
                node = root.SelectSingleNode("autotransformer-nameplate");
            else if (apparatusType == "DryTypeTransformer")
                node = root.SelectSingleNode("drytype-transformer-nameplate");

            if (node != null)
            {
                WindingNameplateData.ParseAttributes(node.Attributes);

                ReadNode(node);
            }

        }
    }
}

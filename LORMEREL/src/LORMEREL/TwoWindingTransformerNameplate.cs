/*
 * Follows the same selection-and-parse flow as ThreeWindingTransformerNameplate, but with a
 * two-winding default and a longer list of apparatus types, including breakers, each mapped to its
 * own root child. XmlDocument.Load throws if the file is missing or is not well-formed XML.
 */
using System.Xml;

namespace LORMEREL
{
    public class TwoWindingTransformerNameplate : TransformerNameplate
    {
        public TwoWindingNameplate WindingNameplateData = new TwoWindingNameplate();


        public void ReadFromXmlDoc(string path)
        {
            XmlDocument docControl = new XmlDocument();
            docControl.Load(path);

            XmlNode root = docControl.DocumentElement;
            // Read before ParseAttributes runs, so the type must be set beforehand. An unmatched
            // value falls back to the two-winding element, and both OilBreaker and
            // OilCircuitBreaker map to oil-breaker-nameplate.
            string apparatusType = WindingNameplateData.ApparatusType;
            XmlNode node = root.SelectSingleNode("two-winding-transformer-nameplate");

            if (apparatusType == "TwoWindingTransformer")
                node = root.SelectSingleNode("two-winding-transformer-nameplate");
            else if (apparatusType == "AutotransformerWithoutTertiary")
                node = root.SelectSingleNode("autotransformer-nameplate");
            else if (apparatusType == "DryTypeTransformer")
                node = root.SelectSingleNode("drytype-transformer-nameplate");
            else if (apparatusType == "VoltageRegulator")
                node = root.SelectSingleNode("voltage-regulator-nameplate");

            else if (apparatusType == "OilBreaker" || apparatusType == "OilCircuitBreaker")
                node = root.SelectSingleNode("oil-breaker-nameplate");
            else if (apparatusType == "SF6DeadTankBreaker")
                node = root.SelectSingleNode("sf6-breaker-nameplate");
            else if (apparatusType == "AirBlastBreaker")
                node = root.SelectSingleNode("airblast-breaker-nameplate");

            // If the root has no child with the chosen name, nothing is parsed and
            // WindingNameplateData keeps its earlier values.
            if (node != null)
            {
                WindingNameplateData.ParseAttributes(node.Attributes);

                ReadNode(node);
            }

        }
    }
}

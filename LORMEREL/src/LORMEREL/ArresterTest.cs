/*
 * Collects the surge-arrester results of a test record from an XmlNode. ParseFromNode turns every
 * surge-arrester-test child into an ArresterTestResult through ParseArresterData, which also reads
 * an optional iwc-data child through ParseIwcData. ParseDesignation must run afterwards, because
 * it matches arrester elements to the results already loaded by ID and fills in Phase and
 * Position; on an empty list it changes nothing. GetDataAsString joins each result's text under a
 * numbered heading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace LORMEREL
{
    public class ArresterTest
    {
        /// <summary>
        /// ParseFromNode appends to this list and never clears it, so parsing the same node twice
        /// doubles the entries.
        /// </summary>
        private List<ArresterTestResult> _arresterTestResults;

        public List<ArresterTestResult> ArresterTestResults
        {
            get { return _arresterTestResults; }
            set { _arresterTestResults = value; }
        }

        public ArresterTest()
        {
            this.ArresterTestResults = new List<ArresterTestResult>();
        }

        public void ParseFromNode(XmlNode node)
        {
            if (node != null)
            {

                // A node with no surge-arrester-test children yields an empty node list and adds
                // nothing.
                foreach (XmlNode n in node.SelectNodes("surge-arrester-test"))
                {
                    ArresterTestResult result = ParseArresterData(n);

                    this.ArresterTestResults.Add(result);
                }
            }
        }

        /// <summary>
        /// Returns null only for a null node. Missing string attributes become "", and missing
        /// numeric or date attributes keep the defaults of a new result (0 or null). Text that is
        /// present but malformed makes Convert throw FormatException, which ends the whole
        /// ParseFromNode loop.
        /// </summary>
        public ArresterTestResult ParseArresterData(XmlNode node)
        {
            if (node != null)
            {
                ArresterTestResult arresterTestResult = new ArresterTestResult();
                XmlAttributeCollection c = node.Attributes;
                string arrTestResStr;

                arrTestResStr = c.GetNamedItem("date-tested-utc")?.Value ?? "";

                if (arrTestResStr != "")
                    arresterTestResult.Date = Convert.ToDateTime(arrTestResStr);

                arresterTestResult.Rating = c.GetNamedItem("rating-expert-system")?.Value ?? "";
                arresterTestResult.Message = c.GetNamedItem("message-expert-system")?.Value ?? "";

                // requested-test-kV goes into TestkV and test-kV goes into Voltage. The numbers
                // use the invariant culture, so "12.5" reads as 12.5 on any locale.
                arrTestResStr = c.GetNamedItem("requested-test-kV")?.Value ?? "";

                if (arrTestResStr != "")
                    arresterTestResult.TestkV = Convert.ToDouble(arrTestResStr, CultureInfo.InvariantCulture);

                arrTestResStr = c.GetNamedItem("test-kV")?.Value ?? "";

                if (arrTestResStr != "")
                    arresterTestResult.Voltage = Convert.ToDouble(arrTestResStr, CultureInfo.InvariantCulture);

                arresterTestResult.Circuit = c.GetNamedItem("test-circuit")?.Value ?? "";
                arrTestResStr = c.GetNamedItem("mA")?.Value ?? "";

                if (arrTestResStr != "")
                    arresterTestResult.mA = Convert.ToDouble(arrTestResStr, CultureInfo.InvariantCulture);

                arrTestResStr = c.GetNamedItem("watts")?.Value ?? "";

                if (arrTestResStr != "")
                    arresterTestResult.Watts = Convert.ToDouble(arrTestResStr, CultureInfo.InvariantCulture);

                arresterTestResult.ID = c.GetNamedItem("arrester-id")?.Value ?? "";
                arresterTestResult.SerialNum = c.GetNamedItem("sa-serial-num")?.Value ?? "";
                arresterTestResult.CircuitDescr = c.GetNamedItem("circuit-description")?.Value ?? "";
                arresterTestResult.SingleCircuitDescr = c.GetNamedItem("SingleM7circuit-description")?.Value ?? "";
                arresterTestResult.DualCircuitDescr = c.GetNamedItem("DualM7circuit-description")?.Value ?? "";

                //IWC
                XmlNode iwcNode = node.SelectSingleNode("iwc-data");

                // Without an iwc-data child, HCIWCData stays null, and GetDataAsString allows for
                // that.
                if (iwcNode != null)
                {
                    arresterTestResult.HCIWCData = ParseIwcData(iwcNode);
                }

                return arresterTestResult;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns null for a null node. Each of the six attributes is converted with the invariant
        /// culture only when present; an absent one leaves that property as a new HCIWCData has it.
        /// </summary>
        public HCIWCData ParseIwcData(XmlNode node)
        {
            if (node != null)
            {
                HCIWCData iwcData = new HCIWCData();
                XmlAttributeCollection c = node.Attributes;

                string attrValue = c.GetNamedItem("m-mtrL")?.Value ?? "";
                if (attrValue != "")
                    iwcData.MMtrL = Convert.ToDouble(attrValue, CultureInfo.InvariantCulture);

                attrValue = c.GetNamedItem("w-mtrL")?.Value ?? "";
                if (attrValue != "")
                    iwcData.WMtrL = Convert.ToDouble(attrValue, CultureInfo.InvariantCulture);

                attrValue = c.GetNamedItem("p-mtrL")?.Value ?? "";
                if (attrValue != "")
                    iwcData.PMtrL = Convert.ToDouble(attrValue, CultureInfo.InvariantCulture);

                attrValue = c.GetNamedItem("m-mtrR")?.Value ?? "";
                if (attrValue != "")
                    iwcData.MMtrR = Convert.ToDouble(attrValue, CultureInfo.InvariantCulture);

                attrValue = c.GetNamedItem("w-mtrR")?.Value ?? "";
                if (attrValue != "")
                    iwcData.WMtrR = Convert.ToDouble(attrValue, CultureInfo.InvariantCulture);

                attrValue = c.GetNamedItem("p-mtrR")?.Value ?? "";
                if (attrValue != "")
                    iwcData.PMtrR = Convert.ToDouble(attrValue, CultureInfo.InvariantCulture);

                return iwcData;
            }
            else
                return null;
        }

        /// <summary>
        /// Each arrester element's id is compared with every result's ID. Duplicate IDs therefore
        /// all receive the same Phase and Position, and a later element with the same id overwrites
        /// an earlier one.
        /// </summary>
        public void ParseDesignation(XmlNode node)
        {
            if (node != null)
            {
                foreach (XmlNode n in node.SelectNodes("arrester"))
                {                    
                    if (n != null)
                    {
                        XmlAttributeCollection c = n.Attributes;

                        // A missing id becomes "", which matches any result whose arrester-id
                        // attribute was also missing, since ID defaults to "".
                        string attrValue = c.GetNamedItem("id")?.Value ?? "";

                        foreach (ArresterTestResult result in this.ArresterTestResults)
                        {
                            if (result.ID == attrValue)
                            {
                                // Phase comes from sa-location and Position from sa-stackorder; a
                                // matched result gets "" for an absent attribute.
                                result.Phase = c.GetNamedItem("sa-location")?.Value ?? "";
                                result.Position = c.GetNamedItem("sa-stackorder")?.Value ?? "";
                            }
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Returns the data as a string.
        /// </summary>
        /// <returns></returns>
        public string GetDataAsString()
        {
            string returnString = string.Empty;
            // Results are numbered from 0, and an empty list returns an empty string.
            for (int x = 0; x < this.ArresterTestResults.Count; x++)
            {
                returnString += "Arrester Result " + x.ToString() + ";\n";
                returnString += this.ArresterTestResults[x].GetDataAsString();
            }

            return returnString;
        }
    }
}

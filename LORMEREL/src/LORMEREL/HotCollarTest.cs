using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;


namespace LORMEREL
{
    /// <summary>
    /// HotCollarTest of dtBASE xml DTA file core
    /// </summary>
    public class HotCollarTest
    {
        private List<HotCollarTestResult> _hotCollarTestResults;

        /// <summary>
        /// Hot Collar Test Results (Most recent tests on each bushing)
        /// </summary>
        public List<HotCollarTestResult> HotCollarTestResults
        {
            get { return _hotCollarTestResults; }
            set { _hotCollarTestResults = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public HotCollarTest()
        {
            HotCollarTestResults = new List<HotCollarTestResult>();
        }

        /// <summary>
        /// Get data applied to class
        /// </summary>
        /// <param name="node"></param>
        public void ParseFromNode(System.Xml.XmlNode node)
        {
            if (node != null)
            {
                System.Xml.XmlNodeList nodes = node.SelectNodes("hot-collar-test");
                foreach (System.Xml.XmlNode data in nodes)
                {
                    HotCollarTestResult results = ParseHotCollarData(data);
                    HotCollarTestResults.Add(results);
                }
            }
        }

        /// <summary>
        /// Parse a hot collar data result from a dt base plus xml file
        /// </summary>
        /// <param name="node">dtaBASE plus xml hot collar node</param>
        /// <returns></returns>
        public HotCollarTestResult ParseHotCollarData(System.Xml.XmlNode node)
        {
            if (node != null)
            {

                HotCollarTestResult data = new HotCollarTestResult();
                System.Xml.XmlAttributeCollection att;
                string temp;


                att = node.Attributes;
                temp = (att.GetNamedItem("date-tested-utc") as System.Xml.XmlAttribute)?.Value ?? "";
                if (temp != "")
                {
                    data.Date = System.Convert.ToDateTime(temp);
                }
                data.Rating = (att.GetNamedItem("rating-expert-system") as System.Xml.XmlAttribute)?.Value ?? "";
                data.RatedBy = (att.GetNamedItem("rating-tester") as System.Xml.XmlAttribute)?.Value ?? "";
                data.Message = (att.GetNamedItem("message-expert-system") as System.Xml.XmlAttribute)?.Value ?? "";
                temp = (att.GetNamedItem("requested-test-kV") as System.Xml.XmlAttribute)?.Value ?? "";
                if (temp != "")
                {
                    data.RequestedkV = System.Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = (att.GetNamedItem("test-kV") as System.Xml.XmlAttribute)?.Value ?? "";
                if (temp != "")
                {
                    data.TestkV = System.Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                data.TestCircuit = (att.GetNamedItem("test-circuit") as System.Xml.XmlAttribute)?.Value ?? "";
                temp = (att.GetNamedItem("mA") as System.Xml.XmlAttribute)?.Value ?? "";
                if (temp != "")
                {
                    data.mA = System.Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = (att.GetNamedItem("watts") as System.Xml.XmlAttribute)?.Value ?? "";
                if (temp != "")
                {
                    data.Watts = System.Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                data.Id = (att.GetNamedItem("bushing-id") as System.Xml.XmlAttribute)?.Value ?? "";
                data.SerialNum = (att.GetNamedItem("bushing-serial-num") as System.Xml.XmlAttribute)?.Value ?? "";
                data.Description = (att.GetNamedItem("circuit-description") as System.Xml.XmlAttribute)?.Value ?? "";
                data.Skirt = (att.GetNamedItem("skirt-num") as System.Xml.XmlAttribute)?.Value ?? "";

                System.Xml.XmlNodeList ts = node.SelectNodes("iwc-data");
                foreach (System.Xml.XmlNode t in ts)
                {
                    HCIWCData results = ParseIwcData(t);
                    data.HCIWCList.Add(results);
                }

                System.Xml.XmlNodeList us = node.SelectNodes("hc-iwc-data");
                foreach (System.Xml.XmlNode u in us)
                {
                    HCIWCData results = ParseIwcData(u);
                    data.HCIWCList.Add(results);
                }

                return data;
            }
            return null;
        }

        /// <summary>
        /// Get the IWC data from xml node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public HCIWCData ParseIwcData(System.Xml.XmlNode node)
        {
            if (node != null)
            {
                HCIWCData data = new HCIWCData();
                System.Xml.XmlAttributeCollection att;
                string temp;

                att = node.Attributes;
                temp = (att.GetNamedItem("m-mtrL") as System.Xml.XmlAttribute)?.Value ?? "";
                if (temp != "")
                {
                    data.MMtrL = System.Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = (att.GetNamedItem("w-mtrL") as System.Xml.XmlAttribute)?.Value ?? "";
                if (temp != "")
                {
                    data.WMtrL = System.Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = (att.GetNamedItem("p-mtrL") as System.Xml.XmlAttribute)?.Value ?? "";
                if (temp != "")
                {
                    data.PMtrL = System.Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = (att.GetNamedItem("m-mtrR") as System.Xml.XmlAttribute)?.Value ?? "";
                if (temp != "")
                {
                    data.MMtrR = System.Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = (att.GetNamedItem("w-mtrR") as System.Xml.XmlAttribute)?.Value ?? "";
                if (temp != "")
                {
                    data.WMtrR = System.Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = (att.GetNamedItem("p-mtrR") as System.Xml.XmlAttribute)?.Value ?? "";
                if (temp != "")
                {
                    data.PMtrR = System.Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                return data;
            }
            return null;
        }

        /// <summary>
        /// Parse the designation from a list of bushings into the results
        /// </summary>
        /// <param name="bushings"></param>
        public void ParseDesignation(List<Bushing> bushings)
        {
            foreach (HotCollarTestResult result in HotCollarTestResults)
            {
                foreach (Bushing bushing in bushings)
                {
                    if (result.Id == bushing.ID)
                    {
                        result.Designation = bushing.Designation;
                    }
                }
            }
        }

        /// <summary>
        /// Get the hotcollar data in a string format
        /// </summary>
        /// <returns>length based on number of hot collar results</returns>
        public string GetDataAsString()
        {
            string output = string.Empty;
            for (int i = 0; i < HotCollarTestResults.Count(); i++)
            {
                output += "Hot Collar Result " + i + ";\n";
                output += HotCollarTestResults[i].GetDataAsString();
            }

            return output;
        }

    }
}

/*
 * Collects hot-collar test records from an XML test document into HotCollarTestResult objects,
 * optionally tags each one with a designation from a bushing list, and renders them as text.
 * ParseFromNode walks each "hot-collar-test" child. ParseHotCollarData builds a result from that
 * element's own attributes plus its "iwc-data" and "hc-iwc-data" children, each read by
 * ParseIwcData. ParseDesignation works only on results already in the list, so it has to run after
 * ParseFromNode for those results to receive designations.
 */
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
        /// <summary>
        /// ParseFromNode appends to this list and nothing here clears it, so each parse adds to
        /// what earlier calls produced.
        /// </summary>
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
        public void ParseFromNode(XmlNode node)
        {
            if (node != null)
            {
                // Only direct children named hot-collar-test are read, in document order. A null
                // node is ignored and adds nothing.
                XmlNodeList nodes = node.SelectNodes("hot-collar-test");
                foreach (XmlNode data in nodes)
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
        public HotCollarTestResult ParseHotCollarData(XmlNode node)
        {
            if (node != null)
            {

                HotCollarTestResult data = new HotCollarTestResult();
                XmlAttributeCollection att;
                string temp;


                // Unlike the excitation parser, every field here is an attribute of the test
                // element itself. Missing attributes leave strings empty and numbers 0, and Date
                // is set only when a value is present.
                att = node.Attributes;
                temp = att.GetNamedItem("date-tested-utc")?.Value ?? "";
                if (temp != "")
                {
                    // No format provider is given, so the timestamp is read with the current
                    // culture's date rules.
                    data.Date = Convert.ToDateTime(temp);
                }
                data.Rating = att.GetNamedItem("rating-expert-system")?.Value ?? "";
                data.RatedBy = att.GetNamedItem("rating-tester")?.Value ?? "";
                data.Message = att.GetNamedItem("message-expert-system")?.Value ?? "";
                // Requested and actual test voltage are separate attributes and are stored
                // separately. Both use invariant-culture parsing, so "10.5" is 10.5 on any locale;
                // non-numeric text throws FormatException out of ParseFromNode.
                temp = att.GetNamedItem("requested-test-kV")?.Value ?? "";
                if (temp != "")
                {
                    data.RequestedkV = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = att.GetNamedItem("test-kV")?.Value ?? "";
                if (temp != "")
                {
                    data.TestkV = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                data.TestCircuit = att.GetNamedItem("test-circuit")?.Value ?? "";
                temp = att.GetNamedItem("mA")?.Value ?? "";
                if (temp != "")
                {
                    data.mA = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = att.GetNamedItem("watts")?.Value ?? "";
                if (temp != "")
                {
                    data.Watts = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                // The bushing-id value is the key that ParseDesignation compares against each
                // Bushing.ID.
                data.Id = att.GetNamedItem("bushing-id")?.Value ?? "";
                data.SerialNum = att.GetNamedItem("bushing-serial-num")?.Value ?? "";
                data.Description = att.GetNamedItem("circuit-description")?.Value ?? "";
                data.Skirt = att.GetNamedItem("skirt-num")?.Value ?? "";

                // Both iwc-data and hc-iwc-data children go into the same HCIWCList: all iwc-data
                // entries first, then all hc-iwc-data entries. If the two names are interleaved in
                // the XML, their relative order is not kept.
                XmlNodeList ts = node.SelectNodes("iwc-data");
                foreach (XmlNode t in ts)
                {
                    HCIWCData results = ParseIwcData(t);
                    data.HCIWCList.Add(results);
                }

                XmlNodeList us = node.SelectNodes("hc-iwc-data");
                foreach (XmlNode u in us)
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
        public HCIWCData ParseIwcData(XmlNode node)
        {
            // Reads the same six meter attributes as ExcitationTest.ParseIwcData, using the
            // invariant culture. Missing values stay 0.
            if (node != null)
            {
                HCIWCData data = new HCIWCData();
                XmlAttributeCollection att;
                string temp;

                att = node.Attributes;
                temp = att.GetNamedItem("m-mtrL")?.Value ?? "";
                if (temp != "")
                {
                    data.MMtrL = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = att.GetNamedItem("w-mtrL")?.Value ?? "";
                if (temp != "")
                {
                    data.WMtrL = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = att.GetNamedItem("p-mtrL")?.Value ?? "";
                if (temp != "")
                {
                    data.PMtrL = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = att.GetNamedItem("m-mtrR")?.Value ?? "";
                if (temp != "")
                {
                    data.MMtrR = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = att.GetNamedItem("w-mtrR")?.Value ?? "";
                if (temp != "")
                {
                    data.WMtrR = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                }
                temp = att.GetNamedItem("p-mtrR")?.Value ?? "";
                if (temp != "")
                {
                    data.PMtrR = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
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
            // Every bushing is checked for each result, so the work grows as results times
            // bushings. When several bushings share an ID, the last one in the list wins. A result
            // with no matching bushing keeps whatever Designation it already had.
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
            // Each result is headed with its zero-based position and followed by its own text. For
            // example, the first one starts with "Hot Collar Result 0;".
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

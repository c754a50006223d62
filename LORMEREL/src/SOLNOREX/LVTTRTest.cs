/*
 * Turns lvttratio-test XML elements into LVTTRTestResult objects. ParseFromNode selects each such
 * child of a given node and passes it to ParseLVTTRData. That method reads the element's label and
 * the attributes of its ratio-test-fields child, and hands nested iwc-data and cablestates
 * elements to ParseIwcData and ParseCableData. Results collect in LVTTRTestResults, the only state
 * the parser keeps. Numbers are read with the invariant culture, so "12.5" means twelve and a half
 * whatever the machine's locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using LORMEREL;

namespace SOLNOREX
{
    public class LVTTRTest
    {
        /// <summary>
        /// The list is appended to and never cleared here, so parsing the same node twice stores
        /// every result twice.
        /// </summary>
        protected List<LVTTRTestResult> _lvTTRTestResults;

        public List<LVTTRTestResult> LVTTRTestResults
        {
            get { return _lvTTRTestResults; }
            set { _lvTTRTestResults = value; }
        }

        /// <summary>
        /// Starts with an empty list so ParseFromNode can Add without a null check; if a caller
        /// later assigns null to the property, the next ParseFromNode throws a
        /// NullReferenceException.
        /// </summary>
        public LVTTRTest()
        {
            LVTTRTestResults = new List<LVTTRTestResult>();
        }

        public void ParseFromNode(XmlNode node)
        {

            if (node != null)
            {
                // The XPath is relative and unprefixed, so it takes only direct children named
                // lvttratio-test that are in no namespace.
                XmlNodeList xTraces = node.SelectNodes("lvttratio-test");
                foreach (XmlNode subNode in xTraces)
                {
                    // ParseLVTTRData returns null only for a null node, and the enumerated nodes
                    // are never null, so each matched element adds exactly one result.
                    LVTTRTestResult ltr = ParseLVTTRData(subNode);
                    LVTTRTestResults.Add(ltr);
                }
            }
        }

        /// <summary>
        /// For a non-null node, the result starts from the constructor's defaults. Absent
        /// attributes leave empty strings, zero doubles and a null Date, and absent child elements
        /// leave the default IWC and CableState objects in place.
        /// </summary>
        public LVTTRTestResult ParseLVTTRData(XmlNode node)
        {
            LVTTRTestResult ltr = null;
           
            if (node != null)
            {
                ltr = new LVTTRTestResult();

                String val = "";
                XmlAttributeCollection xAttributeCollection;

                xAttributeCollection = node.Attributes;
                // The label sits on the test element itself, while the other fields come from its
                // ratio-test-fields child.
                XmlNode attr = xAttributeCollection.GetNamedItem("label");
                if (attr != null)
                {
                    ltr.Label = attr.Value;
                }

                // If ratio-test-fields is missing, all its fields and iwc-data are skipped.
                // cablestates is still read, because it is a sibling of ratio-test-fields under
                // the test element.
                XmlNode ratiotest = node.SelectSingleNode("ratio-test-fields");
                if(ratiotest!=null)
                {
                    xAttributeCollection = ratiotest.Attributes;

                    // test date
                    val = xAttributeCollection.GetNamedItem("date-tested-utc")?.Value ?? "";
                    // The empty check keeps Date null when the attribute is absent or empty.
                    // Convert.ToDateTime uses the current culture here, unlike the invariant
                    // culture used for the numbers, and throws FormatException on text it cannot
                    // parse.
                    if (val != "")
                    {
                        ltr.Date = Convert.ToDateTime(val);
                    }

                    // Text fields take the attribute value, or an empty string when the attribute
                    // is absent, never null.
                    ltr.Rating = xAttributeCollection.GetNamedItem("rating-expert-system")?.Value ?? "";

                    ltr.RatedBy = xAttributeCollection.GetNamedItem("rating-tester")?.Value ?? "";

                    ltr.Message = xAttributeCollection.GetNamedItem("message-expert-system")?.Value ?? "";

                    val = xAttributeCollection.GetNamedItem("requested-test-kV")?.Value ?? "";
                    if (val != "")
                    {
                        // A present but non-numeric value throws FormatException out of
                        // ParseFromNode; results already added stay in the list. Only an absent or
                        // empty attribute leaves the default 0.
                        ltr.RequestedkV = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = xAttributeCollection.GetNamedItem("hv-volt")?.Value ?? "";
                    if (val != "")
                    {
                        ltr.HvVolt = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = xAttributeCollection.GetNamedItem("lv-volt")?.Value ?? "";
                    if (val != "")
                    {
                        ltr.LvVolt = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = xAttributeCollection.GetNamedItem("benchmark-ratio")?.Value ?? "";
                    if (val != "")
                    {
                        ltr.BenchRatio = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = xAttributeCollection.GetNamedItem("min-limit")?.Value ?? "";
                    if (val != "")
                    {
                        ltr.MinLimit = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = xAttributeCollection.GetNamedItem("max-limit")?.Value ?? "";
                    if (val != "")
                    {
                        ltr.MaxLimit = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    // The triple-phase benchmark and limits mirror the single-phase ones above and
                    // are read the same way.
                    val = xAttributeCollection.GetNamedItem("benchmark-ratio-triple-phase")?.Value ?? "";
                    if (val != "")
                    {
                        ltr.BenchRatioTriple = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = xAttributeCollection.GetNamedItem("min-limit-triple-phase")?.Value ?? "";
                    if (val != "")
                    {
                        ltr.MinLimitTriple = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = xAttributeCollection.GetNamedItem("max-limit-triple-phase")?.Value ?? "";
                    if (val != "")
                    {
                        ltr.MaxLimitTriple = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    ltr.DetcId = xAttributeCollection.GetNamedItem("detc-id")?.Value ?? "";

                    ltr.LtcId = xAttributeCollection.GetNamedItem("ltc-id")?.Value ?? "";

                    ltr.TripleRating = xAttributeCollection.GetNamedItem("tri-phase-rating-expert-system")?.Value ?? "";

                    ltr.TripleRatedBy = xAttributeCollection.GetNamedItem("tri-phase-rating-tester")?.Value ?? "";

                    // In this format iwc-data is looked for under ratio-test-fields, not under the
                    // test element itself.
                    XmlNode iwc = ratiotest.SelectSingleNode("iwc-data");
                    if (iwc != null)
                    {
                        // Replaces the IWC object created by the LVTTRTestResult constructor with
                        // a fresh one in which only the attributes present are set.
                        ltr.IWC =this.ParseIwcData(iwc);
                    }
                }

                XmlNode cable = node.SelectSingleNode("cablestates");

                if (cable != null)
                {
                    ltr.CableState = ParseCableData(cable);
                }

            }

            return ltr;
        }

        /// <summary>
        /// Reads six optional numeric attributes into a new HCIWCData and returns null only for a
        /// null node. OLTCDRMTest.ParseIwcData reads the same attribute names, so a format change
        /// must be made in both.
        /// </summary>
        public HCIWCData ParseIwcData(XmlNode node)
        {
            HCIWCData iwc = null;
            String val = "";
            if (node != null)
            {
                XmlAttributeCollection xAttributeCollection;
                iwc = new HCIWCData();

                xAttributeCollection = node.Attributes;

                val = xAttributeCollection.GetNamedItem("m-mtrL")?.Value ?? "";
                if (val != "")
                {
                    iwc.MMtrL = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                val = xAttributeCollection.GetNamedItem("w-mtrL")?.Value ?? "";
                if (val != "")
                {
                    iwc.WMtrL = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                val = xAttributeCollection.GetNamedItem("p-mtrL")?.Value ?? "";
                if (val != "")
                {
                    iwc.PMtrL = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                val = xAttributeCollection.GetNamedItem("m-mtrR")?.Value ?? "";
                if (val != "")
                {
                    iwc.MMtrR = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                 }

                val = xAttributeCollection.GetNamedItem("w-mtrR")?.Value ?? "";
                if (val != "")
                {
                    iwc.WMtrR = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                val = xAttributeCollection.GetNamedItem("p-mtrR")?.Value ?? "";
                if (val != "")
                {
                    iwc.PMtrR = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }
            }
            return iwc;
        }

        /// <summary>
        /// Copies the ten cablestates attributes into a new LVTTRCableState by exact,
        /// case-sensitive name, so an attribute written "hv1" would not match and HV1 would stay
        /// empty. Returns null only for a null node.
        /// </summary>
        public LVTTRCableState ParseCableData(XmlNode node)
        {
            LVTTRCableState cs = null;
            if (node != null)
            {
                cs = new LVTTRCableState();

                XmlAttributeCollection xAttributeCollection;

                xAttributeCollection = node.Attributes;

                cs.HV1 = xAttributeCollection.GetNamedItem("HV1")?.Value ?? "";

                cs.HV2 = xAttributeCollection.GetNamedItem("HV2")?.Value ?? "";

                cs.LV1 = xAttributeCollection.GetNamedItem("LV1")?.Value ?? "";

                cs.LV2 = xAttributeCollection.GetNamedItem("LV2")?.Value ?? "";

                cs.LV3 = xAttributeCollection.GetNamedItem("LV3")?.Value ?? "";

                cs.LVN = xAttributeCollection.GetNamedItem("LVN")?.Value ?? "";

                cs.M1 = xAttributeCollection.GetNamedItem("M1")?.Value ?? "";

                cs.M2 = xAttributeCollection.GetNamedItem("M2")?.Value ?? "";

                cs.M3 = xAttributeCollection.GetNamedItem("M3")?.Value ?? "";

                cs.MG = xAttributeCollection.GetNamedItem("MG")?.Value ?? "";
            }
            return cs;
        }
    }
}

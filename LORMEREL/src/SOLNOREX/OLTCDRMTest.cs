/*
 * Parses oltc-drm-test XML into OLTCDRMResult objects and, separately, reads twelve connection
 * strings from one element's attributes. ParseFromNode selects each direct oltc-drm-test child and
 * passes it to ParseOLTCData. That method reads the element's attributes, then hands iwc-data to
 * ParseIwcData, each tap-changer element to ParseTapChangerData and each phase element to
 * ParsePhaseResult. Results collect in OLTCDRMResults. ParseConnNode touches only the Conn
 * properties, so the two entry points can be called in either order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using LORMEREL;

namespace SOLNOREX
{
    public class OLTCDRMTest
    {
        /// <summary>
        /// Appended to and never cleared here, so repeated ParseFromNode calls on the same node
        /// duplicate entries.
        /// </summary>
        protected List<OLTCDRMResult> _oltcDRMResults;
        /// <summary>
        /// Set only by ParseConnNode, where attribute conn-N goes to ConnN, from conn-1 through
        /// conn-12.
        /// </summary>
        protected string _conn1;
        protected string _conn2;
        protected string _conn3;
        protected string _conn4;
        protected string _conn5;
        protected string _conn6;
        protected string _conn7;
        protected string _conn8;
        protected string _conn9;
        protected string _conn10;
        protected string _conn11;
        protected string _conn12;


        public List<OLTCDRMResult> OLTCDRMResults
        {
            get { return _oltcDRMResults; }
            set { _oltcDRMResults = value; }
        }

        public string Conn1
        {
            get { return _conn1; }
            set { _conn1 = value; }
        }

        public string Conn2
        {
            get { return _conn2; }
            set { _conn2 = value; }
        }

        public string Conn3
        {
            get { return _conn3; }
            set { _conn3 = value; }
        }
        public string Conn4
        {
            get { return _conn4; }
            set { _conn4 = value; }
        }
        public string Conn5
        {
            get { return _conn5; }
            set { _conn5 = value; }
        }
        public string Conn6
        {
            get { return _conn6; }
            set { _conn6 = value; }
        }
        public string Conn7
        {
            get { return _conn7; }
            set { _conn7 = value; }
        }
        public string Conn8
        {
            get { return _conn8; }
            set { _conn8 = value; }
        }
        public string Conn9
        {
            get { return _conn9; }
            set { _conn9 = value; }
        }
        public string Conn10
        {
            get { return _conn10; }
            set { _conn10 = value; }
        }
        public string Conn11
        {
            get { return _conn11; }
            set { _conn11 = value; }
        }
        public string Conn12
        {
            get { return _conn12; }
            set { _conn12 = value; }
        }
        
        /// <summary>
        /// The connection strings start empty, so before ParseConnNode runs each Conn reads as "",
        /// just as after parsing an element that lacks that attribute.
        /// </summary>
        public OLTCDRMTest()
        {
            OLTCDRMResults = new List<OLTCDRMResult>();
            Conn1 = String.Empty;
            Conn2 = String.Empty;
            Conn3 = String.Empty;
            Conn4 = String.Empty;
            Conn5 = String.Empty;
            Conn6 = String.Empty;
            Conn7 = String.Empty;
            Conn8 = String.Empty;
            Conn9 = String.Empty;
            Conn10 = String.Empty;
            Conn11 = String.Empty;
            Conn12 = String.Empty;
        }

        public void ParseFromNode(XmlNode node)
        {
            if (node != null)
            {
                // Only direct children named oltc-drm-test match. Each yields exactly one result,
                // because ParseOLTCData returns null only for a null node.
                XmlNodeList xTraces = node.SelectNodes("oltc-drm-test");
                foreach (XmlNode subNode in xTraces)
                {
                    OLTCDRMResult oltcres = ParseOLTCData(subNode);
                    OLTCDRMResults.Add(oltcres);
                }
            }
        }

        /// <summary>
        /// Every call with a non-null node overwrites all twelve properties. An attribute absent
        /// from this node resets its Conn value to "" even if an earlier call had set it, and a
        /// null node leaves every value untouched.
        /// </summary>
        public void ParseConnNode(XmlNode node)
        {
            if (node != null)
            {

                XmlAttributeCollection xAttributeCollection;
                xAttributeCollection = node.Attributes;

                Conn1 = xAttributeCollection.GetNamedItem("conn-1")?.Value ?? "";
                Conn2 = xAttributeCollection.GetNamedItem("conn-2")?.Value ?? "";
                Conn3 = xAttributeCollection.GetNamedItem("conn-3")?.Value ?? "";
                Conn4 = xAttributeCollection.GetNamedItem("conn-4")?.Value ?? "";
                Conn5 = xAttributeCollection.GetNamedItem("conn-5")?.Value ?? "";
                Conn6 = xAttributeCollection.GetNamedItem("conn-6")?.Value ?? "";
                Conn7 = xAttributeCollection.GetNamedItem("conn-7")?.Value ?? "";
                Conn8 = xAttributeCollection.GetNamedItem("conn-8")?.Value ?? "";
                Conn9 = xAttributeCollection.GetNamedItem("conn-9")?.Value ?? "";
                Conn10 = xAttributeCollection.GetNamedItem("conn-10")?.Value ?? "";
                Conn11 = xAttributeCollection.GetNamedItem("conn-11")?.Value ?? "";
                Conn12 = xAttributeCollection.GetNamedItem("conn-12")?.Value ?? "";
            }
        }

        /// <summary>
        /// Builds one result from attributes first, then child elements. IWCData, TestedOLTC and
        /// the lists keep their constructor defaults when the matching elements are missing. A
        /// malformed date, number or boolean throws out of the method, and the partly built result
        /// is lost.
        /// </summary>
        public OLTCDRMResult ParseOLTCData(XmlNode node)
        {
            OLTCDRMResult oltcres = null;
            String val = "";
            if (node != null)
            {
                oltcres = new OLTCDRMResult();

                XmlAttributeCollection xAttributeCollection;

                xAttributeCollection = node.Attributes;

                // read attributes
                val = xAttributeCollection.GetNamedItem("date-tested-utc")?.Value ?? "";
                if (val != "")
                {
                    // Convert.ToDateTime uses the current culture, while every number in this
                    // method is read with the invariant culture.
                    oltcres.Date = Convert.ToDateTime(val);
                }
                
                oltcres.Rating = xAttributeCollection.GetNamedItem("rating-expert-system")?.Value ?? "";

                oltcres.RatedBy = xAttributeCollection.GetNamedItem("rating-tester")?.Value ?? "";

                val = xAttributeCollection.GetNamedItem("dc-voltage-limit")?.Value ?? "";
                if (val != "")
                {
                    oltcres.DCLimit = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                oltcres.SamplingRate = xAttributeCollection.GetNamedItem("sampling-rate")?.Value ?? "";

                // Here iwc-data is a direct child of the test element, unlike the LVTTR format,
                // where it sits under ratio-test-fields.
                XmlNode iwcdata = node.SelectSingleNode("iwc-data");
                if (iwcdata != null)
                {
                    oltcres.IWCData = ParseIwcData(iwcdata);
                }

                // read taps
                foreach (XmlNode tap in node.SelectNodes("tc-references/tc-reference-set/tc-reference"))
                {
                    // The XPath walks every tc-reference-set, so references from all sets land in
                    // one flat list in document order. For example, two sets of three references
                    // give six entries, with no record of which set each came from.
                    oltcres.TapChangerReferences.Add(ParseTapChangerData(tap));
                }

                // read tested tap
                XmlNode testedTap = node.SelectSingleNode("tested-oltc");
                if (testedTap != null)
                {
                    // tested-oltc is read with the same attribute names as the reference entries.
                    // Without it, TestedOLTC stays the constructor's empty reference.
                    oltcres.TestedOLTC = ParseTapChangerData(testedTap);
                }

                // read test amps
                XmlNode testamps = node.SelectSingleNode("RequestedTestAmps");
                if (testamps != null)
                {
                    // Unlike the fields above, requested amps, sample time and the two include
                    // flags come from element text. An element that is present but empty is
                    // skipped and leaves 0 or false.
                    val = testamps.InnerText;
                    if (val != "")
                    {
                        oltcres.RequestedAmps = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }
                }

                // read phase a results
                XmlNode phaseaResults = node.SelectSingleNode("phase-a-results");
                if (phaseaResults != null)
                {
                    // Phases are appended a, b, c, and absent ones are skipped, so positions
                    // shift: with only phase-b and phase-c present, PhaseResults[0] holds phase b.
                    oltcres.PhaseResults.Add(ParsePhaseResult(phaseaResults));
                }

                // read phase b results
                XmlNode phasebResults = node.SelectSingleNode("phase-b-results");
                if (phasebResults != null)
                {
                    oltcres.PhaseResults.Add(ParsePhaseResult(phasebResults));
                }

                // read phase c results
                XmlNode phasecResults = node.SelectSingleNode("phase-c-results");
                if (phasecResults != null)
                {
                    oltcres.PhaseResults.Add(ParsePhaseResult(phasecResults));
                }

                // read sample time
                XmlNode sampletime = node.SelectSingleNode("sample-time");
                if (sampletime != null)
                {
                    val = sampletime.InnerText;
                    if (val != "")
                    {
                        oltcres.SampleTime = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }
                }

                // read includedrm
                XmlNode includedrm = node.SelectSingleNode("include-drmplot-in-report");
                if (includedrm != null)
                {
                    val = includedrm.InnerText;
                    if (val != "")
                    {
                        // Convert.ToBoolean accepts "true" or "false" in any letter case, ignoring
                        // surrounding whitespace; "1", "yes" and similar throw FormatException.
                        oltcres.IncludeDRM = Convert.ToBoolean(val);
                    }
                }

                // read includetap
                XmlNode includetap = node.SelectSingleNode("include-tapplot-in-report");
                if (includetap != null)
                {
                    val = includetap.InnerText;
                    if (val != "")
                    {
                        oltcres.IncludeTap = Convert.ToBoolean(val);
                    }
                }
            }
            return oltcres;
        }

        /// <summary>
        /// Reads test-circuit as text plus the attributes test-kV1 and actual-amps1, by those exact
        /// names. Returns null only for a null node, and absent numbers stay 0.
        /// </summary>
        public PhaseResult ParsePhaseResult(XmlNode node)
        {
            if (node != null)
            {
                PhaseResult pr = new PhaseResult();

                XmlAttributeCollection xAttributeCollection;
                string val;

                xAttributeCollection = node.Attributes;
                // read test circuit
                pr.TestCircuit = xAttributeCollection.GetNamedItem("test-circuit")?.Value ?? "";

                // read test kV
                val = xAttributeCollection.GetNamedItem("test-kV1")?.Value ?? "";
                if (val != "")
                {
                    pr.TestkV = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                // read actual amp
                val = xAttributeCollection.GetNamedItem("actual-amps1")?.Value ?? "";
                if (val != "")
                {
                    pr.ActualAmps = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                return pr;
            }

            return null;
        }

        /// <summary>
        /// Copies three attributes as raw text. The position is not parsed as a number, so "05" and
        /// "5" stay distinct. Returns null only for a null node.
        /// </summary>
        public TapChangerReference ParseTapChangerData(XmlNode node)
        {
            if (node != null)
            {
                TapChangerReference tr = new TapChangerReference();
                XmlAttributeCollection xAttributeCollection;


                xAttributeCollection = node.Attributes;
                // read tap id
                tr.TapId = xAttributeCollection.GetNamedItem("tapchanger-id")?.Value ?? "";

                // read tap position
                tr.TapPosition = xAttributeCollection.GetNamedItem("tapchanger-position")?.Value ?? "";

                // read tap type
                tr.TapType = xAttributeCollection.GetNamedItem("tapchanger-type")?.Value ?? "";

                return tr;
            }

            return null;
        }

        /// <summary>
        /// Uses the same attribute names and empty-value handling as LVTTRTest.ParseIwcData, so a
        /// format change needs both updated. Returns null only for a null node.
        /// </summary>
        public HCIWCData ParseIwcData(XmlNode node)
        {
            if (node != null)
            {
                HCIWCData iwc = new HCIWCData();

                XmlAttributeCollection xAttributeCollection;
                string val;

                xAttributeCollection = node.Attributes;

                // read mmtrL
                val = xAttributeCollection.GetNamedItem("m-mtrL")?.Value ?? "";
                if (val != "")
                {
                    iwc.MMtrL = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                // read wmtrL
                val = xAttributeCollection.GetNamedItem("w-mtrL")?.Value ?? "";
                if (val != "")
                {
                    iwc.WMtrL = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                // read pmtrL
                val = xAttributeCollection.GetNamedItem("p-mtrL")?.Value ?? "";
                if (val != "")
                {
                    iwc.PMtrL = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                // read mmtrR
                val = xAttributeCollection.GetNamedItem("m-mtrR")?.Value ?? "";
                if (val != "")
                {
                    iwc.MMtrR = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                // read wmtrR
                val = xAttributeCollection.GetNamedItem("w-mtrR")?.Value ?? "";
                if (val != "")
                {
                    iwc.WMtrR = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                // read pmtrR
                val = xAttributeCollection.GetNamedItem("p-mtrR")?.Value ?? "";
                if (val != "")
                {
                    iwc.PMtrR = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                return iwc;
            }
            return null;
        }

    }
}

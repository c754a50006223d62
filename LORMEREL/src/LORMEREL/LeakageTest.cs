/*
 * Turns a leakage test XML element into a LeakageTest that holds its nameplate ID and a list of
 * LeakageResult objects. ParseFromNode handles the single-phase layout, with lr-test-a, -b and -c
 * children. ParseFromNode3Phase handles the three-phase layout, which adds test-level impedance
 * and reactance blocks and uses lr-eq-test-a, -b and -c children. Both pass each test child to
 * ParseLeakageData, which calls ParseResultData, ParseImpedanceData and ParseReactanceData for its
 * three sub-blocks. Numbers are parsed with the invariant culture, so a value such as 12.5 reads
 * the same on any machine.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace LORMEREL
{
    /// <summary>
    /// State is filled by one of the two ParseFromNode methods. The four Parse*Data methods build
    /// new objects without touching this instance, so they can also be called on their own.
    /// </summary>
    public class LeakageTest
    {
        /// <summary>
        /// Set only by ParseFromNode3Phase; null after a single-phase parse or when the matching
        /// child is missing.
        /// </summary>
        protected LeakageImpedanceField _impedanceField;
        protected LeakageReactanceField _reactanceField;
        /// <summary>
        /// Results appear in the order their test elements were found, and a missing element adds
        /// nothing, so an index does not identify a phase. A second parse call appends to the same
        /// list instead of replacing it.
        /// </summary>
        protected List<LeakageResult> _leakageTestResults;
        protected string _nameplateId;
        /// <summary>
        /// True only once ParseFromNode3Phase has run on a non-null node; ParseFromNode never sets
        /// it.
        /// </summary>
        protected bool _is3Phase;

        public LeakageImpedanceField ImpedanceField
        {
            get { return _impedanceField; }
            set { _impedanceField = value; }
        }

        public LeakageReactanceField ReactanceField
        {
            get { return _reactanceField; }
            set { _reactanceField = value; }
        }

        public List<LeakageResult> LeakageTestResults
        {
            get { return _leakageTestResults; }
            set { _leakageTestResults = value; }
        }

        public string NameplateID
        {
            get { return _nameplateId; }
            set { _nameplateId = value; }
        }

        public bool Is3Phase
        {
            get { return _is3Phase; }
            set { _is3Phase = value; }
        }

        public LeakageTest()
        {
            LeakageTestResults = new List<LeakageResult>();
            NameplateID = string.Empty;
            Is3Phase = false;
        }

        /// <summary>
        /// Single-phase parse: a null node changes nothing. Otherwise the nameplate ID is read, and
        /// each of the three test children that exists adds one result.
        /// </summary>
        public void ParseFromNode(XmlNode node)
        {
            if (node != null)
            {
                XmlAttributeCollection attributes = node.Attributes;
                // The node is expected to be an element, whose Attributes collection is never
                // null. NameplateID becomes an empty string when lrnameplateid is absent.
                NameplateID = attributes.GetNamedItem("lrnameplateid")?.Value ?? "";
                // Children are looked up in the fixed order a, b, c, which sets their order in the
                // list, and only the first direct child of each name is used. For example, if only
                // lr-test-a and lr-test-c exist, the list gains two entries and the c result sits
                // at index 1.
                XmlNode newNode = node.SelectSingleNode("lr-test-a");
                if (newNode != null)
                {
                    LeakageResult result = ParseLeakageData(newNode);
                    LeakageTestResults.Add(result);
                }
                newNode = node.SelectSingleNode("lr-test-b");
                if (newNode != null)
                {
                    LeakageResult result = ParseLeakageData(newNode);
                    LeakageTestResults.Add(result);
                }
                newNode = node.SelectSingleNode("lr-test-c");
                if (newNode != null)
                {
                    LeakageResult result = ParseLeakageData(newNode);
                    LeakageTestResults.Add(result);
                }
            }
        }

        /// <summary>
        /// Three-phase parse: marks the test as three-phase, then reads the test-level impedance
        /// and reactance blocks before the lr-eq-test children.
        /// </summary>
        public void ParseFromNode3Phase(XmlNode node)
        {
            if (node != null)
            {
                Is3Phase = true;
                XmlAttributeCollection attributes = node.Attributes;
                NameplateID = attributes.GetNamedItem("lrnameplateid")?.Value ?? "";
                XmlNode newNode = node.SelectSingleNode("lr-impedance-fields");

                if (newNode != null)
                {
                    // These test-level blocks are separate from the per-result blocks that
                    // ParseLeakageData fills inside each LeakageResult.
                    ImpedanceField = ParseImpedanceData(newNode);
                }

                newNode = node.SelectSingleNode("lr-reactance-fields");

                if (newNode != null)
                {
                    ReactanceField = ParseReactanceData(newNode);
                }

                newNode = node.SelectSingleNode("lr-eq-test-a");
                if (newNode != null)
                {
                    LeakageResult result = ParseLeakageData(newNode);
                    LeakageTestResults.Add(result);
                }

                newNode = node.SelectSingleNode("lr-eq-test-b");
                if (newNode != null)
                {
                    LeakageResult result = ParseLeakageData(newNode);
                    LeakageTestResults.Add(result);
                }

                newNode = node.SelectSingleNode("lr-eq-test-c");
                if (newNode != null)
                {
                    LeakageResult result = ParseLeakageData(newNode);
                    LeakageTestResults.Add(result);
                }
            }
        }

        /// <summary>
        /// Builds one LeakageResult from a test element, or returns null for a null node. Both
        /// callers here pass only non-null nodes, so null never reaches the list.
        /// </summary>
        public LeakageResult ParseLeakageData(XmlNode node)
        {
            if (node != null)
            {
                LeakageResult result = new LeakageResult();
                string value = "";
                XmlAttributeCollection attributes = node.Attributes;

                // Convert.ToDateTime reads the text with the current culture and throws
                // FormatException on text it cannot read. An absent attribute leaves Date null.
                value = attributes.GetNamedItem("date-tested-utc")?.Value ?? "";
                if (value != "")
                    result.Date = Convert.ToDateTime(value);

                result.Rating = attributes.GetNamedItem("rating-expert-system")?.Value ?? "";
                result.RatedBy = attributes.GetNamedItem("rating-tester")?.Value ?? "";
                result.Message = attributes.GetNamedItem("message-expert-system")?.Value ?? "";

                value = attributes.GetNamedItem("delta-avg-impedance")?.Value ?? "";
                if (value != "")
                    result.DeltaAvgImpedance = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                else
                    result.DeltaAvgImpedance = 0;

                value = attributes.GetNamedItem("delta-avg-reactance")?.Value ?? "";
                if (value != "")
                    result.DeltaAvgReactance = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                else
                    result.DeltaAvgReactance = 0;

                // If a sub-block lookup finds nothing, its parser returns null and the matching
                // property stays null.
                XmlNode newNode = node.SelectSingleNode("lr-results-fields");
                result.ResultField = ParseResultData(newNode);

                newNode = node.SelectSingleNode("lr-impedance-fields");
                result.ImpedanceField = ParseImpedanceData(newNode);

                newNode = node.SelectSingleNode("lr-reactance-fields");
                result.ReactanceField = ParseReactanceData(newNode);

                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Builds the measured-values block, or returns null for a null node. Each numeric
        /// attribute is assigned only when present, so otherwise the property keeps its default of
        /// 0.
        /// </summary>
        public LeakageResultField ParseResultData(XmlNode node)
        {
            if (node != null)
            {
                LeakageResultField resultField = new LeakageResultField();
                string value = "";
                XmlAttributeCollection attributes = node.Attributes;

                resultField.Phase = attributes.GetNamedItem("phase-designations")?.Value ?? "";
                resultField.Note = attributes.GetNamedItem("note")?.Value ?? "";

                value = attributes.GetNamedItem("date-tested-utc")?.Value ?? "";
                if (value != "")
                    resultField.DateTested = Convert.ToDateTime(value);

                value = attributes.GetNamedItem("current")?.Value ?? "";
                if (value != "")
                    resultField.Current = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                value = attributes.GetNamedItem("voltage-out")?.Value ?? "";
                if (value != "")
                    resultField.VoltageOut = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                value = attributes.GetNamedItem("voltage")?.Value ?? "";
                if (value != "")
                    resultField.Voltage = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                value = attributes.GetNamedItem("watts")?.Value ?? "";
                if (value != "")
                    resultField.Watts = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                value = attributes.GetNamedItem("pfm")?.Value ?? "";
                if (value != "")
                    resultField.Pfm = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                value = attributes.GetNamedItem("inductance")?.Value ?? "";
                if (value != "")
                    resultField.Inductance = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                value = attributes.GetNamedItem("resistance")?.Value ?? "";
                if (value != "")
                    resultField.Resistance = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                value = attributes.GetNamedItem("impedance")?.Value ?? "";
                if (value != "")
                    resultField.Impedance = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                value = attributes.GetNamedItem("reactance")?.Value ?? "";
                if (value != "")
                    resultField.Reactance = Convert.ToDouble(value, CultureInfo.InvariantCulture);

                return resultField;
            }
            else
                return null;
        }

        /// <summary>
        /// Builds the impedance block, or returns null for a null node. Each attribute falls back
        /// to 0 when absent, so a node with only bmp-impedance="2.5" gives 2.5, 0 and 0.
        /// </summary>
        public LeakageImpedanceField ParseImpedanceData(XmlNode node)
        {
            if (node != null)
            {
                LeakageImpedanceField impedanceField = new LeakageImpedanceField();
                string value = "";
                XmlAttributeCollection attributes = node.Attributes;

                value = attributes.GetNamedItem("bmp-impedance")?.Value ?? "";
                if (value != "")
                    impedanceField.BmpImpedance = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                else
                    impedanceField.BmpImpedance = 0;

                value = attributes.GetNamedItem("percent-impedance")?.Value ?? "";
                if (value != "")
                    impedanceField.PercentImpedance = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                else
                    impedanceField.PercentImpedance = 0;

                value = attributes.GetNamedItem("delta-bmp-impedance")?.Value ?? "";
                if (value != "")
                    impedanceField.DeltaImpedance = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                else
                    impedanceField.DeltaImpedance = 0;

                return impedanceField;
            }
            else
                return null;
        }

        /// <summary>
        /// Works like ParseImpedanceData for the reactance attributes, with the same 0 fallback and
        /// the same null result for a null node.
        /// </summary>
        public LeakageReactanceField ParseReactanceData(XmlNode node)
        {
            if (node != null)
            {
                LeakageReactanceField reactanceField = new LeakageReactanceField();
                string value = "";
                XmlAttributeCollection attributes = node.Attributes;

                value = attributes.GetNamedItem("bmp-reactance")?.Value ?? "";
                if (value != "")
                    reactanceField.BmpReactance = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                else
                    reactanceField.BmpReactance = 0;

                value = attributes.GetNamedItem("percent-reactance")?.Value ?? "";
                if (value != "")
                    reactanceField.PercentReactance = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                else
                    reactanceField.PercentReactance = 0;

                value = attributes.GetNamedItem("delta-bmp-reactance")?.Value ?? "";
                if (value != "")
                    reactanceField.DeltaReactance = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                else
                    reactanceField.DeltaReactance = 0;

                return reactanceField;
            }
            else
                return null;
        }
    }
}

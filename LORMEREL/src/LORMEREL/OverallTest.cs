/*
 * Turns two XML parent nodes into lists of test records. ParseFromNode walks the child elements
 * and hands each one to ParseOverallData or ParseVFPFData, which read attributes one by one and
 * delegate nested children to ParseIwcData and ParseCableData. The resulting records are appended
 * to the two public lists. A missing or empty attribute leaves that field at its default, while
 * text that won't convert makes the Convert call throw and ends the whole parse. GetDataAsString
 * later renders every stored record as labelled text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace LORMEREL
{
    // Any other OverallTest elements are ignored.
    public class OverallTest
    {
        /// <summary>
        /// Records from both overall-test and drytype-tipup-test elements share this list; the
        /// constructor starts it empty and ParseFromNode only ever appends to it.
        /// </summary>
        private List<OverallTestResult> _overallTestResults;
        public List<OverallTestResult> OverallTestResults
        {
            get { return _overallTestResults; }
            set { _overallTestResults = value; }
        }

        /// <summary>
        /// Records from vfpf-test elements; like the list above it is never cleared here, so
        /// calling ParseFromNode twice on the same nodes stores each record twice.
        /// </summary>
        private List<OverallVFPFResult> _overallVFPFResults;
        public List<OverallVFPFResult> OverallVFPFResults
        {
            get { return _overallVFPFResults; }
            set { _overallVFPFResults = value; }
        }

        /// <summary>
        /// Both lists are created here so the properties are non-null until a caller replaces them
        /// through a setter.
        /// </summary>
        public OverallTest()
        {
            _overallTestResults = new List<OverallTestResult>();
            _overallVFPFResults = new List<OverallVFPFResult>();
        }

        /// <summary>
        /// Either argument may be null, which skips that half. SelectNodes with a bare name matches
        /// only direct child elements, and the two loops run one after the other, so every
        /// overall-test record lands before any drytype-tipup-test record whatever their order in
        /// the XML: children A (overall), B (drytype), C (overall) are stored as A, C, B.
        /// </summary>
        public void ParseFromNode(XmlNode overallNode, XmlNode vfpfNode)
        {
            if (overallNode != null)
            {
                foreach (XmlNode node in overallNode.SelectNodes("overall-test"))
                {
                    // The node comes from SelectNodes, so it is never null here and the parser
                    // always returns a record.
                    OverallTestResult record = ParseOverallData(node);
                    OverallTestResults.Add(record);
                }
                foreach (XmlNode node in overallNode.SelectNodes("drytype-tipup-test"))
                {
                    OverallTestResult record = ParseOverallData(node);
                    OverallTestResults.Add(record);
                }
            }

            if (vfpfNode != null)
            {
                foreach (XmlNode node in vfpfNode.SelectNodes("vfpf-test"))
                {
                    OverallVFPFResult record = ParseVFPFData(node);
                    OverallVFPFResults.Add(record);
                }
            }
        }

        // Returns null if given a null parameter.
        public OverallTestResult ParseOverallData(XmlNode node)
        {
            if (node != null)
            {
                OverallTestResult record = new OverallTestResult();

                XmlAttributeCollection att = node.Attributes;
                string attStr;

                // The ?? "" makes an absent attribute look like an empty one, so both leave
                // DateTested at DateTime.MinValue. Convert.ToDateTime parses with the current
                // culture, unlike the numeric fields below.
                attStr = att.GetNamedItem("date-tested-utc")?.Value ?? "";
                if (attStr != "")
                {
                    record.DateTested = Convert.ToDateTime(attStr);
                }

                record.RatingExpertSystem = att.GetNamedItem("rating-expert-system")?.Value ?? "";

                record.RatingTester = att.GetNamedItem("rating-tester")?.Value ?? "";

                record.MessageExpertSystem = att.GetNamedItem("message-expert-system")?.Value ?? "";

                attStr = att.GetNamedItem("requested-test-kV")?.Value ?? "";
                if (attStr != "")
                {
                    // Invariant culture makes the period the decimal separator, so "13.8" becomes
                    // 13.8 even on a machine whose locale writes decimals with a comma.
                    record.RequestedTestkV = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("test-kV")?.Value ?? "";
                if (attStr != "")
                {
                    record.TestkV = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                record.TestCircuit = att.GetNamedItem("test-circuit")?.Value ?? "";

                attStr = att.GetNamedItem("mA")?.Value ?? "";
                if (attStr != "")
                {
                    record.MA = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("watts")?.Value ?? "";
                if (attStr != "")
                {
                    record.Watts = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("measured-cap")?.Value ?? "";
                if (attStr != "")
                {
                    record.MeasuredCap = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("correction-factor")?.Value ?? "";
                if (attStr != "")
                {
                    record.CorrectionFactor = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("pfm")?.Value ?? "";
                if (attStr != "")
                {
                    record.Pfm = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("pfc")?.Value ?? "";
                if (attStr != "")
                {
                    record.Pfc = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("line-id")?.Value ?? "";
                if (attStr != "")
                {
                    // Unlike the double fields, this uses the current culture and accepts only an
                    // integer. "2.0" throws FormatException and a value beyond Int32 range throws
                    // OverflowException.
                    record.LineId = Convert.ToInt32(attStr);
                }
                  

                record.Insulation = att.GetNamedItem("insulation")?.Value ?? "";

                // If the attribute does not have an IWC data, leave it as null.
                XmlNode iwc1 = node.SelectSingleNode("iwc-data");
                if (iwc1 != null)
                {
                    // SelectSingleNode returns only the first iwc-data child, so any later ones
                    // are not read.
                    record.HCIWCData = ParseIwcData(iwc1);
                }

                return record;
            }

            return null;
        }

        // Returns null if given a null parameter.
        // Ignores elements h1-dual, h1-single, h2-dual, and h2-single.
        public OverallVFPFResult ParseVFPFData(XmlNode node)
        {
            if (node != null)
            {
                // Mirrors ParseOverallData but fills an OverallVFPFResult, whose DateTested is
                // nullable and therefore stays null rather than DateTime.MinValue when the date
                // attribute is absent or empty.
                OverallVFPFResult record = new OverallVFPFResult();

                XmlAttributeCollection att = node.Attributes;
                string attStr;

                attStr = att.GetNamedItem("date-tested-utc")?.Value ?? "";
                if (attStr != "")
                {
                    record.DateTested = Convert.ToDateTime(attStr);
                }

                record.Circuit = att.GetNamedItem("test-circuit")?.Value ?? "";

                // Line id is kept as raw text here, so any value is accepted, unlike the Int32
                // conversion in ParseOverallData.
                record.LineId = att.GetNamedItem("line-id")?.Value ?? "";

                record.Insulation = att.GetNamedItem("insulation")?.Value ?? "";

                attStr = att.GetNamedItem("start-frequency")?.Value ?? "";
                if (attStr != "")
                {
                    record.StartFreq = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("stop-frequency")?.Value ?? "";
                if (attStr != "")
                {
                    record.StopFreq = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("temperature")?.Value ?? "";
                if (attStr != "")
                {
                    record.Temp = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("arrhenius-temp-corrected")?.Value ?? "";
                if (attStr != "")
                {
                    record.ArrheniusTemp = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("arrhenius-activation-energy")?.Value ?? "";
                if (attStr != "")
                {
                    record.ArrheniusEnergy = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("arrhenius-measured-PF")?.Value ?? "";
                if (attStr != "")
                {
                    record.ArrheniusPF = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("arrhenius-corrected-PF")?.Value ?? "";
                if (attStr != "")
                {
                    record.ArrheniusCorrectedPF = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("arrhenius-tcf")?.Value ?? "";
                if (attStr != "")
                {
                    record.ArrheniusTCF = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                // If the node is not found, leave the state null.
                XmlNode iwc = node.SelectSingleNode("iwc-data");
                if (iwc != null)
                {
                    record.HCIWCData = ParseIwcData(iwc);
                }
                
                // Dual and single cable states come from separately named children, and each stays
                // null when its child is absent; OverallVFPFResult.GetDataAsString handles that
                // null.
                XmlNode dual = node.SelectSingleNode("m7dual-cablestates");
                if (dual != null)
                {
                    record.DualCableState = ParseCableData(dual);
                }

                XmlNode single = node.SelectSingleNode("m7single-cablestates");
                if (single != null)
                {
                    record.SingleCableState = ParseCableData(single);
                }

                return record;
            }

            return null;
        }

        // Returns null if given a null parameter.
        public HCIWCData ParseIwcData(XmlNode node)
        {
            if (node != null)
            {
                // Six readings, three with an L suffix and three with an R suffix. An absent or
                // empty attribute leaves 0, and a present one must parse as an invariant-culture
                // double or the call throws.
                HCIWCData record = new HCIWCData();

                XmlAttributeCollection att = node.Attributes;
                String attStr;

                attStr = att.GetNamedItem("m-mtrL")?.Value ?? "";
                if (attStr != "")
                {
                    record.MMtrL = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("w-mtrL")?.Value ?? "";
                if (attStr != "")
                {
                    record.WMtrL = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("p-mtrL")?.Value ?? "";
                if (attStr != "")
                {
                    record.PMtrL = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("m-mtrR")?.Value ?? "";
                if (attStr != "")
                {
                    record.MMtrR = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("w-mtrR")?.Value ?? "";
                if (attStr != "")
                {
                    record.WMtrR = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                attStr = att.GetNamedItem("p-mtrR")?.Value ?? "";
                if (attStr != "")
                {
                    record.PMtrR = Convert.ToDouble(attStr, CultureInfo.InvariantCulture);
                }

                return record;
            }

            return null;
        }

        // Returns null if given a null parameter.
        public OverallVFPFCableState ParseCableData(XmlNode node)
        {
            if (node != null)
            {
                // Every cable attribute is copied as raw text without conversion, and an absent
                // one becomes an empty string, so none of the ten properties is null after this
                // call.
                OverallVFPFCableState record = new OverallVFPFCableState();

                XmlAttributeCollection att = node.Attributes;
                record.HV1 = att.GetNamedItem("HV1")?.Value ?? "";

                record.HV2 = att.GetNamedItem("HV2")?.Value ?? "";

                record.LV1 = att.GetNamedItem("LV1")?.Value ?? "";

                record.LV2 = att.GetNamedItem("LV2")?.Value ?? "";

                record.LV3 = att.GetNamedItem("LV3")?.Value ?? "";

                record.LVN = att.GetNamedItem("LVN")?.Value ?? "";

                record.M1 = att.GetNamedItem("M1")?.Value ?? "";

                record.M2 = att.GetNamedItem("M2")?.Value ?? "";

                record.M3 = att.GetNamedItem("M3")?.Value ?? "";

                record.MG = att.GetNamedItem("MG")?.Value ?? "";

                return record;
            }

            return null;
        }

        /// <summary>
        /// Builds the text by repeated concatenation, numbering results from 0 within each list.
        /// Both section headings are always written, so with two empty lists the output is just
        /// those two heading lines.
        /// </summary>
        public string GetDataAsString()
        {
            string str = "Overall Data\n";

            // Count() here is the LINQ extension, which on a List returns the same value as its
            // Count property.
            for (int i = 0; i < OverallTestResults.Count(); i++)
            {
                // Each numbered header line, such as "Overall Result 0;", is followed directly by
                // that record's own field lines.
                str += "Overall Result " + i + ";\n";
                str += OverallTestResults[i].GetDataAsString();
            }

            str += "Overall VFPF Data\n";
            for (int i = 0; i < OverallVFPFResults.Count(); i++)
            {
                str += "Overall VFPF Result " + i + ";\n";
                str += OverallVFPFResults[i].GetDataAsString();
            }

            return str;
        }
    }
}

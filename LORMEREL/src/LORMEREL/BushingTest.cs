/*
 * Turns one bushing's test element into two lists, BushingResults and BushingVFPFResults, and
 * renders them as text. ParseFromNode reads the bushing-id attribute and hands each matching child
 * element to ParseBushingData or ParseVFPFData. Those two methods call ParseIwcData and
 * ParseCableData for optional nested elements. Numeric attributes are parsed with the invariant
 * culture, and an absent or empty attribute leaves its target at the default (0, a null date or an
 * empty string). After parsing, ParseDesignation can copy a designation from a matching Bushing,
 * and GetDataAsString concatenates every result's text in list order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace LORMEREL
{
    public class BushingTest
    {
        #region FIELDS
        /// <summary>
        /// Both lists are created in the constructor, so a fresh instance reports empty lists
        /// rather than null.
        /// </summary>
        private List<BushingTestResult> _bushingResults;
        private List<BushingVFPFResult> _bushingVFPFResults;
        private String _id;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Counts only BushingResults; entries in BushingVFPFResults are not included.
        /// </summary>
        public Int32 BushingResultSize
        {
            get
            {
                return _bushingResults.Count;
            }
        }
        public List<BushingTestResult> BushingResults
        {
            get
            {
                return _bushingResults;
            }

            set
            {
                _bushingResults = value;
            }
        }

        public List<BushingVFPFResult> BushingVFPFResults
        {
            get
            {
                return _bushingVFPFResults;
            }

            set
            {
                _bushingVFPFResults = value;
            }
        }

        public string ID
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }
        #endregion

        #region METHODS
        public BushingTest()
        {
            _bushingResults = new List<BushingTestResult>();
            _bushingVFPFResults = new List<BushingVFPFResult>();
            ID = String.Empty;
        }

        /// <summary>
        /// Results are appended, not replaced, so calling this twice on the same node puts every
        /// result in the lists twice. The XPath expressions are relative to node, so only its own
        /// bushing-test-results-set and bushing-vfpf-test-set children are read; if either set is
        /// missing, its loop runs zero times.
        /// </summary>
        public void ParseFromNode(XmlNode node)
        {
            if (node != null)
            {
                // A missing bushing-id attribute yields an empty ID, which ParseDesignation still
                // matches against any Bushing whose ID is also empty.
                ID = node.Attributes.GetNamedItem("bushing-id")?.Value ?? "";

                XmlNodeList nl = node.SelectNodes("bushing-test-results-set/bushing-test-results");

                foreach (XmlNode n in nl)
                {
                    BushingTestResult result = ParseBushingData(n);
                    BushingResults.Add(result);
                }

                // Reuses nl for the second query, after the first list has been fully consumed.
                nl = node.SelectNodes("bushing-vfpf-test-set/vfpf-test");
                foreach (XmlNode n in nl)
                {
                    BushingVFPFResult result = ParseVFPFData(n);
                    BushingVFPFResults.Add(result);
                }
            }
        }

        /// <summary>
        /// Returns null only for a null node; otherwise it returns a result object even when the
        /// element has no attributes. Text that is present but is not a valid number or date makes
        /// Convert throw FormatException, which escapes both this method and ParseFromNode.
        /// </summary>
        public BushingTestResult ParseBushingData(XmlNode node)
        {
            if (node != null)
            {
                BushingTestResult result = new BushingTestResult();

                String s;

                XmlAttributeCollection attributes = node.Attributes;

                s = attributes.GetNamedItem("date-tested-utc")?.Value ?? "";
                if (s != "")
                {
                    // Unlike the numbers below, the date is parsed with the current culture, so
                    // the same text can be read differently on machines with different regional
                    // settings.
                    result.Date = Convert.ToDateTime(s);    
                }
                result.Rating = attributes.GetNamedItem("rating-expert-system")?.Value ?? "";
                result.Message = attributes.GetNamedItem("message-expert-system")?.Value ?? "";

                // An absent attribute leaves RequestedkV at 0, so a stored 0 can mean either a
                // real zero or no value at all.
                s = attributes.GetNamedItem("requested-test-kV")?.Value ?? "";
                if (s != "")
                {
                    // With the invariant culture the decimal separator is a point: "2.5" gives
                    // 2.5, while "2,5" is read with the comma as a group separator and gives 25.
                    result.RequestedkV = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("test-kV")?.Value ?? "";
                if (s != "")
                {
                    result.TestkV = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                result.TestCircuit = attributes.GetNamedItem("test-circuit")?.Value ?? "";

                s = attributes.GetNamedItem("mA")?.Value ?? "";
                if (s != "")
                {
                    result.mA = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("watts")?.Value ?? "";
                if (s != "")
                {
                    result.Watts = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("measured-cap")?.Value ?? "";
                if (s != "")
                {
                    result.Cap = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("correction-factor")?.Value ?? "";
                if (s != "")
                {
                    result.Correction = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("pfm")?.Value ?? "";
                if (s != "")
                {
                    result.Pfm = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("pfc")?.Value ?? "";
                if (s != "")
                {
                    result.Pfc = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                result.Insulation = attributes.GetNamedItem("bushing-insulation")?.Value ?? "";

                // SelectSingleNode takes only the first iwc-data child; if there is none,
                // HCIWCData stays null, and BushingTestResult.GetDataAsString handles that null.
                XmlNode subNode = node.SelectSingleNode("iwc-data");
                if (subNode != null)
                {
                    result.HCIWCData = ParseIwcData(subNode);
                }

                return result;
            }

            return null;
            
        }

        /// <summary>
        /// Follows the same rules as ParseBushingData: it returns null only for a null node, leaves
        /// defaults for missing attributes and throws for malformed numbers or dates.
        /// </summary>
        public BushingVFPFResult ParseVFPFData(XmlNode node)
        {
            if (node != null)
            {
                BushingVFPFResult result = new BushingVFPFResult();

                String s;

                XmlAttributeCollection attributes = node.Attributes;

                s = attributes.GetNamedItem("date-tested-utc")?.Value ?? "";
                if (s != "")
                {
                    result.DateTested = Convert.ToDateTime(s);
                }

                result.Circuit = attributes.GetNamedItem("test-circuit")?.Value ?? "";
                result.LineId = attributes.GetNamedItem("line-id")?.Value ?? "";
                result.Insulation = attributes.GetNamedItem("insulation")?.Value ?? "";

                s = attributes.GetNamedItem("start-frequency")?.Value ?? "";
                if (s != "")
                {
                    result.StartFreq = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("stop-frequency")?.Value ?? "";
                if (s != "")
                {
                    result.StopFreq = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("temperature")?.Value ?? "";
                if (s != "")
                {
                    result.Temp = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("arrhenius-temp-corrected")?.Value ?? "";
                if (s != "")
                {
                    result.ArrheniusTemp = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("arrhenius-activation-energy")?.Value ?? "";
                if (s != "")
                {
                    result.ArrheniusEnergy = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("arrhenius-measured-PF")?.Value ?? "";
                if (s != "")
                {
                    result.ArrheniusPF = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("arrhenius-corrected-PF")?.Value ?? "";
                if (s != "")
                {
                    result.ArrheniusCorrectedPF = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                s = attributes.GetNamedItem("arrhenius-tcf")?.Value ?? "";
                if (s != "")
                {
                    result.ArrheniusTCF = Convert.ToDouble(s, CultureInfo.InvariantCulture);
                }

                XmlNode subNode = node.SelectSingleNode("iwc-data");
                if (subNode != null)
                {
                    result.HCIWCData = ParseIwcData(subNode);
                }

                // The dual and single cable-state elements are parsed by the same method into
                // separate objects, and either one stays null when its element is absent.
                subNode = node.SelectSingleNode("m7dual-cablestates");
                if (subNode != null)
                {
                    result.DualCableState = ParseCableData(subNode);
                }

                subNode = node.SelectSingleNode("m7single-cablestates");
                if (subNode != null)
                {
                    result.SingleCableState = ParseCableData(subNode);
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Reads six numeric attributes with the invariant culture; an absent one is simply not
        /// assigned on the new object.
        /// </summary>
        public HCIWCData ParseIwcData(XmlNode node)
        {
            if (node != null)
            {
                HCIWCData result = new HCIWCData();

                XmlAttributeCollection attributes = node.Attributes;

                String s;

                s = attributes.GetNamedItem("m-mtrL")?.Value ?? "";
                if (s != "") result.MMtrL = Convert.ToDouble(s, CultureInfo.InvariantCulture);

                s = attributes.GetNamedItem("w-mtrL")?.Value ?? "";
                if (s != "") result.WMtrL = Convert.ToDouble(s, CultureInfo.InvariantCulture);

                s = attributes.GetNamedItem("p-mtrL")?.Value ?? "";
                if (s != "") result.PMtrL = Convert.ToDouble(s, CultureInfo.InvariantCulture);

                s = attributes.GetNamedItem("m-mtrR")?.Value ?? "";
                if (s != "") result.MMtrR = Convert.ToDouble(s, CultureInfo.InvariantCulture);

                s = attributes.GetNamedItem("w-mtrR")?.Value ?? "";
                if (s != "") result.WMtrR = Convert.ToDouble(s, CultureInfo.InvariantCulture);

                s = attributes.GetNamedItem("p-mtrR")?.Value ?? "";
                if (s != "") result.PMtrR = Convert.ToDouble(s, CultureInfo.InvariantCulture);

                return result;
            }

            return null;
        }

        /// <summary>
        /// Copies ten attributes verbatim with no parsing, so any text survives unchanged; absent
        /// ones become empty strings.
        /// </summary>
        public BushingVFPFCableState ParseCableData(XmlNode node)
        {
            if (node != null)
            {
                BushingVFPFCableState result = new BushingVFPFCableState();

                XmlAttributeCollection attributes = node.Attributes;

                result.HV1 = attributes.GetNamedItem("HV1")?.Value ?? "";

                result.HV2 = attributes.GetNamedItem("HV2")?.Value ?? "";

                result.LV1 = attributes.GetNamedItem("LV1")?.Value ?? "";

                result.LV2 = attributes.GetNamedItem("LV2")?.Value ?? "";

                result.LV3 = attributes.GetNamedItem("LV3")?.Value ?? "";

                result.LVN = attributes.GetNamedItem("LVN")?.Value ?? "";

                result.M1 = attributes.GetNamedItem("M1")?.Value ?? "";

                result.M2 = attributes.GetNamedItem("M2")?.Value ?? "";

                result.M3 = attributes.GetNamedItem("M3")?.Value ?? "";

                result.MG = attributes.GetNamedItem("MG")?.Value ?? "";

                return result;
            }

            return null;
        }

        //Copies the designation of the matching bushing to its test results
        public void ParseDesignation(List<Bushing> bushings)
        {
            // Scans every bushing without stopping at the first match, so when several share this
            // ID, the designation of the last one is the one that remains. Matching is an exact,
            // case-sensitive string comparison. Only BushingResults receive the designation, and
            // VFPF results are left unchanged. The list must not be null, since foreach over null
            // throws.
            foreach (Bushing bushing in bushings)
            {
                if (ID == bushing.ID)
                {
                    foreach (BushingTestResult result in BushingResults)
                    {
                        // Affects only results already in the list, so this should run after
                        // ParseFromNode; results added later keep an empty designation.
                        result.Designation = bushing.Designation;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the text by repeated concatenation, numbering results from 0; with two results
        /// the headers read "Bushing Result 0;" and "Bushing Result 1;". The "Bushing VFPF Data"
        /// header is written even when the VFPF list is empty.
        /// </summary>
        public String GetDataAsString()
        {
            String s = string.Empty;

            // Count() here is the LINQ extension, which for a List gives the same value as its
            // Count property.
            for (Int32 i = 0; i < BushingResults.Count(); ++i)
            {
                s += "Bushing Result " + i.ToString() + ";\n";
                s += BushingResults[i].GetDataAsString();
            }
            s += "Bushing VFPF Data\n";
            for (Int32 i = 0; i < BushingVFPFResults.Count(); ++i)
            {
                s += "Bushing VFPF Result " + i.ToString() + ";\n";
                s += BushingVFPFResults[i].GetDataAsString();
            }

            return s;
        }
        #endregion
    }
}

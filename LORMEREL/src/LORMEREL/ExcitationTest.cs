/*
 * Reads excitation-current test records out of an XML test document into ExcitationResult objects
 * and renders them back as semicolon-terminated text. ParseFromNode walks each
 * "exciting-current-test" child, and ParseExcitationData builds one result from three sources:
 * that element's own attributes, its "exciting-current-fields" child, and its "iwc-data" and
 * "linefreq-test-voltages" children, which ParseIwcData and ParseLineFreqData turn into HCIWCData
 * and LineFreq items. ParseConnectionData is a separate entry point that fills the six connection
 * strings and builds three display labels from them. GetDataAsString on each class joins field
 * lines and nests each child list's own text under its result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace LORMEREL
{
    /// <summary>
    /// Excitation Test of dtBASE xml DTA file
    /// </summary>
    public class ExcitationTest
    {
        /// <summary>
        /// Holds one entry per parsed test element. ParseFromNode only appends to it, so parsing a
        /// second node adds to the results already held rather than replacing them.
        /// </summary>
        private List<ExcitationResult> _excitationResults;
        private string _conn1;
        private string _conn2;
        private string _conn3;
        private string _conn4;
        private string _conn5;
        private string _conn6;
        /// <summary>
        /// These three labels are built by ParseConnectionData from the pairs (Conn1, Conn2),
        /// (Conn3, Conn4) and (Conn5, Conn6). A label is only written when both members of its pair
        /// are non-empty; otherwise it keeps its earlier value, which is empty after construction.
        /// </summary>
        private string _formattedConn1; //DETC
        private string _formattedConn2; //LTC
        private string _formattedConn3; //DETC-LTC

        /// <summary>
        /// Excitation result data
        /// </summary>
        public List<ExcitationResult> ExcitationResults
        {
            get { return _excitationResults; }
            set { _excitationResults = value; }
        }

        /// <summary>
        /// Connection 1
        /// </summary>
        public string Conn1
        {
            get { return _conn1; }
            set { _conn1 = value; }
        }

        /// <summary>
        /// Connection 2
        /// </summary>
        public string Conn2
        {
            get { return _conn2; }
            set { _conn2 = value; }
        }

        /// <summary>
        /// Connection 3
        /// </summary>
        public string Conn3
        {
            get { return _conn3; }
            set { _conn3 = value; }
        }

        /// <summary>
        /// Connection 4
        /// </summary>
        public string Conn4
        {
            get { return _conn4; }
            set { _conn4 = value; }
        }

        /// <summary>
        /// Connection 5
        /// </summary>
        public string Conn5
        {
            get { return _conn5; }
            set { _conn5 = value; }
        }

        /// <summary>
        /// Connection 6
        /// </summary>
        public string Conn6
        {
            get { return _conn6; }
            set { _conn6 = value; }
        }

        /// <summary>
        /// Connection1-2 formatted - DETC
        /// </summary>
        public string FormattedConn1
        {
            get { return _formattedConn1; }
            set { _formattedConn1 = value; }
        }

        /// <summary>
        /// Fromatted Connection 3-4 - LTC
        /// </summary>
        public string FormattedConn2
        {
            get { return _formattedConn2; }
            set { _formattedConn2 = value; }
        }

        /// <summary>
        /// Formatted Conection 5-6 - DETC-LTC
        /// </summary>
        public string FormattedConn3
        {
            get { return _formattedConn3; }
            set { _formattedConn3 = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ExcitationTest()
        {
            // Everything starts empty rather than null. A FormattedConn property therefore reads
            // as "" when ParseConnectionData never set it, and ParseFromNode can append to the
            // results list straight away.
            ExcitationResults = new List<ExcitationResult>();
            Conn1 = string.Empty;
            Conn2 = string.Empty;
            Conn3 = string.Empty;
            Conn4 = string.Empty;
            Conn5 = string.Empty;
            Conn6 = string.Empty;
            FormattedConn1 = string.Empty;
            FormattedConn2 = string.Empty;
            FormattedConn3 = string.Empty;
        }

        /// <summary>
        /// Get data applied to class
        /// </summary>
        /// <param name="node"></param>
        public void ParseFromNode(XmlNode node)
        {
            // A null node is ignored silently and leaves ExcitationResults unchanged.
            if (node != null)
            {
                // SelectNodes with a bare element name matches only direct children of node, in
                // document order. Each result's index in ExcitationResults therefore follows the
                // XML order.
                XmlNodeList nodes = node.SelectNodes("exciting-current-test");
                foreach (XmlNode data in nodes)
                {
                    // The node is non-null here, so a populated object comes back. A malformed
                    // number, boolean or date in the element throws out of this loop, and the
                    // results added before it stay in the list.
                    ExcitationResult results = ParseExcitationData(data);
                    ExcitationResults.Add(results);
                }
            }
        }

        /// <summary>
        /// Parse Excitation Data
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public ExcitationResult ParseExcitationData(XmlNode node)
        {
            // Returns null only for a null node. An absent attribute leaves the matching property
            // at its constructor default: an empty string, 0, or null for Date.
            if (node != null)
            {

                ExcitationResult data = new ExcitationResult();
                XmlAttributeCollection att;
                string temp;


                att = node.Attributes;
                // GetNamedItem returns null for a missing attribute, and the null is folded to "".
                // The string properties are therefore never null after parsing.
                data.Detc = att.GetNamedItem("detc")?.Value ?? "";
                data.Ltc = att.GetNamedItem("ltc")?.Value ?? "";
                // An absent or empty include-in-plot attribute means false. Any other value goes
                // through Convert.ToBoolean, which accepts "true" or "false" in any letter case
                // and throws FormatException for anything else, such as "1".
                temp = att.GetNamedItem("include-in-plot")?.Value ?? "";
                data.Included = temp != "" && Convert.ToBoolean(temp);
                data.DetcLabel = att.GetNamedItem("detc-id")?.Value ?? "";
                data.LtcLabel = att.GetNamedItem("ltc-id")?.Value ?? "";

                // The date, rating, voltage readings and per-circuit values are read from this
                // child element, not from the test element itself. If the child is missing, they
                // all keep their defaults.
                XmlNode node2 = node.SelectSingleNode("exciting-current-fields");
                if (node2 != null)
                {
                    att = node2.Attributes;
                    // Convert.ToDateTime is given no format provider, so the timestamp is read
                    // with the current culture's date rules, while the numeric attributes below
                    // use the invariant culture.
                    temp = att.GetNamedItem("date-tested-utc")?.Value ?? "";
                    if (temp != "")
                    {
                        data.Date = Convert.ToDateTime(temp);
                    }
                    data.Rating = att.GetNamedItem("rating-expert-system")?.Value ?? "";
                    data.RatedBy = att.GetNamedItem("rating-tester")?.Value ?? "";
                    data.Message = att.GetNamedItem("message-expert-system")?.Value ?? "";
                    // Numbers are parsed with CultureInfo.InvariantCulture, so "12.5" reads as
                    // 12.5 whatever the machine's locale. An empty or missing attribute is skipped
                    // and the property stays 0; non-numeric text throws FormatException.
                    temp = att.GetNamedItem("test-kV")?.Value ?? "";
                    if (temp != "")
                    {
                        data.TestKV = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                    // Attributes that share the suffix n fill the properties numbered n:
                    // test-circuit-n, mA-n, watts-n, actualkv-n, l-or-c-n and FrequencyPCTn. For
                    // example, watts-2 lands in Loss2 and actualkv-2 in kV2.
                    data.Circuit1 = att.GetNamedItem("test-circuit-1")?.Value ?? "";
                    data.Circuit2 = att.GetNamedItem("test-circuit-2")?.Value ?? "";
                    data.Circuit3 = att.GetNamedItem("test-circuit-3")?.Value ?? "";
                    temp = att.GetNamedItem("mA-1")?.Value ?? "";
                    if (temp != "")
                    {
                        data.mA1 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                    temp = att.GetNamedItem("mA-2")?.Value ?? "";
                    if (temp != "")
                    {
                        data.mA2 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                    temp = att.GetNamedItem("mA-3")?.Value ?? "";
                    if (temp != "")
                    {
                        data.mA3 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                    // The XML names and property names differ here: watts-n is stored in LossN,
                    // and actualkv-n below is stored in kVN.
                    temp = att.GetNamedItem("watts-1")?.Value ?? "";
                    if (temp != "")
                    {
                        data.Loss1 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                    temp = att.GetNamedItem("watts-2")?.Value ?? "";
                    if (temp != "")
                    {
                        data.Loss2 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                    temp = att.GetNamedItem("watts-3")?.Value ?? "";
                    if (temp != "")
                    {
                        data.Loss3 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                    temp = att.GetNamedItem("actualkv-1")?.Value ?? "";
                    if (temp != "")
                    {
                        data.kV1 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                    temp = att.GetNamedItem("actualkv-2")?.Value ?? "";
                    if (temp != "")
                    {
                        data.kV2 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                    temp = att.GetNamedItem("actualkv-3")?.Value ?? "";
                    if (temp != "")
                    {
                        data.kV3 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                    data.LC1 = att.GetNamedItem("l-or-c-1")?.Value ?? "";
                    data.LC2 = att.GetNamedItem("l-or-c-2")?.Value ?? "";
                    data.LC3 = att.GetNamedItem("l-or-c-3")?.Value ?? "";
                    // Frequency percentages, winding ID and winding tap are kept as raw strings,
                    // not parsed as numbers. Their text passes through unchanged and cannot cause
                    // a parse exception.
                    data.FreqPCT1 = att.GetNamedItem("FrequencyPCT1")?.Value ?? "";
                    data.FreqPCT2 = att.GetNamedItem("FrequencyPCT2")?.Value ?? "";
                    data.FreqPCT3 = att.GetNamedItem("FrequencyPCT3")?.Value ?? "";
                    data.WindingID = att.GetNamedItem("winding-id")?.Value ?? "";
                    data.WindingTap = att.GetNamedItem("winding-tap")?.Value ?? "";
                }

                // Each iwc-data child becomes one HCIWCData, appended in document order. The
                // ExcitationResult constructor creates this list, so Add can be called directly.
                XmlNodeList ts = node.SelectNodes("iwc-data");
                foreach (XmlNode t in ts)
                {
                    HCIWCData results = ParseIwcData(t);
                    data.HCIWCList.Add(results);
                }

                // Each linefreq-test-voltages child becomes one LineFreq. ParseLineFreqData reads
                // that child's nested elements, not its attributes.
                XmlNodeList us = node.SelectNodes("linefreq-test-voltages");
                foreach (XmlNode u in us)
                {
                    LineFreq results = ParseLineFreqData(u);
                    data.LineFreqs.Add(results);
                }

                // The object is returned even when the element has no attributes or children. An
                // empty exciting-current-test element still yields a result filled with defaults.
                return data;
            }
            return null;
        }

        /// <summary>
        /// Get connection data from xml node
        /// </summary>
        /// <param name="node"></param>
        public void ParseConnectionData(XmlNode node)
        {
            // A null node leaves all connection and label properties unchanged.
            if (node != null)
            {
                XmlAttributeCollection att;
                att = node.Attributes;
                // Each raw connection value is overwritten on every call, with missing attributes
                // becoming "". The formatted labels below are rewritten only when their pair is
                // complete, so a later call with a missing pair leaves the older label in place.
                Conn1 = att.GetNamedItem("conn-1")?.Value ?? "";
                Conn2 = att.GetNamedItem("conn-2")?.Value ?? "";
                Conn3 = att.GetNamedItem("conn-3")?.Value ?? "";
                Conn4 = att.GetNamedItem("conn-4")?.Value ?? "";
                Conn5 = att.GetNamedItem("conn-5")?.Value ?? "";
                Conn6 = att.GetNamedItem("conn-6")?.Value ?? "";
                // Worked example: Conn1 "H1" and Conn2 "HO" join to "H1 - HO". The digit pass
                // gives "H<sub1> - HO", and the O pass then gives "H<sub1> - H<subO>".
                if (Conn1 != "" && Conn2 != "")
                {
                    string temp = Conn1 + " - " + Conn2;
                    // $0 in the replacement inserts the whole match, so each digit is wrapped on
                    // its own: "X12" becomes "X<sub1><sub2>". The second pass matches only
                    // uppercase O, and the inserted "<sub" text is lowercase, so the second pass
                    // does not rematch it.
                    FormattedConn1 = Regex.Replace(temp, @"\d", "<sub$0>");
                    FormattedConn1 = Regex.Replace(FormattedConn1, "O", "<sub$0>");
                }
                // The same two-pass formatting is applied to Conn3 and Conn4 for FormattedConn2.
                if (Conn3 != "" && Conn4 != "")
                {
                    string temp = Conn3 + " - " + Conn4;
                    FormattedConn2 = Regex.Replace(temp, @"\d", "<sub$0>");
                    FormattedConn2 = Regex.Replace(FormattedConn2, "O", "<sub$0>");
                }
                // The same formatting is applied to Conn5 and Conn6 for FormattedConn3.
                if (Conn5 != "" && Conn6 != "")
                {
                    string temp = Conn5 + " - " + Conn6;
                    FormattedConn3 = Regex.Replace(temp, @"\d", "<sub$0>");
                    FormattedConn3 = Regex.Replace(FormattedConn3, "O", "<sub$0>");
                }
            }
        }

        /// <summary>
        /// Get the IWC data from xml node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public HCIWCData ParseIwcData(XmlNode node)
        {
            // Reads the six meter attributes of an iwc-data element, with the same attribute names
            // that HotCollarTest.ParseIwcData reads. Values are parsed with the invariant culture.
            // Missing or empty attributes leave 0, and non-numeric text throws FormatException.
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
        /// Get the Line Frequency Data from xml node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public LineFreq ParseLineFreqData(XmlNode node)
        {
            // Unlike the other parsers here, this one reads values from the InnerText of the child
            // elements m_dHighFreqkV and m_dLowFreqkV. A missing child or empty text leaves that
            // property at 0.
            if (node != null)
            {
                LineFreq data = new LineFreq();
                string temp;
                XmlNode node2 = node.SelectSingleNode("m_dHighFreqkV");
                if (node2 != null)
                {
                    temp = node2.InnerText;
                    if (temp != "")
                    {
                        data.HighFreq = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                }
                XmlNode node3 = node.SelectSingleNode("m_dLowFreqkV");
                if (node3 != null)
                {
                    temp = node3.InnerText;
                    if (temp != "")
                    {
                        data.LowFreq = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
                    }
                }
                return data;
            }
            return null;
        }

        /// <summary>
        /// Get the excitation data in a string format
        /// </summary>
        /// <returns></returns>
        public string GetDataAsString()
        {
            // Each result is headed by its zero-based index and followed by its own lines. For
            // example, the first one starts with "Excitation Result 0;".
            string output = string.Empty;
            for (int i = 0; i < ExcitationResults.Count(); i++)
            {
                output += "Excitation Result " + i + ";\n";
                output += ExcitationResults[i].GetDataAsString();
            }

            return output;
        }
    }

    /// <summary>
    /// Excitation Resutl Object
    /// </summary>
    public class ExcitationResult
    {

        /// <summary>
        /// Nullable, so a result parsed without a date-tested-utc value holds null instead of a
        /// default DateTime.
        /// </summary>
        private DateTime? _date;
        private bool _included;
        private string _detcLabel;
        private string _detc;
        private string _ltcLabel;
        private string _ltc;
        private double _testkV;
        /// <summary>
        /// The circuit, kV, mA, loss, L-or-C and frequency fields repeat for circuits 1 to 3 with
        /// matching suffixes. ParseExcitationData fills circuit n from the attributes ending in n.
        /// </summary>
        private string _circuit1;
        private double _kV1;
        private double _mA1;
        private double _loss1;
        private string _lc1; //L or C 1
        private string _freqPCT1; //FrequencyPCT associated with circuit 1
        private string _circuit2;
        private double _kV2;
        private double _mA2;
        private double _loss2;
        private string _lc2; //L or C 2
        private string _freqPCT2; //FrequencyPCT associated with circuit 2
        private string _circuit3;
        private double _kV3;
        private double _mA3;
        private double _loss3;
        private string _lc3; //L or C 3
        private string _freqPCT3; //FrequencyPCT associated with circuit 3
        private string _windingID;
        private string _windingTap;

        /// <summary>
        /// Both lists are created in the constructor and filled by
        /// ExcitationTest.ParseExcitationData, one entry per matching child element.
        /// </summary>
        private List<HCIWCData> _hciwcList;
        private List<LineFreq> _lineFreqs;

        private string _rating;
        private string _ratedBy;
        private string _message;


        /// <summary>
        /// Date the excitation test was performed
        /// </summary>
        public DateTime? Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Flag if the test was included in test plot
        /// </summary>
        public bool Included
        {
            get { return _included; }
            set { _included = value; }
        }

        /// <summary>
        /// Label for DETC
        /// </summary>
        public string DetcLabel
        {
            get { return _detcLabel; }
            set { _detcLabel = value; }
        }

        /// <summary>
        /// DETC position
        /// </summary>
        public string Detc
        {
            get { return _detc; }
            set { _detc = value; }
        }

        /// <summary>
        /// Label for LTC
        /// </summary>
        public string LtcLabel
        {
            get { return _ltcLabel; }
            set { _ltcLabel = value; }
        }

        /// <summary>
        /// LTC Result
        /// </summary>
        public string Ltc
        {
            get { return _ltc; }
            set { _ltc = value; }
        }

        /// <summary>
        /// Test kV
        /// </summary>
        public double TestKV
        {
            get { return _testkV; }
            set { _testkV = value; }
        }

        /// <summary>
        /// Test Circuit 1
        /// </summary>
        public string Circuit1
        {
            get { return _circuit1; }
            set { _circuit1 = value; }
        }

        /// <summary>
        /// kV Circuit 1
        /// </summary>
        public double kV1
        {
            get { return _kV1; }
            set { _kV1 = value; }
        }

        /// <summary>
        /// mA Circuit 1
        /// </summary>
        public double mA1
        {
            get { return _mA1; }
            set { _mA1 = value; }
        }

        /// <summary>
        /// Loss Circuit 1
        /// </summary>
        public double Loss1
        {
            get { return _loss1; }
            set { _loss1 = value; }
        }

        /// <summary>
        /// L or C 1
        /// </summary>
        public string LC1
        {
            get { return _lc1; }
            set { _lc1 = value; }
        }

        /// <summary>
        /// Frequency Pct 1
        /// </summary>
        public string FreqPCT1
        {
            get { return _freqPCT1; }
            set { _freqPCT1 = value; }
        }

        /// <summary>
        /// Test Circuit 2
        /// </summary>
        public string Circuit2
        {
            get { return _circuit2; }
            set { _circuit2 = value; }
        }

        /// <summary>
        /// kV Circuit 2
        /// </summary>
        public double kV2
        {
            get { return _kV2; }
            set { _kV2 = value; }
        }

        /// <summary>
        /// mA Circuit 2
        /// </summary>
        public double mA2
        {
            get { return _mA2; }
            set { _mA2 = value; }
        }

        /// <summary>
        /// Loss Circuit 2
        /// </summary>
        public double Loss2
        {
            get { return _loss2; }
            set { _loss2 = value; }
        }

        /// <summary>
        /// L or C 2
        /// </summary>
        public string LC2
        {
            get { return _lc2; }
            set { _lc2 = value; }
        }

        /// <summary>
        /// Frequency Pct 2
        /// </summary>
        public string FreqPCT2
        {
            get { return _freqPCT2; }
            set { _freqPCT2 = value; }
        }

        /// <summary>
        /// Test Circuit 3
        /// </summary>
        public string Circuit3
        {
            get { return _circuit3; }
            set { _circuit3 = value; }
        }

        /// <summary>
        /// kV Circuit 3
        /// </summary>
        public double kV3
        {
            get { return _kV3; }
            set { _kV3 = value; }
        }

        /// <summary>
        /// mA Circuit 3
        /// </summary>
        public double mA3
        {
            get { return _mA3; }
            set { _mA3 = value; }
        }

        /// <summary>
        /// Loss associated with circuit 3
        /// </summary>
        public double Loss3
        {
            get { return _loss3; }
            set { _loss3 = value; }
        }

        /// <summary>
        /// L or C 3
        /// </summary>
        public string LC3
        {
            get { return _lc3; }
            set { _lc3 = value; }
        }

        /// <summary>
        /// Frequency Pct 3
        /// </summary>
        public string FreqPCT3
        {
            get { return _freqPCT3; }
            set { _freqPCT3 = value; }
        }

        /// <summary>
        /// Winding ID
        /// </summary>
        public string WindingID
        {
            get { return _windingID; }
            set { _windingID = value; }
        }

        /// <summary>
        /// Winding Tap
        /// </summary>
        public string WindingTap
        {
            get { return _windingTap; }
            set { _windingTap = value; }
        }




        /// <summary>
        /// HCIWC Type Obeject
        /// </summary>
        public List<HCIWCData> HCIWCList
        {
            get { return _hciwcList; }
            set { _hciwcList = value; }
        }

        public List<LineFreq> LineFreqs
        {
            get { return _lineFreqs; }
            set { _lineFreqs = value; }
        }

        public string Rating
        {
            get { return _rating; }
            set { _rating = value; }
        }

        public string RatedBy
        {
            get { return _ratedBy; }
            set { _ratedBy = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }



        /// <summary>
        /// Default Constructor
        /// </summary>
        public ExcitationResult()
        {
            // Strings and both lists start empty, so the parser can append to the lists and
            // GetDataAsString can concatenate without null checks. Numeric fields stay 0 and Date
            // stays null until parsing sets them.
            DetcLabel = string.Empty;
            Detc = string.Empty;
            LtcLabel = string.Empty;
            Ltc = string.Empty;
            LC1 = string.Empty;
            LC2 = string.Empty;
            LC3 = string.Empty;
            Circuit1 = string.Empty;
            Circuit2 = string.Empty;
            Circuit3 = string.Empty;
            FreqPCT1 = string.Empty;
            FreqPCT2 = string.Empty;
            FreqPCT3 = string.Empty;
            HCIWCList = new List<HCIWCData>();
            LineFreqs = new List<LineFreq>();
            Rating = string.Empty;
            RatedBy = string.Empty;
            Message = string.Empty;
            WindingID = string.Empty;
            WindingTap = string.Empty;
        }

        /// <summary>
        /// Get the excitation data in a string format
        /// </summary>
        /// <returns></returns>
        public string GetDataAsString()
        {
            // Each line has the form "Label, value;" followed by a newline. A null Date prints as
            // an empty string, giving "Date Tested, ;". Numbers use ToString() with the current
            // culture, so 12.5 prints as "12,5" under a comma-decimal culture.
            string output = "Date Tested, " + Date.ToString() + ";\n";
            output += "Included, " + Included.ToString() + ";\n";
            output += "DETC Label, " + DetcLabel + ";\n";
            output += "DETC, " + Detc + ";\n";
            output += "LTC Label, " + LtcLabel + ";\n";
            output += "LTC, " + Ltc + ";\n";
            output += "Test kV, " + TestKV.ToString() + ";\n";
            output += "Circuit 1, " + Circuit1 + ";\n";
            output += "kV 1, " + kV1.ToString() + ";\n";
            output += "mA 1, " + mA1.ToString() + ";\n";
            output += "Loss 1, " + Loss1.ToString() + ";\n";
            output += "LC 1, " + LC1 + ";\n";
            output += "Frequency Pct 1, " + FreqPCT1 + ";\n";
            output += "Circuit 2, " + Circuit2 + ";\n";
            output += "kV 2, " + kV2.ToString() + ";\n";
            output += "mA 2, " + mA2.ToString() + ";\n";
            output += "Loss 2, " + Loss2.ToString() + ";\n";
            output += "LC 2, " + LC2 + ";\n";
            output += "Frequency Pct 2, " + FreqPCT2 + ";\n";
            output += "Circuit 3, " + Circuit3 + ";\n";
            output += "kV 3, " + kV3.ToString() + ";\n";
            output += "mA 3, " + mA3.ToString() + ";\n";
            output += "Loss 3, " + Loss3.ToString() + ";\n";
            output += "LC 3, " + LC3 + ";\n";
            output += "Frequency Pct 3, " + FreqPCT3 + ";\n";

            // The meter blocks come after the circuit 3 lines and before the line-frequency
            // blocks. Each HCIWCData supplies its own "HCIWC Data:" header.
            foreach (HCIWCData hciwcData in HCIWCList)
            {
                output += hciwcData.GetDataAsString();
            }

            // Line-frequency blocks are numbered from 0 within this result, independently of the
            // result index used in ExcitationTest.GetDataAsString.
            for (int i = 0; i < LineFreqs.Count; i++)
            {
                output += "Line Frequency " + i + ";\n";
                output += LineFreqs[i].GetDataAsString();
            }

            // Rating, tester, message and winding fields come last, after all nested blocks.
            // RatedBy is printed under the label "Tested by".
            output += "Rating, " + Rating + ";\n";
            output += "Tested by, " + RatedBy + ";\n";
            output += "Message, " + Message + ";\n";
            output += "Winding ID, " + WindingID + ";\n";
            output += "Winding Tap, " + WindingTap + ";\n";
            return output;
        }
    }

    /// <summary>
    /// LineFreq Object, used in Excitation Data
    /// </summary>
    public class LineFreq
    {
        /// <summary>
        /// Both values are 0 until ExcitationTest.ParseLineFreqData sets them from the matching
        /// child element's text.
        /// </summary>
        private double _highFreq;
        private double _lowFreq;

        public double HighFreq
        {
            get { return _highFreq; }
            set { _highFreq = value; }
        }
        public double LowFreq
        {
            get { return _lowFreq; }
            set { _lowFreq = value; }
        }

        /// <summary>
        /// Get the LineFreq data in a string format
        /// </summary>
        /// <returns></returns>
        public string GetDataAsString()
        {
            // Prints with the current culture and without an index;
            // ExcitationResult.GetDataAsString adds the "Line Frequency n;" header before it.
            string output = "High Frequency, " + HighFreq.ToString() + ";\n";
            output += "Low Frequency, " + LowFreq.ToString() + ";\n";
            return output;
        }
    }
}

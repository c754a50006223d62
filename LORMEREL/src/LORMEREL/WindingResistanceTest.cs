/*
 * Reads winding-resistance test results out of XML elements and turns them back into labelled
 * text. WindingResistanceTest takes header attributes from one node and, through ParseResistance,
 * builds one WindingResistanceTestResult per test element, filing it under primary, secondary or
 * tertiary by the winding number passed in. Each result fills its connection fields from the
 * winding's connection element, then its test attributes, an optional iwc-data child through
 * ParseIwcData, and a winding-resistance-fields child through WindingResistanceTestField. At each
 * level GetDataAsString appends its own lines and then the text of the objects it holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace LORMEREL
{
    /// <summary>
    /// Holds one winding-resistance test: header text plus one result list per winding. The caller
    /// passes the header node to ParseFromNode and each winding's node, with its number, to
    /// ParseResistance. Calling ParseResistance twice for the same winding appends to that list
    /// rather than replacing it.
    /// </summary>
    public class WindingResistanceTest
    {
        protected string _manufacturer;
        protected string _serialNum;
        /// <summary>
        /// Results for winding 1; ParseResistance only ever appends to it, and every entry added in
        /// one call carries the connection values of that winding element.
        /// </summary>
        protected List<WindingResistanceTestResult> _primary;
        protected List<WindingResistanceTestResult> _secondary;
        protected List<WindingResistanceTestResult> _tertiary;

        public string Manufacturer { get => _manufacturer; set => _manufacturer = value; }
        public string SerialNum { get => _serialNum; set => _serialNum = value; }
        public List<WindingResistanceTestResult> Primary { get => _primary; set => _primary = value; }
        public List<WindingResistanceTestResult> Secondary { get => _secondary; set => _secondary = value; }
        public List<WindingResistanceTestResult> Tertiary { get => _tertiary; set => _tertiary = value; }

        /// <summary>
        /// Starts with empty strings and empty lists, so an unparsed test still prints its three
        /// section headings and ParseResistance can add to the lists straight away.
        /// </summary>
        public WindingResistanceTest()
        {
            Manufacturer = String.Empty;
            SerialNum = String.Empty;
            Primary = new List<WindingResistanceTestResult>();
            Secondary = new List<WindingResistanceTestResult>();
            Tertiary = new List<WindingResistanceTestResult>();
        }

        /// <summary>
        /// Reads only the manufacturer and serial-number attributes of the given node. A missing
        /// attribute becomes an empty string, a null node leaves both values as they were, and
        /// child elements are not read here.
        /// </summary>
        public void ParseFromNode(XmlNode node)
        {
            if (node != null)
            {
                // Attributes is null on non-element nodes, so the node passed in is expected to be
                // an element.
                XmlAttributeCollection col = node.Attributes;
                Manufacturer = col.GetNamedItem("manufacturer")?.Value ?? "";
                SerialNum = col.GetNamedItem("serial-number")?.Value ?? "";

            }
        }

        /// <summary>
        /// Builds one result per m7winding-resistance-test element under the node's
        /// m7winding-resistance-test-set child and adds it to the list chosen by winding: 1
        /// primary, 2 secondary, 3 tertiary. Any other number still parses every element but keeps
        /// none. With no test elements nothing is added, and a null node does nothing.
        /// </summary>
        public void ParseResistance(XmlNode node, int winding)
        {
            if (node != null)
            {
                //Get winding name
                string windingName = node.Attributes.GetNamedItem("winding")?.Value;

                //Get connections
                XmlNode nca = node.SelectSingleNode("m7winding-resistance-connections");

                //Parse each node within node
                var nodes = node.SelectNodes("m7winding-resistance-test-set/m7winding-resistance-test");

                // Every result parses the same connection element nca, so all results of one
                // winding carry identical connections, descriptions and rated voltage; if that
                // element is absent, ParseConnectionData receives null and those values stay
                // empty.
                foreach (XmlNode child in nodes)
                {
                    // A fresh result per element, so no value carries over from one test to the
                    // next within a winding.
                    WindingResistanceTestResult res = new WindingResistanceTestResult();
                    res.ParseConnectionData(nca);
                    res.ParseTestData(child);

                    // Separate ifs behave the same as an else-if chain here, since winding can
                    // match at most one of them.
                    if (winding == 1)
                        Primary.Add(res);
                    if (winding == 2)
                        Secondary.Add(res);
                    if (winding == 3)
                        Tertiary.Add(res);

                }
            }
        }

        /// <summary>
        /// Returns result data as a string.
        /// </summary>
        /// <returns></returns>
        public string GetDataAsString()
        {
            // Each line has the form label, comma, space, value, semicolon, newline; a
            // manufacturer of X gives "Manufacturer, X;" followed by a newline. Headings and each
            // result's own text follow.
            string str = "Manufacturer, " + Manufacturer + ";\n";
            str += "Serial Number, " + SerialNum + ";\n";

            str += "Primary Result:\n";
            // Output order is always primary, secondary, tertiary, whatever order the windings
            // were parsed in; an empty list leaves just its heading line.
            foreach (var res in Primary)
            {
                str += res.GetDataAsString();
            }

            str += "Secondary Result:\n";
            foreach (var res in Secondary)
            {
                str += res.GetDataAsString();
            }

            str += "Tertiary Result:\n";
            foreach (var res in Tertiary)
            {
                str += res.GetDataAsString();
            }

            return str;
        }
    }

    /// <summary>
    /// A property bag with no parsing or output of its own; its date starts as null, its strings as
    /// null and its numbers as zero.
    /// </summary>
    public class WindingPhase
    {
        protected DateTime? _date;
        protected string _h1;
        protected string _h2;
        protected double _impedance;
        protected double _resistance;
        protected double _rtcf;
        protected double _benchRtcf;
        protected double _deviation;

        public DateTime? Date { get => _date; set => _date = value; }
        public string H1 { get => _h1; set => _h1 = value; }
        public string H2 { get => _h2; set => _h2 = value; }
        public double Impedance { get => _impedance; set => _impedance = value; }
        public double Resistance { get => _resistance; set => _resistance = value; }
        public double Rtcf { get => _rtcf; set => _rtcf = value; }
        public double BenchRtcf { get => _benchRtcf; set => _benchRtcf = value; }
        public double Deviation { get => _deviation; set => _deviation = value; }

        public WindingPhase()
        {

        }




    }

    /// <summary>
    /// One test's data: connection labels and descriptions from the connection element, measurement
    /// attributes from the test element, plus an HCIWCData and a WindingResistanceTestField built
    /// from the test element's children. It is filled either by ParseFromNode from a winding
    /// element or by calling ParseConnectionData and ParseTestData separately, as
    /// WindingResistanceTest does.
    /// </summary>
    public class WindingResistanceTestResult
    {
        /// <summary>
        /// Stays null when the test element has no date-tested-utc attribute; GetDataAsString then
        /// prints an empty value, since a Nullable&lt;DateTime&gt; without a value converts to an
        /// empty string.
        /// </summary>
        protected DateTime? _date;
        protected string _rating;
        protected string _ratedBy;
        protected string _message;
        protected bool _standard;
        protected bool _included;
        protected double _requestAmps;
        protected double _dcLimit;
        protected string _connection1;
        protected string _connection2;
        protected string _connection3;
        protected string _connection4;
        protected string _connection5;
        protected string _connection6;
        /// <summary>
        /// Display versions of connection pairs 1-2, 3-4 and 5-6, set only when both connections of
        /// the pair are non-empty; otherwise they keep the empty string from the constructor.
        /// </summary>
        protected string _formattedConnection1;
        protected string _formattedConnection2;
        protected string _formattedConnection3;
        protected string _description1;
        protected string _description2;
        protected string _description3;
        /// <summary>
        /// Stays zero when the rated-volts attribute is absent.
        /// </summary>
        protected double _ratedVoltage;

        /// <summary>
        /// Starts as an empty instance, but ParseTestData overwrites it with ParseIwcData's result,
        /// which is null when the test element has no iwc-data child, so readers must allow null.
        /// </summary>
        protected HCIWCData _hciwc;

        /// <summary>
        /// Created in the constructor and filled in place by ParseTestData, so it is not null after
        /// construction unless replaced through the setter.
        /// </summary>
        protected WindingResistanceTestField _field;

        public DateTime? Date { get => _date; set => _date = value; }
        public string Rating { get => _rating; set => _rating = value; }
        public string RatedBy { get => _ratedBy; set => _ratedBy = value; }
        public string Message { get => _message; set => _message = value; }
        public bool Standard { get => _standard; set => _standard = value; }
        public bool Included { get => _included; set => _included = value; }
        public double RequestAmps { get => _requestAmps; set => _requestAmps = value; }
        public double DCLimit { get => _dcLimit; set => _dcLimit = value; }
        public string Connection1 { get => _connection1; set => _connection1 = value; }
        public string Connection2 { get => _connection2; set => _connection2 = value; }
        public string Connection3 { get => _connection3; set => _connection3 = value; }
        public string Connection4 { get => _connection4; set => _connection4 = value; }
        public string Connection5 { get => _connection5; set => _connection5 = value; }
        public string Connection6 { get => _connection6; set => _connection6 = value; }
        public string FormattedConnection1 { get => _formattedConnection1; set => _formattedConnection1 = value; }
        public string FormattedConnection2 { get => _formattedConnection2; set => _formattedConnection2 = value; }
        public string FormattedConnection3 { get => _formattedConnection3; set => _formattedConnection3 = value; }
        public string Description1 { get => _description1; set => _description1 = value; }
        public string Description2 { get => _description2; set => _description2 = value; }
        public string Description3 { get => _description3; set => _description3 = value; }
        public double RatedVoltage { get => _ratedVoltage; set => _ratedVoltage = value; }
        public HCIWCData HCIWC { get => _hciwc; set => _hciwc = value; }
        public WindingResistanceTestField Field { get => _field; set => _field = value; }

        /// <summary>
        /// Strings start empty so printing before parsing yields blank values; Date, the flags and
        /// the numbers keep their defaults of null, false and zero.
        /// </summary>
        public WindingResistanceTestResult()
        {
            Rating = String.Empty;
            RatedBy = String.Empty;
            Message = String.Empty;
            Connection1 = String.Empty;
            Connection2 = String.Empty;
            Connection3 = String.Empty;
            Connection4 = String.Empty;
            Connection5 = String.Empty;
            Connection6 = String.Empty;
            FormattedConnection1 = String.Empty;
            FormattedConnection2 = String.Empty;
            FormattedConnection3 = String.Empty;
            Description1 = String.Empty;
            Description2 = String.Empty;
            Description3 = String.Empty;
            HCIWC = new HCIWCData();
            Field = new WindingResistanceTestField();
        }

        /// <summary>
        /// Takes a winding element, reads its connection child and only the first test element
        /// under the test set; ParseResistance is the path that keeps every test element. Missing
        /// children are passed on as null, which both called parsers ignore, and a null node
        /// changes nothing.
        /// </summary>
        public void ParseFromNode(XmlNode node)
        {
            if (node != null)
            {
                //Parse the connection nodes
                XmlNode ncon = node.SelectSingleNode("m7winding-resistance-connections");
                ParseConnectionData(ncon);

                //Parse the test data
                var ntest = node.SelectSingleNode("m7winding-resistance-test-set/m7winding-resistance-test");
                ParseTestData(ntest);
            }
        }

        /// <summary>
        /// Parses from the connection node (which is one node above the test data).
        /// Also assigns the "formattedConnection" properties - the data formatted
        /// for display.
        /// </summary>
        /// <param name="node"></param>
        public void ParseConnectionData(XmlNode node)
        {
            // Reads the connection element's attributes and builds the display strings; a null
            // node leaves every field as it was.
            if (node != null)
            {
                string str;

                XmlAttributeCollection col = node.Attributes;
                // Each of the six connections and three descriptions falls back to an empty string
                // when missing, which the pair checks below rely on.
                Connection1 = col.GetNamedItem("conn-1")?.Value ?? "";
                Connection2 = col.GetNamedItem("conn-2")?.Value ?? "";
                Connection3 = col.GetNamedItem("conn-3")?.Value ?? "";
                Connection4 = col.GetNamedItem("conn-4")?.Value ?? "";
                Connection5 = col.GetNamedItem("conn-5")?.Value ?? "";
                Connection6 = col.GetNamedItem("conn-6")?.Value ?? "";

                Description1 = col.GetNamedItem("circuit-description-1")?.Value ?? "";
                Description2 = col.GetNamedItem("circuit-description-2")?.Value ?? "";
                Description3 = col.GetNamedItem("circuit-description-3")?.Value ?? "";

                //Convert rated voltage to double
                str = col.GetNamedItem("rated-volts")?.Value ?? "";
                if (str != "")
                    RatedVoltage = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                //Format Connection Data

                if (Connection1 != "" && Connection2 != "")
                {
                    // Example: Connection1 "H1" and Connection2 "XO" give "H1 - XO"; the digit
                    // pass wraps each digit as "<sub" plus the digit plus ">", giving "H<sub1> -
                    // XO", and the next pass does the same for each capital O, giving "H<sub1> -
                    // X<subO>".
                    str = Connection1 + " - " + Connection2;
                    //substitute subscript
                    FormattedConnection1 = System.Text.RegularExpressions.Regex.Replace(str, "\\d", "<sub$0>");
                    // Runs on the digit pass's output; the inserted "<sub" text holds no capital
                    // O, so nothing is wrapped twice, but a capital O anywhere else in either
                    // label is wrapped too.
                    FormattedConnection1 = System.Text.RegularExpressions.Regex.Replace(FormattedConnection1, "O", "<sub$0>");

                }

                // Same formatting for connections 3 and 4; a pair with either side empty is
                // skipped and its formatted value stays as it was.
                if (Connection3 != "" && Connection4 != "")
                {
                    str = Connection3 + " - " + Connection4;
                    //substitute subscript
                    FormattedConnection2 = System.Text.RegularExpressions.Regex.Replace(str, "\\d", "<sub$0>");
                    FormattedConnection2 = System.Text.RegularExpressions.Regex.Replace(FormattedConnection2, "O", "<sub$0>");


                }

                // Pairs are checked independently, so the third can be formatted while the first
                // is not.
                if (Connection5 != "" && Connection6 != "")
                {
                    str = Connection5 + " - " + Connection6;
                    //substitute subscript
                    FormattedConnection3 = System.Text.RegularExpressions.Regex.Replace(str, "\\d", "<sub$0>");
                    FormattedConnection3 = System.Text.RegularExpressions.Regex.Replace(FormattedConnection3, "O", "<sub$0>");

                }

            }
        }
        /// <summary>
        /// Reads the attributes of one m7winding-resistance-test element and then its two optional
        /// children. Missing numeric attributes and a missing date keep their previous values, the
        /// three text fields become empty and the two flags become false. A null node changes
        /// nothing.
        /// </summary>
        public void ParseTestData(XmlNode node)
        {
            if (node != null)
            {
                string str;

                //Current data stored in "m7winding-resistance-test" node
                XmlAttributeCollection col = node.Attributes;

                //Attributes
                str = col.GetNamedItem("date-tested-utc")?.Value ?? "";
                // Convert.ToDateTime accepts formats according to the current culture and throws a
                // FormatException on a value it cannot read, before any later attribute is parsed.
                if (str != "")
                    Date = Convert.ToDateTime(str);

                Rating = col.GetNamedItem("rating-expert-system")?.Value ?? "";
                RatedBy = col.GetNamedItem("rating-tester")?.Value ?? "";
                Message = col.GetNamedItem("message-expert-system")?.Value ?? "";

                str = col.GetNamedItem("IEEE-Standard-Data")?.Value ?? "";
                // The short-circuit keeps an absent attribute from reaching Convert.ToBoolean,
                // which accepts only "true" or "false" in any letter case and throws otherwise; so
                // absent means false.
                Standard = str != "" && Convert.ToBoolean(str);

                str = col.GetNamedItem("requested-test-amps")?.Value ?? "";
                if (str != "")
                    RequestAmps = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("include-in-plot")?.Value ?? "";
                Included = str != "" && Convert.ToBoolean(str);

                str = col.GetNamedItem("dc-voltage-limit")?.Value ?? "";
                if (str != "")
                    DCLimit = Convert.ToDouble(str, CultureInfo.InvariantCulture);


                //Sub Node - iwc-data
                XmlNode niwc = node.SelectSingleNode("iwc-data");
                // Replaces the constructor's instance outright, so a test without an iwc-data
                // child ends with HCIWC null rather than an empty object.
                HCIWC = ParseIwcData(niwc);

                //Sub Node - winding-resistance-fields
                XmlNode nresff = node.SelectSingleNode("winding-resistance-fields");
                // Unlike HCIWC, Field is filled in place; a missing winding-resistance-fields
                // child passes null and Field keeps whatever it already held.
                Field.ParseFromNode(nresff);
            }
        }

        /// <summary>
        /// Parses the data from a "iwc-data" node. This node is only present if the test
        /// was run with the HCIWC active. Returns null if node passed is null.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public HCIWCData ParseIwcData(XmlNode node)
        {
            if (node != null)
            {
                // A fresh object on each call, so values from an earlier parse never carry over;
                // each of the six attributes is read only when present and otherwise left at
                // whatever HCIWCData starts with.
                HCIWCData data = new HCIWCData();

                XmlAttributeCollection col = node.Attributes;

                // All six values use the invariant culture, so a decimal point is expected; a
                // malformed value throws and no object is returned.
                string str = col.GetNamedItem("m-mtrL")?.Value ?? "";
                if (str != "")
                    data.MMtrL = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("w-mtrL")?.Value ?? "";
                if (str != "")
                    data.WMtrL = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("p-mtrL")?.Value ?? "";
                if (str != "")
                    data.PMtrL = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("m-mtrR")?.Value ?? "";
                if (str != "")
                    data.MMtrR = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("w-mtrR")?.Value ?? "";
                if (str != "")
                    data.WMtrR = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("p-mtrR")?.Value ?? "";
                if (str != "")
                    data.PMtrR = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                return data;
            }
            // Null for a null node, which ParseTestData stores directly in HCIWC.
            return null;
        }

        /// <summary>
        /// Returns result data as a string.
        /// </summary>
        /// <returns></returns>
        public string GetDataAsString()
        {
            // Numbers are written with the current culture, so 1.5 may appear as "1,5" where the
            // decimal separator is a comma; booleans appear as True or False, and an unset Date as
            // nothing.
            string str = "Date Tested, " + Date.ToString() + ";\n";
            str += "Rating, " + Rating + ";\n";
            str += "Tested by, " + RatedBy + ";\n";
            str += "Message, " + Message + ";\n";
            str += "Standard, " + Standard.ToString() + ";\n";
            str += "Included, " + Included.ToString() + ";\n";
            str += "Request Amps, " + RequestAmps.ToString() + ";\n";
            str += "DC Limit, " + DCLimit.ToString() + ";\n";
            str += "Connection 1, " + Connection1 + ";\n";
            str += "Connection 2, " + Connection2 + ";\n";
            str += "Connection 3, " + Connection3 + ";\n";
            str += "Connection 4, " + Connection4 + ";\n";
            str += "Connection 5, " + Connection5 + ";\n";
            str += "Connection 6, " + Connection6 + ";\n";
            str += "Description 1, " + Description1 + ";\n";
            str += "Description 2, " + Description2 + ";\n";
            str += "Description 3, " + Description3 + ";\n";
            str += "Rated Voltage, " + RatedVoltage.ToString() + ";\n";
            // HCIWC may be null after ParseTestData; the null-conditional then yields null, and
            // appending null adds nothing, so the iwc lines are simply left out.
            str += HCIWC?.GetDataAsString();
            // Field is not null-checked; this relies on the constructor's instance still being in
            // place.
            str += Field.GetDataAsString();

            return str;
        }
    }

    /// <summary>
    /// Values from a winding-resistance-fields element: three numbered circuits, each with a
    /// correction factor, calculated and corrected resistance, test kV and amps, plus the AB, BC
    /// and CA spread values.
    /// </summary>
    public class WindingResistanceTestField
    {
        protected DateTime? _date;
        protected string _rating;
        protected string _ratedBy;
        protected string _message;
        protected string _circuit1;
        protected string _circuit2;
        protected string _circuit3;
        protected double _corrFactor1;
        protected double _calcRes1;
        protected double _corrRes1;
        protected double _abSpread;
        protected double _corrFactor2;
        protected double _calcRes2;
        protected double _corrRes2;
        protected double _bcSpread;
        protected double _corrFactor3;
        protected double _calcRes3;
        protected double _corrRes3;
        protected double _caSpread;
        protected double _testkV1;
        protected double _testkV2;
        protected double _testkV3;
        protected double _amps1;
        protected double _amps2;
        protected double _amps3;

        public DateTime? Date { get => _date; set => _date = value; }
        public string Rating { get => _rating; set => _rating = value; }
        public string RatedBy { get => _ratedBy; set => _ratedBy = value; }
        public string Message { get => _message; set => _message = value; }
        public string Circuit1 { get => _circuit1; set => _circuit1 = value; }
        public string Circuit2 { get => _circuit2; set => _circuit2 = value; }
        public string Circuit3 { get => _circuit3; set => _circuit3 = value; }
        public double CorrFactor1 { get => _corrFactor1; set => _corrFactor1 = value; }
        public double CalcRes1 { get => _calcRes1; set => _calcRes1 = value; }
        public double CorrRes1 { get => _corrRes1; set => _corrRes1 = value; }
        public double ABSpread { get => _abSpread; set => _abSpread = value; }
        public double CorrFactor2 { get => _corrFactor2; set => _corrFactor2 = value; }
        public double CalcRes2 { get => _calcRes2; set => _calcRes2 = value; }
        public double CorrRes2 { get => _corrRes2; set => _corrRes2 = value; }
        public double BCSpread { get => _bcSpread; set => _bcSpread = value; }
        public double CorrFactor3 { get => _corrFactor3; set => _corrFactor3 = value; }
        public double CalcRes3 { get => _calcRes3; set => _calcRes3 = value; }
        public double CorrRes3 { get => _corrRes3; set => _corrRes3 = value; }
        public double CASpread { get => _caSpread; set => _caSpread = value; }
        public double TestkV1 { get => _testkV1; set => _testkV1 = value; }
        public double TestkV2 { get => _testkV2; set => _testkV2 = value; }
        public double TestkV3 { get => _testkV3; set => _testkV3 = value; }
        public double Amps1 { get => _amps1; set => _amps1 = value; }
        public double Amps2 { get => _amps2; set => _amps2 = value; }
        public double Amps3 { get => _amps3; set => _amps3 = value; }

        /// <summary>
        /// Only the circuit names start empty; Rating, RatedBy and Message stay null until parsed,
        /// which still prints as blank because string concatenation treats null as empty.
        /// </summary>
        public WindingResistanceTestField()
        {
            Circuit1 = String.Empty;
            Circuit2 = String.Empty;
            Circuit3 = String.Empty;
        }

        /// <summary>
        /// Reads every attribute of the node. Each numeric one is parsed with the invariant culture
        /// only when present, so a missing one keeps its current value, while the text attributes
        /// become empty when missing. A null node leaves everything unchanged.
        /// </summary>
        public void ParseFromNode(XmlNode node)
        {
            if (node != null)
            {
                string str;

                //Attributes
                XmlAttributeCollection col = node.Attributes;

                //Attributes
                str = col.GetNamedItem("date-tested-utc")?.Value ?? "";
                // Same date handling as the test element: culture-dependent formats, and a bad
                // value throws before any later attribute is read.
                if (str != "")
                    Date = Convert.ToDateTime(str);

                Rating = col.GetNamedItem("rating-expert-system")?.Value ?? "";
                RatedBy = col.GetNamedItem("rating-tester")?.Value ?? "";
                Message = col.GetNamedItem("message-expert-system")?.Value ?? "";

                Circuit1 = col.GetNamedItem("test-circuit-1")?.Value ?? "";
                Circuit2 = col.GetNamedItem("test-circuit-2")?.Value ?? "";
                Circuit3 = col.GetNamedItem("test-circuit-3")?.Value ?? "";

                // Indices 1, 2 and 3 follow one pattern; the spread attributes sit between the
                // groups but are read independently of them.
                str = col.GetNamedItem("corr-factor1")?.Value ?? "";
                if (str != "")
                    CorrFactor1 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("calculated-resistance1")?.Value ?? "";
                if (str != "")
                    CalcRes1 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("corrected-resistance1")?.Value ?? "";
                if (str != "")
                    CorrRes1 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("spread-ab")?.Value ?? "";
                if (str != "")
                    ABSpread = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("corr-factor2")?.Value ?? "";
                if (str != "")
                    CorrFactor2 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("calculated-resistance2")?.Value ?? "";
                if (str != "")
                    CalcRes2 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("corrected-resistance2")?.Value ?? "";
                if (str != "")
                    CorrRes2 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("spread-bc")?.Value ?? "";
                if (str != "")
                    BCSpread = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("corr-factor3")?.Value ?? "";
                if (str != "")
                    CorrFactor3 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("calculated-resistance3")?.Value ?? "";
                if (str != "")
                    CalcRes3 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("corrected-resistance3")?.Value ?? "";
                if (str != "")
                    CorrRes3 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("spread-ca")?.Value ?? "";
                if (str != "")
                    CASpread = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("test-kV1")?.Value ?? "";
                if (str != "")
                    TestkV1 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("test-kV2")?.Value ?? "";
                if (str != "")
                    TestkV2 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("test-kV3")?.Value ?? "";
                if (str != "")
                    TestkV3 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("actual-amps1")?.Value ?? "";
                if (str != "")
                    Amps1 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("actual-amps2")?.Value ?? "";
                if (str != "")
                    Amps2 = Convert.ToDouble(str, CultureInfo.InvariantCulture);

                str = col.GetNamedItem("actual-amps3")?.Value ?? "";
                if (str != "")
                    Amps3 = Convert.ToDouble(str, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns result data as a string.
        /// </summary>
        /// <returns></returns>
        public string GetDataAsString()
        {
            // Writes every field in a fixed order, one labelled line each, with no heading of its
            // own; the result's text printed just before it marks where it belongs.
            string str = "Date Tested, " + Date.ToString() + ";\n";
            str += "Rating, " + Rating + ";\n";
            str += "Tested by, " + RatedBy + ";\n";
            str += "Message, " + Message + ";\n";
            str += "Circuit 1, " + Circuit1 + ";\n";
            str += "Circuit 2, " + Circuit2 + ";\n";
            str += "Circuit 3, " + Circuit3 + ";\n";
            str += "Correction Factor 1, " + CorrFactor1.ToString() + ";\n";
            str += "Calculated Resistance 1, " + CalcRes1.ToString() + ";\n";
            str += "Corrected Resistance 1, " + CorrRes1.ToString() + ";\n";
            str += "AB Spread, " + ABSpread.ToString() + ";\n";
            str += "Correction Factor 2, " + CorrFactor2.ToString() + ";\n";
            str += "Calculated Resistance 2, " + CalcRes2.ToString() + ";\n";
            str += "Corrected Resistance 2, " + CorrRes2.ToString() + ";\n";
            str += "BC Spread, " + BCSpread.ToString() + ";\n";
            str += "Correction Factor 3, " + CorrFactor3.ToString() + ";\n";
            str += "Calculated Resistance 3, " + CalcRes3.ToString() + ";\n";
            str += "Corrected Resistance 3, " + CorrRes3.ToString() + ";\n";
            str += "CA Spread, " + CASpread.ToString() + ";\n";
            str += "Test kV 1, " + TestkV1.ToString() + ";\n";
            str += "Test kV 2, " + TestkV2.ToString() + ";\n";
            str += "Test kV 3, " + TestkV3.ToString() + ";\n";
            str += "Amps 1, " + Amps1.ToString() + ";\n";
            str += "Amps 2, " + Amps2.ToString() + ";\n";
            str += "Amps 3, " + Amps3.ToString() + ";\n";

            return str;
        }
    }

    /// <summary>
    /// Underlying values run from zero in declared order, so Good is 0 and Ignore is 5; inserting
    /// or reordering members changes those numbers.
    /// </summary>
    public enum RatingEnum
    {
        Good, Bad, Deteriorated, Investigate, Unrated, Ignore
    }

    /// <summary>
    /// Same implicit numbering: Routine is 0 and PostFault is 21.
    /// </summary>
    public enum ReasonEnum
    {
        Routine, Trouble, InitialNew, InitialUsed, Recommission, Acceptance, Warranty,
        BushingReplacement, LTCMaintenance, BreakerMaintenance, FaultOperation, Retest,
        Moved, Removed, Scrapped, Training, Refurbish, FactoryTest, Retrofill, Always, PostRelayTrip, PostFault
    }

    /// <summary>
    /// Five members valued 0 to 4 in declared order.
    /// </summary>
    public enum TestEnum
    {
        Overall, Bushings, ExcitationCurrentAndLoss, DobleTTR, WindingResistance
    }

    /// <summary>
    /// Seven members valued 0 to 6 in declared order.
    /// </summary>
    public enum TestModeEnum
    {
        GNDRB, GARRB, GARRed, GARBlue, USTRB, USTRed, USTBlue
    }

    /// <summary>
    /// Nine members, from Sunny at 0 to Clear at 8.
    /// </summary>
    public enum WeatherEnum
    {
        Sunny, PartlyCloudy, Cloudy, Rain, Snow, Fog, Indoors, Night, Clear
    }
}

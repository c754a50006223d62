/*
 * Reads insulating-fluid test data from XML nodes into an InsulatingFluidTest that holds three
 * result lists plus water-content and gas-space readings. ParseFromNode is the entry point and
 * chooses what to read by the element name of the node it is given. It hands each child element to
 * ParseFluidData, ParseOilQualityData or ParseDissolvedGas, which copy attributes into a new
 * InsulatingFluidResult, OilQualityResult or DissolvedGas. ParseFluidData also calls ParseIwcData
 * for a nested iwc-data element. Absent or empty attributes leave a property at its default,
 * numbers are parsed with the invariant culture, and a value that cannot be converted throws out
 * of the parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace LORMEREL
{
    /// <summary>
    /// One object collects results from several calls to ParseFromNode, one per XML set element.
    /// The lists grow with each call and are never cleared here.
    /// </summary>
    public class InsulatingFluidTest
    {
        /// <summary>
        /// Created empty by the constructor and only appended to by ParseFromNode. Fields are
        /// protected, so derived types can reach them directly and bypass the properties.
        /// </summary>
        protected List<InsulatingFluidResult> _insulatingFluidResults;
        protected List<OilQualityResult> _oilQualityResults;
        protected List<DissolvedGas> _dissolvedGasResults;

        /// <summary>
        /// Filled only by the fallback branch of ParseFromNode. They stay 0 when no gas-space or
        /// water-content element is seen, which cannot be told apart from a parsed 0.
        /// </summary>
        protected double _gasCG;
        protected double _gasO2;

        protected string _h2oDescr;
        protected double _h2oPPM;
        protected double _h2oOilTemp;
        protected double _h2oSaturation;

        public List<InsulatingFluidResult> InsulatingFluidResults
        {
            get
            { return _insulatingFluidResults; }
            set
            { this._insulatingFluidResults = value; }
        }
        public List<OilQualityResult> OilQualityResults
        {
            get
            { return _oilQualityResults; }
            set
            { this._oilQualityResults = value; }
        }
        public List<DissolvedGas> DissolvedGasResults
        {
            get
            { return _dissolvedGasResults; }
            set
            { this._dissolvedGasResults = value; }
        }

        public double GasCG
        {
            get { return _gasCG; }
            set { this._gasCG = value; }
        }
        public double GasO2
        {
            get { return _gasO2; }
            set { this._gasO2 = value; }
        }

        public string H2ODescr
        {
            get { return _h2oDescr; }
            set { this._h2oDescr = value; }
        }
        public double H2OPPM
        {
            get { return _h2oPPM; }
            set { this._h2oPPM = value; }
        }
        public double H2OOilTemp
        {
            get { return _h2oOilTemp; }
            set { this._h2oOilTemp = value; }
        }
        public double H2OSaturation
        {
            get { return _h2oSaturation; }
            set { this._h2oSaturation = value; }
        }

        /// <summary>
        /// Non-null lists let ParseFromNode call Add without checks. H2ODescr starts empty, while
        /// the numeric readings start at 0.
        /// </summary>
        public InsulatingFluidTest()
        {
            this.InsulatingFluidResults = new List<InsulatingFluidResult>();
            this.OilQualityResults = new List<OilQualityResult>();
            this.DissolvedGasResults = new List<DissolvedGas>();
            this.H2ODescr = String.Empty;
        }
        /// <summary>
        /// A null node is ignored. Otherwise the node's own element name selects one of three list
        /// branches, and any other name falls through to reading water-content and gas-space
        /// children. Calling it twice with the same set node adds every result twice, because
        /// nothing checks for duplicates. Example: a "dissolved-gas" node with two DissolvedGas
        /// children adds two entries to DissolvedGasResults.
        /// </summary>
        public void ParseFromNode(XmlNode node)
        {
            if (node != null)
            {
                // The relative XPath in SelectNodes matches only direct children with the exact
                // name. Deeper or differently named elements are skipped, and a set with no
                // matching children adds nothing.
                if( node.Name == "insulatingfluid-test-set")
                {
                    XmlNodeList childNodes = node.SelectNodes("insulatingfluid-test");
                    foreach( XmlNode childNode in childNodes)
                    {
                        // SelectNodes never yields null items, so the parse methods never take
                        // their null path here and every added entry is non-null.
                        InsulatingFluidResult result = this.ParseFluidData(childNode);
                        this.InsulatingFluidResults.Add(result);
                    }
                }
                else if( node.Name == "insulating-fluid-oil-quality-set")
                {
                    XmlNodeList childNodes = node.SelectNodes("insulating-fluid-oil-quality");
                    foreach( XmlNode childNode in childNodes)
                    {
                        OilQualityResult result = this.ParseOilQualityData(childNode);
                        this.OilQualityResults.Add(result);
                    }
                }
                else if (node.Name == "dissolved-gas")
                {
                    // The child element name "DissolvedGas" is matched case-sensitively and
                    // differs in style from the set's hyphenated name "dissolved-gas".
                    XmlNodeList childNodes = node.SelectNodes("DissolvedGas");
                    foreach ( XmlNode childNode in childNodes)
                    {
                        DissolvedGas result = this.ParseDissolvedGas(childNode);
                        this.DissolvedGasResults.Add(result);
                    }
                }
                else
                {
                    // Fallback for any other element name: only the first water-content and first
                    // gas-space child are read. Each reading is overwritten only if its attribute
                    // is present and non-empty, so a later call can update some values while
                    // keeping others.
                    XmlNode nodeH2O = node.SelectSingleNode("water-content");
                    if (nodeH2O != null)
                    {
                        XmlAttributeCollection attrColl = nodeH2O.Attributes;
                        // The description attribute is always assigned. A missing description
                        // resets H2ODescr to an empty string, unlike the numeric readings, which
                        // keep their earlier value.
                        this.H2ODescr = attrColl.GetNamedItem("description")?.Value ?? "";
                        String value = attrColl.GetNamedItem("h2o-ppm")?.Value ?? "";
                        // InvariantCulture makes "12.5" parse as 12.5 regardless of the machine's
                        // regional settings. A non-numeric value such as "abc" throws
                        // FormatException, which stops the rest of this node from being read.
                        if (value != "") { this.H2OPPM = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                        value = attrColl.GetNamedItem("top-oil-temp")?.Value ?? "";
                        if (value != "") { this.H2OOilTemp = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                        value = attrColl.GetNamedItem("rel-saturation")?.Value ?? "";
                        if (value != "") { this.H2OSaturation = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                    }
                    // Read independently of water-content. Either element may be missing without
                    // affecting the other.
                    XmlNode nodeGas = node.SelectSingleNode("gas-space");
                    if( nodeGas != null)
                    {
                        XmlAttributeCollection attrColl = nodeGas.Attributes;
                        String value = attrColl.GetNamedItem("gas-cg")?.Value ?? "";
                        if (value != "") { this.GasCG = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                        value = attrColl.GetNamedItem("gas-o2")?.Value ?? "";
                        if (value != "") { this.GasO2 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the attributes of one insulatingfluid-test element into a new result. Strings
        /// default to empty when missing. Numbers, the flag and the dates are set only when the
        /// attribute is present and non-empty.
        /// </summary>
        public InsulatingFluidResult ParseFluidData(XmlNode node)
        {
            if (node != null)
            {
                InsulatingFluidResult result = new InsulatingFluidResult();
                XmlAttributeCollection attrColl = node.Attributes;
                String value = attrColl.GetNamedItem("date-tested-utc")?.Value ?? "";
                // Convert.ToDateTime parses with the current culture, unlike the numeric fields,
                // so the accepted date formats depend on machine settings. An unparseable date
                // throws FormatException.
                if (value != "") { result.Date = Convert.ToDateTime(value); }
                result.Rating = attrColl.GetNamedItem("rating-expert-system")?.Value ?? "";
                result.RatedBy = attrColl.GetNamedItem("rating-tester")?.Value ?? "";
                value = attrColl.GetNamedItem("requested-test-kV")?.Value ?? "";
                if (value != "") { result.RequestedkV = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("use-arrhenius-tcf")?.Value ?? "";
                // Convert.ToBoolean accepts "true" or "false" in any letter case. Values like "1"
                // or "yes" throw FormatException. When the attribute is absent, UseArrhenius stays
                // false.
                if (value != "") { result.UseArrhenius = Convert.ToBoolean(value); }
                value = attrColl.GetNamedItem("arrhenius-VFPF-session-date-utc")?.Value ?? "";
                if (value != "") { result.ArrheniusVFPFDate = Convert.ToDateTime(value); }
                result.Location = attrColl.GetNamedItem("sample-location")?.Value ?? "";
                value = attrColl.GetNamedItem("liquid-temp")?.Value ?? "";
                if (value != "") { result.LiquidTemp = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("test-kV")?.Value ?? "";
                if (value != "") { result.kV = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                result.Circuit = attrColl.GetNamedItem("test-circuit")?.Value ?? "";
                value = attrColl.GetNamedItem("mA")?.Value ?? "";
                if (value != "") { result.mA = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("watts")?.Value ?? "";
                if (value != "") { result.Watts = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("measured-cap")?.Value ?? "";
                if (value != "") { result.Cap = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                // The XML names differ from the property names: "pfm" fills PF,
                // "correction-factor" fills TCF, and "pfc" fills PFTCF. Each value is stored as
                // read and not computed from the others.
                value = attrColl.GetNamedItem("pfm")?.Value ?? "";
                if (value != "") { result.PF = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("correction-factor")?.Value ?? "";
                if (value != "") { result.TCF = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("pfc")?.Value ?? "";
                if (value != "") { result.PFTCF = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                // When present, the iwc-data element replaces the empty HCIWCData created by the
                // InsulatingFluidResult constructor. Without it, IWC stays that empty instance
                // rather than null.
                XmlNode iwcNode = node.SelectSingleNode("iwc-data");
                if( iwcNode != null)
                {
                    result.IWC = this.ParseIwcData(iwcNode);
                }
                return result;
            }
            // Reached only for a null node. ParseFromNode never passes one, but direct callers
            // must handle a null return.
            return null;
        }
        /// <summary>
        /// Maps one insulating-fluid-oil-quality element to an OilQualityResult. Color and
        /// Description default to empty strings, and the eight numeric attributes are parsed with
        /// the invariant culture and left at 0 when missing or empty.
        /// </summary>
        public OilQualityResult ParseOilQualityData(XmlNode node)
        {
            if (node != null)
            {
                OilQualityResult result = new OilQualityResult();
                XmlAttributeCollection attrColl = node.Attributes;
                result.Color = attrColl.GetNamedItem("color")?.Value ?? "";
                result.Description = attrColl.GetNamedItem("description")?.Value ?? "";
                String value = attrColl.GetNamedItem("sp-gravity")?.Value ?? "";
                if ( value != "") { result.SPGravity = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("astm-d1816")?.Value ?? "";
                if (value != "") { result.ASTMD1816 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("astm-d877")?.Value ?? "";
                if (value != "") { result.ASTMD877 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("percent-pf-25c")?.Value ?? "";
                if (value != "") { result.Percent25 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("percent-pf-100c")?.Value ?? "";
                if (value != "") { result.Percent100 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("water-content")?.Value ?? "";
                if (value != "") { result.WaterContent = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("neutral-num")?.Value ?? "";
                if (value != "") { result.NeutralNum = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("ift")?.Value ?? "";
                if (value != "") { result.IFT = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                return result;
            }
            return null;
        }
        /// <summary>
        /// Maps one DissolvedGas element's attributes to the matching properties. Each gas
        /// concentration is stored exactly as given. TotalGas, CombinedGas and TcgPercent are read
        /// from their own attributes and are not summed or derived from the individual gases.
        /// </summary>
        public DissolvedGas ParseDissolvedGas(XmlNode node)
        {
            if (node != null)
            {
                DissolvedGas result = new DissolvedGas();
                XmlAttributeCollection attrColl = node.Attributes;
                result.Description = attrColl.GetNamedItem("description")?.Value ?? "";
                String value = attrColl.GetNamedItem("top-oil-temp")?.Value ?? "";
                if (value != "") { result.TopOilTemp = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("h2")?.Value ?? "";
                if (value != "") { result.H2 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("o2")?.Value ?? "";
                if (value != "") { result.O2 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("n2")?.Value ?? "";
                if (value != "") { result.N2 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("ch4")?.Value ?? "";
                if (value != "") { result.CH4 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("co")?.Value ?? "";
                if (value != "") { result.CO = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("c2h6")?.Value ?? "";
                if (value != "") { result.C2H6 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("co2")?.Value ?? "";
                if (value != "") { result.CO2 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("c2h4")?.Value ?? "";
                if (value != "") { result.C2H4 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("c2h2")?.Value ?? "";
                if (value != "") { result.C2H2 = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                // "est-tcg-percent" fills TcgPercent, and "combined-gas" fills CombinedGas. These
                // names differ from the property names, which matters when adding attributes.
                value = attrColl.GetNamedItem("total-gas")?.Value ?? "";
                if (value != "") { result.TotalGas = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("combined-gas")?.Value ?? "";
                if (value != "") { result.CombinedGas = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("est-tcg-percent")?.Value ?? "";
                if (value != "") { result.TcgPercent = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                return result;
            }
            return null;
        }
        /// <summary>
        /// Reads the six attributes of an iwc-data element into a new HCIWCData. Attribute names
        /// are case-sensitive, so "m-mtrL" and "m-mtrR" are distinct keys. Any attribute that is
        /// missing leaves its property at the type's default.
        /// </summary>
        public HCIWCData ParseIwcData(XmlNode node)
        {
            if (node != null)
            {
                HCIWCData result = new HCIWCData();
                XmlAttributeCollection attrColl = node.Attributes;
                String value = attrColl.GetNamedItem("m-mtrL")?.Value ?? "";
                if (value != "") { result.MMtrL = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("w-mtrL")?.Value ?? "";
                if (value != "") { result.WMtrL = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("p-mtrL")?.Value ?? "";
                if (value != "") { result.PMtrL = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("m-mtrR")?.Value ?? "";
                if (value != "") { result.MMtrR = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("w-mtrR")?.Value ?? "";
                if (value != "") { result.WMtrR = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                value = attrColl.GetNamedItem("p-mtrR")?.Value ?? "";
                if (value != "") { result.PMtrR = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
                return result;
            }
            return null;
        }
    }

    /// <summary>
    /// Data holder for one fluid test row, filled by ParseFluidData. Both dates are nullable, so an
    /// absent date attribute leaves them null rather than at a default date.
    /// </summary>
    public class InsulatingFluidResult
    {
        protected DateTime? _date;
        protected string _rating;
        protected string _ratedBy;
        protected double _requestedkV;
        protected bool _useArrhenius;
        protected DateTime? _arrheniusVFPFDate;
        protected string _location;
        protected double _liquidTemp;
        protected double _kV;
        protected string _circuit;
        protected double _mA;
        protected double _watts;
        protected double _cap;
        protected double _tcf;
        protected double _pf;
        protected double _pftcf;
        protected HCIWCData _iwc;

        public DateTime? Date
        {
            get { return _date; }
            set { this._date = value; }
        }
        public string Rating
        {
            get { return _rating; }
            set { this._rating = value; }
        }
        public string RatedBy
        {
            get { return _ratedBy; }
            set { this._ratedBy = value; }
        }
        public double RequestedkV
        {
            get { return _requestedkV; }
            set { this._requestedkV = value; }
        }
        public bool UseArrhenius
        {
            get { return _useArrhenius; }
            set { this._useArrhenius = value; }
        }
        public DateTime? ArrheniusVFPFDate
        {
            get { return _arrheniusVFPFDate; }
            set { this._arrheniusVFPFDate = value; }
        }
        public string Location
        {
            get { return _location; }
            set { this._location = value; }
        }
        public double LiquidTemp
        {
            get { return _liquidTemp; }
            set { this._liquidTemp = value; }
        }
        public double kV
        {
            get { return _kV; }
            set { this._kV = value; }
        }
        public string Circuit
        {
            get { return _circuit; }
            set { this._circuit = value; }
        }
        public double mA
        {
            get { return _mA; }
            set { this._mA = value; }
        }
        public double Watts
        {
            get { return _watts; }
            set { this._watts = value; }
        }
        public double Cap
        {
            get { return _cap; }
            set { this._cap = value; }
        }
        public double PF
        {
            get { return _pf; }
            set { this._pf = value; }
        }
        public double TCF
        {
            get { return _tcf; }
            set { this._tcf = value; }
        }
        public double PFTCF
        {
            get { return _pftcf; }
            set { this._pftcf = value; }
        }
        public HCIWCData IWC
        {
            get { return _iwc; }
            set { this._iwc = value; }
        }

        public InsulatingFluidResult()
        {
            this.Rating = String.Empty;
            this.RatedBy = String.Empty;
            this.Location = String.Empty;
            // Starting with an empty HCIWCData means IWC is non-null even when the XML has no
            // iwc-data element.
            this.IWC = new HCIWCData();
        }
        
    }
    /// <summary>
    /// Data holder filled by ParseOilQualityData. Its two strings start empty, and its numbers
    /// start at 0.
    /// </summary>
    public class OilQualityResult
    {
        protected string _color;
        protected string _description;
        protected double _spGravity;
        protected double _astmD1816;
        protected double _astmD877;
        protected double _percent25;
        protected double _percent100;
        protected double _waterContent;
        protected double _neutralNum;
        protected double _ift;

        public string Color
        {
            get { return _color; }
            set { this._color = value; }
        }
        public string Description
        {
            get { return _description; }
            set { this._description = value; }
        }
        public double SPGravity
        {
            get { return _spGravity; }
            set { this._spGravity = value; }
        }
        public double ASTMD1816
        {
            get { return _astmD1816; }
            set { this._astmD1816 = value; }
        }
        public double ASTMD877
        {
            get { return _astmD877; }
            set { this._astmD877 = value; }
        }
        public double Percent25
        {
            get { return _percent25; }
            set { this._percent25 = value; }
        }
        public double Percent100
        {
            get { return _percent100; }
            set { this._percent100 = value; }
        }
        public double WaterContent
        {
            get { return _waterContent; }
            set { this._waterContent = value; }
        }
        public double NeutralNum
        {
            get { return _neutralNum; }
            set { this._neutralNum = value; }
        }
        public double IFT
        {
            get { return _ift; }
            set { this._ift = value; }
        }
        public OilQualityResult()
        {
            this.Color = String.Empty;
            this.Description = String.Empty;
        }
    }
    /// <summary>
    /// Data holder filled by ParseDissolvedGas. Every gas value is a double that defaults to 0 when
    /// its attribute is missing.
    /// </summary>
    public class DissolvedGas
    {
        protected string _description;
        protected double _topOilTemp;
        protected double _h2;
        protected double _o2;
        protected double _n2;
        protected double _ch4;
        protected double _co;
        protected double _c2h6;
        protected double _co2;
        protected double _c2h4;
        protected double _c2h2;
        protected double _totalGas;
        protected double _combinedGas;
        protected double _tcgPercent;

        public string Description
        {
            get { return _description; }
            set { this._description = value; }
        }
        public double TopOilTemp
        {
            get { return _topOilTemp; }
            set { this._topOilTemp = value; }
        }
        public double H2
        {
            get { return _h2; }
            set { this._h2 = value; }
        }
        public double O2
        {
            get { return _o2; }
            set { this._o2 = value; }
        }
        public double N2
        {
            get { return _n2; }
            set { this._n2 = value; }
        }
        public double CH4
        {
            get { return _ch4; }
            set { this._ch4 = value; }
        }
        public double CO
        {
            get { return _co; }
            set { this._co = value; }
        }
        public double C2H6
        {
            get { return _c2h6; }
            set { this._c2h6 = value; }
        }
        public double CO2
        {
            get { return _co2; }
            set { this._co2 = value; }
        }
        public double C2H4
        {
            get { return _c2h4; }
            set { this._c2h4 = value; }
        }
        public double C2H2
        {
            get { return _c2h2; }
            set { this._c2h2 = value; }
        }
        public double TotalGas
        {
            get { return _totalGas; }
            set { this._totalGas = value; }
        }
        public double CombinedGas
        {
            get { return _combinedGas; }
            set { this._combinedGas = value; }
        }
        public double TcgPercent
        {
            get { return _tcgPercent; }
            set { this._tcgPercent = value; }
        }

        /// <summary>
        /// Only Description needs initialising. Every other member is a double that already
        /// defaults to 0.
        /// </summary>
        public DissolvedGas()
        {
            this.Description = String.Empty;
        }
    }
}

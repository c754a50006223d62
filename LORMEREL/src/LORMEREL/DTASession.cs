/*
 * Builds an in-memory record of one test session from an XML session node and exposes it for later
 * use and text dumps. The constructor creates every sub-object and list up front, so the parse
 * methods only fill objects and append to lists. ParseSessionValue does a light read of the date
 * and identity. ParseTwoWindingSession and ParseThreeWindingSession instead choose an apparatus
 * child element from the nameplate's ApparatusType and hand its sub-nodes to each test class's own
 * parser. ImportNameplateData then copies arrester nameplate fields onto already parsed arrester
 * results, and GetDataAsString flattens part of the collected data into one string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using SOLNOREX;

namespace LORMEREL
{
    /// <summary>
    /// Holds the state that all parse and import methods share: scalar identity fields, single test
    /// objects filled in place, and lists that each parse call appends to. Nothing here clears the
    /// lists, so parsing twice into one instance adds every entry again.
    /// </summary>
    public class DTASession
    {
        /// <summary>
        /// Session creation time converted to local time. It stays null when the XML attribute is
        /// missing or empty.
        /// </summary>
        private DateTime? _date;
        public DateTime? Date { get => _date; set => _date = value; }

        /// <summary>
        /// Exact text of the session-created-date-utc attribute, or an empty string when the
        /// attribute is absent. It is kept alongside the converted Date.
        /// </summary>
        private string _rawUTCDate;
        public string RawUTCDate { get => _rawUTCDate; set => _rawUTCDate = value; }

        /// <summary>
        /// Model and SerialNum are copied from Admin after Admin has parsed the apparatus node.
        /// They stay empty strings if no apparatus node is found.
        /// </summary>
        private string _model;
        public string Model { get => _model; set => _model = value; }

        private string _serialNum;
        public string SerialNum { get => _serialNum; set => _serialNum = value; }

        /// <summary>
        /// AssetID and NameplateSerialNum are only initialised to empty strings by the code here;
        /// no parse method in this class assigns them.
        /// </summary>
        private string _assetID;
        public string AssetID { get => _assetID; set => _assetID = value; }

        private string _nameplateSerialNum;
        public string NameplateSerialNum { get => _nameplateSerialNum; set => _nameplateSerialNum = value; }

        /// <summary>
        /// Admin is parsed from the apparatus element itself and is the source of Model and
        /// SerialNum.
        /// </summary>
        private AdminData _admin;
        public AdminData Admin { get => _admin; set => _admin = value; }

        private HistoryData _history;
        public HistoryData History { get => _history; set => _history = value; }

        private OverallTest _overall;
        public OverallTest Overall { get => _overall; set => _overall = value; }

        private List<BushingTest> _bushingTests;
        public List<BushingTest> BushingTests { get => _bushingTests; set => _bushingTests = value; }

        /// <summary>
        /// Bushings must be filled before BushingTests and HotCollarTests are parsed, because those
        /// tests resolve their designations against this list.
        /// </summary>
        private List<Bushing> _bushings;
        public List<Bushing> Bushings { get => _bushings; set => _bushings = value; }

        private List<HotCollarTest> _hotCollarTests;
        public List<HotCollarTest> HotCollarTests { get => _hotCollarTests; set => _hotCollarTests = value; }

        private ArresterTest _arrester;
        public ArresterTest Arrester { get => _arrester; set => _arrester = value; }

        private List<ExcitationTest> _excitationTests;
        public List<ExcitationTest> ExcitationTests { get => _excitationTests; set => _excitationTests = value; }

        private List<DobleTTRTest> _dobleTTRTests;
        public List<DobleTTRTest> DobleTTRTests { get => _dobleTTRTests; set => _dobleTTRTests = value; }

        /// <summary>
        /// WindingResistance is one object rather than a list. The detail node and each per-winding
        /// node are all parsed into this same instance.
        /// </summary>
        private WindingResistanceTest _windingResistance;
        public WindingResistanceTest WindingResistance { get => _windingResistance; set => _windingResistance = value; }

        private List<DemagnetizationTest> _demagnetizationTests;
        public List<DemagnetizationTest> DemagnetizationTests { get => _demagnetizationTests; set => _demagnetizationTests = value; }

        private List<LeakageTest> _leakageTests;
        public List<LeakageTest> LeakageTests { get => _leakageTests; set => _leakageTests = value; }

        private List<LVTTRTest> _lvTTRTests;
        public List<LVTTRTest> LVTTRTests { get => _lvTTRTests; set => _lvTTRTests = value; }

        private List<OLTCDRMTest> _oltcDRMTests;
        public List<OLTCDRMTest> OLTCDRMTests { get => _oltcDRMTests; set => _oltcDRMTests = value; }

        /// <summary>
        /// Each two- or three-winding parse that finds its apparatus element adds exactly one
        /// InsulatingFluidTest here, even when none of the fluid sub-nodes exist.
        /// </summary>
        public List<InsulatingFluidTest> _insulatingFluidTests;
        public List<InsulatingFluidTest> InsulatingFluidTests { get => _insulatingFluidTests; set => _insulatingFluidTests = value; }



        /// <summary>
        /// Creates empty strings and empty sub-objects so every parse method can call into Admin,
        /// Overall, Arrester and WindingResistance and add to the lists without null checks. Date
        /// is left null until a non-empty date attribute is parsed.
        /// </summary>
        public DTASession()
        {
            this.RawUTCDate = "";

            this.Model = "";
            this.SerialNum = "";
            this.AssetID = "";
            this.NameplateSerialNum = "";

            this.Admin = new AdminData();
            this.History = new HistoryData();
            this.Overall = new OverallTest();
            this.Bushings = new List<Bushing>();
            this.BushingTests = new List<BushingTest>();
            this.HotCollarTests = new List<HotCollarTest>();
            this.Arrester = new ArresterTest();

            this.ExcitationTests = new List<ExcitationTest>();
            this.DobleTTRTests = new List<DobleTTRTest>();
            this.WindingResistance = new WindingResistanceTest();
            this.DemagnetizationTests = new List<DemagnetizationTest>();

            this.LeakageTests = new List<LeakageTest>();
            this.LVTTRTests = new List<LVTTRTest>();
            this.OLTCDRMTests = new List<OLTCDRMTest>();
            this.InsulatingFluidTests = new List<InsulatingFluidTest>();
        }



        /// <summary>
        /// Reads only the session date and, from a two-winding-transformer child, the admin data
        /// with Model and SerialNum; no test lists are filled. Other apparatus element names are
        /// not looked for here, so for them only the date fields change.
        /// </summary>
        public void ParseSessionValue(XmlNode node)
        {
            // The null-conditional and the fallback turn a missing attribute into an empty string,
            // which the next check skips.
            string dt = node.Attributes.GetNamedItem("session-created-date-utc")?.Value ?? "";
            if (dt != "")
            {
                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // text it cannot read. In that case Date keeps its prior value and RawUTCDate is
                // not updated, because the exception leaves before that assignment.
                Date = Convert.ToDateTime(dt);
                // A string without a zone parses to Unspecified kind, which ToLocalTime treats as
                // UTC and shifts. A string ending in Z or carrying an offset is already converted
                // to local by the parse, so this step then leaves it unchanged.
                Date = Date?.ToLocalTime();
            }
            // Stored even when empty, so RawUTCDate always reflects the most recent successful
            // call.
            RawUTCDate = dt;

            // Two Winding Transformer test data
            XmlNode xNode = node.SelectSingleNode("two-winding-transformer");
            // When the child is missing, Admin, Model and SerialNum keep whatever they held
            // before.
            if (xNode != null)
            {
                Admin.ParseFromNode(xNode);
                Model = Admin.Model;
                SerialNum = Admin.SerialNumber;
            }
        }



        /// <summary>
        /// Fills the whole session from an XML node: first the date, then the apparatus child
        /// chosen by nameplate.ApparatusType, then every test family found under that child. Step
        /// order matters where tests read earlier results, as bushing and hot-collar tests read the
        /// Bushings list. If the chosen child is absent, only the date fields change.
        /// </summary>
        public void ParseTwoWindingSession(XmlNode node, TwoWindingNameplate nameplate)
        {
            string dateTimeString = node.Attributes.GetNamedItem("session-created-date-utc")?.Value ?? "";
            if (dateTimeString != "")
            {
                this.Date = Convert.ToDateTime(dateTimeString);
                this.Date = this.Date?.ToLocalTime();
            }
            RawUTCDate = dateTimeString;

            string appType = nameplate.ApparatusType;
            // Starts from the two-winding-transformer element, so an ApparatusType that matches
            // none of the branches below still reads that element if it exists.
            XmlNode xNode = node.SelectSingleNode("two-winding-transformer");

            // Comparisons are exact and case-sensitive, so a value such as "twowindingtransformer"
            // matches no branch and keeps the default element.
            if (appType == "TwoWindingTransformer")
            {
                xNode = node.SelectSingleNode("two-winding-transformer");
            }
            else if (appType == "AutotransformerWithoutTertiary")
            {
                xNode = node.SelectSingleNode("autotransformer-without-tertiary");
            }
            else if (appType == "DryTypeTransformer")
            {
                xNode = node.SelectSingleNode("drytype-transformer");
            }
            else if (appType == "VoltageRegulator")
            {
                xNode = node.SelectSingleNode("voltage-regulator");
            }
            else if (appType == "OilBreaker" || appType == "OilCircuitBreaker")
            {
                // Both OilBreaker and OilCircuitBreaker map to the same oil-breaker element.
                xNode = node.SelectSingleNode("oil-breaker");
            }
            else if (appType == "SF6DeadTankBreaker")
            {
                xNode = node.SelectSingleNode("sf6-breaker");
            }
            else if (appType == "AirBlastBreaker")
            {
                xNode = node.SelectSingleNode("airblast-breaker");
            }

            // Parse the Item Data
            if (xNode != null)
            {
                // Admin is parsed first so that Model and SerialNum can be copied from it
                // immediately.
                Admin.ParseFromNode(xNode);
                this.Model = Admin.Model;
                this.SerialNum = Admin.SerialNumber;

                // Parse Bushing Designations
                foreach (XmlNode tnode in xNode.SelectNodes("bushing-designations/bushing"))
                {
                    // Every bushing element under bushing-designations becomes one Bushing, in
                    // document order.
                    Bushing b = new Bushing();
                    b.ParseFromNode(tnode);
                    Bushings.Add(b);
                }

                // Parse Bushing Tests
                foreach (XmlNode tnode in xNode.SelectNodes("m7-bushing-test-set/m7-bushing-test"))
                {
                    BushingTest bt = new BushingTest();
                    bt.ParseFromNode(tnode);
                    // Relies on Bushings already holding all designations from the loop above.
                    // Moving this loop earlier would give each test an empty list to match
                    // against.
                    bt.ParseDesignation(this.Bushings);
                    BushingTests.Add(bt);
                }

                // Overall tests
                XmlNode overallNode = xNode.SelectSingleNode("drytype-tipup-test-set");
                // A dry-type tip-up set takes precedence, and overall-test-set is read only when
                // no tip-up set exists. If neither exists, overallNode is null and is still passed
                // on.
                if (overallNode == null)
                {
                    overallNode = xNode.SelectSingleNode("overall-test-set");
                }
                // The overall-vfpf-test-set node is looked up separately and may be null
                // independently of overallNode.
                XmlNode widebandNode = xNode.SelectSingleNode("overall-vfpf-test-set");
                Overall.ParseFromNode(overallNode, widebandNode);

                // Surge Arrester tests
                XmlNode arresterNode = xNode.SelectSingleNode("surge-arrester-test-set");
                // Called even when arresterNode is null. The arresters designation node is applied
                // afterwards, as a second step on the same Arrester object.
                Arrester.ParseFromNode(arresterNode);
                XmlNode arrestorDesNode = xNode.SelectSingleNode("arresters");
                Arrester.ParseDesignation(arrestorDesNode);



                // Parse Excitation Tests
                foreach (XmlNode tnode in xNode.SelectNodes("exciting-current-test-set"))
                {
                    ExcitationTest et = new ExcitationTest();
                    et.ParseFromNode(tnode);

                    // Get connection data
                    XmlNode connNode = xNode.SelectSingleNode("exciting-current-connections");
                    // The connection node is looked up from the apparatus element, not from the
                    // test set, so every excitation test in this loop receives the same connection
                    // node.
                    et.ParseConnectionData(connNode);

                    ExcitationTests.Add(et);
                }

                // Parse Hot-Collar tests
                foreach (XmlNode tnode in xNode.SelectNodes("hot-collar-test-set"))
                {
                    HotCollarTest hct = new HotCollarTest();
                    hct.ParseFromNode(tnode);
                    // Like bushing tests, hot-collar tests match designations against the Bushings
                    // list built earlier.
                    hct.ParseDesignation(this.Bushings);
                    HotCollarTests.Add(hct);
                }

                // Parse Doble TTR Tests
                foreach (XmlNode tnode in xNode.SelectNodes("doble-ratio-test-set"))
                {
                    DobleTTRTest dttr = new DobleTTRTest();
                    dttr.ParseFromNode(tnode);
                    if (dttr != null)
                    {
                        DobleTTRTests.Add(dttr);
                    }
                }

                // Parse Winding Resistance
                XmlNode wResNode = xNode.SelectSingleNode("winding-resistance-winding-detail");
                // The detail node is parsed before the per-winding result nodes. Each block is
                // skipped when its node is absent.
                if (wResNode != null)
                {
                    WindingResistance.ParseFromNode(wResNode);
                }

                XmlNode wres1Node = xNode.SelectSingleNode("m7winding-resistance-tests-winding-1");
                if (wres1Node != null)
                {
                    // The second argument is the winding number: 1 here and 2 below, matching the
                    // digit at the end of the element name.
                    WindingResistance.ParseResistance(wres1Node, 1);
                }
                XmlNode wres2Node = xNode.SelectSingleNode("m7winding-resistance-tests-winding-2");
                if (wres2Node != null)
                {
                    WindingResistance.ParseResistance(wres2Node, 2);
                }

                // Parse Demagnetization
                foreach (XmlNode tnode in xNode.SelectNodes("demagnetization-test-set"))
                {
                    DemagnetizationTest dmt = new DemagnetizationTest();
                    dmt.ParseFromNode(tnode);
                    DemagnetizationTests.Add(dmt);
                }

                // Parse Leakage tests (LO & HI)
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-per-phase-hi-test-set/leakage-reactance-per-phase-hi_test"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    // A leakage test is kept only when parsing produced at least one result, so
                    // empty test elements leave no entry.
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-per-phase-lo-test-set/leakage-reactance-per-phase-lo_test"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-single-phase-test-set/leakage-reactance-single-phase-test"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-3phase-test-set/leakage-reactance-3phase-test"))
                {
                    LeakageTest lt = new LeakageTest();
                    // Three-phase elements use ParseFromNode3Phase, while the per-phase and
                    // single-phase sets above use ParseFromNode. All four families go into the one
                    // LeakageTests list in this order: hi, lo, single-phase, three-phase.
                    lt.ParseFromNode3Phase(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }

                // Parse LV TTR
                foreach (XmlNode tnode in xNode.SelectNodes("lvttratio-test-set"))
                {
                    // Each lvttratio-test-set element becomes one LVTTRTest, added without any
                    // emptiness check.
                    LVTTRTest lvTTRTest = new LVTTRTest();
                    lvTTRTest.ParseFromNode(tnode);
                    LVTTRTests.Add(lvTTRTest);
                }

                // Parse OLTC DRM
                foreach (XmlNode tnode in xNode.SelectNodes("oltc-drm-test-set"))
                {
                    OLTCDRMTest  oltcDRMTest = new OLTCDRMTest();
                    oltcDRMTest.ParseFromNode(tnode);
                    // As with excitation, the connection node comes from the apparatus element and
                    // is the same for each OLTC DRM test set.
                    XmlNode connNode = xNode.SelectSingleNode("oltc-drm-connections");
                    oltcDRMTest.ParseConnNode(connNode);
                    OLTCDRMTests.Add(oltcDRMTest);
                }

                // Parse dielectric and temp
                InsulatingFluidTest insulatingFluidTest = new InsulatingFluidTest();
                // The same InsulatingFluidTest is parsed from the apparatus element first and then
                // from each fluid sub-node that exists, in this order: insulatingfluid-test-set,
                // insulating-fluid-oil-quality-set, dissolved-gas.
                insulatingFluidTest.ParseFromNode(xNode);

                XmlNode fluidNode = xNode.SelectSingleNode("insulatingfluid-test-set");
                if (fluidNode != null)
                {
                    insulatingFluidTest.ParseFromNode(fluidNode);
                }
                XmlNode insulatingNode = xNode.SelectSingleNode("insulating-fluid-oil-quality-set");
                if (insulatingNode != null)
                {
                    insulatingFluidTest.ParseFromNode(insulatingNode);
                }
                XmlNode dissolvedNode = xNode.SelectSingleNode("dissolved-gas");
                if (dissolvedNode != null)
                {
                    insulatingFluidTest.ParseFromNode(dissolvedNode);
                }

                // Added after all sub-nodes are read, whether or not any of them were found.
                InsulatingFluidTests.Add(insulatingFluidTest);
            }
        }



        /// <summary>
        /// Follows the same flow as ParseTwoWindingSession for three-winding apparatus, adding a
        /// third winding resistance node and HT and LT variants of the ratio and leakage sets. Only
        /// three ApparatusType values are matched; any other value falls back to the
        /// three-winding-transformer element.
        /// </summary>
        public void ParseThreeWindingSession(XmlNode node, ThreeWindingNameplate nameplate)
        {
            string dateTimeString = node.Attributes.GetNamedItem("session-created-date-utc")?.Value ?? "";
            if (dateTimeString != "")
            {
                this.Date = Convert.ToDateTime(dateTimeString);
                this.Date = this.Date?.ToLocalTime();
            }
            RawUTCDate = dateTimeString;

            string appType = nameplate.ApparatusType;
            // Default element used when ApparatusType matches none of the branches below.
            XmlNode xNode = node.SelectSingleNode("three-winding-transformer");

            if (appType == "ThreeWindingTransformer")
            {
                xNode = node.SelectSingleNode("three-winding-transformer");
            }
            else if (appType == "AutotransformerWithTertiary")
            {
                xNode = node.SelectSingleNode("autotransformer-with-tertiary");
            }
            else if (appType == "DryTypeTransformer")
            {
                // DryTypeTransformer maps to drytype-transformer here, just as in the two-winding
                // method.
                xNode = node.SelectSingleNode("drytype-transformer");
            }

            // Parse the Item Data
            if (xNode != null)
            {
                Admin.ParseFromNode(xNode);
                this.Model = Admin.Model;
                this.SerialNum = Admin.SerialNumber;

                // Parse Bushing Designations
                foreach (XmlNode tnode in xNode.SelectNodes("bushing-designations/bushing"))
                {
                    Bushing b = new Bushing();
                    b.ParseFromNode(tnode);
                    Bushings.Add(b);
                }

                // Parse Bushing Tests
                foreach (XmlNode tnode in xNode.SelectNodes("m7-bushing-test-set/m7-bushing-test"))
                {
                    BushingTest bt = new BushingTest();
                    bt.ParseFromNode(tnode);
                    bt.ParseDesignation(this.Bushings);
                    BushingTests.Add(bt);
                }

                // Overall tests
                XmlNode overallNode = xNode.SelectSingleNode("drytype-tipup-test-set");
                if (overallNode == null)
                {
                    overallNode = xNode.SelectSingleNode("overall-test-set");
                }
                XmlNode widebandNode = xNode.SelectSingleNode("overall-vfpf-test-set");
                Overall.ParseFromNode(overallNode, widebandNode);

                // Surge Arrester tests
                XmlNode arresterNode = xNode.SelectSingleNode("surge-arrester-test-set");
                Arrester.ParseFromNode(arresterNode);
                XmlNode arrestorDesNode = xNode.SelectSingleNode("arresters");
                Arrester.ParseDesignation(arrestorDesNode);

                // Parse Excitation Tests
                foreach (XmlNode tnode in xNode.SelectNodes("exciting-current-test-set"))
                {
                    ExcitationTest et = new ExcitationTest();
                    et.ParseFromNode(tnode);
                    
                    // Get connection data
                    XmlNode connNode = xNode.SelectSingleNode("exciting-current-connections");
                    et.ParseConnectionData(connNode);

                    ExcitationTests.Add(et);
                }

                // Parse Hot-Collar tests
                foreach (XmlNode tnode in xNode.SelectNodes("hot-collar-test-set"))
                {
                    HotCollarTest hct = new HotCollarTest();
                    hct.ParseFromNode(tnode);
                    hct.ParseDesignation(this.Bushings);
                    HotCollarTests.Add(hct);
                }

                // Parse Doble TTR Tests
                foreach (XmlNode tnode in xNode.SelectNodes("doble-ratio-test-set"))
                {
                    DobleTTRTest dttr = new DobleTTRTest();
                    dttr.ParseFromNode(tnode);
                    if (dttr != null)
                    {
                        DobleTTRTests.Add(dttr);
                    }
                }
                // The HT and LT ratio sets are appended to the same DobleTTRTests list after the
                // base set. The list order is therefore base, HT, LT, and entries are not
                // separated by source here.
                foreach (XmlNode tnode in xNode.SelectNodes("doble-ratio-test-setHT"))
                {
                    DobleTTRTest dttr = new DobleTTRTest();
                    dttr.ParseFromNode(tnode);
                    if (dttr != null)
                    {
                        DobleTTRTests.Add(dttr);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("doble-ratio-test-setLT"))
                {
                    DobleTTRTest dttr = new DobleTTRTest();
                    dttr.ParseFromNode(tnode);
                    if (dttr != null)
                    {
                        DobleTTRTests.Add(dttr);
                    }
                }

                // Parse Winding Resistance
                XmlNode wResNode = xNode.SelectSingleNode("winding-resistance-winding-detail");
                if (wResNode != null)
                {
                    WindingResistance.ParseFromNode(wResNode);
                }

                XmlNode wres1Node = xNode.SelectSingleNode("m7winding-resistance-tests-winding-1");
                if (wres1Node != null)
                {
                    WindingResistance.ParseResistance(wres1Node, 1);
                }
                XmlNode wres2Node = xNode.SelectSingleNode("m7winding-resistance-tests-winding-2");
                if (wres2Node != null)
                {
                    WindingResistance.ParseResistance(wres2Node, 2);
                }
                // A third winding node is read only in this method, with winding number 3.
                XmlNode wres3Node = xNode.SelectSingleNode("m7winding-resistance-tests-winding-3");
                if (wres3Node != null)
                {
                    WindingResistance.ParseResistance(wres3Node, 3);
                }

                // Parse Demagnetization
                foreach (XmlNode tnode in xNode.SelectNodes("demagnetization-test-set"))
                {
                    DemagnetizationTest dmt = new DemagnetizationTest();
                    dmt.ParseFromNode(tnode);
                    DemagnetizationTests.Add(dmt);
                }


                // Parse Leakage tests (LO, HO & LT)
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-per-phase-hi-test-set/leakage-reactance-per-phase-hi_test"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-per-phase-lo-test-set/leakage-reactance-per-phase-lo_test"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-single-phase-test-set/leakage-reactance-single-phase-test"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-3phase-test-set/leakage-reactance-3phase-test"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode3Phase(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                // The HT and LT leakage sets repeat the four base families with suffixed element
                // names. All twelve loops add to the one LeakageTests list, and only tests with
                // results are kept.
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-per-phase-hi-test-setHT/leakage-reactance-per-phase-hi_testHT"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-per-phase-lo-test-setHT/leakage-reactance-per-phase-lo_testHT"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-single-phase-test-setHT/leakage-reactance-single-phase-testHT"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-3phase-test-setHT/leakage-reactance-3phase-testHT"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode3Phase(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-per-phase-hi-test-setLT/leakage-reactance-per-phase-hi_testLT"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-per-phase-lo-test-setLT/leakage-reactance-per-phase-lo_testLT"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-single-phase-test-setLT/leakage-reactance-single-phase-testLT"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }
                foreach (XmlNode tnode in xNode.SelectNodes("leakage-reactance-3phase-test-setLT/leakage-reactance-3phase-testLT"))
                {
                    LeakageTest lt = new LeakageTest();
                    lt.ParseFromNode3Phase(tnode);
                    if (lt.LeakageTestResults.Count > 0)
                    {
                        LeakageTests.Add(lt);
                    }
                }

                // Parse LV TTR
                foreach (XmlNode tnode in xNode.SelectNodes("lvttratio-test-set"))
                {
                    LVTTRTest lvTTRTest = new LVTTRTest();
                    lvTTRTest.ParseFromNode(tnode);
                    LVTTRTests.Add(lvTTRTest);
                }

                // Parse OLTC DRM
                foreach (XmlNode tnode in xNode.SelectNodes("oltc-drm-test-set"))
                {
                    OLTCDRMTest oltcDRMTest = new OLTCDRMTest();
                    oltcDRMTest.ParseFromNode(tnode);
                    XmlNode connNode = xNode.SelectSingleNode("oltc-drm-connections");
                    oltcDRMTest.ParseConnNode(connNode);
                    OLTCDRMTests.Add(oltcDRMTest);
                }

                // Parse dielectric and temp
                InsulatingFluidTest insulatingFluidTest = new InsulatingFluidTest();
                // As in the two-winding method, exactly one InsulatingFluidTest is built from the
                // apparatus element and whichever fluid sub-nodes exist.
                insulatingFluidTest.ParseFromNode(xNode);

                XmlNode fluidNode = xNode.SelectSingleNode("insulatingfluid-test-set");
                if (fluidNode != null)
                {
                    insulatingFluidTest.ParseFromNode(fluidNode);
                }

                XmlNode insulatingNode = xNode.SelectSingleNode("insulating-fluid-oil-quality-set");
                if (insulatingNode != null)
                {
                    insulatingFluidTest.ParseFromNode(insulatingNode);
                }
                XmlNode dissolvedNode = xNode.SelectSingleNode("dissolved-gas");
                if (dissolvedNode != null)
                {
                    insulatingFluidTest.ParseFromNode(dissolvedNode);
                }

                // Added unconditionally once the apparatus element was found, so
                // InsulatingFluidTests grows by one per call.
                InsulatingFluidTests.Add(insulatingFluidTest);
            }
        }



        /// <summary>
        /// Copies data from a nameplate to its corresponding ASI test data.
        /// </summary>
        /// <param name="nameplate"></param>
        public void ImportNameplateData(TwoWindingTransformerNameplate nameplate)
        {
            // Add normally named Arresters
            foreach (ArresterTestResult atr in this.Arrester.ArresterTestResults)
            {
                // Pairs every parsed arrester result with every nameplate record, so the work
                // grows as results times records. A result with no matching ID is left unchanged.
                foreach (ArrestorNameplateRecord arrestor in nameplate.ArresterNameplates)
                {
                    // If several nameplate records share an ID, each match overwrites the fields,
                    // so the last matching record in the list wins.
                    if (atr.ID == arrestor.ID)
                    {
                        // An empty RatedKV leaves the result's existing RatedkV untouched instead
                        // of attempting a parse.
                        if (arrestor.RatedKV != "")
                        {
                            // Parsed with the invariant culture, so "12.5" reads as 12.5 whatever
                            // the machine's locale. Text that is not a number throws
                            // FormatException and stops the import partway, leaving earlier
                            // results already updated.
                            atr.RatedkV = Convert.ToDouble(arrestor.RatedKV, CultureInfo.InvariantCulture);
                        }
                        atr.Type = arrestor.Type;
                        atr.Manufacturer = arrestor.Manufacturer;
                        atr.OverallCatalog = arrestor.OverallCatalog;
                        atr.UnitCatalog = arrestor.UnitCatalog;
                        // StackOrder from the nameplate becomes the result's Order.
                        atr.Order = arrestor.StackOrder;
                    }
                }
            }
        }



        /// <summary>
        /// Copies data from a nameplate to its corresponding ASI test data.
        /// </summary>
        /// <param name="nameplate"></param>
        public void ImportNameplateData(ThreeWindingTransformerNameplate nameplate)
        {
            // Add normally named Arresters
            foreach (ArresterTestResult atr in this.Arrester.ArresterTestResults)
            {
                // Uses the same matching as the two-winding overload, driven by the three-winding
                // nameplate's arrester records.
                foreach (ArrestorNameplateRecord arrestor in nameplate.ArresterNameplates)
                {
                    if (atr.ID == arrestor.ID)
                    {
                        if (arrestor.RatedKV != "")
                        {
                            // Same invariant-culture parse, and the same empty-string skip, as in
                            // the two-winding overload.
                            atr.RatedkV = Convert.ToDouble(arrestor.RatedKV, CultureInfo.InvariantCulture);
                        }
                        atr.Type = arrestor.Type;
                        atr.Manufacturer = arrestor.Manufacturer;
                        atr.OverallCatalog = arrestor.OverallCatalog;
                        atr.UnitCatalog = arrestor.UnitCatalog;
                        atr.Order = arrestor.StackOrder;
                    }
                }
            }
        }



        /// <summary>
        /// Builds a plain text dump by concatenating each part's own text in a fixed order: admin,
        /// overall, bushing tests, hot-collar tests, arrester, excitation, ratio, winding
        /// resistance, demagnetization. The leakage, LV TTR, OLTC DRM, insulating fluid and
        /// Bushings lists are not written.
        /// </summary>
        public string GetDataAsString()
        {
            string output = string.Empty;
            output += Admin.GetDataAsString();
            output += Overall.GetDataAsString();
            // Each list entry is preceded by a header with its zero-based index, a semicolon and a
            // newline. For example, two bushing tests give "Bushing 0;" and "Bushing 1;" header
            // lines.
            for (int i = 0; i < this.BushingTests.Count; i++)
            {
                output += "Bushing " + i.ToString() + ";\n";
                output += this.BushingTests[i].GetDataAsString();
            }
            for (int i = 0; i < this.HotCollarTests.Count; i++)
            {
                output += "Hot Collar " + i.ToString() + ";\n";
                output += this.HotCollarTests[i].GetDataAsString();
            }
            // Single objects such as Arrester and WindingResistance are written once, with no
            // header line.
            output += Arrester.GetDataAsString();
            for (int i = 0; i < this.ExcitationTests.Count; i++)
            {
                output += "Excitation " + i.ToString() + ";\n";
                output += this.ExcitationTests[i].GetDataAsString();
            }
            for (int i = 0; i < this.DobleTTRTests.Count; i++)
            {
                output += "Ratio " + i.ToString() + ";\n";
                output += this.DobleTTRTests[i].GetDataAsString();
            }
            output += WindingResistance.GetDataAsString();
            for (int i = 0; i < this.DemagnetizationTests.Count; i++)
            {
                output += "Demagnetization " + i.ToString() + ";\n";
                output += this.DemagnetizationTests[i].GetDataAsString();
            }

            // Returns an empty string only when every part returns empty text and all the written
            // lists are empty.
            return output;
        }

    }
}

/*
 * Holds the header details of a test record (tester, work order, dates, crew size, sheet numbers),
 * a list of AdminTestData entries and the ambient test conditions. Two separate loading paths fill
 * the same properties. ParseFromNode walks an XmlNode and passes attribute collections to
 * ParseAdminData, ParseTestData and ParseConditionData. ReadXml is called once per element while
 * an XmlReader sits on it. Both paths append to AdminTests, and ReadXml reads header fields only
 * while that list is still empty, so only the first admin-data element it meets supplies them.
 * GetDataAsString renders the collected values as "label, value;" lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace LORMEREL
{
    public class AdminData
    {
       private string _tester;
       private string _verified;
       private DateTime? _verificationDate;
       /// <summary>
       /// Neither parser assigns Reason, so it stays null unless set through the property.
       /// </summary>
       private ReasonEnum? _reason;
       private string _workOrder;
       private string _travelTime;
       private string _duration;
       /// <summary>
       /// Stays 0 unless a parser finds a crew-size value; the ReadXml path also rejects values
       /// that are not positive.
       /// </summary>
       private int _crewSize;
       private string _purchaseOrder;
       private string _bookNumber;
       private DateTime? _dateLastTested;
       private string _lastSheetNumber;
       /// <summary>
       /// The nullable dates stay null when their attribute is missing or, on the ReadXml path,
       /// cannot be parsed.
       /// </summary>
       private DateTime? _retestDate;
       private string _copies;
       private string _sheetNumber;
       private string _model;
       private string _serialNumber;       
       /// <summary>
       /// Created empty in the constructor; both parse paths append to it and never clear it, so
       /// parsing the same data twice leaves duplicate entries.
       /// </summary>
       private List<AdminTestData> _adminTests;

       /// <summary>
       /// Weather is filled only by ParseConditionData and is never initialised, so it starts null;
       /// the three doubles start at 0.
       /// </summary>
       private string _weather;
       private double _airTemp;
       private double _apparatusTemp;
       private double _humidity;

        public string Tester
        {
            get { return _tester; }
            set { _tester = value; }
        }

        public string Verified
        {
            get { return _verified; }
            set { _verified = value; }
        }

        public DateTime? VerificationDate
        {
            get { return _verificationDate; }
            set { _verificationDate = value; }
        }

        public ReasonEnum? Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        public string WorkOrder
        {
            get { return _workOrder; }
            set { _workOrder = value; }
        }

        public string TravelTime
        {
            get { return _travelTime; }
            set { _travelTime = value; }
        }

        public string Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        public int CrewSize
        {
            get { return _crewSize; }
            set { _crewSize = value; }
        }

        public string PurchaseOrder
        {
            get { return _purchaseOrder; }
            set { _purchaseOrder = value; }
        }

        public string BookNumber
        {
            get { return _bookNumber; }
            set { _bookNumber = value; }
        }

        public DateTime? DateLastTested
        {
            get { return _dateLastTested; }
            set { _dateLastTested = value; }
        }

        public string LastSheetNumber
        {
            get { return _lastSheetNumber; }
            set { _lastSheetNumber = value; }
        }

        public DateTime? RetestDate
        {
            get { return _retestDate; }
            set { _retestDate = value; }
        }

        public string Copies
        {
            get { return _copies; }
            set { _copies = value; }
        }

        public string SheetNumber
        {
            get { return _sheetNumber; }
            set { _sheetNumber = value; }
        }

        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public List<AdminTestData> AdminTests
        {
            get { return _adminTests; }
            set { _adminTests = value; }
        }

        public string Weather
        {
            get { return _weather; }
            set { _weather = value; }
        }

        public double AirTemp
        {
            get { return _airTemp; }
            set { _airTemp = value; }
        }

        public double ApparatusTemp
        {
            get { return _apparatusTemp; }
            set { _apparatusTemp = value; }
        }

        public double Humidity
        {
            get { return _humidity; }
            set { _humidity = value; }
        }

        /// <summary>
        /// Strings start empty rather than null. Reason, CrewSize, Weather and the condition values
        /// keep their type defaults (null, 0, null, 0).
        /// </summary>
        public AdminData()
        {
            _tester = string.Empty;
            _verified = string.Empty;
            _verificationDate = null;
            _workOrder = string.Empty;
            _travelTime = string.Empty;
            _duration = string.Empty;
            _purchaseOrder = string.Empty;
            _bookNumber = string.Empty;
            _dateLastTested = null;
            _lastSheetNumber = string.Empty;
            _retestDate = null;
            _copies = string.Empty;
            _sheetNumber = string.Empty;
            _model = string.Empty;
            _serialNumber = string.Empty;
            _adminTests = new List<AdminTestData>();
        }

        /// <summary>
        ///  Parses the Admin Data from an XMLNode
        /// </summary>
        /// <param name="node"></param>
        public void ParseFromNode(XmlNode node)
        {
            // A null node leaves the object unchanged; each of the three child sections is
            // optional and is skipped when absent.
            if (node != null)
            {
                //Get Admin Data
                XmlNode adminDataNode = node.SelectSingleNode("admin-data");

                if (adminDataNode != null)
                {
                    ParseAdminData(adminDataNode.Attributes);               
                }

                //Get Admin Test Data
                XmlNode testAdminDataNode = node.SelectSingleNode("test-admin-data");

                if (testAdminDataNode != null)
                {
                    // Only admin-data elements directly under test-admin-data are selected; each
                    // one appends one entry, and an empty section appends none.
                    XmlNodeList nodeList = testAdminDataNode.SelectNodes("admin-data");
                    foreach (XmlNode testNode in nodeList)
                    {
                        
                        ParseTestData(testNode.Attributes);
                    }
                }

                //Get Test Condition Data
                XmlNode testConditionNode = node.SelectSingleNode("test-conditions");

                if (testConditionNode != null)
                {
                    ParseConditionData(testConditionNode.Attributes);                  
                }
            }
        }

        /// <summary>
        /// attrCollection must not be null. Every call overwrites all string properties, so a
        /// missing attribute replaces an earlier value with "".
        /// </summary>
        public void ParseAdminData(XmlAttributeCollection attrCollection)
        {
            Tester = attrCollection.GetNamedItem("tested-by")?.Value ?? "";
            Verified = attrCollection.GetNamedItem("")?.Value ?? "";

            string datestr = attrCollection.GetNamedItem("check-date-utc")?.Value ?? "";
            // Convert.ToDateTime parses with the current culture and throws FormatException on
            // text it cannot read; an absent attribute leaves the previous date in place.
            if (datestr != "")
                VerificationDate = Convert.ToDateTime(datestr);

            WorkOrder = attrCollection.GetNamedItem("wo")?.Value ?? "";
            TravelTime = attrCollection.GetNamedItem("travel-time")?.Value ?? "";
            Duration = attrCollection.GetNamedItem("duration")?.Value ?? "";

            string crewSizestr = attrCollection.GetNamedItem("crew-size")?.Value ?? "";
            // Text such as "3a" throws FormatException; an empty or absent value keeps the earlier
            // CrewSize.
            if (crewSizestr != "")
                CrewSize = Convert.ToInt32(crewSizestr);

            PurchaseOrder = attrCollection.GetNamedItem("po-num")?.Value ?? "";
            BookNumber = attrCollection.GetNamedItem("insurance-book")?.Value ?? "";

            datestr = attrCollection.GetNamedItem("last-date-utc")?.Value ?? "";

            if (datestr != "")
                DateLastTested = Convert.ToDateTime(datestr);

            LastSheetNumber = attrCollection.GetNamedItem("last-sheet")?.Value ?? "";

            datestr = attrCollection.GetNamedItem("retest-date-utc")?.Value ?? "";

            if (datestr != "")
                RetestDate = Convert.ToDateTime(datestr);

            Copies = attrCollection.GetNamedItem("copies")?.Value ?? "";

            SheetNumber = attrCollection.GetNamedItem("sheet-num")?.Value ?? "";

            // Model and SerialNumber are read from bottom-sn and top_sn, the same attributes
            // ParseTestData stores as TestSetModel and TestSetNumber; ReadXml sets neither of
            // them.
            Model = attrCollection.GetNamedItem("bottom-sn")?.Value ?? "";

            SerialNumber = attrCollection.GetNamedItem("top_sn")?.Value ?? "";
        }

        /// <summary>
        /// Builds one AdminTestData from the attributes and appends it without checking for
        /// duplicates; unlike ReadXml, it adds the entry whatever the test-name value is, including
        /// a missing one.
        /// </summary>
        public void ParseTestData(XmlAttributeCollection attrCollection)
        {
            AdminTestData adminTestData = new AdminTestData();

            adminTestData.TestName = attrCollection.GetNamedItem("test-name")?.Value ?? "";
            adminTestData.TestSetModel = attrCollection.GetNamedItem("bottom-sn")?.Value ?? "";
            adminTestData.TestSetNumber = attrCollection.GetNamedItem("top_sn")?.Value ?? "";
           
            adminTestData.LineFrequency = attrCollection.GetNamedItem("LineFrequency")?.Value ?? "";
            adminTestData.FirmwareVersion = attrCollection.GetNamedItem("firmware-version")?.Value ?? "";

            string datestr = attrCollection.GetNamedItem("factory-calibration-date")?.Value ?? "";

            if (datestr != "")
                adminTestData.FactoryCalibrationDate = Convert.ToDateTime(datestr);

            datestr = attrCollection.GetNamedItem("factory-recalibration-date")?.Value ?? "";

            if (datestr != "")
                adminTestData.FactoryRecalibrationDate = Convert.ToDateTime(datestr);

            datestr = attrCollection.GetNamedItem("field-calibration-date")?.Value ?? "";

            if (datestr != "")
                adminTestData.FieldCalibrationDate = Convert.ToDateTime(datestr);

            adminTestData.DTAVersion = attrCollection.GetNamedItem("dta-version")?.Value ?? "";

            AdminTests.Add(adminTestData);
        }

        /// <summary>
        /// Weather becomes "" when absent. The doubles use the invariant culture, so "21.5" yields
        /// 21.5 whatever the machine's locale is; an absent value keeps the previous number.
        /// </summary>
        public void ParseConditionData(XmlAttributeCollection attrCollection)
        {
            Weather = attrCollection.GetNamedItem("weather")?.Value ?? "";

            string airtempstr = attrCollection.GetNamedItem("air-temp")?.Value ?? "";

            if (airtempstr != "")
                AirTemp = Convert.ToDouble(airtempstr, CultureInfo.InvariantCulture);

            string apptempstr = attrCollection.GetNamedItem("internal-temp")?.Value ?? "";

            if (apptempstr != "")
                ApparatusTemp = Convert.ToDouble(apptempstr, CultureInfo.InvariantCulture);

            string humiditystr = attrCollection.GetNamedItem("humidity")?.Value ?? "";

            if (humiditystr != "")
                Humidity = Convert.ToDouble(humiditystr, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The reader must be on an admin-data or test-conditions element, or this method will do nothing.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            //Get Admin Data
            if (reader.Name == "admin-data")
            {
                // Header fields are read only while AdminTests is empty. In a stream of admin-data
                // elements, the first one supplies them and later ones contribute only test
                // entries.
                if (AdminTests.Count() < 1)
                {
                    // XmlReader.GetAttribute returns null for a missing attribute, so this path
                    // can set string properties to null, whereas ParseAdminData sets them to "".
                    Tester = reader.GetAttribute("tested-by");
                    Verified = reader.GetAttribute("");

                    DateTime tempDateTime;
                    if (DateTime.TryParse(reader.GetAttribute("check-date-utc"), out tempDateTime))
                    {
                        // A TryParse failure leaves the property unchanged. A parsed date in year
                        // 1, such as DateTime.MinValue, is skipped as well.
                        if (tempDateTime.Year > 1)
                            VerificationDate = tempDateTime;
                    }

                    WorkOrder = reader.GetAttribute("wo");
                    TravelTime = reader.GetAttribute("travel-time");
                    Duration = reader.GetAttribute("duration");

                    int tempInt;
                    if (Int32.TryParse(reader.GetAttribute("crew-size"), out tempInt))
                    {
                        // Zero or negative values are ignored, for example "0" keeps whatever
                        // CrewSize already held.
                        if (tempInt > 0)
                            CrewSize = tempInt;
                    }

                    PurchaseOrder = reader.GetAttribute("po-num");
                    BookNumber = reader.GetAttribute("insurance-book");

                    if (DateTime.TryParse(reader.GetAttribute("last-date-utc"), out tempDateTime))
                    {
                        if (tempDateTime.Year > 1)
                            DateLastTested = tempDateTime;
                    }

                    LastSheetNumber = reader.GetAttribute("last-sheet");

                    if (DateTime.TryParse(reader.GetAttribute("retest-date-utc"), out tempDateTime))
                    {
                        if (tempDateTime.Year > 1)
                            RetestDate = tempDateTime;
                    }

                    Copies = reader.GetAttribute("copies");
                    SheetNumber = reader.GetAttribute("sheet-num");
                }
                
                //Test Data
                string testName = reader.GetAttribute("test-name");
                // An entry is added only when test-name exists and is not "Undefined". An element
                // that carries only header attributes therefore adds no test.
                if (testName != "Undefined" && testName != null)
                {
                    AdminTestData tempAdminTestData = new AdminTestData();

                    tempAdminTestData.TestName = testName;
                    tempAdminTestData.TestSetModel = reader.GetAttribute("bottom-sn");
                    tempAdminTestData.TestSetNumber = reader.GetAttribute("top_sn");
                    tempAdminTestData.LineFrequency = reader.GetAttribute("LineFrequency");
                    tempAdminTestData.FirmwareVersion = reader.GetAttribute("firmware-version");

                    DateTime tempDateTime;
                    if (DateTime.TryParse(reader.GetAttribute("factory-calibration-date"), out tempDateTime))
                    {
                        if (tempDateTime.Year > 1)
                            tempAdminTestData.FactoryCalibrationDate = tempDateTime;
                    }

                    if (DateTime.TryParse(reader.GetAttribute("factory-recalibration-date"), out tempDateTime))
                    {
                        if (tempDateTime.Year > 1)
                            tempAdminTestData.FactoryRecalibrationDate = tempDateTime;
                    }

                    if (DateTime.TryParse(reader.GetAttribute("field-calibration-date"), out tempDateTime))
                    {
                        if (tempDateTime.Year > 1)
                            tempAdminTestData.FieldCalibrationDate = tempDateTime;
                    }

                    tempAdminTestData.DTAVersion = reader.GetAttribute("dta-version");

                    // Every qualifying admin-data element adds a new entry, including the first
                    // one, which also supplied the header fields.
                    AdminTests.Add(tempAdminTestData);  
                }                
            }

            //Get Test Condition Data
            if (reader.Name == "test-conditions")
            {
                double testConditionsTemp;

                // Each value is accepted only if it parses with the invariant culture; Weather is
                // not read on this path.
                if (Double.TryParse(reader.GetAttribute("air-temp"), CultureInfo.InvariantCulture, out testConditionsTemp))
                {
                    // Values at or below -1000000000 are discarded, as are unparseable ones, so
                    // the previous reading stays. For example, -5 is stored and -1000000000 is
                    // not.
                    if (testConditionsTemp > -1000000000)
                        AirTemp = testConditionsTemp;
                }

                if (Double.TryParse(reader.GetAttribute("internal-temp"), CultureInfo.InvariantCulture, out testConditionsTemp))
                {
                    if (testConditionsTemp > -1000000000)
                        ApparatusTemp = testConditionsTemp;
                }

                if (Double.TryParse(reader.GetAttribute("humidity"), CultureInfo.InvariantCulture, out testConditionsTemp))
                {
                    if (testConditionsTemp > -1000000000)
                        Humidity = testConditionsTemp;
                }
            }
        }

        /// <summary>
        /// Returns the data as a string.
        /// </summary>
        /// <returns></returns>
        public string GetDataAsString()
        {
            // An unset nullable date prints as an empty string, giving "Verification Date, ;".
            // Reason, Model, SerialNumber and the test-condition values are not included.
            string returnString = "Admin Data\n";
            returnString += "Tester, " + this.Tester + ";\n";
            returnString += "Verified, " + this.Verified + ";\n";
            returnString += "Verification Date, " + this.VerificationDate.ToString() + ";\n";
            returnString += "Work Order, " + this.WorkOrder + ";\n";
            returnString += "Travel Time, " + this.TravelTime + ";\n";
            returnString += "Duration, " + this.Duration + ";\n";
            returnString += "Crew Size, " + this.CrewSize.ToString() + ";\n";
            returnString += "Purchase Order, " + this.PurchaseOrder + ";\n";
            returnString += "Book Number, " + this.BookNumber + ";\n";
            returnString += "Date Last Tested, " + this.DateLastTested.ToString() + ";\n";
            returnString += "Last Sheet Number, " + this.LastSheetNumber + ";\n";
            returnString += "Retest Date, " + this.RetestDate.ToString() + ";\n";
            returnString += "Copies, " + this.Copies + ";\n";
            returnString += "Sheet Number, " + this.SheetNumber + ";\n";

            // Entries are numbered from 0, and each "Admin Test n" heading is followed directly by
            // that entry's own lines.
            for (int x = 0; x < AdminTests.Count(); x++)
            {
                returnString += "Admin Test " + x.ToString() + "\n";
                returnString += AdminTests[x].GetDataAsString();
            }

            return returnString;
        }
    }
}

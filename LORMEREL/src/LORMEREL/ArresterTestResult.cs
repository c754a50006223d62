/*
 * Holds one surge-arrester measurement: the test date, where the arrester sits, the requested and
 * measured electrical values, rating and message text, identifiers, circuit descriptions and an
 * optional HCIWCData block. ArresterTest fills it from XML and later adds Phase and Position by
 * matching ID. GetDataAsString renders it as "label, value;" lines and appends the HCIWCData text
 * when that block is present.
 */
using System;

namespace LORMEREL
{
    public class ArresterTestResult
    {
        /// <summary>
        /// Stays null unless a date-tested-utc attribute is parsed.
        /// </summary>
        private DateTime? _date;
        /// <summary>
        /// Filled in by ArresterTest.ParseDesignation, not by ParseArresterData, and stays "" when
        /// no arrester element matches this result's ID.
        /// </summary>
        private string _phase;
        /// <summary>
        /// Location, Manufacturer, RatedkV, TestMode, OverallCatalog, UnitCatalog, Order and Type
        /// are not assigned by ArresterTest's parsers, so after parsing they keep their constructor
        /// or default values.
        /// </summary>
        private string _location;
        private string _position;
        private string _manufacturer;
        private string _serialNum;
        private double _ratedkV;
        private string _testMode;
        /// <summary>
        /// When ArresterTest parses a result, TestkV holds the requested-test-kV attribute and
        /// Voltage holds the test-kV attribute.
        /// </summary>
        private double _testkV;
        private double _voltage;
        private double _mA;
        private double _watts;
        /// <summary>
        /// Rating and Message come from the rating-expert-system and message-expert-system
        /// attributes and are "" when those attributes are absent.
        /// </summary>
        private string _rating;
        private string _message;
        private string _circuit;
        /// <summary>
        /// Key that ParseDesignation matches against arrester id attributes; it defaults to "".
        /// </summary>
        private string _id;
        private string _circuitDescr;
        private string _singleCircuitDescr;
        private string _dualCircuitDescr;
        private string _overallCatalog;
        private string _unitCatalog;
        private string _order;
        private string _type;
        /// <summary>
        /// Null unless the source element had an iwc-data child.
        /// </summary>
        private HCIWCData _hciwcData;

        public DateTime? Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string Phase
        {
            get { return _phase; }
            set { _phase = value; }
        }

        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public string Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        public string SerialNum
        {
            get { return _serialNum; }
            set { _serialNum = value; }
        }

        public double RatedkV
        {
            get { return _ratedkV; }
            set { _ratedkV = value; }
        }

        public string TestMode
        {
            get { return _testMode; }
            set { _testMode = value; }
        }

        public double TestkV
        {
            get { return _testkV; }
            set { _testkV = value; }
        }

        public double Voltage
        {
            get { return _voltage; }
            set { _voltage = value; }
        }

        public double mA
        {
            get { return _mA; }
            set { _mA = value; }
        }

        public double Watts
        {
            get { return _watts; }
            set { _watts = value; }
        }

        public string Rating
        {
            get { return _rating; }
            set { _rating = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string Circuit
        {
            get { return _circuit; }
            set { _circuit = value; }
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string CircuitDescr
        {
            get { return _circuitDescr; }
            set { _circuitDescr = value; }
        }

        public string SingleCircuitDescr
        {
            get { return _singleCircuitDescr; }
            set { _singleCircuitDescr = value; }
        }

        public string DualCircuitDescr
        {
            get { return _dualCircuitDescr; }
            set { _dualCircuitDescr = value; }
        }

        public string OverallCatalog
        {
            get { return _overallCatalog; }
            set { _overallCatalog = value; }
        }

        public string UnitCatalog
        {
            get { return _unitCatalog; }
            set { _unitCatalog = value; }
        }

        public string Order
        {
            get { return _order; }
            set { _order = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public HCIWCData HCIWCData
        {
            get { return _hciwcData; }
            set { _hciwcData = value; }
        }

        /// <summary>
        /// CircuitDescr, SingleCircuitDescr and DualCircuitDescr are not initialised and start
        /// null; the doubles start at 0 and Date starts null.
        /// </summary>
        public ArresterTestResult()
        {
            this.Phase = string.Empty;
            this.Position = string.Empty;
            this.Location = string.Empty;
            this.Manufacturer = string.Empty;
            this.SerialNum = string.Empty;
            this.TestMode = string.Empty;
            this.Rating = string.Empty;
            this.Message = string.Empty;
            this.Circuit = string.Empty;
            this.ID = string.Empty;
            this.OverallCatalog = string.Empty;
            this.UnitCatalog = string.Empty;
            this.Order = string.Empty;
            this.Type = string.Empty;
        }

        /// <summary>
        /// Returns the data as a string.
        /// </summary>
        /// <returns></returns>
        public string GetDataAsString()
        {
            // An unset Date prints as empty text, and null strings concatenate as empty text. The
            // doubles use the current culture, so 2.5 can print as "2,5" on a comma-decimal
            // locale. Location, OverallCatalog, UnitCatalog, Order and Type are not printed. When
            // HCIWCData is null, the ?. and ?? pair appends an empty string.
            string returnString = string.Empty +
                              "Date Tested, " + this.Date.ToString() + ";\n" +
                              "Phase, " + this.Phase + ";\n" +
                              "Position, " + this.Position + ";\n" +
                              "Manufacturer, " + this.Manufacturer + ";\n" +
                              "Serial Number, " + this.SerialNum + ";\n" +
                              "Rated kV, " + this.RatedkV.ToString() + ";\n" +
                              "Test Mode, " + this.TestMode + ";\n" +
                              "Test kV, " + this.TestkV.ToString() + ";\n" +
                              "Voltage, " + this.Voltage.ToString() + ";\n" +
                              "mA, " + this.mA.ToString() + ";\n" +
                              "Watts, " + this.Watts.ToString() + ";\n" +
                              "Rating, " + this.Rating + ";\n" +
                              "Message, " + this.Message + ";\n" +
                              "Test Circuit, " + this.Circuit + ";\n" +
                              "Id, " + this.ID + ";\n" +
                              "Circuit Description, " + this.CircuitDescr + ";\n" +
                              "Single Circuit Description, " + this.SingleCircuitDescr + ";\n" +
                              "Dual Circuit Description, " + this.DualCircuitDescr + ";\n" +
                              (this.HCIWCData?.GetDataAsString() ?? string.Empty);

            return returnString;            
        }
    }
}

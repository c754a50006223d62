using System;
using System.Collections.Generic;
using System.Linq;

namespace LORMEREL
{
    /// <summary>
    /// One transformer turns-ratio test read from Doble data. It holds flat fields for the test,
    /// the three phases and the rating, plus lists for HCIWC data and tap changers.
    /// </summary>
    public class DobleTTRTestResult
    {
        // Fields

        // used for LORMEREL1.2
        /// <summary>
        /// Time the test result was taken
        /// uses doactest in metadata
        /// </summary>
        private DateTime? _date;
        
        /// <summary>
        /// The kV the user requested the TTR to do. 
        /// Uses TestVoltage from metadata
        /// </summary>
        private double _requestedkV;
        
        /// <summary>
        /// The kV the Dobel test box actually tested at.
        /// Uses TestVoltage from data with UnitSuffix of kV then Value
        /// </summary>
        private double _testkV;
        
        /// <summary>
        /// Rated kV of the transformer winding on the High Voltage side.
        /// Uses DT from nameplate
        /// </summary>
        private double _hV;
        
        /// <summary>
        /// Rated kV of the transformer winding on the Low Voltage side.
        /// Uses DT from nameplate
        /// </summary>
        private double _lV;

        /// <summary>
        /// Transformer Circuit
        /// Uses Circuit from data with label=1 then Column
        /// </summary>
        private string _circuit;
        
        /// <summary>
        /// The label of the tap changer on the High Voltage side.
        /// Uses Column label=3 from Data
        /// </summary>
        private string _detcLabel;
        
        /// <summary>
        /// The label of the tap changer on the High Voltage side.
        /// Uses Column where label=3 then tap
        /// </summary>
        private string _detc;

        /// <summary>
        /// The label of the tap changer on the Low Voltage side.
        /// Uses Column where label=7 from Data.
        /// </summary>
        private string _ltcLabel;
        /// <summary>
        /// The label of the tap changer on the Low Voltage side.
        /// Uses Column where label=7 from Data then tap
        /// </summary>
        private string _ltc;
        
        /// <summary>
        /// The HV/LV ratio calculated by the Doble test box.
        /// Uses Calcratio from Data
        /// </summary>
        private double _calcRatio;

        /// <summary>
        /// The Doble department acceptable minimum.
        /// Uses Min from metadata
        /// </summary>
        private double _minLimit;

        /// <summary>
        /// The Doble department acceptable maximum.
        /// Uses Max from metadata
        /// </summary>
        private double _maxLimit;

        /// <summary>
        /// The ratio of Phase 1. 
        /// Uses Ratio from Phase with phase=0 then value
        /// </summary>
        private double _ratio1;
        /// <summary>
        /// The deviation of Phase 1.
        /// Uses Dev from Phase with phase=0 then value
        /// </summary>
        private double _deviation1;
        /// <summary>
        /// The angle of Phase 1 (this is always -30).
        /// Uses Angle from Phase with phase=0 then value
        /// </summary>
        private double _angle1;
        /// <summary>
        /// The ratio of Phase 2.
        /// Uses Ratio from Phase with phase=1 then value
        /// </summary>
        private double _ratio2;
        /// <summary>
        /// The deviation of Phase 2.
        /// Uses Dev from Phase with phase=1 then value
        /// </summary>
        private double _deviation2;
        /// <summary>
        /// The angle of Phase 2 (this is always 90).
        /// Uses Angle from Phase with phase=1 then value
        /// </summary>
        private double _angle2;
        /// <summary>
        /// The ratio of Phase 3.
        /// Uses Ratio from Phase with phase=2 then value
        /// </summary>
        private double _ratio3;
        /// <summary>
        /// The deviation of Phase 3.
        /// Uses Dev from Phase with phase=2 then value
        /// </summary>
        private double _deviation3;
        /// <summary>
        /// The angle of Phase 3 (this is always 150).
        /// Uses Angle from Phase with phase=2 then value
        /// </summary>
        private double _angle3;

        /// <summary>
        /// The evaluation done by the Doble test box.
        /// Uses Rating from Data
        /// </summary>
        private string _rating;
        /// <summary>
        /// The name of the person that the Doble test box did the evaluation of the test data.
        /// Uses DoTest from metadata
        /// </summary>
        private string _ratedBy;
        /// <summary>
        /// The message at the end of the transformer report. 
        /// Uses Message from Data
        /// </summary>
        private string _message;

        /// <summary>
        /// ID of the selected winding to be tested
        /// of the form H or H_N1_b where b is the bushing of HN1 if there is more than one
        /// </summary>
        private string _windingID;

        /// <summary>
        /// The DETC and LTC positions from the last windingID of each taptype in the format
        /// "DETC#/LTC#"
        /// </summary>
        private string _windingTap;

        /// <summary>
        /// The List of Highest Current/Winding Configuration data
        /// There will be Windingcount-1 of HCIWC objects in the list
        /// </summary>
        private List<HCIWCData> _hciwcList;

        //LORMEREL1.2
        /// <summary>
        /// The collection of all the tap changers 
        /// with the ID and first Winding ID assigned to it
        /// </summary>
        private List<TapChanger> _tapChangers;

        // Properties

        //LORMEREL1.2
        public DateTime? Date
        {
            get { return _date; }
            set { _date = value; }
        }
        public double RequestedkV
        {
            get { return _requestedkV; }
            set { _requestedkV = value; }
        }
        public double TestkV
        {
            get { return _testkV; }
            set { _testkV = value; }
        }
        public double HV
        {
            get { return _hV; }
            set { _hV = value; }
        }
        public double LV
        {
            get { return _lV; }
            set { _lV = value; }
        }
        public string Circuit
        {
            get { return _circuit; }
            set { _circuit = value; }
        }
        public string DetcLabel
        {
            get { return _detcLabel; }
            set { _detcLabel = value; }
        }
        public string Detc
        {
            get { return _detc; }
            set { _detc = value; }
        }
        public string LtcLabel
        {
            get { return _ltcLabel; }
            set { _ltcLabel = value; }
        }
        public string Ltc
        {
            get { return _ltc; }
            set { _ltc = value; }
        }
        public double CalcRatio
        {
            get { return _calcRatio; }
            set { _calcRatio = value; }
        }
        public double MinLimit
        {
            get { return _minLimit; }
            set { _minLimit = value; }
        }
        public double MaxLimit
        {
            get { return _maxLimit; }
            set { _maxLimit = value; }
        }
        public double Ratio1
        {
            get { return _ratio1; }
            set { _ratio1 = value; }
        }
        public double Deviation1
        {
            get { return _deviation1; }
            set { _deviation1 = value; }
        }
        public double Angle1
        {
            get { return _angle1; }
            set { _angle1 = value; }
        }
        public double Ratio2
        {
            get { return _ratio2; }
            set { _ratio2 = value; }
        }
        public double Deviation2
        {
            get { return _deviation2; }
            set { _deviation2 = value; }
        }
        public double Angle2
        {
            get { return _angle2; }
            set { _angle2 = value; }
        }
        public double Ratio3
        {
            get { return _ratio3; }
            set { _ratio3 = value; }
        }
        public double Deviation3
        {
            get { return _deviation3; }
            set { _deviation3 = value; }
        }
        public double Angle3
        {
            get { return _angle3; }
            set { _angle3 = value; }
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
        public string Message { 
             get { return _message;}
             set {  _message=value; }
        }
        public string WindingID
        {
            get { return _windingID; }
            set { _windingID = value; }
        }
        public string WindingTap
        {
            get { return _windingTap; }
            set { _windingTap = value; }
        }
        /// <summary>
        /// The setter accepts null, but GetDataAsString loops over this list without a check, so a
        /// null list makes it throw NullReferenceException. Assign an empty list instead.
        /// </summary>
        public List<HCIWCData> HCIWCList
        {
            get { return _hciwcList; }
            set { _hciwcList = value; }
        }
        /// <summary>
        /// GetDataAsString does not write this list, so the tap changers appear only here.
        /// </summary>
        public List<TapChanger> TapChangers
        {
            get { return _tapChangers; }
            set { _tapChangers = value; }
        }




        // Methods

        public DobleTTRTestResult()
        {
            // Strings start empty rather than null so callers can read or compare them without
            // null checks. Doubles keep their default of 0, and Date stays null until set.
            Circuit = string.Empty;
            DetcLabel = string.Empty;
            Detc = string.Empty;
            LtcLabel = string.Empty;
            Ltc = string.Empty;
            Rating = string.Empty;
            RatedBy = string.Empty;
            Message = string.Empty;
            WindingID = string.Empty;
            WindingTap = string.Empty;

            // Both lists start empty, so a result with no HCIWC data still formats, and callers
            // can Add without creating the list first.
            HCIWCList = new List<HCIWCData>();
            TapChangers = new List<TapChanger>();
        }


        


        /// <summary>
        /// Writes every field as a line of the form "Label, value;\n" in a fixed order, then
        /// appends each HCIWC entry. Numbers and the date use the current culture, so 1.5 prints as
        /// "1,5" under a culture with a decimal comma, and the value then holds the same comma used
        /// as the label separator.
        /// </summary>
        public string GetDataAsString()
        {
            // A null Date converts to an empty string, giving "Date Tested, ;". A set date prints
            // in the current culture's short date and long time pattern.
            string sRet = "Date Tested, " + Date.ToString() + ";\n";

            sRet += "Requested kV, " + this.RequestedkV.ToString() + ";\n";
            sRet += "Test kV, " + this.TestkV.ToString() + ";\n";

            sRet += "HV, " + this.HV.ToString() + ";\n";
            sRet += "LV, " + this.LV.ToString() + ";\n";

            sRet += "Circuit, " + this.Circuit + ";\n";

            sRet += "DETC Label, " + this.DetcLabel + ";\n";
            sRet += "DETC, " + this.Detc + ";\n";

            sRet += "LTC Label, " + this.LtcLabel + ";\n";
            sRet += "LTC, " + this.Ltc + ";\n";

            // CalcRatio, MinLimit and MaxLimit are written as raw numbers, and nothing here checks
            // the ratio against the limits.
            sRet += "Calculated Ratio, " + this.CalcRatio.ToString() + ";\n";

            sRet += "Min Limit, " + this.MinLimit.ToString() + ";\n";
            sRet += "Max Limit, " + this.MaxLimit.ToString() + ";\n";


            // Phases are written in the order 1, 2, 3, each as ratio, deviation and angle. Angles
            // are written as stored, and nothing here forces them to the fixed values named on the
            // fields.
            sRet += "Ratio 1, " + this.Ratio1.ToString() + ";\n";
            sRet += "Deviation 1, " + this.Deviation1.ToString() + ";\n";
            sRet += "Angle 1, " + this.Angle1.ToString() + ";\n";
            sRet += "Ratio 2, " + this.Ratio2.ToString() + ";\n";
            sRet += "Deviation 2, " + this.Deviation2.ToString() + ";\n";
            sRet += "Angle 2, " + this.Angle2.ToString() + ";\n";
            sRet += "Ratio 3, " + this.Ratio3.ToString() + ";\n";
            sRet += "Deviation 3, " + this.Deviation3.ToString() + ";\n";
            sRet += "Angle 3, " + this.Angle3.ToString() + ";\n";


            sRet += "Rating, " + this.Rating + ";\n";
            // The output label is "Tested by" while the property is RatedBy, so anything reading
            // this text must look for "Tested by".
            sRet += "Tested by, " + this.RatedBy + ";\n";

            sRet += "Message, " + this.Message + ";\n";

            sRet += "Winding ID, " + this.WindingID + ";\n";
            sRet += "Winding Tap, " + this.WindingTap + ";\n";

            // HCIWC entries follow the fixed lines in list order. No separator is added here, so
            // each entry's own string decides its line breaks.
            foreach (HCIWCData hciwc in this.HCIWCList)
            {
                sRet += hciwc.GetDataAsString();
            }
            return sRet;
        }
    }

    /// <summary>
    /// Holds one tap changer's ID, position and type as strings. The constructor sets all three to
    /// empty, so a new instance has no null fields.
    /// </summary>
    public class TapChanger
    {
        protected string _id;

        protected string _position;

        protected string _type;

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public TapChanger()
        {
            ID = string.Empty;
            Position = string.Empty;
            Type = string.Empty;
        }
    }
}

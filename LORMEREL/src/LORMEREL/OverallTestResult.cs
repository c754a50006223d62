/*
 * Holds one overall or dry-type tip-up test record as filled by OverallTest.ParseOverallData, and
 * renders it as labelled text. Every value sits in a private field behind a plain get/set property
 * with no checks, so any caller can overwrite any field. Text fields start as empty strings and
 * numeric ones at zero, which matches what a parse leaves when an attribute is missing.
 */
using System;

namespace LORMEREL
{
    public class OverallTestResult
    {
        /// <summary>
        /// Stays DateTime.MinValue unless the parser found a non-empty date attribute, so that
        /// value appears in the output when no date was read.
        /// </summary>
        private DateTime _dateTested;
        public DateTime DateTested
        {
            get { return _dateTested; }
            set { _dateTested = value; }
        }

        private string _ratingExpertSystem;
        public string RatingExpertSystem
        {
            get { return _ratingExpertSystem; }
            set { _ratingExpertSystem = value; }
        }

        private string _ratingTester;
        public string RatingTester
        {
            get { return _ratingTester; }
            set { _ratingTester = value; }
        }

        private string _messageExpertSystem;
        public string MessageExpertSystem
        {
            get { return _messageExpertSystem; }
            set { _messageExpertSystem = value; }
        }

        private double _requestedTestkV;
        public double RequestedTestkV
        {
            get { return _requestedTestkV; }
            set { _requestedTestkV = value; }
        }

        private double _testkV;
        public double TestkV
        {
            get { return _testkV; }
            set { _testkV = value; }
        }

        private string _testCircuit;
        public string TestCircuit
        {
            get { return _testCircuit; }
            set { _testCircuit = value; }
        }

        private double _mA;
        public double MA
        {
            get { return _mA; }
            set { _mA = value; }
        }

        private double _watts;
        public double Watts
        {
            get { return _watts; }
            set { _watts = value; }
        }

        private double _measuredCap;
        public double MeasuredCap
        {
            get { return _measuredCap; }
            set { _measuredCap = value; }
        }

        private double _pfm;
        public double Pfm
        {
            get { return _pfm; }
            set { _pfm = value; }
        }

        private double _pfc;
        public double Pfc
        {
            get { return _pfc; }
            set { _pfc = value; }
        }

        private double _correctionFactor;
        public double CorrectionFactor
        {
            get { return _correctionFactor; }
            set { _correctionFactor = value; }
        }

        /// <summary>
        /// Stored as an int, while OverallVFPFResult keeps its line id as a string.
        /// </summary>
        private int _lineId;
        public int LineId
        {
            get { return _lineId; }
            set { _lineId = value; }
        }

        private string _insulation;
        public string Insulation
        {
            get { return _insulation; }
            set { _insulation = value; }
        }

        /// <summary>
        /// Null when the test element had no iwc-data child; the property shares its type's name.
        /// </summary>
        private HCIWCData _hciwcData;
        public HCIWCData HCIWCData
        {
            get { return _hciwcData; }
            set { _hciwcData = value; }
        }

        /// <summary>
        /// Only the string fields are set here. The doubles, LineId and DateTested keep their type
        /// defaults and HCIWCData stays null.
        /// </summary>
        public OverallTestResult()
        {
            _ratingExpertSystem = string.Empty;
            _ratingTester = string.Empty;
            _messageExpertSystem = string.Empty;
            _testCircuit = string.Empty;
            _insulation = string.Empty;

        }

        /// <summary>
        /// Each field becomes a "Label, value;" line, with numbers and the date formatted in the
        /// current culture, so a value parsed from "0.25" may print as "0,25" on a comma-decimal
        /// machine. The IWC text is appended only when HCIWCData is set; otherwise nothing follows
        /// the insulation line.
        /// </summary>
        public String GetDataAsString()
        {
            return "Date Tested, " + DateTested.ToString() + ";\n" +
                "Rating, " + RatingExpertSystem + ";\n" +
                "Tested by, " + RatingTester + ";\n" +
                "Message, " + MessageExpertSystem + ";\n" +
                "Requested Test kV, " + RequestedTestkV.ToString() + ";\n" +
                "Test kV, " + TestkV.ToString() + ";\n" +
                "Test Circuit, " + TestCircuit + ";\n" +
                "mA, " + MA.ToString() + ";\n" +
                "Watts, " + Watts.ToString() + ";\n" +
                "Measured Capacitance, " + MeasuredCap.ToString() + ";\n" +
                "pfm, " + Pfm.ToString() + ";\n" +
                "pfc, " + Pfc.ToString() + ";\n" +
                "Correction Factor, " + CorrectionFactor.ToString() + ";\n" +
                "Line Id, " + LineId.ToString() + ";\n" +
                "Insulation, " + Insulation + ";\n" +
                (this.HCIWCData?.GetDataAsString() ?? "");
        }

    }
}

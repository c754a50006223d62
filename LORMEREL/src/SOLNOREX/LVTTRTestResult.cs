/*
 * Holds one parsed lvttratio-test result, with its nested IWC data and cable state.
 * LVTTRTest.ParseLVTTRData creates it and overwrites only the fields whose XML data is present, so
 * for anything missing a reader sees the constructor's defaults.
 */
using System;
using LORMEREL;

namespace SOLNOREX
{
    public class LVTTRTestResult
    {
        protected string _label;
        /// <summary>
        /// Nullable, so a test with no date-tested-utc attribute can be told apart from any real
        /// date.
        /// </summary>
        protected Nullable<DateTime> _date;
        protected string _rating;
        protected string _ratedBy;
        protected string _message;
        /// <summary>
        /// The numeric fields have no sentinel value: an absent attribute and an explicit 0 both
        /// leave 0, so callers cannot tell them apart.
        /// </summary>
        protected double _requestedkV;
        protected double _hvVolt;
        protected double _lvVolt;

        /// <summary>
        /// Benchmark, min and max come from separate attributes, and nothing here checks that
        /// MinLimit &lt;= MaxLimit or that BenchRatio lies between them.
        /// </summary>
        protected double _benchRatio;
        protected double _minLimit;
        protected double _maxLimit;

        protected double _benchRatioTriple;
        protected double _minLimitTriple;
        protected double _maxLimitTriple;
        protected string _detcId;
        protected string _ltcId;
        protected string _tripleRating;
        protected string _tripleRatedBy;

        /// <summary>
        /// Both start as fresh instances in the constructor, so they are non-null unless a caller
        /// assigns null. ParseLVTTRData replaces them only when iwc-data or cablestates exists.
        /// </summary>
        protected HCIWCData _iwc;
        protected LVTTRCableState _cableState;

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public Nullable<DateTime> Date
        {
            get { return _date; }
            set { _date = value; }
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

        public double RequestedkV
        {
            get { return _requestedkV; }
            set { _requestedkV = value; }
        }

        public double HvVolt
        {
            get { return _hvVolt; }
            set { _hvVolt = value; }
        }
        
        public double LvVolt
        {
            get { return _lvVolt; }
            set { _lvVolt = value; }
        }

        public double BenchRatio
        {
            get { return _benchRatio; }
            set { _benchRatio = value; }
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

        public double BenchRatioTriple
        {
            get { return _benchRatioTriple; }
            set { _benchRatioTriple = value; }
        }

        public double MinLimitTriple
        {
            get { return _minLimitTriple; }
            set { _minLimitTriple = value; }
        }

        public double MaxLimitTriple
        {
            get { return _maxLimitTriple; }
            set { _maxLimitTriple = value; }
        }

        public string DetcId
        {
            get { return _detcId; }
            set { _detcId = value; }
        }

        public string LtcId
        {
            get { return _ltcId; }
            set { _ltcId = value; }
        }

        public string TripleRating
        {
            get { return _tripleRating; }
            set { _tripleRating = value; }
        }

        public string TripleRatedBy
        {
            get { return _tripleRatedBy; }
            set { _tripleRatedBy = value; }
        }

        public HCIWCData IWC
        {
            get { return _iwc; }
            set { _iwc = value; }
        }

        public LVTTRCableState CableState
        {
            get { return _cableState; }
            set { _cableState = value; }
        }

        /// <summary>
        /// Strings start empty and the nested objects start new, while Date stays null and the
        /// doubles stay 0. ParseLVTTRData relies on these defaults for anything the XML omits.
        /// </summary>
        public LVTTRTestResult()
        {
            Label = String.Empty;
            Rating = String.Empty;
            RatedBy = String.Empty;
            Message = String.Empty;
            DetcId = String.Empty;
            LtcId = String.Empty;
            TripleRating = String.Empty;
            TripleRatedBy = String.Empty;

            IWC = new HCIWCData();
            CableState = new LVTTRCableState();
        }
    }
}

/*
 * Holds the outcome of one leakage test element: a rating, who rated it, a message, two delta
 * averages, and three sub-blocks for measured, impedance and reactance values.
 * LeakageTest.ParseLeakageData builds one of these for each test element it finds and leaves a
 * sub-block null when its XML child is missing.
 */
using System;

namespace LORMEREL
{
    public class LeakageResult
    {
        /// <summary>
        /// Null when the source element had no date-tested-utc attribute.
        /// </summary>
        protected DateTime? _date;
        protected string _rating;
        protected string _ratedBy;
        protected string _message;
        protected double _deltaAvgImpedance;
        protected double _deltaAvgReactance;
        protected LeakageResultField _resultField;
        protected LeakageImpedanceField _impedanceField;
        protected LeakageReactanceField _reactanceField;

        public DateTime? Date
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

        public double DeltaAvgImpedance
        {
            get { return _deltaAvgImpedance; }
            set { _deltaAvgImpedance = value; }
        }

        public double DeltaAvgReactance
        {
            get { return _deltaAvgReactance; }
            set { _deltaAvgReactance = value; }
        }

        public LeakageResultField ResultField
        {
            get { return _resultField; }
            set { _resultField = value; }
        }

        public LeakageImpedanceField ImpedanceField
        {
            get { return _impedanceField; }
            set { _impedanceField = value; }
        }

        public LeakageReactanceField ReactanceField
        {
            get { return _reactanceField; }
            set { _reactanceField = value; }
        }

        /// <summary>
        /// The three strings start empty rather than null, while the doubles start at 0 and Date
        /// and the three sub-blocks start null.
        /// </summary>
        public LeakageResult()
        {
            Rating = string.Empty;
            RatedBy = string.Empty;
            Message = string.Empty;
        }
    }
}

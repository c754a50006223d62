/*
 * Holds previously recorded test data as plain property bags. A HistoryData carries the setup and
 * identification values of one prior test together with a list of HistoryResult rows, each holding
 * one set of measured values. Neither class parses or computes anything: every property stores
 * exactly what it is given. Unset numbers stay 0, while strings, Date and Results stay null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace LORMEREL
{
    /// <summary>
    /// Core of Dt Base PLus xml data concerning prior test data
    /// </summary>
    public class HistoryData
    {
        /// <summary>
        /// Nullable, so a record without a test date holds null rather than a default DateTime.
        /// </summary>
        private DateTime? _date;
        private string _setupSerial;
        private string _mfgr;
        /// <summary>
        /// This field backs the RatedKV property, and the field and property names differ, so
        /// search for either one when tracing uses.
        /// </summary>
        private double _ratedV;
        private double _testMode;
        private double _testkV;
        private double _setupHV;
        private double _setupLV;
        private double _setupRatio;
        private double _setupMin;
        private double _setupMax;
        /// <summary>
        /// Nothing in this class assigns this list, so it is null until the Results setter is
        /// called.
        /// </summary>
        private List<HistoryResult> _results;
        private string _ratings;
        private string _testModel;
        private string _testSerial;

        #region Public Properties

        public DateTime? Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string SetupSerial
        {
            get { return _setupSerial; }
            set { _setupSerial = value; }
        }

        public string Mfgr
        {
            get { return _mfgr; }
            set { _mfgr = value; }
        }

        public double RatedKV
        {
            get { return _ratedV; }
            set { _ratedV = value; }
        }

        public double TestMode
        {
            get { return _testMode; }
            set { _testMode = value; }
        }

        public double TestKV
        {
            get { return _testkV; }
            set { _testkV = value; }
        }

        public double SetupHV
        {
            get { return _setupHV; }
            set { _setupHV = value; }
        }

        public double SetupLV
        {
            get { return _setupLV; }
            set { _setupLV = value; }
        }

        public double SetupRatio
        {
            get { return _setupRatio; }
            set { _setupRatio = value; }
        }

        public double SetupMin
        {
            get { return _setupMin; }
            set { _setupMin = value; }
        }

        public double SetupMax
        {
            get { return _setupMax; }
            set { _setupMax = value; }
        }

        /// <summary>
        /// Reads the list's Count directly, so it throws NullReferenceException if Results was
        /// never set or was set to null. It has no setter and always reflects the current list; for
        /// example, adding a third row makes it return 3.
        /// </summary>
        public int resultSize
        {
            get { return _results.Count; }
        }

        /// <summary>
        /// The list is handed out by reference, so adding to or removing from the returned list
        /// changes resultSize immediately.
        /// </summary>
        public List<HistoryResult> Results
        {
            get { return _results; }
            set { _results = value; }
        }

        public string Ratings {
            get { return _ratings; }
            set { _ratings = value; }
        }

        public string TestModel {
            get { return _testModel; }
            set { _testModel = value; }
        }

        public string TestSerial {
            get { return _testSerial; }
            set { _testSerial = value; }
        }

        #endregion
    }

    /// <summary>
    /// Individual HistoryResult
    /// </summary>
    public class HistoryResult
    {
        /// <summary>
        /// All numeric values default to 0, and Lc defaults to null, until set. The class applies
        /// no units, conversions or range checks.
        /// </summary>
        private double _voltage;
        private double _impedance;
        private double _loss;
        private double _tcf;
        private double _pf;
        /// <summary>
        /// Stored independently of Pf and Tcf, so setting either of those does not update Pftcf.
        /// </summary>
        private double _pftcf;
        private double _capacitance;
        /// <summary>
        /// Kept as a string, while the other measurements are doubles.
        /// </summary>
        private string _lc;
        private double _ratio;
        private double _deviation;
        private double _angle;

        #region Public Properties

        /// <summary>
        /// Voltage applied in History test
        /// </summary>
        public double Voltage
        {
            get { return _voltage; }
            set { _voltage = value; }
        }

        /// <summary>
        /// Impedance measured in History test
        /// </summary>
        public double Impedance
        {
            get { return _impedance; }
            set { _impedance = value; }
        }

        /// <summary>
        /// Loss measured in History test
        /// </summary>
        public double Loss
        {
            get { return _loss; }
            set { _loss = value; }
        }

        /// <summary>
        /// Correction Factor of History test
        /// </summary>
        public double Tcf
        {
            get { return _tcf; }
            set { _tcf = value; }
        }

        /// <summary>
        /// Power Factor of History test
        /// </summary>
        public double Pf
        {
            get { return _pf; }
            set { _pf = value; }
        }

        /// <summary>
        /// Power Factor Correction (PF*TCF) of History test
        /// </summary>
        public double Pftcf
        {
            get { return _pftcf; }
            set { _pftcf = value; }
        }

        /// <summary>
        /// Capacitance Measured in History Test
        /// </summary>
        public double Capacitance
        {
            get { return _capacitance; }
            set { _capacitance = value; }
        }

        /// <summary>
        /// Leakage Current of History test(if applicable)
        /// </summary>
        public string Lc
        {
            get { return _lc; }
            set { _lc = value; }
        }

        /// <summary>
        /// Ratio measured in History test
        /// </summary>
        public double Ratio
        {
            get { return _ratio; }
            set { _ratio = value; }
        }

        /// <summary>
        /// Ratio deviation measured in History test in %
        /// </summary>
        public double Deviation
        {
            get { return _deviation; }
            set { _deviation = value; }
        }

        /// <summary>
        /// Relative angle in History test
        /// </summary>
        public double Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }
        #endregion
    }
}

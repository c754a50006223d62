/*
 * Holds the measured values of one leakage test reading: phase text, a note, the test date, and
 * nine doubles from current through reactance. LeakageTest.ParseResultData sets only the values
 * whose attribute is present, so an absent number reads as 0 and an absent date as null.
 */
using System;

namespace LORMEREL
{
    public class LeakageResultField
    {
        protected string _phase;
        protected string _note;
        /// <summary>
        /// Stays null unless a date-tested-utc attribute was parsed, and is kept apart from
        /// LeakageResult.Date, which comes from the parent element.
        /// </summary>
        protected DateTime? _dateTested;
        protected double _current;
        protected double _voltageOut;
        protected double _voltage;
        protected double _watts;
        protected double _pfm;
        protected double _inductance;
        protected double _resistance;
        protected double _impedance;
        protected double _reactance;

        public string Phase
        {
            get { return _phase; }
            set { _phase = value; }
        }

        public string Note
        {
            get { return _note; }
            set { _note = value; }
        }

        public DateTime? DateTested
        {
            get { return _dateTested; }
            set { _dateTested = value; }
        }

        public double Current
        {
            get { return _current; }
            set { _current = value; }
        }

        public double VoltageOut
        {
            get { return _voltageOut; }
            set { _voltageOut = value; }
        }

        public double Voltage
        {
            get { return _voltage; }
            set { _voltage = value; }
        }

        public double Watts
        {
            get { return _watts; }
            set { _watts = value; }
        }

        public double Pfm
        {
            get { return _pfm; }
            set { _pfm = value; }
        }

        public double Inductance
        {
            get { return _inductance; }
            set { _inductance = value; }
        }

        public double Resistance
        {
            get { return _resistance; }
            set { _resistance = value; }
        }

        public double Impedance
        {
            get { return _impedance; }
            set { _impedance = value; }
        }

        public double Reactance
        {
            get { return _reactance; }
            set { _reactance = value; }
        }

        /// <summary>
        /// Phase and Note start empty so callers can read them without a null check. Every double
        /// starts at 0, which cannot be told apart from a parsed 0.
        /// </summary>
        public LeakageResultField()
        {
            Phase = string.Empty;
            Note = string.Empty;
        }
    }
}

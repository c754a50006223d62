/*
 * Holds the values read from one bushing-test-results element and renders them as labelled text.
 * BushingTest.ParseBushingData fills it, BushingTest.ParseDesignation may later set Designation,
 * and GetDataAsString writes one "label, value;" line per field, followed by the nested HCIWCData
 * text when it is present. Strings start empty, numbers start at 0 and Date starts null; these are
 * also the values left when an attribute is missing.
 */
using System;

namespace LORMEREL
{
    public class BushingTestResult
    {
        #region FIELDS
        /// <summary>
        /// Nullable, so a missing date can be told apart from any real date; the numeric fields
        /// have no such marker and use 0.
        /// </summary>
        private DateTime? _date;
        private String _rating;
        private String _message;
        private Double _requestedkV;
        private Double _testkV;
        private String _testCircuit;
        private Double _mA;
        private Double _watts;
        private Double _cap;
        private Double _correction;
        private Double _pfm;
        private Double _pfc;
        private String _insulation;
        /// <summary>
        /// Not read from this result's own XML element; it is copied from a matching Bushing by
        /// BushingTest.ParseDesignation and is not included in GetDataAsString.
        /// </summary>
        private String _designation;
        /// <summary>
        /// Null unless the result element had an iwc-data child.
        /// </summary>
        private HCIWCData _hciwcData;
        #endregion

        #region PROPERTIES
        public DateTime? Date
        {
            get
            {
                return _date;
            }

            set
            {
                _date = value;
            }
        }
        public String Rating
        {
            get
            {
                return _rating;
            }

            set
            {
                _rating = value;
            }
        }

        public String Message
        {
            get
            {
                return _message;
            }

            set
            {
                _message = value;
            }
        }

        public Double RequestedkV
        {
            get
            {
                return _requestedkV;
            }

            set
            {
                _requestedkV = value;
            }
        }

        public Double TestkV
        {
            get
            {
                return _testkV;
            }

            set
            {
                _testkV = value;
            }
        }

        public String TestCircuit
        {
            get
            {
                return _testCircuit;
            }

            set
            {
                _testCircuit = value;
            }
        }

        public Double mA
        {
            get
            {
                return _mA;
            }

            set
            {
                _mA = value;
            }
        }

        public Double Watts
        {
            get
            {
                return _watts;
            }

            set
            {
                _watts = value;
            }
        }

        public Double Cap
        {
            get
            {
                return _cap;
            }

            set
            {
                _cap = value;
            }
        }

        public Double Correction
        {
            get
            {
                return _correction;
            }

            set
            {
                _correction = value;
            }
        }

        public Double Pfm
        {
            get
            {
                return _pfm;
            }

            set
            {
                _pfm = value;
            }
        }

        public Double Pfc
        {
            get
            {
                return _pfc;
            }

            set
            {
                _pfc = value;
            }
        }

        public String Insulation
        {
            get
            {
                return _insulation;
            }

            set
            {
                _insulation = value;
            }
        }

        public String Designation
        {
            get
            {
                return _designation;
            }

            set
            {
                _designation = value;
            }
        }

        public HCIWCData HCIWCData
        {
            get
            {
                return _hciwcData;
            }

            set
            {
                _hciwcData = value;
            }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Leaves Date null and the numeric fields at 0, so only the string properties need
        /// initialising here.
        /// </summary>
        public BushingTestResult()
        {
            Rating = String.Empty;
            Message = String.Empty;
            TestCircuit = String.Empty;
            Insulation = String.Empty;
            Designation = String.Empty;
        }

        //Returns the data stored in this class as a string.
        public String GetDataAsString()
        {
            // A null Date prints as an empty string, since Nullable<DateTime>.ToString returns ""
            // when there is no value. Numbers use the current culture, so 2.5 parsed with the
            // invariant culture prints as "2,5" on a machine whose decimal separator is a comma.
            // Correction Factor is printed after pfc rather than in field order, Designation is
            // never printed, and a null HCIWCData adds nothing.
            return ""
            + "Date Tested, " + Date.ToString() + ";\n"
            + "Rating, " + Rating + ";\n"
            + "Message, " + Message + ";\n"
            + "Requested Test kV, " + RequestedkV.ToString() + ";\n"
            + "Test kV, " + TestkV.ToString() + ";\n"
            + "Test Circuit, " + TestCircuit + ";\n"
            + "mA, " + mA.ToString() + ";\n"
            + "Watts, " + Watts.ToString() + ";\n"
            + "Capacitance, " + Cap.ToString() + ";\n"
            + "pfm, " + Pfm.ToString() + ";\n"
            + "pfc, " + Pfc.ToString() + ";\n"
            + "Correction Factor, " + Correction.ToString() + ";\n"
            + "Insulation, " + Insulation + ";\n"
            + (HCIWCData?.GetDataAsString() ?? "");
        }
        #endregion
    }
}

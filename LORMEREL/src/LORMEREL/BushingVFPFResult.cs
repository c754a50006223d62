/*
 * Holds the values read from one vfpf-test element and renders them as labelled text.
 * BushingTest.ParseVFPFData fills the scalar properties from attributes and attaches optional
 * nested objects: HCIWCData from iwc-data, and two BushingVFPFCableState objects from the dual and
 * single cable-state elements. GetDataAsString walks the fields in declaration order and appends
 * the nested objects' text where they exist.
 */
using System;

namespace LORMEREL
{
    public class BushingVFPFResult
    {
        #region FIELDS
        /// <summary>
        /// Null until a date-tested-utc attribute is parsed; it prints as an empty string while
        /// null.
        /// </summary>
        private DateTime? _dateTested;
        private String _circuit;
        private String _lineId;
        private String _insulation;
        private Double _startFreq;
        private Double _stopFreq;
        private Double _temp;
        private Double _arrheniusTemp;
        private Double _arrheniusEnergy;
        private Double _arrheniusPF;
        private Double _arrheniusCorrectedPF;
        private Double _arrheniusTCF;
        private HCIWCData _hciwcData;
        /// <summary>
        /// Both cable states stay null when their element is absent from the XML, because the
        /// constructor does not create them.
        /// </summary>
        private BushingVFPFCableState _dualCableState;
        private BushingVFPFCableState _singleCableState;
        #endregion

        #region PROPERTIES
        public DateTime? DateTested
        {
            get
            {
                return _dateTested;
            }

            set
            {
                _dateTested = value;
            }
        }

        public String Circuit
        {
            get
            {
                return _circuit;
            }

            set
            {
                _circuit = value;
            }
        }

        public String LineId
        {
            get
            {
                return _lineId;
            }

            set
            {
                _lineId = value;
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

        public Double StartFreq
        {
            get
            {
                return _startFreq;
            }

            set
            {
                _startFreq = value;
            }
        }

        public Double StopFreq
        {
            get
            {
                return _stopFreq;
            }

            set
            {
                _stopFreq = value;
            }
        }

        public Double Temp
        {
            get
            {
                return _temp;
            }

            set
            {
                _temp = value;
            }
        }

        public Double ArrheniusTemp
        {
            get
            {
                return _arrheniusTemp;
            }

            set
            {
                _arrheniusTemp = value;
            }
        }

        public Double ArrheniusEnergy
        {
            get
            {
                return _arrheniusEnergy;
            }

            set
            {
                _arrheniusEnergy = value;
            }
        }

        public Double ArrheniusPF
        {
            get
            {
                return _arrheniusPF;
            }

            set
            {
                _arrheniusPF = value;
            }
        }

        public Double ArrheniusCorrectedPF
        {
            get
            {
                return _arrheniusCorrectedPF;
            }

            set
            {
                _arrheniusCorrectedPF = value;
            }
        }

        public Double ArrheniusTCF
        {
            get
            {
                return _arrheniusTCF;
            }

            set
            {
                _arrheniusTCF = value;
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

        /// <summary>
        /// Filled from the m7dual-cablestates element, while SingleCableState comes from
        /// m7single-cablestates; both use the same ten-attribute layout.
        /// </summary>
        public BushingVFPFCableState DualCableState
        {
            get
            {
                return _dualCableState;
            }

            set
            {
                _dualCableState = value;
            }
        }

        public BushingVFPFCableState SingleCableState
        {
            get
            {
                return _singleCableState;
            }

            set
            {
                _singleCableState = value;
            }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Only the three strings get defaults here. DateTested and the three nested objects stay
        /// null and the doubles stay 0, the same values ParseVFPFData leaves for missing attributes
        /// or elements.
        /// </summary>
        public BushingVFPFResult()
        {
            _circuit = String.Empty;
            _lineId = String.Empty;
            _insulation = String.Empty;
        }

        public String GetDataAsString()
        {
            // Doubles are formatted with the current culture even though they were parsed with the
            // invariant one, so 50.5 can print as "50,5". The "Dual Cable State:" and "Single
            // Cable State:" headers are written unconditionally, so a null cable state leaves its
            // header followed directly by the next text. A missing HCIWCData adds nothing. Unlike
            // BushingTestResult.GetDataAsString, every scalar here is printed in field declaration
            // order.
            return ""
            + "Date Tested, " + DateTested.ToString() + ";\n"
            + "Circuit, " + Circuit + ";\n"
            + "Line Id, " + LineId + ";\n"
            + "Insulation, " + Insulation + ";\n"
            + "Start Frequency, " + StartFreq.ToString() + ";\n"
            + "Stop Frequency, " + StopFreq.ToString() + ";\n"
            + "Temperature, " + Temp.ToString() + ";\n"
            + "Arrhenius Temperature, " + ArrheniusTemp.ToString() + ";\n"
            + "Arrhenius Energy, " + ArrheniusEnergy.ToString() + ";\n"
            + "Arrhenius PF, " + ArrheniusPF.ToString() + ";\n"
            + "Arrhenius Corrected PF, " + ArrheniusCorrectedPF.ToString() + ";\n"
            + "Arrhenius TCF, " + ArrheniusTCF.ToString() + ";\n"
            + (HCIWCData?.GetDataAsString() ?? "")
            + "Dual Cable State: \n" + (DualCableState?.GetDataAsString() ?? "")
            + "Single Cable State: \n" + (SingleCableState?.GetDataAsString() ?? "");
        }
        #endregion
    }
}

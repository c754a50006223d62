/*
 * Holds one vfpf-test record as filled by OverallTest.ParseVFPFData: identifying text, the
 * frequency range, temperature and Arrhenius values, optional IWC data and two optional
 * cable-state objects. The properties are plain get/set wrappers with no checks. GetDataAsString
 * flattens the record and its nested objects into labelled lines.
 */
using System;

namespace LORMEREL
{
    public class OverallVFPFResult
    {
        /// <summary>
        /// Nullable, so a record without a date can be told apart from a dated one; it stays null
        /// unless the parser found a non-empty date attribute.
        /// </summary>
        private DateTime? _dateTested;
        public DateTime? DateTested
        {
            get { return _dateTested; }
            set { _dateTested = value; }
        }

        private string _circuit;
        public string Circuit
        {
            get { return _circuit; }
            set { _circuit = value; }
        }

        private string _lineId;
        public string LineId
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

        private double _startFreq;
        public double StartFreq
        {
            get { return _startFreq; }
            set { _startFreq = value; }
        }

        private double _stopFreq;
        public double StopFreq
        {
            get { return _stopFreq; }
            set { _stopFreq = value; }
        }

        private double _temp;
        public double Temp
        {
            get { return _temp; }
            set { _temp = value; }
        }

        private double _arrheniusTemp;
        public double ArrheniusTemp
        {
            get { return _arrheniusTemp; }
            set { _arrheniusTemp = value; }
        }

        private double _arrheniusEnergy;
        public double ArrheniusEnergy
        {
            get { return _arrheniusEnergy; }
            set { _arrheniusEnergy = value; }
        }

        private double _arrheniusPF;
        public double ArrheniusPF
        {
            get { return _arrheniusPF; }
            set { _arrheniusPF = value; }
        }

        private double _arrheniusCorrectedPF;
        public double ArrheniusCorrectedPF
        {
            get { return _arrheniusCorrectedPF; }
            set { _arrheniusCorrectedPF = value; }
        }

        private double _arrheniusTCF;
        public double ArrheniusTCF
        {
            get { return _arrheniusTCF; }
            set { _arrheniusTCF = value; }
        }

        private HCIWCData _hciwcData;
        public HCIWCData HCIWCData
        {
            get { return _hciwcData; }
            set { _hciwcData = value; }
        }

        /// <summary>
        /// Null unless the test element had an m7dual-cablestates child; SingleCableState below
        /// follows the same rule with m7single-cablestates.
        /// </summary>
        private OverallVFPFCableState _dualCableState;
        public OverallVFPFCableState DualCableState
        {
            get { return _dualCableState; }
            set { _dualCableState = value; }
        }

        private OverallVFPFCableState _singleCableState;
        public OverallVFPFCableState SingleCableState
        {
            get { return _singleCableState; }
            set { _singleCableState = value; }
        }

        /// <summary>
        /// Only the three strings get defaults here. The doubles stay 0, and DateTested and the
        /// three nested objects stay null.
        /// </summary>
        public OverallVFPFResult()
        {
            _circuit = string.Empty;
            _lineId = string.Empty;
            _insulation = string.Empty;
        }


        /// <summary>
        /// A null DateTested prints as an empty value, because Nullable ToString returns an empty
        /// string when no value is set. Both cable-state headings are always written, and each is
        /// followed by nothing when its state is null, so an empty heading shows that child element
        /// was missing.
        /// </summary>
        public string GetDataAsString()
        {
            return "Date Tested, " + DateTested.ToString() + ";\n" +
                "Circuit, " + Circuit + ";\n" +
                "Line Id, " + LineId + ";\n" +
                "Insulation, " + Insulation + ";\n" +
                "Start Frequency, " + StartFreq.ToString() + ";\n" +
                "Stop Frequency, " + StopFreq.ToString() + ";\n" +
                "Temperature, " + Temp.ToString() + ";\n" +
                "Arrhenius Temperature, " + ArrheniusTemp.ToString() + ";\n" +
                "Arrhenius Energy, " + ArrheniusEnergy.ToString() + ";\n" +
                "Arrhenius PF, " + ArrheniusPF.ToString() + ";\n" +
                "Arrhenius Corrected PF, " + ArrheniusCorrectedPF.ToString() + ";\n" +
                "Arrhenius TCF, " + ArrheniusTCF.ToString() + ";\n" +
                (this.HCIWCData?.GetDataAsString() ?? "") +
                "Dual Cable State: \n" +
                (DualCableState?.GetDataAsString() ?? "") +
                "Single Cable State: \n" +
                (SingleCableState?.GetDataAsString() ?? "");
        }
    }
}

/*
 * Holds ten cable-state values read as raw text by OverallTest.ParseCableData; a VFPF result keeps
 * one instance for its dual cable state and one for its single cable state. Every field starts as
 * an empty string, so GetDataAsString emits all ten lines even when attributes were missing.
 */
namespace LORMEREL
{
    public class OverallVFPFCableState
    {
        private string _hv1;
        public string HV1
        {
            get { return _hv1; }
            set { _hv1 = value; }
        }

        private string _hv2;
        public string HV2
        {
            get { return _hv2; }
            set { _hv2 = value; }
        }

        private string _lv1;
        public string LV1
        {
            get { return _lv1; }
            set { _lv1 = value; }
        }

        private string _lv2;
        public string LV2
        {
            get { return _lv2; }
            set { _lv2 = value; }
        }

        private string _lv3;
        public string LV3
        {
            get { return _lv3; }
            set { _lv3 = value; }
        }

        private string _lvn;
        public string LVN
        {
            get { return _lvn; }
            set { _lvn = value; }
        }

        private string _m1;
        public string M1
        {
            get { return _m1; }
            set { _m1 = value; }
        }

        private string _m2;
        public string M2
        {
            get { return _m2; }
            set { _m2 = value; }
        }

        private string _m3;
        public string M3
        {
            get { return _m3; }
            set { _m3 = value; }
        }

        private string _mg;
        public string MG
        {
            get { return _mg; }
            set { _mg = value; }
        }

        /// <summary>
        /// The empty defaults match what ParseCableData assigns for an absent attribute, so a
        /// freshly built object and one parsed from a bare element print the same.
        /// </summary>
        public OverallVFPFCableState()
        {
            _hv1 = string.Empty;
            _hv2 = string.Empty;
            _lv1 = string.Empty;
            _lv2 = string.Empty;
            _lv3 = string.Empty;
            _lvn = string.Empty;
            _m1 = string.Empty;
            _m2 = string.Empty;
            _m3 = string.Empty;
            _mg = string.Empty;
        }

        /// <summary>
        /// Emits the ten values in a fixed order, one "Label, value;" line each. The text ends with
        /// a newline, so OverallVFPFResult can follow it directly with the next heading.
        /// </summary>
        public string GetDataAsString()
        {
            return "HV1, " + HV1 + ";\n" +
                "HV2, " + HV2 + ";\n" +
                "LV1, " + LV1 + ";\n" +
                "LV2, " + LV2 + ";\n" +
                "LV3, " + LV3 + ";\n" +
                "LVN, " + LVN + ";\n" +
                "M1, " + M1 + ";\n" +
                "M2, " + M2 + ";\n" +
                "M3, " + M3 + ";\n" +
                "MG, " + MG + ";\n";
        }
    }
}

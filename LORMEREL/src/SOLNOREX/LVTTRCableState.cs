/*
 * Holds ten string values taken from the attributes of one cablestates element and renders them as
 * text. LVTTRTest.ParseCableData fills every property, and LVTTRTestResult starts out with an
 * empty instance.
 */
using System;
using System.Text;

namespace SOLNOREX
{
    public class LVTTRCableState
    {
        /// <summary>
        /// When filled by ParseCableData, each field takes the attribute of the same upper-case
        /// name, and a missing attribute leaves an empty string rather than null.
        /// </summary>
        string _hv1;
        string _hv2;
        string _lv1;
        string _lv2;
        string _lv3;
        string _lvn;
        string _m1;
        string _m2;
        string _m3;
        string _mg;

        public string HV1
        {
            get { return _hv1; }
            set { _hv1 = value; }
        }

        public string HV2
        {
            get { return _hv2; }
            set { _hv2 = value; }
        }

        public string LV1
        {
            get { return _lv1; }
            set { _lv1 = value; }
        }

        public string LV2
        {
            get { return _lv2; }
            set { _lv2 = value; }
        }

        public string LV3
        {
            get { return _lv3; }
            set { _lv3 = value; }
        }

        public string LVN
        {
            get { return _lvn; }
            set { _lvn = value; }
        }

        public string M1
        {
            get { return _m1; }
            set { _m1 = value; }
        }

        public string M2
        {
            get { return _m2; }
            set { _m2 = value; }
        }

        public string M3
        {
            get { return _m3; }
            set { _m3 = value; }
        }

        public string MG
        {
            get { return _mg; }
            set { _mg = value; }
        }

        /// <summary>
        /// Every field starts at String.Empty, so an instance that was never parsed reads the same
        /// as one parsed from an element with no attributes.
        /// </summary>
        public LVTTRCableState()
        {
            _hv1 = String.Empty;
            _hv2 = String.Empty;
            _lv1 = String.Empty;
            _lv2 = String.Empty;
            _lv3 = String.Empty;
            _lvn = String.Empty;
            _m1 = String.Empty;
            _m2 = String.Empty;
            _m3 = String.Empty;
            _mg = String.Empty;        
        }

        /// <summary>
        /// Emits one "NAME, value;" line per property, in fixed order, each ended by "\n". For
        /// example, HV1 = "A" with all others empty gives "HV1, A;\nHV2, ;\n" and so on through
        /// "MG, ;\n", ten lines in all. Values are not escaped, so a value holding ";" or a newline
        /// blurs the line boundaries.
        /// </summary>
        public string GetDataAsString()
        {
            StringBuilder sb= new StringBuilder();
            sb.Append("HV1, " + HV1 + ";\n");
            sb.Append("HV2, " + HV2 + ";\n");
            sb.Append("LV1, " + LV1 + ";\n");
            sb.Append("LV2, " + LV2 + ";\n");
            sb.Append("LV3, " + LV3 + ";\n");
            sb.Append("LVN, " + LVN + ";\n");
            sb.Append("M1, " + M1 + ";\n");
            sb.Append("M2, " + M2 + ";\n");
            sb.Append("M3, " + M3 + ";\n");
            sb.Append("MG, " + MG + ";\n");
            return sb.ToString();
        }
    }
}

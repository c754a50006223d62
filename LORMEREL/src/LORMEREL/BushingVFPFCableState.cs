/*
 * Stores ten text states, one for each named attribute of a cable-state element, and prints them
 * as labelled lines. BushingTest.ParseCableData copies the attributes HV1, HV2, LV1, LV2, LV3,
 * LVN, M1, M2, M3 and MG straight into the matching properties without interpreting them.
 * BushingVFPFResult holds one such object for the dual state and one for the single state.
 */
using System;

namespace LORMEREL
{
    public class BushingVFPFCableState
    {
        #region FIELDS
        private String _hv1;
        private String _hv2;
        private String _lv1;
        private String _lv2;
        private String _lv3;
        private String _lvn;
        private String _m1;
        private String _m2;
        private String _m3;
        private String _mg;
        #endregion

        #region PROPERTIES
        public String HV1
        {
            get
            {
                return _hv1;
            }

            set
            {
                _hv1 = value;
            }
        }

        public String HV2
        {
            get
            {
                return _hv2;
            }

            set
            {
                _hv2 = value;
            }
        }

        public String LV1
        {
            get
            {
                return _lv1;
            }

            set
            {
                _lv1 = value;
            }
        }

        public String LV2
        {
            get
            {
                return _lv2;
            }

            set
            {
                _lv2 = value;
            }
        }

        public String LV3
        {
            get
            {
                return _lv3;
            }

            set
            {
                _lv3 = value;
            }
        }

        public String LVN
        {
            get
            {
                return _lvn;
            }

            set
            {
                _lvn = value;
            }
        }

        public String M1
        {
            get
            {
                return _m1;
            }

            set
            {
                _m1 = value;
            }
        }

        public String M2
        {
            get
            {
                return _m2;
            }

            set
            {
                _m2 = value;
            }
        }

        public String M3
        {
            get
            {
                return _m3;
            }

            set
            {
                _m3 = value;
            }
        }

        public String MG
        {
            get
            {
                return _mg;
            }

            set
            {
                _mg = value;
            }
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Sets the backing fields directly rather than through the properties; either way, every
        /// state starts as an empty string, matching what ParseCableData stores for an absent
        /// attribute.
        /// </summary>
        public BushingVFPFCableState()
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

        public String GetDataAsString()
        {
            // Emits exactly ten lines in the fixed order HV1 through MG, each ending with ";\n".
            // An object with HV1 = "A" and all else empty starts with "HV1, A;", followed by nine
            // lines with nothing after the comma. A property set to null prints like an empty one,
            // because string concatenation treats null as empty.
            return ""
                + "HV1, " + HV1 + ";\n"
                + "HV2, " + HV2 + ";\n"
                + "LV1, " + LV1 + ";\n"
                + "LV2, " + LV2 + ";\n"
                + "LV3, " + LV3 + ";\n"
                + "LVN, " + LVN + ";\n"
                + "M1, " + M1 + ";\n"
                + "M2, " + M2 + ";\n"
                + "M3, " + M3 + ";\n"
                + "MG, " + MG + ";\n";
        }
        #endregion
    }
}

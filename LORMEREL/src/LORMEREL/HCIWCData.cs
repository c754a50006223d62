namespace LORMEREL
{
    /// <summary>
    /// HCIWCData class object, used in hot collar and excitation results
    /// </summary>
    public class HCIWCData
    {
        /// <summary>
        /// All six readings start at 0 until they are set, so an unset reading prints as 0.
        /// </summary>
        private double _mMtrL;
        private double _wMtrL;
        private double _pMtrL;
        private double _mMtrR;
        private double _wMtrR;
        private double _pMtrR;

        /// <summary>
        /// Main meter left
        /// </summary>
        public double MMtrL
        {
            get { return _mMtrL; }
            set { _mMtrL = value; }
        }

        /// <summary>
        /// Watt meter left
        /// </summary>
        public double WMtrL
        {
            get { return _wMtrL; }
            set { _wMtrL = value; }
        }

        /// <summary>
        /// Potential meter left
        /// </summary>
        public double PMtrL
        {
            get { return _pMtrL; }
            set { _pMtrL = value; }
        }

        /// <summary>
        /// Main meter right
        /// </summary>
        public double MMtrR
        {
            get { return _mMtrR; }
            set { _mMtrR = value; }
        }

        /// <summary>
        /// Watt meter Right
        /// </summary>
        public double WMtrR
        {
            get { return _wMtrR; }
            set { _wMtrR = value; }
        }

        /// <summary>
        /// Potential meter Right
        /// </summary>
        public double PMtrR
        {
            get { return _pMtrR; }
            set { _pMtrR = value; }
        }

        /// <summary>
        /// Returns the HCIWC data as a string
        /// </summary>
        /// <returns></returns>
        public string GetDataAsString()
        {
            // Each reading goes on its own line as "name, value;", with the left side first and
            // then the right, e.g. "M-MtrL, 1.5;". Lines end with \n only, whatever the platform.
            string output = "HCIWC Data: \n";
            // ToString uses the current culture, so the decimal separator follows machine settings
            // and may itself be a comma.
            output += "M-MtrL, " + MMtrL.ToString() + ";\n";
            output += "W-MtrL, " + WMtrL.ToString() + ";\n";
            output += "P-MtrL, " + PMtrL.ToString() + ";\n";
            output += "M-MtrR, " + MMtrR.ToString() + ";\n";
            output += "W-MtrR, " + WMtrR.ToString() + ";\n";
            output += "P-MtrR, " + PMtrR.ToString() + ";\n";
            return output;
        }

    }
}

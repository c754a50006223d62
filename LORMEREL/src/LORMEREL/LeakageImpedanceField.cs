/*
 * Carries three impedance numbers as plain doubles with no checks; LeakageTest.ParseImpedanceData
 * fills them from the bmp-impedance, percent-impedance and delta-bmp-impedance attributes and uses
 * 0 for any that are missing.
 */
namespace LORMEREL
{
    public class LeakageImpedanceField
    {
        protected double _bmpImpedance;
        protected double _percentImpedance;
        protected double _deltaImpedance;

        public double BmpImpedance
        {
            get { return _bmpImpedance; }
            set { _bmpImpedance = value; }
        }

        public double PercentImpedance
        {
            get { return _percentImpedance; }
            set { _percentImpedance = value; }
        }

        public double DeltaImpedance
        {
            get { return _deltaImpedance; }
            set { _deltaImpedance = value; }
        }
    }
}

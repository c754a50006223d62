/*
 * Carries three reactance numbers as plain doubles with no checks; LeakageTest.ParseReactanceData
 * fills them from the bmp-reactance, percent-reactance and delta-bmp-reactance attributes and uses
 * 0 for any that are missing.
 */
namespace LORMEREL
{
    public class LeakageReactanceField
    {
        protected double _bmpReactance;
        protected double _percentReactance;
        protected double _deltaReactance;

        public double BmpReactance
        {
            get { return _bmpReactance; }
            set { _bmpReactance = value; }
        }

        public double PercentReactance
        {
            get { return _percentReactance; }
            set { _percentReactance = value; }
        }

        public double DeltaReactance
        {
            get { return _deltaReactance; }
            set { _deltaReactance = value; }
        }
    }
}

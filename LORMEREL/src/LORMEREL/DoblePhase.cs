/*
 * Holds one dated record of four string values named H1, H2, X1 and X2, with plain get and set
 * access and no logic. Date is nullable, so an unset date stays null rather than
 * DateTime.MinValue.
 */
using System;

namespace LORMEREL
{
    //LORMEREL1.2
    public class DoblePhase
    {
        //Date
        private DateTime? _date;

        //H1
        private string _h1;

        //H2
        private string _h2;

        //X1
        private string _x1;

        //X2
        private string _x2;

        public DateTime? Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string H1
        {
            get { return _h1; }
            set { _h1 = value; }
        }
        public string H2
        {
            get { return _h2; }
            set { _h2 = value; }
        }
        public string X1
        {
            get { return _x1; }
            set { _x1 = value; }
        }
        public string X2
        {
            get { return _x2; }
            set { _x2 = value; }
        }

        public DoblePhase()
        {

        }
    }
}

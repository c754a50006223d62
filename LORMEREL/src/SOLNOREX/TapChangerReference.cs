/*
 * Holds a tap changer's id, position and type as raw attribute text.
 * OLTCDRMTest.ParseTapChangerData creates it both for reference entries and for the tested tap
 * changer.
 */
using System;

namespace SOLNOREX
{
    public class TapChangerReference
    {
        protected string _tapId;
        protected string _tapPosition;
        protected string _tapType;

        public string TapId
        {
            get { return _tapId; }
            set { _tapId = value; }
        }
        public string TapPosition
        {
            get { return _tapPosition; }
            set { _tapPosition = value; }
        }
        public string TapType
        {
            get { return _tapType; }
            set { _tapType = value; }
        }
        
        /// <summary>
        /// Empty defaults keep an unparsed reference, such as OLTCDRMResult's initial TestedOLTC,
        /// free of null strings.
        /// </summary>
        public TapChangerReference()
        {
            TapId = String.Empty;
            TapPosition = String.Empty;
            TapType = String.Empty;
        }
    }
}

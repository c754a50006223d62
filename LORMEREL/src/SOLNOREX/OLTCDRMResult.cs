/*
 * Holds one parsed oltc-drm-test result and is filled by OLTCDRMTest.ParseOLTCData. The
 * constructor gives every reference-typed member a non-null starting value, so the parser can
 * append to the two lists directly and unparsed parts never read as null.
 */
using System;
using System.Collections.Generic;
using LORMEREL;

namespace SOLNOREX
{
    public class OLTCDRMResult
    {
        protected Nullable<DateTime> _date;
        protected string _rating;
        protected string _ratedBy;
        protected double _dcLimit;
        /// <summary>
        /// The sampling rate is kept as the raw attribute text, not parsed as a number, unlike
        /// DCLimit.
        /// </summary>
        protected string _samplingRate;
        protected HCIWCData _iwcData;
        protected List<TapChangerReference> _tapChangerReferences;
        protected TapChangerReference _testedOLTC;
        protected double _requestedAmps;
        /// <summary>
        /// Holds phases in a, b, c order but only those present in the XML, so a list position does
        /// not by itself identify a phase.
        /// </summary>
        protected List<PhaseResult> _phaseResults;
        protected double _sampleTime;
        /// <summary>
        /// Both flags default to false, which is also what an absent or empty include element
        /// leaves.
        /// </summary>
        protected bool _includeDRM;
        protected bool _includeTap;

        public Nullable<DateTime> Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string Rating
        {
            get { return _rating; }
            set { _rating = value; }
        }

        public string RatedBy
        {
            get { return _ratedBy; }
            set { _ratedBy = value; }
        }

        public double DCLimit
        {
            get { return _dcLimit; }
            set { _dcLimit = value; }
        }

        public string SamplingRate
        {
            get { return _samplingRate; }
            set { _samplingRate = value; }
        }

        public HCIWCData IWCData
        {
            get { return _iwcData; }
            set { _iwcData = value; }
        }

        public  List<TapChangerReference> TapChangerReferences
        {
            get { return _tapChangerReferences; }
            set { _tapChangerReferences = value; }
        }

        public TapChangerReference TestedOLTC
        {
            get { return _testedOLTC; }
            set { _testedOLTC = value; }
        }

        public double RequestedAmps
        {
            get { return _requestedAmps; }
            set { _requestedAmps = value; }
        }

        public List<PhaseResult> PhaseResults
        {
            get { return _phaseResults; }
            set { _phaseResults = value; }
        }

        public double SampleTime
        {
            get { return _sampleTime; }
            set { _sampleTime = value; }
        }

        public bool IncludeDRM
        {
            get { return _includeDRM; }
            set { _includeDRM = value; }
        }

        public bool IncludeTap
        {
            get { return _includeTap; }
            set { _includeTap = value; }
        }
        
        /// <summary>
        /// Date stays null, and the numbers and flags stay at 0 or false, until ParseOLTCData sets
        /// them from data that is present.
        /// </summary>
        public OLTCDRMResult()
        {
            Rating = String.Empty;
            RatedBy = String.Empty;
            SamplingRate = String.Empty;
            IWCData = new HCIWCData();
            TapChangerReferences = new List<TapChangerReference>();
            TestedOLTC = new TapChangerReference();
            PhaseResults = new List<PhaseResult>();
        }
    }
}

/*
 * Holds one phase's parsed values (test circuit text, test kV and actual amps), filled by
 * OLTCDRMTest.ParsePhaseResult.
 */
using System;

namespace SOLNOREX
{
    public class PhaseResult
    {
        protected string _testCircuit;
        protected double _testkV;
        protected double _actualAmps;
        
        public string TestCircuit
        {
            get { return _testCircuit; }
            set { _testCircuit = value; }
        }
        public double TestkV
        {
            get { return _testkV; }
            set { _testkV = value; }
        }
        public double ActualAmps
        {
            get { return _actualAmps; }
            set { _actualAmps = value; }
        }
        /// <summary>
        /// Only TestCircuit needs a default, since the two doubles already start at 0.
        /// </summary>
        public PhaseResult()
        {
            TestCircuit = String.Empty;
        }
    }
}

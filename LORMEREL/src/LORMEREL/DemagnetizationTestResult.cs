/*
 * Holds the measurements of one demagnetization run together with its excitation results, and
 * writes them out as text rows that each end in a semicolon. Values are set from outside: the
 * constructor only creates the empty excitation list, and GetDataAsString appends each excitation
 * result's own text after the run's fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORMEREL
{
    public class DemagnetizationTestResult
	{
		/// <summary>
		/// Nullable, so a run without a test date can be told apart from one that has a date; a
		/// null date prints as an empty value.
		/// </summary>
		private DateTime? _date;

		private double _acVoltage;

		private double _dcImpedance;

		private double _dcVoltage;

		private double _frequency;

		/// <summary>
		/// The three phase flags default to false until a caller sets them.
		/// </summary>
		private bool _phase1Completion;

		private bool _phase2Completion;

		private bool _phase3Completion;

		#region Getters/Setters

		private List<ExcitationResult> _excitationResults;
		public DateTime? Date
		{
			get
			{
				return _date;
			}
			set
			{
				_date = value;
			}
		}

		public double ACVoltage
		{
			get
			{
				return _acVoltage;
			}
			set
			{
				_acVoltage = value;
			}
		}

		public double DCImpedance
		{
			get
			{
				return _dcImpedance;
			}
			set
			{
				_dcImpedance = value;
			}
		}

		public double DCVoltage
		{
			get
			{
				return _dcVoltage;
			}
			set
			{
				_dcVoltage = value;
			}
		}

		public double Frequency
		{
			get
			{
				return _frequency;
			}
			set
			{
				_frequency = value;
			}
		}

		public bool Phase1Completion
		{
			get
			{
				return _phase1Completion;
			}
			set
			{
				_phase1Completion = value;
			}
		}

		public bool Phase2Completion
		{
			get
			{
				return _phase2Completion;
			}
			set
			{
				_phase2Completion = value;
			}
		}

		public bool Phase3Completion
		{
			get
			{
				return _phase3Completion;
			}
			set
			{
				_phase3Completion = value;
			}
		}

		public List<ExcitationResult> ExcitationResults
		{
			get { return _excitationResults; }
			set
			{
				_excitationResults = value;
			}
		}
		#endregion

		public DemagnetizationTestResult()
		{
			ExcitationResults = new List<ExcitationResult>();
		}

		/// <summary>
		/// This method returns all of the info from a DemagnetizationTestResult as a formatted string, in a .csv file.
		/// </summary>
		public string GetDataAsString()
		{
			// Each field becomes one "label, value;" line, with numbers and the date formatted in
			// the current culture. Excitation results follow under zero-based headers, for example
			// "Excitation Result 0;" for the first one.
			string data = string.Empty;

			data += string.Format("Date Tested, {0};\n", Date);
			data += string.Format("AC Voltage, {0};\n", ACVoltage);
			data += string.Format("DC Impedance, {0};\n", DCImpedance);
			data += string.Format("DC Voltage, {0};\n", DCVoltage);
			data += string.Format("Frequency, {0};\n", Frequency);
			data += string.Format("Phase 1 Completion, {0};\n",Phase1Completion);
			data += string.Format("Phase 2 Completion, {0};\n", Phase2Completion);
			data += string.Format("Phase 3 Completion, {0};\n", Phase3Completion);
			for (int i = 0; i < ExcitationResults.Count(); i++)
			{
				data += string.Format("Excitation Result {0};\n", i);
				data += ExcitationResults[i].GetDataAsString();
			}
			return data;
		}
	}
}

/*
 * Reads one demagnetization test from an XML element into memory and writes it back out as text
 * rows that each end in a semicolon. ParseFromNode is the entry point. It hands the
 * demagnetization-connections child to ParseConnections, then builds one DemagnetizationTestResult
 * per results element through ParseDemagnetizationData. That method calls ParseExcitationData for
 * each excitation child, which calls ParseIwcData for each iwc-data child beneath it. A missing
 * attribute leaves a string empty or a number at its default, but a present, malformed number,
 * boolean or date throws from its Convert call and stops the parse. GetDataAsString walks the same
 * tree in list order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace LORMEREL
{
    /// <summary>
    /// Holds the connection and lead settings shared by all results, plus the list of per-run
    /// results. ParseFromNode fills an instance, and each call appends results rather than
    /// replacing them.
    /// </summary>
    public class DemagnetizationTest
	{
		#region Variables

		/// <summary>
		/// Results are kept in the order their elements appear in the XML. The constructor creates
		/// the list empty, so parsing and GetDataAsString can use it directly unless a caller
		/// assigns null through the setter.
		/// </summary>
		private List<DemagnetizationTestResult> _demagnetizationTestResults;

		/// <summary>
		/// The connection and lead strings hold attribute text exactly as read, with no validation;
		/// an empty string means the attribute was absent.
		/// </summary>
		private string _connection1;

		private string _connection2;

		private string _connection3;

		private string _connection4;

		private string _connection5;

		private string _connection6;

		private string _energizeLead1;

		private string _energizeLead2;

		private string _energizeLead3;

		private string _measureLead1;

		private string _measureLead2;

		private string _measureLead3;

		/// <summary>
		/// Starts at 0 and stays 0 when rated-volts is missing or empty, so a stored 0 cannot be
		/// told apart from an absent rating.
		/// </summary>
		private double _ratedVoltage;

		#endregion

		#region Getters/Setters
		public List<DemagnetizationTestResult> DemagnetizationTestResults
		{
			get
			{
				return _demagnetizationTestResults;
			}
			set
			{
				_demagnetizationTestResults = value;
			}
		}

		public string Connection1
		{
			get
			{
				return _connection1;
			}
			set
			{
				_connection1 = value;
			}
		}

		public string Connection2
		{
			get
			{
				return _connection2;
			}
			set
			{
				_connection2 = value;
			}
		}

		public string Connection3
		{
			get
			{
				return _connection3;
			}
			set
			{
				_connection3 = value;
			}
		}

		public string Connection4
		{
			get
			{
				return _connection4;
			}
			set
			{
				_connection4 = value;
			}
		}

		public string Connection5
		{
			get
			{
				return _connection5;
			}
			set
			{ 
				_connection5 = value;
			}
		}

		public string Connection6
		{
			get
			{
				return _connection6;
			}
			set
			{
				_connection6 = value;
			}
		}

		public string EnergizeLead1
		{
			get
			{
				return _energizeLead1;
			}
			set
			{
				_energizeLead1 = value;
			}
		}

		public string EnergizeLead2
		{
			get
			{
				return _energizeLead2;
			}
			set
			{
				_energizeLead2 = value;
			}
		}

		public string EnergizeLead3
		{
			get
			{
				return _energizeLead3;
			}
			set
			{
				_energizeLead3 = value;
			}
		}

		public string MeasureLead1
		{
			get
			{
				return _measureLead1;
			}
			set
			{
				_measureLead1 = value;
			}
		}

		public string MeasureLead2
		{
			get
			{
				return _measureLead2;
			}
			set
			{
				_measureLead2 = value;
			}
		}

		public string MeasureLead3
		{
			get
			{
				return _measureLead3;
			}
			set
			{
				_measureLead3 = value;
			}
		}

		public double RatedVoltage
		{
			get
			{
				return _ratedVoltage;
			}
			set
			{
				_ratedVoltage = value;
			}
		}

		#endregion

		/// <summary>
		/// Every string starts empty and the result list starts empty, so an unparsed instance
		/// prints blank fields and no result sections; RatedVoltage is left at 0.
		/// </summary>
		public DemagnetizationTest()
		{
			DemagnetizationTestResults = new List<DemagnetizationTestResult>();
			Connection1 = String.Empty;
			Connection2 = String.Empty;
			Connection3 = String.Empty;
			Connection4 = String.Empty;
			Connection5 = String.Empty;
			Connection6 = String.Empty;
			EnergizeLead1 = String.Empty;
			EnergizeLead2= String.Empty;
			EnergizeLead3 = String.Empty;
			MeasureLead1 = String.Empty;
			MeasureLead2 = String.Empty;
			MeasureLead3 = String.Empty;
		}

		/// <summary>
		/// A null node is ignored. A missing connections child leaves the existing strings in
		/// place: the constructor's empty values, or whatever an earlier call set.
		/// </summary>
		public void ParseFromNode(XmlNode node)
		{
			if (node != null)
			{
				XmlNode demagnetizationConnectionsNode = node.SelectSingleNode("demagnetization-connections");
				if (demagnetizationConnectionsNode != null)
				{
					ParseConnections(demagnetizationConnectionsNode);
				}

				// The relative path matches results elements under any
				// demagnetization-test-results-set child, so results from several sets are
				// flattened into one list in document order. Because each result is appended, a
				// second call on the same instance adds to the earlier results.
				foreach (XmlNode demagnetizationDataNode in node.SelectNodes("demagnetization-test-results-set/demagnetization-test-results"))
				{
					DemagnetizationTestResult data = ParseDemagnetizationData(demagnetizationDataNode);
					DemagnetizationTestResults.Add(data);
				}
			}
		}

		/// <summary>
		/// This method is used to pull in data from the parent node, passed in from a .xml file.
		/// It needs to be hard coded, as there are different variables that are being pulled in on the connections.
		/// </summary>
		/// <param name="node">The XML node that holds the connection attributes.</param>
		public void ParseConnections(XmlNode node)
		{
			if (node != null)
			{
				XmlAttributeCollection collection = node.Attributes;
				// GetNamedItem returns null for a missing attribute, and ?.Value ?? "" turns that
				// into an empty string. As a result, each of the twelve string fields is
				// overwritten on every call and is cleared to empty when its attribute is absent.
				Connection1 = collection.GetNamedItem("conn-1")?.Value ?? "";
				Connection2 = collection.GetNamedItem("conn-2")?.Value ?? "";
				Connection3 = collection.GetNamedItem("conn-3")?.Value ?? "";
				Connection4 = collection.GetNamedItem("conn-4")?.Value ?? "";
				Connection5 = collection.GetNamedItem("conn-5")?.Value ?? "";
				Connection6 = collection.GetNamedItem("conn-6")?.Value ?? "";
				EnergizeLead1 = collection.GetNamedItem("demag-energize-lead-1")?.Value ?? "";
				EnergizeLead2 = collection.GetNamedItem("demag-energize-lead-2")?.Value ?? "";
				EnergizeLead3 = collection.GetNamedItem("demag-energize-lead-3")?.Value ?? "";
				MeasureLead1 = collection.GetNamedItem("demag-measure-lead-1")?.Value ?? "";
				MeasureLead2 = collection.GetNamedItem("demag-measure-lead-2")?.Value ?? "";
				MeasureLead3 = collection.GetNamedItem("demag-measure-lead-3")?.Value ?? "";

				// Unlike the string fields, RatedVoltage is assigned only when rated-volts is
				// non-empty, so an absent attribute keeps the earlier value.
				string temp = collection.GetNamedItem("rated-volts")?.Value ?? "";
				if (temp != "")
				{
					// Invariant culture makes "13.8" parse as 13.8 whatever the machine's locale
					// is; text such as "n/a" throws FormatException and ends the parse.
					RatedVoltage = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// For a non-null node, builds a new result from one results element; for a null node,
		/// returns null. Any value whose attribute or child element is absent keeps its default: 0,
		/// false, a null date, or an empty excitation list.
		/// </summary>
		public DemagnetizationTestResult ParseDemagnetizationData(XmlNode node)
		{
			if (node != null)
			{
				DemagnetizationTestResult data = new DemagnetizationTestResult();
				XmlAttributeCollection collection = node.Attributes;
				string temp;
				// Excitation children are added in a fixed order, test1 then test2, each only if
				// present. When only test2 exists it lands at index 0, so list position alone does
				// not show which test it came from.
				XmlNode excitationTest1Node = node.SelectSingleNode("demagnetization-excitation-test1");
				if (excitationTest1Node != null)
				{
					ExcitationResult excitationResult = ParseExcitationData(excitationTest1Node);
					data.ExcitationResults.Add(excitationResult);
				}
				XmlNode excitationTest2Node = node.SelectSingleNode("demagnetization-excitation-test2");
				if (excitationTest2Node != null)
				{
					ExcitationResult excitationResult = ParseExcitationData(excitationTest2Node);
					data.ExcitationResults.Add(excitationResult);
				}
				XmlNode demagnetizationTestNode = node.SelectSingleNode("demagnetization-demag-test");
				if (demagnetizationTestNode != null)
				{
					// All of the run's measurement values and flags come from the demag-test
					// child's attributes.
					collection = demagnetizationTestNode.Attributes;
					temp = collection.GetNamedItem("voltage-ac")?.Value ?? "";
					if(temp != "")
					{
						data.ACVoltage = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("current-c")?.Value ?? "";
					if (temp != "")
					{
						data.DCImpedance = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("dc-voltage-limit")?.Value ?? "";
					if (temp != "")
					{
						data.DCVoltage = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("frequency")?.Value ?? "";
					if (temp != "")
					{
						data.Frequency = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					// The && short-circuits, so a missing phase flag yields false without calling
					// Convert.ToBoolean. A present value must be "True" or "False" in any letter
					// case, otherwise FormatException is thrown.
					temp = collection.GetNamedItem("phase-a-test-completed")?.Value ?? "";
					data.Phase1Completion = temp != "" && Convert.ToBoolean(temp);
					temp = collection.GetNamedItem("phase-b-test-completed")?.Value ?? "";
					data.Phase2Completion = temp != "" && Convert.ToBoolean(temp);
					temp = collection.GetNamedItem("phase-c-test-completed")?.Value ?? "";
					data.Phase3Completion = temp != "" && Convert.ToBoolean(temp);
					// Convert.ToDateTime parses with the current culture, unlike the
					// invariant-culture numbers above. When the attribute is absent, Date stays
					// null.
					temp = collection.GetNamedItem("date-tested-utc")?.Value ?? "";
					if (temp != "")
					{
						data.Date = Convert.ToDateTime(temp);
					}
				}

				return data;
			} else
			{
				return null;
			}
		}

		/// <summary>
		/// Builds one ExcitationResult from an excitation element, or returns null for a null node.
		/// Identifying attributes come from the element itself, measurements come from its
		/// exciting-current-fields child, and its iwc-data children become HCIWCList entries.
		/// </summary>
		public ExcitationResult ParseExcitationData(XmlNode node)
		{
			if (node != null)
			{
				ExcitationResult data = new ExcitationResult();
				string temp;
				XmlAttributeCollection collection = node.Attributes;
				data.Detc = collection.GetNamedItem("detc")?.Value ?? "";
				data.Ltc = collection.GetNamedItem("ltc")?.Value ?? "";
				temp = collection.GetNamedItem("include-in-plot")?.Value ?? "";
				// Follows the same rule as the phase flags: an absent include-in-plot gives false,
				// and a value other than True/False throws.
				data.Included = temp != "" && Convert.ToBoolean(temp);
				data.DetcLabel = collection.GetNamedItem("detc-id")?.Value ?? "";
				data.LtcLabel = collection.GetNamedItem("ltc-id")?.Value ?? "";
				// If exciting-current-fields is missing, every measurement keeps its default. The
				// iwc-data loop below still runs, because it reads children of the excitation
				// element rather than of this child.
				XmlNode excitingCurrentNode = node.SelectSingleNode("exciting-current-fields");
				if (excitingCurrentNode != null)
				{
					collection = excitingCurrentNode.Attributes;
					temp = collection.GetNamedItem("date-tested-utc")?.Value ?? "";
					if (temp != "")
					{
						data.Date = Convert.ToDateTime(temp);
					}
					data.Rating = collection.GetNamedItem("rating-expert-system")?.Value ?? "";
					data.RatedBy = collection.GetNamedItem("rating-tester")?.Value ?? "";
					data.Message = collection.GetNamedItem("message-expert-system")?.Value ?? "";
					temp = collection.GetNamedItem("test-kV")?.Value ?? "";
					if (temp != "")
					{
						data.TestKV = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					data.Circuit1 = collection.GetNamedItem("test-circuit-1")?.Value ?? "";
					data.Circuit2 = collection.GetNamedItem("test-circuit-2")?.Value ?? "";
					data.Circuit3 = collection.GetNamedItem("test-circuit-3")?.Value ?? "";
					// Each per-phase number (mA, watts and actualkv for phases 1 to 3) is set only
					// when present. For example, a record with only mA-1 and mA-2 leaves mA3 at 0.
					temp = collection.GetNamedItem("mA-1")?.Value ?? "";
					if (temp != "")
					{
						data.mA1 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("mA-2")?.Value ?? "";
					if (temp != "")
					{
						data.mA2 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("mA-3")?.Value ?? "";
					if (temp != "")
					{
						data.mA3 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("watts-1")?.Value ?? "";
					if (temp != "")
					{
						data.Loss1 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("watts-2")?.Value ?? "";
					if (temp != "")
					{
						data.Loss2 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("watts-3")?.Value ?? "";
					if (temp != "")
					{
						data.Loss3 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("actualkv-1")?.Value ?? "";
					if (temp != "")
					{
						data.kV1 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("actualkv-2")?.Value ?? "";
					if(temp != "")
					{
						data.kV2 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("actualkv-3")?.Value ?? "";
					if(temp != "")
					{
						data.kV3 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					// These fields are stored as raw text with no numeric conversion, so any
					// format is accepted and passed through unchanged.
					data.LC1 = collection.GetNamedItem("l-or-c-1")?.Value ?? "";
					data.LC2 = collection.GetNamedItem("l-or-c-2")?.Value ?? "";
					data.LC3 = collection.GetNamedItem("l-or-c-3")?.Value ?? "";
					data.FreqPCT1 = collection.GetNamedItem("FrequencyPCT1")?.Value ?? "";
					data.FreqPCT2 = collection.GetNamedItem("FrequencyPCT2")?.Value ?? "";
					data.FreqPCT3 = collection.GetNamedItem("FrequencyPCT3")?.Value ?? "";
					data.WindingID = collection.GetNamedItem("winding-id")?.Value ?? "";
					data.WindingTap = collection.GetNamedItem("winding-tap")?.Value ?? "";
				}

				// Each iwc-data child becomes one entry, appended in document order. An element
				// with no attributes still yields an entry with all values at their defaults.
				foreach (XmlNode iwcDataNode in node.SelectNodes("iwc-data"))
				{
					HCIWCData hcIwc = ParseIwcData(iwcDataNode);
					data.HCIWCList.Add(hcIwc);
				}

				return data;
			} else
			{
				return null;
			}
		}

		/// <summary>
		/// Reads six numeric attributes into a new HCIWCData, setting each only when present, and
		/// returns null for a null node.
		/// </summary>
		public HCIWCData ParseIwcData(XmlNode node)
		{
			if (node != null)
			{
				HCIWCData data = new HCIWCData();
				XmlAttributeCollection collection = node.Attributes;
				// Uses the invariant culture like the other numeric fields; a malformed value
				// throws FormatException, and the exception propagates out through the calling
				// parse methods.
				string temp = collection.GetNamedItem("m-mtrL")?.Value ?? "";
				if (temp != "")
				{
					data.MMtrL = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
				}
				temp = collection.GetNamedItem("w-mtrL")?.Value ?? "";
				if (temp != "")
				{
					data.WMtrL = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
				}
				temp = collection.GetNamedItem("p-mtrL")?.Value ?? "";
				if (temp != "")
				{
					data.PMtrL = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
				}
				temp = collection.GetNamedItem("m-mtrR")?.Value ?? "";
				if (temp != "")
				{
					data.MMtrR = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
				}
				temp = collection.GetNamedItem("w-mtrR")?.Value ?? "";
				if (temp != "")
				{
					data.WMtrR = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
				}
				temp = collection.GetNamedItem("p-mtrR")?.Value ?? "";
				if (temp != "")
				{
					data.PMtrR = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
				}

				return data;
			} else
			{
				return null;
			}
		}

		/// <summary>
		/// This method gives back a string representation of the DemagnetizationTest objecct
		/// </summary>
		/// <returns>A string formatted in the .csv with all of the data so far from a parsed .xml file.</returns>
		public string GetDataAsString()
		{
			// Builds the text by repeated concatenation: one "label, value;" line per field, then
			// each result's own text under a zero-based header. For example, two results produce
			// "Demagnetization Result 0;" and "Demagnetization Result 1;".
			string data = string.Empty;

			data += string.Format("Connection 1, {0};\n",Connection1);
			data += string.Format("Connection 2, {0};\n", Connection2);
			data += string.Format("Connection 3, {0};\n", Connection3);
			data += string.Format("Connection 4, {0};\n", Connection4);
			data += string.Format("Connection 5, {0};\n", Connection5);
			data += string.Format("Connection 6, {0};\n", Connection6);
			data += string.Format("Energize Lead 1, {0};\n", EnergizeLead1);
			data += string.Format("Energize Lead 2, {0};\n", EnergizeLead2);
			data += string.Format("Energize Lead 3, {0};\n", EnergizeLead3);
			data += string.Format("Measured Lead 1, {0};\n", MeasureLead1);
			data += string.Format("Measured Lead 2, {0};\n", MeasureLead2);
			data += string.Format("Measured Lead 3, {0};\n", MeasureLead3);
			// string.Format uses the current culture here, so the decimal separator in the output
			// follows the machine's settings, whereas parsing used the invariant culture.
			data += string.Format("Rated Voltage, {0};\n", RatedVoltage);
			for (int i = 0; i < DemagnetizationTestResults.Count(); i++)
			{
				data += string.Format("Demagnetization Result {0};\n", i);
				data += DemagnetizationTestResults[i].GetDataAsString();
			}
			return data;
		}
	}
}

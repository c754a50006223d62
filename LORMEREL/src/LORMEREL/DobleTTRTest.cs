/*
 * Reads ratio test results from an XML element into one flat list and writes them out as text rows
 * that each end in a semicolon. ParseFromNode gathers three kinds of child element and passes each
 * to ParseDobleTTRData. That method reads the ratio-test-fields child, passing its iwc-data
 * children to ParseIwcData and its tap-changer references to ParseTap. An absent attribute leaves
 * an empty string or a default number, but a malformed number or date throws from its Convert
 * call. GetDataAsString prints the results in list order under zero-based headers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace LORMEREL
{
    public class DobleTTRTest
	{
		#region Variables

		private List<DobleTTRTestResult> _dobleTTRTestResults;

		#endregion

		#region Getters/Setters

		public List<DobleTTRTestResult> DobleTTRTestResults
		{
			get
			{
				return _dobleTTRTestResults;
			}
			set
			{
				_dobleTTRTestResults = value;
			}
		}
		#endregion

		public DobleTTRTest()
		{
			DobleTTRTestResults = new List<DobleTTRTestResult>();
		}

		/// <summary>
		/// This method parses the Doble TTR data from a .xml file. The child nodes are doble-ratio-test,
		/// doble-ratio-testHT and doble-ratio-testLT; we go through each of these nodes and parse it.
		/// </summary>
		/// <param name="node"></param>
		public void ParseFromNode(XmlNode node)
		{
			if (node != null)
			{
				// Results are grouped by element name, not by document order: all doble-ratio-test
				// children come first, then the HT ones, then the LT ones. For example, children
				// in the order LT, plain, HT end up as plain at index 0, HT at 1 and LT at 2. Each
				// call appends to the existing list.
				foreach (XmlNode dobleTTRTestNode in node.SelectNodes("doble-ratio-test"))
				{
					DobleTTRTestResult data = ParseDobleTTRData(dobleTTRTestNode);
					DobleTTRTestResults.Add(data);
				}

				foreach (XmlNode dobleTTRTestNode in node.SelectNodes("doble-ratio-testHT"))
				{
					DobleTTRTestResult data = ParseDobleTTRData(dobleTTRTestNode);
					DobleTTRTestResults.Add(data);
				}

				foreach (XmlNode dobleTTRTestNode in node.SelectNodes("doble-ratio-testLT"))
				{
					DobleTTRTestResult data = ParseDobleTTRData(dobleTTRTestNode);
					DobleTTRTestResults.Add(data);
				}
			}
		}

		/// <summary>
		/// Builds one result from a test element, or returns null for a null node. Every value is
		/// read from the ratio-test-fields child, so when that child is missing the result holds
		/// only defaults and empty lists.
		/// </summary>
		public DobleTTRTestResult ParseDobleTTRData(XmlNode node)
		{
			if (node != null)
			{
				DobleTTRTestResult data = new DobleTTRTestResult();
				XmlAttributeCollection collection = node.Attributes;
				string temp;
				XmlNode fieldsNode = node.SelectSingleNode("ratio-test-fields");
				if (fieldsNode != null)
				{
					collection = fieldsNode.Attributes;
					// Convert.ToDateTime parses with the current culture, while the numeric
					// attributes below use the invariant culture; an absent date leaves Date at
					// its default.
					temp = collection.GetNamedItem("date-tested-utc")?.Value ?? "";
					if (temp != "")
					{
						data.Date = Convert.ToDateTime(temp);
					}
					data.Detc = collection.GetNamedItem("detc-position")?.Value ?? "";
					data.Ltc = collection.GetNamedItem("ltc-position")?.Value ?? "";
					data.DetcLabel = collection.GetNamedItem("detc-id")?.Value ?? "";
					data.LtcLabel = collection.GetNamedItem("ltc-id")?.Value ?? "";
					data.Rating = collection.GetNamedItem("rating-expert-system")?.Value ?? "";
					data.RatedBy = collection.GetNamedItem("rating-tester")?.Value ?? "";
					data.Message = collection.GetNamedItem("message-expert-system")?.Value ?? "";
					temp = collection.GetNamedItem("requested-test-kV")?.Value ?? "";
					if (temp != "")
					{
						data.RequestedkV = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("test-kV")?.Value ?? "";
					if (temp != "")
					{
						data.TestkV = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					data.Circuit = collection.GetNamedItem("test-circuit")?.Value ?? "";
					temp = collection.GetNamedItem("np-volt1")?.Value ?? "";
					if (temp != "")
					{
						data.HV = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("np-volt2")?.Value ?? "";
					if (temp != "")
					{
						data.LV = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("np-volt1")?.Value ?? "";
					if (temp != "")
					{
						data.HV = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					// Each numeric attribute is set only when present and non-empty, so an absent
					// ratio, limit, deviation or angle reads as 0 and cannot be told apart from a
					// measured 0.
					temp = collection.GetNamedItem("calratio")?.Value ?? "";
					if (temp != "")
					{
						data.CalcRatio = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("ratio-1")?.Value ?? "";
					if (temp != "")
					{
						data.Ratio1 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("ratio-2")?.Value ?? "";
					if (temp != "")
					{
						data.Ratio2 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("ratio-3")?.Value ?? "";
					if (temp != "")
					{
						data.Ratio3 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("min-limit")?.Value ?? "";
					if (temp != "")
					{
						data.MinLimit = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("max-limit")?.Value ?? "";
					if (temp != "")
					{
						data.MaxLimit = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("deviation-1")?.Value ?? "";
					if (temp != "")
					{
						data.Deviation1 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("deviation-2")?.Value ?? "";
					if (temp != "")
					{
						data.Deviation2 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("deviation-3")?.Value ?? "";
					if (temp != "")
					{
						data.Deviation3 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("angle-1")?.Value ?? "";
					if (temp != "")
					{
						data.Angle1 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("angle-2")?.Value ?? "";
					if (temp != "")
					{
						data.Angle2 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					temp = collection.GetNamedItem("angle-3")?.Value ?? "";
					if (temp != "")
					{
						data.Angle3 = Convert.ToDouble(temp, CultureInfo.InvariantCulture);
					}
					data.WindingID = collection.GetNamedItem("wdg-id")?.Value ?? "";
					data.WindingTap = collection.GetNamedItem("wdg-tap")?.Value ?? "";

					// Both iwc-data and tap-changer references are searched under
					// ratio-test-fields, not under the test element itself.
					foreach (XmlNode iwcDataNode in fieldsNode.SelectNodes("iwc-data"))
					{
						HCIWCData hcIwc = ParseIwcData(iwcDataNode);
						data.HCIWCList.Add(hcIwc);
					}

					// The path descends through tc-references and any tc-reference-set children,
					// so references from several sets are flattened into one list in document
					// order. Only non-null results of ParseTap are added.
					foreach (XmlNode tapNode in fieldsNode.SelectNodes("tc-references/tc-reference-set/tc-reference"))
					{
						TapChanger tc = ParseTap(tapNode);
						if (tc != null)
						{
							data.TapChangers.Add(tc);
						}
					}
				}

				return data;
			} else
			{
				return null;
			}
		}

		/// <summary>
		/// Maps attributes to properties exactly as DemagnetizationTest.ParseIwcData does. A
		/// renamed attribute has to be changed in both places to keep the two test types
		/// consistent.
		/// </summary>
		public HCIWCData ParseIwcData(XmlNode node)
		{
			if (node != null)
			{
				HCIWCData data = new HCIWCData();
				XmlAttributeCollection collection = node.Attributes;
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
		/// Copies the three tap-changer attributes as raw strings, empty when absent, and returns
		/// null only for a null node.
		/// </summary>
		public TapChanger ParseTap(XmlNode node)
		{
			if (node != null)
			{
				TapChanger data = new TapChanger();
				XmlAttributeCollection collection = node.Attributes;
				data.ID = collection.GetNamedItem("tapchanger-id")?.Value ?? "";
				data.Position = collection.GetNamedItem("tapchanger-position")?.Value ?? "";
				data.Type = collection.GetNamedItem("tapchanger-type")?.Value ?? "";

				return data;
			} else
			{
				return null;
			}
		}

		/// <summary>
		/// The output consists only of per-result sections. With two results, "Doble TTR Result 0;"
		/// comes before the first result's text and "Doble TTR Result 1;" before the second's; an
		/// empty list gives an empty string.
		/// </summary>
		public string GetDataAsString()
		{
			string data = string.Empty;
			for (int i = 0; i < DobleTTRTestResults.Count(); i++)
			{
				data += string.Format("Doble TTR Result {0};\n", i);
				data += DobleTTRTestResults[i].GetDataAsString();
			}
			return data;
		}
	}
}

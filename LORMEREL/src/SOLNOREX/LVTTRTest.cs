using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using LORMEREL;

namespace SOLNOREX
{
    public class LVTTRTest
    {
        protected List<LVTTRTestResult> _lvTTRTestResults;

        public List<LVTTRTestResult> LVTTRTestResults
        {
            get { return _lvTTRTestResults; }
            set { _lvTTRTestResults = value; }
        }

        public LVTTRTest()
        {
            LVTTRTestResults = new List<LVTTRTestResult>();
        }

        public void ParseFromNode(XmlNode node)
        {

            if (node != null)
            {
                XmlNodeList xTraces = node.SelectNodes("lvttratio-test");
                foreach (XmlNode subNode in xTraces)
                {
                    LVTTRTestResult ltr = ParseLVTTRData(subNode);
                    LVTTRTestResults.Add(ltr);
                }
            }
        }

        public LVTTRTestResult ParseLVTTRData(XmlNode node)
        {
            LVTTRTestResult ltr = null;
           
            if (node != null)
            {
                ltr = new LVTTRTestResult();

                String val = "";
                XmlAttribute xAttribute;
                XmlAttributeCollection xAttributeCollection;

                xAttributeCollection = node.Attributes;
                XmlNode attr = xAttributeCollection.GetNamedItem("label");
                if (attr != null)
                {
                    ltr.Label = attr.Value;
                }

                XmlNode ratiotest = node.SelectSingleNode("ratio-test-fields");
                if(ratiotest!=null)
                {
                    xAttributeCollection = ratiotest.Attributes;

                    // test date
                    xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("date-tested-utc");
                    val = xAttribute != null ? xAttribute.Value : "";
                    if (val != "")
                    {
                        ltr.Date = Convert.ToDateTime(val);
                    }

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("rating-expert-system")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    ltr.Rating = xAttribute != null ? xAttribute.Value : "";

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("rating-tester")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    ltr.RatedBy = xAttribute != null ? xAttribute.Value : "";

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("message-expert-system")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    ltr.Message = xAttribute != null ? xAttribute.Value : "";

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("requested-test-kV")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    if (val != "")
                    {
                        ltr.RequestedkV = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("hv-volt")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    if (val != "")
                    {
                        ltr.HvVolt = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("lv-volt")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    if (val != "")
                    {
                        ltr.LvVolt = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("benchmark-ratio")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    if (val != "")
                    {
                        ltr.BenchRatio = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("min-limit")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    if (val != "")
                    {
                        ltr.MinLimit = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("max-limit")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    if (val != "")
                    {
                        ltr.MaxLimit = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("benchmark-ratio-triple-phase")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    if (val != "")
                    {
                        ltr.BenchRatioTriple = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("min-limit-triple-phase")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    if (val != "")
                    {
                        ltr.MinLimitTriple = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("max-limit-triple-phase")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    if (val != "")
                    {
                        ltr.MaxLimitTriple = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                    }

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("detc-id")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    ltr.DetcId = xAttribute != null ? xAttribute.Value : "";

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("ltc-id")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    ltr.LtcId = xAttribute != null ? xAttribute.Value : "";

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("tri-phase-rating-expert-system")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    ltr.TripleRating = xAttribute != null ? xAttribute.Value : "";

                    val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("tri-phase-rating-tester")) != null ? ((XmlAttribute)xAttribute).Value : "");
                    ltr.TripleRatedBy = xAttribute != null ? xAttribute.Value : "";

                    XmlNode iwc = ratiotest.SelectSingleNode("iwc-data");
                    if (iwc != null)
                    {
                        ltr.IWC =this.ParseIwcData(iwc);
                    }
                }

                XmlNode cable = node.SelectSingleNode("cablestates");

                if (cable != null)
                {
                    ltr.CableState = ParseCableData(cable);
                }

            }

            return ltr;
        }

        public HCIWCData ParseIwcData(XmlNode node)
        {
            HCIWCData iwc = null;
            String val = "";
            if (node != null)
            {
                XmlAttribute xAttribute;
                XmlAttributeCollection xAttributeCollection;
                iwc = new HCIWCData();

                xAttributeCollection = node.Attributes;

                val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("m-mtrL")) != null ? ((XmlAttribute)xAttribute).Value : "");
                if (val != "")
                {
                    iwc.MMtrL = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("w-mtrL")) != null ? ((XmlAttribute)xAttribute).Value : "");
                if (val != "")
                {
                    iwc.WMtrL = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("p-mtrL")) != null ? ((XmlAttribute)xAttribute).Value : "");
                if (val != "")
                {
                    iwc.PMtrL = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("m-mtrR")) != null ? ((XmlAttribute)xAttribute).Value : "");
                if (val != "")
                {
                    iwc.MMtrR = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                 }

                val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("w-mtrR")) != null ? ((XmlAttribute)xAttribute).Value : "");
                if (val != "")
                {
                    iwc.WMtrR = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }

                val = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("p-mtrR")) != null ? ((XmlAttribute)xAttribute).Value : "");
                if (val != "")
                {
                    iwc.PMtrR = Convert.ToDouble(val, CultureInfo.InvariantCulture);
                }
            }
            return iwc;
        }

        public LVTTRCableState ParseCableData(XmlNode node)
        {
            LVTTRCableState cs = null;
            if (node != null)
            {
                cs = new LVTTRCableState();

                XmlAttribute xAttribute;
                XmlAttributeCollection xAttributeCollection;

                xAttributeCollection = node.Attributes;

                string temp = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("HV1")) != null ? ((XmlAttribute)xAttribute).Value : "");
                cs.HV1 = xAttribute != null ? xAttribute.Value : "";

                temp = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("HV2")) != null ? ((XmlAttribute)xAttribute).Value : "");
                cs.HV2 = xAttribute != null ? xAttribute.Value : "";

                temp = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("LV1")) != null ? ((XmlAttribute)xAttribute).Value : "");
                cs.LV1 = xAttribute != null ? xAttribute.Value : "";

                temp = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("LV2")) != null ? ((XmlAttribute)xAttribute).Value : "");
                cs.LV2 = xAttribute != null ? xAttribute.Value : "";

                temp = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("LV3")) != null ? ((XmlAttribute)xAttribute).Value : "");
                cs.LV3 = xAttribute != null ? xAttribute.Value : "";

                temp = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("LVN")) != null ? ((XmlAttribute)xAttribute).Value : "");
                cs.LVN = xAttribute != null ? xAttribute.Value : "";

                temp = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("M1")) != null ? ((XmlAttribute)xAttribute).Value : "");
                cs.M1 = xAttribute != null ? xAttribute.Value : "";

                temp = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("M2")) != null ? ((XmlAttribute)xAttribute).Value : "");
                cs.M2 = xAttribute != null ? xAttribute.Value : "";

                temp = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("M3")) != null ? ((XmlAttribute)xAttribute).Value : "");
                cs.M3 = xAttribute != null ? xAttribute.Value : "";

                temp = (string)((xAttribute = (XmlAttribute)xAttributeCollection.GetNamedItem("MG")) != null ? ((XmlAttribute)xAttribute).Value : "");
                cs.MG = xAttribute != null ? xAttribute.Value : "";
            }
            return cs;
        }
    }
}

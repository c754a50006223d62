/*
 * Reads one tap changer nameplate XML element, keeping most values as text but converting the step
 * counts and step voltage to numbers. ParseFromNode forwards the element's attributes to
 * ParseAttributes, which assigns the properties in a fixed order. A missing or empty numeric
 * attribute keeps its preset default, while a missing string attribute resets its property to "".
 * Bad numeric text throws partway through, leaving the properties assigned before it already set.
 */
using System;
using System.Globalization;
using System.Xml;

namespace LORMEREL
{
    public class TapChangerNameplateRecord
    {
        private string _ID = string.Empty;
        private string _LineID = string.Empty;
        private string _TapChangerType = string.Empty;
        private string _Winding = string.Empty;
        private string _Description = string.Empty;
        private string _Manufacturer = string.Empty;
        private string _Type = string.Empty;
        private string _TapChangerSerialNum = string.Empty;
        /// <summary>
        /// The defaults satisfy StepsUp + StepsDown + NeutralPositions = IntSteps (2 + 2 + 1 = 5),
        /// but parsing never checks this relation for loaded values.
        /// </summary>
        private int _IntSteps = 5;
        private int _StepsUp = 2;
        private int _StepsDown = 2;
        private double _StepkV = 10.0;
        private int _NeutralPositions = 1;
        private string _DblBoost = string.Empty;
        private string _DblBuck = string.Empty;
        private string _OilVolume = string.Empty;
        private string _NamingPref = string.Empty;
        private string _PulseDuration = string.Empty;
        private string _DelayAfterMovement = string.Empty;

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string LineID
        {
            get { return _LineID; }
            set { _LineID = value; }
        }

        public string TapChangerType
        {
            get { return _TapChangerType; }
            set { _TapChangerType = value; }
        }

        public string Winding
        {
            get { return _Winding; }
            set { _Winding = value; }
        }

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public string Manufacturer
        {
            get { return _Manufacturer; }
            set { _Manufacturer = value; }
        }

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string TapChangerSerialNum
        {
            get { return _TapChangerSerialNum; }
            set { _TapChangerSerialNum = value; }
        }

        public int IntSteps
        {
            get { return _IntSteps; }
            set { _IntSteps = value; }
        }

        public int StepsUp
        {
            get { return _StepsUp; }
            set { _StepsUp = value; }
        }

        public int StepsDown
        {
            get { return _StepsDown; }
            set { _StepsDown = value; }
        }

        public double StepkV
        {
            get { return _StepkV; }
            set { _StepkV = value; }
        }

        public int NeutralPositions
        {
            get { return _NeutralPositions; }
            set { _NeutralPositions = value; }
        }

        public string DblBoost
        {
            get { return _DblBoost; }
            set { _DblBoost = value; }
        }

        public string DblBuck
        {
            get { return _DblBuck; }
            set { _DblBuck = value; }
        }

        public string OilVolume
        {
            get { return _OilVolume; }
            set { _OilVolume = value; }
        }

        public string NamingPref
        {
            get { return _NamingPref; }
            set { _NamingPref = value; }
        }

        public string PulseDuration
        {
            get { return _PulseDuration; }
            set { _PulseDuration = value; }
        }

        public string DelayAfterMovement
        {
            get { return _DelayAfterMovement; }
            set { _DelayAfterMovement = value; }
        }

        //-------------------------------
        public void ParseFromNode(XmlNode DataNode)
        {
            // A null node leaves every property, including the numeric defaults, unchanged.
            if (DataNode != null)
            {
                ParseAttributes(DataNode.Attributes);
                DataNode.SelectSingleNode("detc-connections");
            }

        }
        //-------------------------------
        public void ParseAttributes(XmlAttributeCollection AttrCollection)
        {
            // A null collection skips all assignments, so the defaults of 5, 2, 2, 10.0 and 1
            // remain.
            if (AttrCollection != null)
            {
                ID = AttrCollection.GetNamedItem("id")?.Value ?? "";
                LineID = AttrCollection.GetNamedItem("line-id")?.Value ?? "";
                TapChangerType = AttrCollection.GetNamedItem("tapchanger-type")?.Value ?? "";
                Winding = AttrCollection.GetNamedItem("winding")?.Value ?? "";
                Description = AttrCollection.GetNamedItem("description")?.Value ?? "";
                Manufacturer = AttrCollection.GetNamedItem("mfr")?.Value ?? "";
                Type = AttrCollection.GetNamedItem("type")?.Value ?? "";
                TapChangerSerialNum = AttrCollection.GetNamedItem("tapchanger-serial-num")?.Value ?? "";
                // Only an absent or empty attribute keeps the default. Text such as "five" or
                // whitespace alone throws FormatException, and a value beyond the int range throws
                // OverflowException. ToInt32 parses with the current culture.
                string sVal = AttrCollection.GetNamedItem("int-steps")?.Value ?? "";
                if (sVal != "")
                    IntSteps = Convert.ToInt32(sVal);
                sVal = AttrCollection.GetNamedItem("steps-up")?.Value ?? "";
                if (sVal != "")
                    StepsUp = Convert.ToInt32(sVal);
                sVal = AttrCollection.GetNamedItem("steps-down")?.Value ?? "";
                if (sVal != "")
                    StepsDown = Convert.ToInt32(sVal);
                // Unlike its hyphenated neighbours, this attribute is named "StepkV" and is
                // matched exactly. The invariant culture reads "10.5" as 10.5 on any machine, but
                // it takes a comma as a thousands separator, so "10,5" becomes 105.
                sVal = AttrCollection.GetNamedItem("StepkV")?.Value ?? "";
                if (sVal != "")
                    StepkV = Convert.ToDouble(sVal, CultureInfo.InvariantCulture);
                sVal = AttrCollection.GetNamedItem("neutral-positions")?.Value ?? "";
                if (sVal != "")
                    NeutralPositions = Convert.ToInt32(sVal);
                // These values are stored as plain text, even where they look numeric, so no
                // conversion error can come from them.
                DblBoost = AttrCollection.GetNamedItem("dbl-boost")?.Value ?? "";
                DblBuck = AttrCollection.GetNamedItem("dbl-buck")?.Value ?? "";
                OilVolume = AttrCollection.GetNamedItem("oil-volume")?.Value ?? "";
                NamingPref = AttrCollection.GetNamedItem("naming-preference")?.Value ?? "";
                PulseDuration = AttrCollection.GetNamedItem("pulse-duration")?.Value ?? "";
                DelayAfterMovement = AttrCollection.GetNamedItem("delay-after-movement")?.Value ?? "";

            }
        }

    }
}

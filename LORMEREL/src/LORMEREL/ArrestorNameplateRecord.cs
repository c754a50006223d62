/*
 * Holds the attributes of one arrestor nameplate XML element as text, each starting as an empty
 * string. ParseFromNode passes the element's attribute collection to ParseAttributes, which looks
 * up each attribute by exact name and stores its value. No value is converted or validated, so kV
 * ratings and the replacement date stay as raw strings. A later parse overwrites every property,
 * and a missing attribute resets its property to empty.
 */
using System;
using System.Xml;

namespace LORMEREL
{
    public class ArrestorNameplateRecord
    {
        /// <summary>
        /// Every field starts as an empty string, so the getters return "" rather than null on a
        /// record that was never parsed.
        /// </summary>
        private string _ID = "";
        private string _SerialNum = "";
        private string _Manufacturer = "";
        private string _OverallCatalog = "";
        private string _UnitCatalog = "";
        private string _Type = "";
        private string _MiscData = "";
        private string _StackOrder = "";
        private string _RatedKV = "";
        private string _TestKV = "";
        private string _Status = "";
        private string _ReplacementDate = "";

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string SerialNum
        {
            get { return _SerialNum; }
            set { _SerialNum = value; }
        }

        public string Manufacturer
        {
            get { return _Manufacturer; }
            set { _Manufacturer = value; }
        }

        public string OverallCatalog
        {
            get { return _OverallCatalog; }
            set { _OverallCatalog = value; }
        }

        public string UnitCatalog
        {
            get { return _UnitCatalog; }
            set { _UnitCatalog = value; }
        }

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string MiscData
        {
            get { return _MiscData; }
            set { _MiscData = value; }
        }

        public string StackOrder
        {
            get { return _StackOrder; }
            set { _StackOrder = value; }
        }

        public string RatedKV
        {
            get { return _RatedKV; }
            set { _RatedKV = value; }
        }

        public string TestKV
        {
            get { return _TestKV; }
            set { _TestKV = value; }
        }

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public string ReplacementDate
        {
            get { return _ReplacementDate; }
            set { _ReplacementDate = value; }
        }

        //-------------------------------


        public void ParseFromNode(XmlNode DataNode)
        {
            // A null node leaves the record unchanged instead of throwing.
            if (DataNode != null)
            {
                ParseAttributes(DataNode.Attributes);
            }

        }

        //-------------------------------
        public void ParseAttributes(XmlAttributeCollection AttrCollection)
        {
            // A null collection, as on a node type that carries no attributes, skips all
            // assignments and keeps the current values.
            if (AttrCollection != null)
            {
                // GetNamedItem matches names case-sensitively, so an "ID" attribute would not fill
                // this property; a missing attribute yields null, which the ?? turns into "".
                ID = AttrCollection.GetNamedItem("id")?.Value ?? "";
                SerialNum = AttrCollection.GetNamedItem("sa-serial-num")?.Value ?? "";
                Manufacturer = AttrCollection.GetNamedItem("mfr")?.Value ?? "";
                OverallCatalog = AttrCollection.GetNamedItem("overall-catalog")?.Value ?? "";
                UnitCatalog = AttrCollection.GetNamedItem("unit-catalog")?.Value ?? "";
                Type = AttrCollection.GetNamedItem("type")?.Value ?? "";
                MiscData = AttrCollection.GetNamedItem("misc-data")?.Value ?? "";
                // The capital V in "rated-kV" and "test-kV" must match the XML exactly.
                RatedKV = AttrCollection.GetNamedItem("rated-kV")?.Value ?? "";
                TestKV = AttrCollection.GetNamedItem("test-kV")?.Value ?? "";
                StackOrder = AttrCollection.GetNamedItem("stack-order")?.Value ?? "";
                Status = AttrCollection.GetNamedItem("status")?.Value ?? "";
                // The date is stored unparsed, so callers must handle its format and time zone
                // themselves.
                ReplacementDate = AttrCollection.GetNamedItem("replacement-date-utc")?.Value ?? "";
            }
        }
    }
}

/*
 * Reads one leakage reactance nameplate XML element into string properties and a list of tap
 * changer references. ParseFromNode first takes id, detc-id and ltc-id from the element's own
 * attributes. It then reads the position, base and impedance values from the first "lr-fields"
 * child. Finally it builds one TapChangerReference for each child of
 * "tc-references/tc-reference-set". A missing attribute becomes an empty string, while a missing
 * child element leaves its properties as they were.
 */
using System.Collections.Generic;
using System.Xml;

namespace LORMEREL
{
    public class LeakageReactanceNameplateRecord
    {
        private string _ID = string.Empty;
        private string _DetcID = string.Empty;
        private string _LtcID = string.Empty;
        private string _DetcPosition = string.Empty;
        private string _LtcPosition = string.Empty;
        private string _BaseMVA = string.Empty;
        private string _BaseKV = string.Empty;
        private string _Impedance = string.Empty;

        /// <summary>
        /// This public list is filled by ParseFromNode and never cleared, so parsing a second node
        /// into the same object appends its references after the first node's.
        /// </summary>
        public List<TapChangerReference> TCReferenceSet = new List<TapChangerReference>();

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string DetcID
        {
            get { return _DetcID; }
            set { _DetcID = value; }
        }

        public string LtcID
        {
            get { return _LtcID; }
            set { _LtcID = value; }
        }

        public string DetcPosition
        {
            get { return _DetcPosition; }
            set { _DetcPosition = value; }
        }

        public string LtcPosition
        {
            get { return _LtcPosition; }
            set { _LtcPosition = value; }
        }

        public string BaseMVA
        {
            get { return _BaseMVA; }
            set { _BaseMVA = value; }
        }

        public string BaseKV
        {
            get { return _BaseKV; }
            set { _BaseKV = value; }
        }

        public string Impedance
        {
            get { return _Impedance; }
            set { _Impedance = value; }
        }

        //----------------------------------------
        public void ParseFromNode(XmlNode DataNode)
        {
            if (DataNode != null)
            {
                ParseAttributes(DataNode.Attributes);

                // SelectSingleNode with a relative name returns only the first matching direct
                // child; any further "lr-fields" elements are ignored.
                XmlNode LRFields = DataNode.SelectSingleNode("lr-fields");
                if (LRFields != null)
                {
                    // The attribute values are read straight from the child here, not through
                    // ParseAttributes, which only handles the three id attributes.
                    if (LRFields.Attributes != null)
                    {
                        DetcPosition = LRFields.Attributes.GetNamedItem("detc-position")?.Value ?? "";
                        LtcPosition = LRFields.Attributes.GetNamedItem("ltc-position")?.Value ?? "";
                        BaseMVA = LRFields.Attributes.GetNamedItem("base-MVA")?.Value ?? "";
                        BaseKV = LRFields.Attributes.GetNamedItem("base-kV")?.Value ?? "";
                        Impedance = LRFields.Attributes.GetNamedItem("impedance")?.Value ?? "";
                    }
                }

                XmlNode tcReferences = DataNode.SelectSingleNode("tc-references");
                if (tcReferences != null)
                {
                    // The references sit two levels down, so both elements must exist for any
                    // reference to be read.
                    XmlNode tcReferenceSet = tcReferences.SelectSingleNode("tc-reference-set");
                    if (tcReferenceSet != null)
                    {
                        // Every child node gets an entry, including comment or text nodes if
                        // present; their Attributes is null, so such entries keep empty strings.
                        foreach (XmlNode childNode in tcReferenceSet.ChildNodes)
                        {
                            TapChangerReference tcReference = new TapChangerReference();
                            tcReference.ParseFromNode(childNode);
                            TCReferenceSet.Add(tcReference);
                        }
                    }
                }
            }
        }
        //-------------------------------
        public void ParseAttributes(XmlAttributeCollection AttrCollection)
        {
            // A null collection keeps the current id values.
            if (AttrCollection != null)
            {
                ID = AttrCollection.GetNamedItem("id")?.Value ?? "";
                DetcID = AttrCollection.GetNamedItem("detc-id")?.Value ?? "";
                LtcID = AttrCollection.GetNamedItem("ltc-id")?.Value ?? "";
            }
        }
    }
}

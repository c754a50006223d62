/*
 * Holds a bushing's nameplate data as strings read from XML, mainly through
 * BushingNameplateRecord. ParseFromNode takes an element, copies its own attributes through
 * ParseAttributes, and then copies the attributes of a bushing-dimensions child, if one exists,
 * through ParseBushingDimensions. A second ParseAttributes overload reads from an XmlReader on an
 * element and overwrites only the fields whose attribute is present and not blank, so it can add
 * to values already set. ParseDesignation fills in the designation afterwards by matching the
 * record's ID against a list of Bushing objects. BushingDimensions and BushingNameplate keep their
 * values in private properties that start empty.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace LORMEREL
{
    /// <summary>
    /// Keeps bushing dimension values in private string properties, each starting as an empty
    /// string; the constructor adds nothing beyond those initializers.
    /// </summary>
    public class BushingDimensions
    {
        private string lengthUnits { get; set; } = string.Empty;
        private string OverallLength { get; set; } = string.Empty;
        private string TotalWeight { get; set; } = string.Empty;
        private string CreepDistance { get; set; } = string.Empty;
        private string EffectiveGndSleeve { get; set; } = string.Empty;
        private string SlotSize { get; set; } = string.Empty;
        private string RecessDepth { get; set; } = string.Empty;
        private string FlangeToBottom { get; set; } = string.Empty;
        private string FlangeToTop { get; set; } = string.Empty;
        private string FlangeToDrawLeadPin { get; set; } = string.Empty;
        private string TubeID { get; set; } = string.Empty;
        private string MaxDiaAboveFlange { get; set; } = string.Empty;
        private string MaxDiaBelowFlange { get; set; } = string.Empty;
        private string FlangeCircleDia { get; set; } = string.Empty;
        private string FlangeNumBolts { get; set; } = string.Empty;
        private string FlangeBoltSize { get; set; } = string.Empty;
        private string GasketInnerSeatDia { get; set; } = string.Empty;
        private string GasketOuterSeatDia { get; set; } = string.Empty;

        public BushingDimensions()
        {

        }
    }

    /// <summary>
    /// One bushing's nameplate, with every value kept as the raw attribute text and no number
    /// parsing or unit conversion. The setters are private, so values change only through the Parse
    /// methods and ParseDesignation below.
    /// </summary>
    public class BushingNameplateRecord
    {
        public string ID { get; private set; } = string.Empty;
        public string BushingDesignation { get; private set; } = string.Empty;
        public string WindingType { get; private set; } = string.Empty;
        public string SerialNumber { get; private set; } = string.Empty;
        public string Manufacturer { get; private set; } = string.Empty;
        public string Type { get; private set; } = string.Empty;
        public string RatedkV { get; private set; } = string.Empty;
        public string PowerFactorC1 { get; private set; } = string.Empty;
        public string PowerFactorC2 { get; private set; } = string.Empty;
        public string CapacitanceC1 { get; private set; } = string.Empty;
        public string CapacitanceC2 { get; private set; } = string.Empty;
        public string CatalogNumber { get; private set; } = string.Empty;
        public string Class { get; private set; } = string.Empty;
        public string Style { get; private set; } = string.Empty;
        public string Amps { get; private set; } = string.Empty;
        public string YearManufactured { get; private set; } = string.Empty;
        public string Other { get; private set; } = string.Empty;
        public string BIL { get; private set; } = string.Empty;
        /// <summary>
        /// No parse method here reads BILUnit from XML, so it stays kV on every record, while BIL
        /// holds only the number text.
        /// </summary>
        public string BILUnit { get; private set; } = "kV";
        // Bushing Dimensions Node Attributes
        public string CreepDistance { get; private set; }
        /// <summary>
        /// The dimension properties, from CreepDistance down to ToPin, have no initializer and are
        /// not set in the constructor, so they stay null until ParseBushingDimensions runs. Null
        /// therefore means the dimensions were never parsed, and an empty string means the
        /// attribute was missing.
        /// </summary>
        public string TotalWeight {  get; private set; }
        public string LengthUnits { get; private set; }
        public string OverallLength {  get; private set; }
        public string RecessDepth { get; private set; }
        public string InnerSealGasketDiameter { get; private set; }
        public string OuterSealGasketDiameter {  get; private set; }
        public string EffGndSleeve { get; private set; }
        public string SlotSize { get; private set; }
        public string FlangeToBottom { get; private set; }
        public string FlangeToTop { get; private set; }
        public string NumBolts { get; private set; }
        public string BoltSize { get; private set; }
        public string CircleDiameter { get; private set; }
        public string MaxDiameterBelowFlange { get; private set; }
        public string MaxDiameterAboveFlange { get; private set; }
        public string TubeID { get; private set; }
        public string ToPin {  get; private set; }
        public string Drawing { get; private set; } = string.Empty;
        public string SONumber { get; private set; } = string.Empty;
        public string Tap { get; private set; } = string.Empty;

        /// <summary>
        /// Sets the same defaults as the property initializers and leaves the dimension properties
        /// null.
        /// </summary>
        public BushingNameplateRecord()
        {
            ID = string.Empty;
            BushingDesignation = string.Empty;
            WindingType = string.Empty;
            SerialNumber = string.Empty;
            Manufacturer = string.Empty;
            Type = string.Empty;
            RatedkV = string.Empty;
            PowerFactorC1 = string.Empty;
            PowerFactorC2 = string.Empty;
            CapacitanceC1 = string.Empty;
            CapacitanceC2 = string.Empty;
            CatalogNumber = string.Empty;
            Class = string.Empty;
            Style = string.Empty;
            Amps = string.Empty;
            YearManufactured = string.Empty;
            Other = string.Empty;
            BIL = string.Empty;
            BILUnit = "kV";
            Drawing = string.Empty;
            SONumber = string.Empty;
            Tap = string.Empty;
        }

        /// <summary>
        /// Overwrites every nameplate field it covers from the named attributes, so a field whose
        /// attribute is missing becomes an empty string even if it held a value before. For
        /// example, a node carrying only id and mfr leaves every other covered field empty. XML
        /// names are case-sensitive, so kV and BIL must match exactly. BushingDesignation and
        /// WindingType are not touched here.
        /// </summary>
        public void ParseAttributes(XmlAttributeCollection AttrCollection)
        {
            // A null collection, which XmlNode.Attributes gives for non-element nodes, leaves
            // every field unchanged.
            if (AttrCollection != null)
            {
                // Only this overload reads id, and that value is the key ParseDesignation later
                // compares against each bushing.
                ID = AttrCollection.GetNamedItem("id")?.Value ?? "";
                YearManufactured = AttrCollection.GetNamedItem("year-mfg")?.Value ?? "";
                Tap = AttrCollection.GetNamedItem("tap")?.Value ?? "";
                Style = AttrCollection.GetNamedItem("style")?.Value ?? "";
                Drawing = AttrCollection.GetNamedItem("drwg")?.Value ?? "";
                Other = AttrCollection.GetNamedItem("other")?.Value ?? "";
                SONumber = AttrCollection.GetNamedItem("so-num")?.Value ?? "";
                SerialNumber = AttrCollection.GetNamedItem("bushing-serial-num")?.Value ?? "";
                Manufacturer = AttrCollection.GetNamedItem("mfr")?.Value ?? "";
                Type = AttrCollection.GetNamedItem("type")?.Value ?? "";
                Class = AttrCollection.GetNamedItem("class")?.Value ?? "";
                CatalogNumber = AttrCollection.GetNamedItem("catalog-num")?.Value ?? "";
                PowerFactorC1 = AttrCollection.GetNamedItem("c1-pf")?.Value ?? "";
                CapacitanceC1 = AttrCollection.GetNamedItem("c1-cap")?.Value ?? "";
                PowerFactorC2 = AttrCollection.GetNamedItem("c2-pf")?.Value ?? "";
                CapacitanceC2 = AttrCollection.GetNamedItem("c2-cap")?.Value ?? "";
                RatedkV = AttrCollection.GetNamedItem("kV")?.Value ?? "";
                Amps = AttrCollection.GetNamedItem("amps")?.Value ?? "";
                BIL = AttrCollection.GetNamedItem("BIL")?.Value ?? "";
            }
        }

        /// <summary>
        /// Applies the same overwrite-all rule as the attribute parser above to the dimension
        /// attributes. After this call each dimension property is non-null, and empty where its
        /// attribute is absent.
        /// </summary>
        public void ParseBushingDimensions(XmlAttributeCollection AttrCollection)
        {
            if (AttrCollection != null)
            {
                CreepDistance = AttrCollection.GetNamedItem("creep-distance")?.Value ?? "";
                TotalWeight = AttrCollection.GetNamedItem("total-weight")?.Value ?? "";
                LengthUnits = AttrCollection.GetNamedItem("length-units")?.Value ?? "";
                OverallLength = AttrCollection.GetNamedItem("overall-length")?.Value ?? "";
                RecessDepth = AttrCollection.GetNamedItem("recess-depth")?.Value ?? "";
                InnerSealGasketDiameter = AttrCollection.GetNamedItem("gasket-inner-seat-dia")?.Value ?? "";
                OuterSealGasketDiameter = AttrCollection.GetNamedItem("gasket-outer-seat-dia")?.Value ?? "";
                EffGndSleeve = AttrCollection.GetNamedItem("effective-gnd-sleeve")?.Value ?? "";
                SlotSize = AttrCollection.GetNamedItem("slot-size")?.Value ?? "";
                FlangeToBottom = AttrCollection.GetNamedItem("flange-to-bottom")?.Value ?? "";
                FlangeToTop= AttrCollection.GetNamedItem("flange-to-top")?.Value ?? "";
                NumBolts = AttrCollection.GetNamedItem("flange-num-bolts")?.Value ?? "";
                BoltSize = AttrCollection.GetNamedItem("flange-bolts-size")?.Value ?? "";
                CircleDiameter = AttrCollection.GetNamedItem("flange-circle-dia")?.Value ?? "";
                MaxDiameterBelowFlange = AttrCollection.GetNamedItem("max-dia-below-flange")?.Value ?? "";
                MaxDiameterAboveFlange = AttrCollection.GetNamedItem("max-dia-above-flange")?.Value ?? "";
                TubeID = AttrCollection.GetNamedItem("tube-ID")?.Value ?? "";
                ToPin = AttrCollection.GetNamedItem("flange-to-draw-lead-pin")?.Value ?? "";
            }
        }

        /// <summary>
        /// Entry point for a nameplate element: a null node changes nothing. Otherwise the
        /// element's own attributes are read first, and the dimensions are read only if the child
        /// is found.
        /// </summary>
        public void ParseFromNode(XmlNode NpNode)
        {
            if(NpNode != null)
            {
                ParseAttributes(NpNode.Attributes);
                // The relative XPath finds the first direct child element named
                // bushing-dimensions; deeper descendants are not searched.
                XmlNode newNode = NpNode.SelectSingleNode("bushing-dimensions");
                // Without that child the dimension properties keep whatever they held, which is
                // null on a fresh record.
                if (newNode != null)
                {
                    ParseBushingDimensions(newNode.Attributes);
                }
            }
        }

        /// <summary>
        /// Reads the element the reader is on. Unlike the node overload, it fills
        /// BushingDesignation and WindingType, does not read id, and skips any attribute that is
        /// absent, empty or only whitespace, so earlier values survive. For example, with mfr set
        /// to a single space, Manufacturer keeps its previous value. Reader must not be null.
        /// </summary>
        public void ParseAttributes(XmlReader Reader)
        {
            string value = "";
            // GetAttribute returns null for a missing attribute, and the IsNullOrWhiteSpace checks
            // below treat that the same as a blank value.
            value = Reader.GetAttribute("designation");
            if (!String.IsNullOrWhiteSpace(value))
            {
                BushingDesignation = value;
            }
            value = Reader.GetAttribute("winding");
            if (!String.IsNullOrWhiteSpace(value))
            {
                WindingType = value;
            }
            value = Reader.GetAttribute("bushing-serial-num");
            if (!String.IsNullOrWhiteSpace(value))
            {
                SerialNumber = value;
            }
            value = Reader.GetAttribute("mfr");
            if (!String.IsNullOrWhiteSpace(value))
            {
                Manufacturer = value;
            }
            value = Reader.GetAttribute("type");
            if (!String.IsNullOrWhiteSpace(value))
            {
                Type = value;
            }
            value = Reader.GetAttribute("kV");
            if (!String.IsNullOrWhiteSpace(value))
            {
                RatedkV = value;
            }
            value = Reader.GetAttribute("c1-pf");
            if (!String.IsNullOrWhiteSpace(value))
            {
                PowerFactorC1 = value;
            }
            value = Reader.GetAttribute("c2-pf");
            if (!String.IsNullOrWhiteSpace(value))
            {
                PowerFactorC2 = value;
            }
            value = Reader.GetAttribute("c1-cap");
            if (!String.IsNullOrWhiteSpace(value))
            {
                CapacitanceC1 = value;
            }
            value = Reader.GetAttribute("c2-cap");
            if (!String.IsNullOrWhiteSpace(value))
            {
                CapacitanceC2 = value;
            }
            value = Reader.GetAttribute("catalog-num");
            if (!String.IsNullOrWhiteSpace(value))
            {
                CatalogNumber = value;
            }
            value = Reader.GetAttribute("class");
            if (!String.IsNullOrWhiteSpace(value))
            {
                Class = value;
            }
            value = Reader.GetAttribute("style");
            if (!String.IsNullOrWhiteSpace(value))
            {
                Style = value;
            }
            value = Reader.GetAttribute("amps");
            if (!String.IsNullOrWhiteSpace(value))
            {
                Amps = value;
            }
            value = Reader.GetAttribute("year-mfg");
            if (!String.IsNullOrWhiteSpace(value))
            {
                YearManufactured = value;
            }
            value = Reader.GetAttribute("other");
            if (!String.IsNullOrWhiteSpace(value))
            {
                Other = value;
            }
            value = Reader.GetAttribute("BIL");
            if (!String.IsNullOrWhiteSpace(value))
            {
                BIL = value;
            }
            value = Reader.GetAttribute("drwg");
            if (!String.IsNullOrWhiteSpace(value))
            {
                Drawing = value;
            }
            value = Reader.GetAttribute("so-num");
            if (!String.IsNullOrWhiteSpace(value))
            {
                SONumber = value;
            }
            value = Reader.GetAttribute("tap");
            if (!String.IsNullOrWhiteSpace(value))
            {
                Tap = value;
            }
        }

        /// <summary>
        /// Copies the designation of each bushing whose ID equals this record's ID, using ordinal
        /// string equality. If several match, the last one in the list wins, and if none match,
        /// BushingDesignation keeps its value. The list must not be null.
        /// </summary>
        public void ParseDesignation(List<Bushing> bushings)
        {
            foreach (Bushing bushing in bushings)
            {
                if (this.ID == bushing.ID)
                {
                    BushingDesignation = bushing.Designation;
                }
            }
        }
    }

    /// <summary>
    /// Keeps another set of nameplate fields in private properties, each string starting empty,
    /// plus a BushingDimensions instance created with the object.
    /// </summary>
    public class BushingNameplate
    {
        private string ID { get; set; } = string.Empty;
        private string ManufacturedYear { get; set; } = string.Empty;
        private string Tap { get; set; } = string.Empty;
        private string Style { get; set; } = string.Empty;
        private string drwg { get; set; } = string.Empty;
        private string other { get; set; } = string.Empty;
        private string so_num { get; set; } = string.Empty;
        private string BushingSerNum { get; set; } = string.Empty;
        private string TerminationID { get; set; } = string.Empty;
        private string Manufacturer { get; set; } = string.Empty;
        private string Type { get; set; } = string.Empty;
        private string Location { get; set; } = string.Empty;
        private string Class { get; set; } = string.Empty;
        private string CatalogNum { get; set; } = string.Empty;
        private string c1_pf { get; set; } = string.Empty;
        private string c1_cap { get; set; } = string.Empty;
        private string c2_cap { get; set; } = string.Empty;
        private string kV { get; set; } = string.Empty;
        private string Amps { get; set; } = string.Empty;
        private string BIL { get; set; } = string.Empty;
        private bool bAutoGenerated { get; set; }
        private string Status { get; set; } = string.Empty;
        private string ReplacementDate { get; set; } = string.Empty;
        private BushingDimensions BushingDim = new BushingDimensions();
        private string BushingVoltage { get; set; } = string.Empty;

        public BushingNameplate()
        {

        }

        public void ParseAttributes(XmlNode BushingNameplatesNode)
        {
            
        }
    }
}

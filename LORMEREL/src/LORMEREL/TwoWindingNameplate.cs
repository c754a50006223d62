/*
 * Stores the nameplate data of a two-winding transformer as raw attribute strings. It has the same
 * layout as the three-winding class but only HV and LV windings, two kV slots and two WindingLine
 * entries. ParseAttributes overwrites each mapped property from an attribute collection and
 * defaults absent ones to "". ParseAttributesFromReader only changes properties whose attribute
 * has visible text. The two loaders cover different attribute sets, so which one runs last decides
 * which values survive.
 */
using System.Xml.Serialization;
using System.Xml;


namespace LORMEREL;
public class TwoWindingNameplate
{
	// The private, local variables that will hold the xml file's attribute values.
	protected string _CompanyName = string.Empty;
	/// <summary>
	/// Defaults of string.Empty mean an unparsed object reports "" for every property rather than
	/// null. Because these fields are protected, a subclass can write them without using the
	/// property setters.
	/// </summary>
	protected string _CompanyDivision = string.Empty;
	protected string _CompanyLocation = string.Empty;
	protected string _AssetID = string.Empty;
	protected string _SerialNumber = string.Empty;
	protected string _NumPhases = string.Empty;
	protected string _Configuration = string.Empty;
	protected string _TransformerClass = string.Empty;
	protected string _Manufacturer = string.Empty;
	protected string _ManufacturerLocation = string.Empty;
	/// <summary>
	/// _CCTDesignation, _BILUnit, _RatedKvSymbol0 and _RatedKvSymbol1 are never touched by either
	/// loader and change only through their setters.
	/// </summary>
	protected string _CCTDesignation = string.Empty;
	protected string _OilVolume = string.Empty;
	protected string _OilVolumeUnit = string.Empty;
	protected string _Weight = string.Empty;
	protected string _WeightUnit = string.Empty;
	protected string _BIL = string.Empty;
	protected string _BILUnit = string.Empty;
	protected string _HVWinding = string.Empty;
	protected string _LVWinding = string.Empty;
	protected string _YearOfManufacturer = string.Empty;
	protected string _TankType = string.Empty;
	protected string _Coolant = string.Empty;
	protected string _MvaKvaUnit = string.Empty;
	/// <summary>
	/// All four rating slots, Va-0 to Va-3, are read here as in the three-winding class, although
	/// only two windings have kV fields.
	/// </summary>
	protected string _MvaKva0 = string.Empty;
	protected string _MvaKva1 = string.Empty;
	protected string _MvaKva2 = string.Empty;
	protected string _MvaKva3 = string.Empty;
	protected string _RatedKvSymbol0 = string.Empty;
	protected string _RatedKv0 = string.Empty;
	protected string _RatedKvSymbol1 = string.Empty;
	protected string _RatedKv1 = string.Empty;
	/// <summary>
	/// _KvEnteredAs0 comes from HVWindingLine and _KvEnteredAs1 from LVWindingLine. There is no TV
	/// entry, so a TVWindingLine attribute in the XML is ignored.
	/// </summary>
	protected string _KvEnteredAs0 = string.Empty;
	protected string _KvEnteredAs1 = string.Empty;
	protected string _apparatusType = string.Empty;

	// constructors
	public TwoWindingNameplate()
	{

	}


	#region public properties
	// C# properties allow one to control access to the private variables in very a nice way.
	// So that the outside environment cannot directly change the values.
	public string CompanyName
	{
		// Getters and setters pass values straight through, with no trimming, validation or change
		// notification.
		get { return _CompanyName; }
		set { _CompanyName = value; }
	}

	public string CompanyDivision
	{
		get { return _CompanyDivision; }
		set { _CompanyDivision = value; }
	}

	public string CompanyLocation
	{
		get { return _CompanyLocation; }
		set { _CompanyLocation = value; }
	}

	public string AssetID
	{
		get { return _AssetID; }
		set { _AssetID = value; }
	}

	public string SerialNumber
	{
		get { return _SerialNumber; }
		set { _SerialNumber = value; }
	}

	public string NumPhases
	{
		get { return _NumPhases; }
		set { _NumPhases = value; }
	}

	public string Configuration
	{
		get { return _Configuration; }
		set { _Configuration = value; }
	}

	public string TransformerClass
	{
		get { return _TransformerClass; }
		set { _TransformerClass = value; }
	}

	public string Manufacturer
	{
		get { return _Manufacturer; }
		set { _Manufacturer = value; }
	}

	public string ManufacturerLocation
	{
		get { return _ManufacturerLocation; }
		set { _ManufacturerLocation = value; }
	}

	public string CCTDesignation
	{
		get { return _CCTDesignation; }
		set { _CCTDesignation = value; }
	}

	public string OilVolume
	{
		get { return _OilVolume; }
		set { _OilVolume = value; }
	}

	public string OilVolumeUnit
	{
		get { return _OilVolumeUnit; }
		set { _OilVolumeUnit = value; }
	}

	public string Weight
	{
		get { return _Weight; }
		set { _Weight = value; }
	}

	public string WeightUnit
	{
		get { return _WeightUnit; }
		set { _WeightUnit = value; }
	}

	public string BIL
	{
		get { return _BIL; }
		set { _BIL = value; }
	}

	public string BILUnit
	{
		get { return _BILUnit; }
		set { _BILUnit = value; }
	}

	public string HVWinding
	{
		get { return _HVWinding; }
		set { _HVWinding = value; }
	}

	public string LVWinding
	{
		get { return _LVWinding; }
		set { _LVWinding = value; }
	}

	public string YearOfManufacturer
	{
		get { return _YearOfManufacturer; }
		set { _YearOfManufacturer = value; }
	}

	public string TankType
	{
		get { return _TankType; }
		set { _TankType = value; }
	}

	public string Coolant
	{
		get { return _Coolant; }
		set { _Coolant = value; }
	}

	public string MvaKvaUnit
	{
		get { return _MvaKvaUnit; }
		set { _MvaKvaUnit = value; }
	}

	public string MvaKva0
	{
		get { return _MvaKva0; }
		set { _MvaKva0 = value; }
	}

	public string MvaKva1
	{
		get { return _MvaKva1; }
		set { _MvaKva1 = value; }
	}

	public string MvaKva2
	{
		get { return _MvaKva2; }
		set { _MvaKva2 = value; }
	}

	public string MvaKva3
	{
		get { return _MvaKva3; }
		set { _MvaKva3 = value; }
	}

	public string RatedKvSymbol0
	{
		get { return _RatedKvSymbol0; }
		set { _RatedKvSymbol0 = value; }
	}

	public string RatedKv0
	{
		get { return _RatedKv0; }
		set { _RatedKv0 = value; }
	}

	public string RatedKvSymbol1
	{
		get { return _RatedKvSymbol1; }
		set { _RatedKvSymbol1 = value; }
	}

	public string RatedKv1
	{
		get { return _RatedKv1; }
		set { _RatedKv1 = value; }
	}

	public string KvEnteredAs0
	{
		get { return _KvEnteredAs0; }
		set { _KvEnteredAs0 = value; }
	}

	public string KvEnteredAs1
	{
		get { return _KvEnteredAs1; }
		set { _KvEnteredAs1 = value; }
	}

	public string ApparatusType
	{
		get { return _apparatusType; }
		set { _apparatusType = value; }
	}

	/// <summary>
	/// Does nothing for a null collection. For a non-null one, every property it maps is assigned,
	/// so calling it on a second element wipes values from the first wherever the second lacks the
	/// attribute. For example, if the first element gave mfr="X" and the second has no mfr,
	/// Manufacturer ends as "". Any attribute not listed here, such as tv-winding or kV-2, is
	/// skipped.
	/// </summary>
	public void ParseAttributes(XmlAttributeCollection? AttrCollection)
	{
		if (AttrCollection != null)
		{
			CompanyName = AttrCollection.GetNamedItem("company-name")?.Value ?? "";
			CompanyDivision = AttrCollection.GetNamedItem("company-division")?.Value ?? "";
			CompanyLocation = AttrCollection.GetNamedItem("company-location")?.Value ?? "";
			AssetID = AttrCollection.GetNamedItem("special-id")?.Value ?? "";
			SerialNumber = AttrCollection.GetNamedItem("serial-num")?.Value ?? "";
			NumPhases = AttrCollection.GetNamedItem("phases")?.Value ?? "";
			Configuration = AttrCollection.GetNamedItem("config")?.Value ?? "";
			TransformerClass = AttrCollection.GetNamedItem("class")?.Value ?? "";
			ApparatusType = AttrCollection.GetNamedItem("apparatus-type")?.Value ?? "";
			// apparatus is read only when apparatus-type produced exactly "", whether because it
			// was absent or present with an empty value.
			if (ApparatusType == "") { ApparatusType = AttrCollection.GetNamedItem("apparatus")?.Value ?? ""; }
			Manufacturer = AttrCollection.GetNamedItem("mfr")?.Value ?? "";
			ManufacturerLocation = AttrCollection.GetNamedItem("mfr-location")?.Value ?? "";
			OilVolume = AttrCollection.GetNamedItem("oil-volume")?.Value ?? "";
			OilVolumeUnit = AttrCollection.GetNamedItem("volume-units")?.Value ?? "";
			Weight = AttrCollection.GetNamedItem("weight")?.Value ?? "";
			WeightUnit = AttrCollection.GetNamedItem("weight-units")?.Value ?? "";
			BIL = AttrCollection.GetNamedItem("BIL")?.Value ?? "";
			HVWinding = AttrCollection.GetNamedItem("hv-winding")?.Value ?? "";
			LVWinding = AttrCollection.GetNamedItem("lv-winding")?.Value ?? "";
			YearOfManufacturer = AttrCollection.GetNamedItem("year-mfg")?.Value ?? "";
			TankType = AttrCollection.GetNamedItem("tanktype")?.Value ?? "";
			Coolant = AttrCollection.GetNamedItem("coolant")?.Value ?? "";
			MvaKvaUnit = AttrCollection.GetNamedItem("Va-units")?.Value ?? "";
			MvaKva0 = AttrCollection.GetNamedItem("Va-0")?.Value ?? "";
			MvaKva1 = AttrCollection.GetNamedItem("Va-1")?.Value ?? "";
			MvaKva2 = AttrCollection.GetNamedItem("Va-2")?.Value ?? "";
			MvaKva3 = AttrCollection.GetNamedItem("Va-3")?.Value ?? "";
			// With kV-0 missing and kV0="13.8", RatedKv0 becomes "13.8"; if both are present, the
			// hyphenated one wins. Index 1 follows the same rule.
			RatedKv0 = AttrCollection.GetNamedItem("kV-0")?.Value ?? "";
			if (RatedKv0 == "") { RatedKv0 = AttrCollection.GetNamedItem("kV0")?.Value ?? ""; }
			RatedKv1 = AttrCollection.GetNamedItem("kV-1")?.Value ?? "";
			if (RatedKv1 == "") { RatedKv1 = AttrCollection.GetNamedItem("kV1")?.Value ?? ""; }
			KvEnteredAs0 = AttrCollection.GetNamedItem("HVWindingLine")?.Value ?? "";
			KvEnteredAs1 = AttrCollection.GetNamedItem("LVWindingLine")?.Value ?? "";
		}
	}

	/// <summary>
	/// Overlays values from the element under an XmlReader. GetAttribute gives null for an absent
	/// attribute, and the IsNullOrWhiteSpace test skips null, "" and blanks, so a property changes
	/// only when the XML supplies real text. The company attributes are not read here, and unlike
	/// ParseAttributes there is no kV0 or kV1 fallback.
	/// </summary>
	public void ParseAttributesFromReader(XmlReader HeaderElement)
	{
		// Reused for every attribute; its starting "" is replaced before any test.
		var aValue = "";
		// The attributes are read in a fixed order, but each one writes a different property, so
		// the order has no effect on the result.
		aValue = HeaderElement.GetAttribute("special-id"); if (!string.IsNullOrWhiteSpace(aValue)) { AssetID = aValue; }
		aValue = HeaderElement.GetAttribute("serial-num"); if (!string.IsNullOrWhiteSpace(aValue)) { SerialNumber = aValue; }
		aValue = HeaderElement.GetAttribute("phases"); if (!string.IsNullOrWhiteSpace(aValue)) { NumPhases = aValue; }
		aValue = HeaderElement.GetAttribute("config"); if (!string.IsNullOrWhiteSpace(aValue)) { Configuration = aValue; }
		aValue = HeaderElement.GetAttribute("class"); if (!string.IsNullOrWhiteSpace(aValue)) { TransformerClass = aValue; }
		aValue = HeaderElement.GetAttribute("mfr"); if (!string.IsNullOrWhiteSpace(aValue)) { Manufacturer = aValue; }
		aValue = HeaderElement.GetAttribute("mfr-location"); if (!string.IsNullOrWhiteSpace(aValue)) { ManufacturerLocation = aValue; }
		aValue = HeaderElement.GetAttribute("oil-volume"); if (!string.IsNullOrWhiteSpace(aValue)) { OilVolume = aValue; }
		aValue = HeaderElement.GetAttribute("volume-units"); if (!string.IsNullOrWhiteSpace(aValue)) { OilVolumeUnit = aValue; }
		aValue = HeaderElement.GetAttribute("weight"); if (!string.IsNullOrWhiteSpace(aValue)) { Weight = aValue; }
		aValue = HeaderElement.GetAttribute("weight-units"); if (!string.IsNullOrWhiteSpace(aValue)) { WeightUnit = aValue; }
		aValue = HeaderElement.GetAttribute("BIL"); if (!string.IsNullOrWhiteSpace(aValue)) { BIL = aValue; }
		aValue = HeaderElement.GetAttribute("hv-winding"); if (!string.IsNullOrWhiteSpace(aValue)) { HVWinding = aValue; }
		aValue = HeaderElement.GetAttribute("lv-winding"); if (!string.IsNullOrWhiteSpace(aValue)) { LVWinding = aValue; }
		aValue = HeaderElement.GetAttribute("year-mfg"); if (!string.IsNullOrWhiteSpace(aValue)) { YearOfManufacturer = aValue; }
		aValue = HeaderElement.GetAttribute("tanktype"); if (!string.IsNullOrWhiteSpace(aValue)) { TankType = aValue; }
		aValue = HeaderElement.GetAttribute("coolant"); if (!string.IsNullOrWhiteSpace(aValue)) { Coolant = aValue; }
		aValue = HeaderElement.GetAttribute("Va-0"); if (!string.IsNullOrWhiteSpace(aValue)) { MvaKva0 = aValue; }
		aValue = HeaderElement.GetAttribute("Va-1"); if (!string.IsNullOrWhiteSpace(aValue)) { MvaKva1 = aValue; }
		aValue = HeaderElement.GetAttribute("Va-2"); if (!string.IsNullOrWhiteSpace(aValue)) { MvaKva2 = aValue; }
		aValue = HeaderElement.GetAttribute("Va-3"); if (!string.IsNullOrWhiteSpace(aValue)) { MvaKva3 = aValue; }
		// Va-units is read after the four ratings but is tested on its own. A blank value leaves
		// the unit from an earlier load in place even when new ratings were read, so ratings and
		// unit can come from different elements.
		aValue = HeaderElement.GetAttribute("Va-units"); if (!string.IsNullOrWhiteSpace(aValue)) { MvaKvaUnit = aValue; }
		aValue = HeaderElement.GetAttribute("kV-0"); if (!string.IsNullOrWhiteSpace(aValue)) { RatedKv0 = aValue; }
		aValue = HeaderElement.GetAttribute("kV-1"); if (!string.IsNullOrWhiteSpace(aValue)) { RatedKv1 = aValue; }
		aValue = HeaderElement.GetAttribute("HVWindingLine"); if (!string.IsNullOrWhiteSpace(aValue)) { KvEnteredAs0 = aValue; }
		aValue = HeaderElement.GetAttribute("LVWindingLine"); if (!string.IsNullOrWhiteSpace(aValue)) { KvEnteredAs1 = aValue; }
        // Unlike the three-winding reader loader, this one also fills ApparatusType, using two
        // different tests. The fallback to apparatus uses IsNullOrEmpty, so it runs when
        // apparatus-type is absent or "". The final assignment uses IsNullOrWhiteSpace. For
        // example, with apparatus-type="  " and apparatus="T", there is no fallback because "  "
        // is not empty, and then no assignment because it is blank. ApparatusType keeps its old
        // value and "T" is never read.
        aValue = HeaderElement.GetAttribute("apparatus-type");
		if (string.IsNullOrEmpty(aValue)) { aValue = HeaderElement.GetAttribute("apparatus"); }
		if (!string.IsNullOrWhiteSpace(aValue)) { ApparatusType = aValue; }
	}

#pragma warning restore CS8603 // Possible null reference return.
	#endregion public properties
}

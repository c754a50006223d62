using System;
using System.Collections.Generic;
using System.Xml;

namespace LORMEREL
{
    /// <summary>
    /// Base class for the nameplate readers. ReadNode fills the members below from optional child
    /// sections of one nameplate element. A missing section leaves its member untouched.
    /// </summary>
    public class TransformerNameplate
    {
        public List<BushingNameplateRecord> BushingNameplates = new List<BushingNameplateRecord>();

        public List<ArrestorNameplateRecord> ArresterNameplates = new List<ArrestorNameplateRecord>();

        public WindingProperties WindingPropertiesNameplateData = new WindingProperties();

        public WindingDetails HVWindingNameplateData = new WindingDetails();
        public WindingDetails LVWindingNameplateData = new WindingDetails();
        public WindingDetails TVWindingNameplateData = new WindingDetails();

        public List<TapChangerNameplateRecord> TapChangerNameplates = new List<TapChangerNameplateRecord>();
        public String TapChangerAttr_NoTapChangerConfirmation;
        public String TapChangerAttr_UseOnlyCustomTapPosition;

        public List<LeakageReactanceNameplateRecord> LeakageReactanceNameplates = new List<LeakageReactanceNameplateRecord>();
        public List<LeakageReactanceNameplateRecord> LeakageReactanceHTNameplates = new List<LeakageReactanceNameplateRecord>();
        public List<LeakageReactanceNameplateRecord> LeakageReactanceLTNameplates = new List<LeakageReactanceNameplateRecord>();

        public PhysicalLayout PhysicalLayoutNameplateData = new PhysicalLayout();

        private WindingDetails HVWinding = new WindingDetails();
        private WindingDetails LVWinding = new WindingDetails();
        private WindingDetails TVWinding = new WindingDetails();

        /// <summary>
        /// Lists are only appended to and never cleared, so reading the same node twice doubles
        /// every record.
        /// </summary>
        public void ReadNode(XmlNode node)
        {
            if (node == null)
            {
                return;
            }

            XmlNode bushingNd = node.SelectSingleNode("bushing-nameplates");
            if (bushingNd != null)
            {
                // Every child node becomes one record and its name is not checked, so a comment
                // inside the section also yields a record.
                foreach (XmlNode bushNode in bushingNd.ChildNodes)
                {
                    BushingNameplateRecord bnr = new BushingNameplateRecord();
                    bnr.ParseFromNode(bushNode);
                    BushingNameplates.Add(bnr);
                }
            }

            XmlNode ArrestorNd = node.SelectSingleNode("arrester-nameplates");
            if (ArrestorNd != null)
            {
                foreach (XmlNode arrestorNode in ArrestorNd.ChildNodes)
                {
                    ArrestorNameplateRecord anr = new ArrestorNameplateRecord();
                    anr.ParseFromNode(arrestorNode);
                    ArresterNameplates.Add(anr);
                }
            }

            XmlNode winding = node.SelectSingleNode("winding-properties");
            if (winding != null)
            {
                WindingPropertiesNameplateData.ParseFromNode(winding);
            }

            // These three element names are matched case-sensitively and, unlike the other
            // sections, are not hyphenated.
            XmlNode hvNd = node.SelectSingleNode("HVWindingDetails");
            if (hvNd != null)
            {
                HVWindingNameplateData.ParseFromNode(hvNd);
            }

            XmlNode lvNd = node.SelectSingleNode("LVWindingDetails");
            if (lvNd != null)
            {
                LVWindingNameplateData.ParseFromNode(lvNd);
            }

            XmlNode tvNd = node.SelectSingleNode("TVWindingDetails");
            if (tvNd != null)
            {
                TVWindingNameplateData.ParseFromNode(tvNd);
            }

            XmlNode reactNd = node.SelectSingleNode("leakage-reactance-nameplates");
            if (reactNd != null)
            {
                foreach (XmlNode reactRecord in reactNd.ChildNodes)
                {
                    LeakageReactanceNameplateRecord r = new LeakageReactanceNameplateRecord();
                    r.ParseFromNode(reactRecord);
                    LeakageReactanceNameplates.Add(r);
                }
            }

            // HT and LT records go into their own lists and never into LeakageReactanceNameplates.
            XmlNode reactHTNd = node.SelectSingleNode("leakage-reactance-HT-nameplates");
            if (reactHTNd != null)
            {
                foreach (XmlNode reactHTRecord in reactHTNd.ChildNodes)
                {
                    LeakageReactanceNameplateRecord r = new LeakageReactanceNameplateRecord();
                    r.ParseFromNode(reactHTRecord);
                    LeakageReactanceHTNameplates.Add(r);
                }
            }

            XmlNode reactLTNd = node.SelectSingleNode("leakage-reactance-LT-nameplates");
            if (reactLTNd != null)
            {
                foreach (XmlNode reactLTRecord in reactLTNd.ChildNodes)
                {
                    LeakageReactanceNameplateRecord r = new LeakageReactanceNameplateRecord();
                    r.ParseFromNode(reactLTRecord);
                    LeakageReactanceLTNameplates.Add(r);
                }
            }

            XmlNode tapChangersNd = node.SelectSingleNode("tapchanger-nameplates");
            if (tapChangersNd != null)
            {
                // Both attributes stay null when the section is absent, but become "" when only
                // the attribute is missing. Callers may need to handle both cases.
                if (tapChangersNd.Attributes != null)
                {
                    TapChangerAttr_NoTapChangerConfirmation = tapChangersNd.Attributes.GetNamedItem("no-tapchanger-confirmation")?.Value ?? "";
                    TapChangerAttr_UseOnlyCustomTapPosition = tapChangersNd.Attributes.GetNamedItem("use-only-custom-tap-positions")?.Value ?? "";
                }

                foreach (XmlNode tapChangerNode in tapChangersNd.ChildNodes)
                {
                    TapChangerNameplateRecord tcr = new TapChangerNameplateRecord();
                    tcr.ParseFromNode(tapChangerNode);
                    TapChangerNameplates.Add(tcr);
                }
            }

            // WindingPropertiesNameplateData and PhysicalLayoutNameplateData keep their existing
            // instances and are filled in place.
            XmlNode layoutNd = node.SelectSingleNode("physical-layout");
            if (layoutNd != null)
            {
                PhysicalLayoutNameplateData.ParseFromNode(layoutNd);
            }
        }

    }
}

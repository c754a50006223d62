/*
 * Reads an XML test export into a list of DTASession objects plus a two- or three-winding
 * nameplate. ImportFile reads the Apparatus (or ApparatusType) element, decides the winding count,
 * fills the matching nameplate's ApparatusType, and hands off to ImportTwoWinding or
 * ImportThreeWinding. Those parse every dta-session under dta-sessions and append it to
 * TransformerSessions. ImportSessions is a separate path: it parses sessions generically and
 * stamps them with the special-id and serial-num of the nameplate element found by
 * SelectNameplateNode. IsThreeWinding, set during import, later steers GetDesignations to the
 * right nameplate's bushing records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace LORMEREL
{
    public class DTAClass
    {

        /// <summary>
        /// Sessions accumulate: every import method appends and none clears, so importing twice
        /// into the same instance yields both sets.
        /// </summary>
        private List<DTASession> _transformerSessions;

        private TwoWindingTransformerNameplate _twoWindingNamePlate;
        private ThreeWindingTransformerNameplate _threeWindingNamePlate;

        /// <summary>
        /// Chooses which nameplate is active; it is set by ImportFile (directly or through
        /// GetDryTypeWinding) and read by GetDesignations.
        /// </summary>
        private bool _isThreeWinding;

        /// <summary>
        /// False only for the breaker apparatus types handled in ImportFile; every other recognised
        /// type sets it true.
        /// </summary>
        private bool _hasWindings;

        /// <summary>
        /// Stays false when the apparatus text matches none of the branches in ImportFile, so a
        /// caller can tell that nothing was imported.
        /// </summary>
        private bool _dtaSuccessfullyImported;

        public List<DTASession> TransformerSessions
        {
            get { return _transformerSessions; }
            set { _transformerSessions = value; }
        }

        public TwoWindingTransformerNameplate TwoWindingNameplate
        {
            get { return _twoWindingNamePlate; }
            set { _twoWindingNamePlate = value; }
        }

        public ThreeWindingTransformerNameplate ThreeWindingNameplate
        {
            get { return _threeWindingNamePlate; }
            set { _threeWindingNamePlate = value; }
        }

        public bool IsThreeWinding
        {
            get { return _isThreeWinding; }
            set { _isThreeWinding = value; }
        }

        public bool HasWindings
        {
            get { return _hasWindings; }
            set { _hasWindings = value; }
        }

        public bool DTASuccessfullyImported
        {
            get { return _dtaSuccessfullyImported; }
            set { _dtaSuccessfullyImported = value; }
        }
        /// <summary>
        /// Both nameplates are created up front so ImportFile can write ApparatusType into either
        /// without a null check; HasWindings starts true until a breaker file clears it.
        /// </summary>
        public DTAClass()
        {
            TwoWindingNameplate = new TwoWindingTransformerNameplate();
            ThreeWindingNameplate = new ThreeWindingTransformerNameplate();
            TransformerSessions = new List<DTASession>();
            IsThreeWinding = false;
            HasWindings = true;
            DTASuccessfullyImported = false;
        }

        /// <summary>
        /// Dispatches on the exact, case-sensitive apparatus text. The file is loaded here and
        /// again by the chosen import method and by the nameplate's ReadFromXmlDoc, so url must
        /// stay readable for the whole call.
        /// </summary>
        public void ImportFile(string url)
        {
            XmlDocument xmlDoc = new XmlDocument();
            
            xmlDoc.Load(url);
           
            XmlNode DocNode = xmlDoc.DocumentElement;


            //added for LORMEREL1.2
            XmlNode ApparatusNode = DocNode.SelectSingleNode("Apparatus");
            // Either element name is accepted; if neither exists, ApparatusNode stays null and
            // reading InnerText throws, so the document must contain one of them.
            if (ApparatusNode == null)
            {
                ApparatusNode = DocNode.SelectSingleNode("ApparatusType");
            }


            

            // Autotransformers are grouped by winding count: without tertiary follows the
            // two-winding path here, with tertiary follows the three-winding path below.
            if (ApparatusNode.InnerText == "TwoWindingTransformer" || ApparatusNode.InnerText == "AutotransformerWithoutTertiary") 
            {
                this.HasWindings = true;

                this.TwoWindingNameplate.WindingNameplateData.ApparatusType = ApparatusNode.InnerText;

                this.IsThreeWinding = false;
                ImportTwoWinding(url);
                DTASuccessfullyImported = true;
                return;
            }
            else if (ApparatusNode.InnerText == "ThreeWindingTransformer" || ApparatusNode.InnerText == "AutotransformerWithTertiary") 
            {
                this.HasWindings = true;

                this.ThreeWindingNameplate.WindingNameplateData.ApparatusType = ApparatusNode.InnerText;

                this.IsThreeWinding = true;
                ImportThreeWinding(url);
                DTASuccessfullyImported = true;
                return;
            }
            else if (ApparatusNode.InnerText == "DryTypeTransformer") 
            {
                // The dry-type apparatus text carries no winding count, so it is inferred from the
                // nameplate config attribute; this call sets IsThreeWinding before the branch
                // below reads it.
                GetDryTypeWinding(DocNode);
                

                

                if (IsThreeWinding)
                {
                    this.HasWindings = true;
                    this.ThreeWindingNameplate.WindingNameplateData.ApparatusType = ApparatusNode.InnerText;

                    ImportThreeWinding(url);
                    DTASuccessfullyImported = true;
                    return;
                }
                else
                {
                    this.HasWindings = true;
                    this.TwoWindingNameplate.WindingNameplateData.ApparatusType = ApparatusNode.InnerText;

                    ImportTwoWinding(url);
                    DTASuccessfullyImported = true;
                    return;
                }
            }
            else if (ApparatusNode.InnerText == "VoltageRegulator")
            {
                this.HasWindings = true;
                this.TwoWindingNameplate.WindingNameplateData.ApparatusType = ApparatusNode.InnerText;



                this.IsThreeWinding = false;
                ImportTwoWinding(url);
                DTASuccessfullyImported = true;
                return;
            }
            else if(ApparatusNode.InnerText == "OilCircuitBreaker" || ApparatusNode.InnerText == "SF6DeadTankBreaker" || ApparatusNode.InnerText == "AirBlastBreaker")
            {
                this.HasWindings = false;
                this.TwoWindingNameplate.WindingNameplateData.ApparatusType = ApparatusNode.InnerText;

                this.IsThreeWinding = false;
                ImportTwoWinding(url);
                DTASuccessfullyImported = true;
            }
        }
        

        
        /// <summary>
        /// Imports all the dta sessions, and the nameplate has the specia-id, and information
        /// </summary>
        public void ImportSessions(string url)
        {
            // Both default to empty, so a missing nameplate or attribute leaves them empty rather
            // than null.
            string specialID = string.Empty;
            string nameplateSerialNum = string.Empty;

               

            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.Load(url);

            XmlNode DocNode = xmlDoc.DocumentElement;
            



            // Null when the apparatus text is unrecognised or the expected nameplate element is
            // absent; the session loop below still runs then, with empty IDs.
            XmlNode Nameplate = SelectNameplateNode(DocNode);


            

            // Throws if dta-sessions is missing; an empty dta-sessions element simply yields no
            // sessions.
            XmlNodeList DtaNodes = DocNode.SelectSingleNode("dta-sessions").SelectNodes("dta-session");

          

            if (Nameplate != null)
            {
                XmlAttributeCollection attributes = Nameplate.Attributes;


                
               
               


                specialID = attributes.GetNamedItem("special-id")?.Value ?? "";
                nameplateSerialNum = attributes.GetNamedItem("serial-num")?.Value ?? "";
                

            }

           

            

            foreach (XmlNode DtaSessionNode in DtaNodes)
            {
                DTASession dtaSession = new DTASession();


                dtaSession.ParseSessionValue(DtaSessionNode);

                // Example: a nameplate special-id of "T7" gives every session the AssetID "T7";
                // with no special-id, each session's own SerialNum, as parsed by
                // ParseSessionValue, becomes its AssetID.
                if (specialID == string.Empty)
                {
                    dtaSession.AssetID = dtaSession.SerialNum;
                }
                else
                {
                    dtaSession.AssetID = specialID;
                }

                dtaSession.NameplateSerialNum = nameplateSerialNum;


                this.TransformerSessions.Add(dtaSession);

            }

           

            

        }

        /// <summary>
        /// The nameplate must be read first, because each session is parsed against its
        /// WindingNameplateData and then copies nameplate data in through ImportNameplateData.
        /// </summary>
        public void ImportTwoWinding(string url)
        {
            TwoWindingNameplate.ReadFromXmlDoc(url);


            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.Load(url);

            XmlNodeList DtaNodes = xmlDoc.DocumentElement.SelectSingleNode("dta-sessions").SelectNodes("dta-session");

            

            foreach (XmlNode DtaSessionNode in DtaNodes)
            {
                DTASession dtaSession = new DTASession();

                
                dtaSession.ParseTwoWindingSession(DtaSessionNode, this.TwoWindingNameplate.WindingNameplateData);
                dtaSession.ImportNameplateData(this.TwoWindingNameplate);

                this.TransformerSessions.Add(dtaSession);

            }

        }



        /// <summary>
        /// Same steps as ImportTwoWinding, using the three-winding nameplate and the three-winding
        /// session parser.
        /// </summary>
        public void ImportThreeWinding(string url)
        {
            ThreeWindingNameplate.ReadFromXmlDoc(url);


            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.Load(url);

            XmlNodeList DtaNodes = xmlDoc.DocumentElement.SelectSingleNode("dta-sessions").SelectNodes("dta-session");

            foreach (XmlNode DtaSessionNode in DtaNodes)
            {
                DTASession dtaSession = new DTASession();

                
                dtaSession.ParseThreeWindingSession(DtaSessionNode, this.ThreeWindingNameplate.WindingNameplateData);
                dtaSession.ImportNameplateData(this.ThreeWindingNameplate);

                this.TransformerSessions.Add(dtaSession);

            }
        }


        /// <summary>
        /// Used for dry type transformers to find out if they are 2-winding or 3-winding.
        /// Checks the Nameplate config xml-attribute
        /// </summary>
        /// <param name="docNode">The document node</param>
        public void GetDryTypeWinding(XmlNode docNode)
        {
            // A missing config attribute becomes the empty string, which counts zero underscores
            // and so selects two windings; the drytype-transformer-nameplate element itself must
            // exist or this line throws.
            string configName = docNode.SelectSingleNode("drytype-transformer-nameplate").Attributes.GetNamedItem("config")?.Value ?? "";

            // More than one underscore means three windings: a config of "a_b_c" has two
            // underscores and sets true, while "a_b" has one and sets false.
            if (CountChars(configName, '_') > 1)
            {
                //THREE winding
                IsThreeWinding = true;
            }
            else
            {
                IsThreeWinding = false;
            }
        }


        /// <summary>
        /// Counts the number of chars in a string
        /// </summary>
        /// <param name="source">The string to parse</param>
        /// <param name="toFind">The char to count</param>
        /// <returns>The number of times the char occurs in the string</returns>
        public int CountChars(string source, char toFind)
        {
            int ret = 0;

            // Plain linear scan over every character; source must not be null, and an empty string
            // returns 0.
            for (int x = 0; x < source.Length; x++)
            {
                if (source[x] == toFind)
                {
                    ret++;
                }
            }

            return ret;
        }

        public string GetDataAsString()
        {
            string sRet = "Transformer Data\n";
            // Sessions are numbered from zero in the output, each header followed by that
            // session's own text.
            for (int x = 0; x < this.TransformerSessions.Count(); x++)
            {

                sRet += "DTA Session " + x.ToString() + "\n";
                sRet += this.TransformerSessions[x].GetDataAsString();
            }

            return sRet;
        }

        /// <summary>
        /// Finds the index of the session that contains the desired date.
        /// Dates must be an exact match, with millisecond and timezone offset.
        /// Matches the RawUTCDate in each session.
        /// </summary>
        /// <param name="date">The date of the session.</param>
        /// <returns>The zero based index of the session containing the date, -1 if not found</returns>
        public int FindSession(string date)
        {
            int ret = -1;

            for (int x = 0; x < this.TransformerSessions.Count; x++)
            {

                // Ordinal string equality on RawUTCDate, so the first session whose raw text is
                // identical wins; the same instant written with a different offset or precision
                // will not match.
                if (date == this.TransformerSessions[x].RawUTCDate)
                {
                    ret = x;
                    return ret;
                }
                 
            }

            return ret;
        }

        /// <summary>
        /// Relies on IsThreeWinding from a prior ImportFile. Each bushing record of the active
        /// nameplate reads its designation from the given session's Bushings.
        /// </summary>
        public void GetDesignations(DTASession session)
        {
            if (IsThreeWinding)
            {
                foreach (BushingNameplateRecord b in this.ThreeWindingNameplate.BushingNameplates)
                {
                    b.ParseDesignation(session.Bushings);
                }
            }
            else
            {
                foreach (BushingNameplateRecord b in this.TwoWindingNameplate.BushingNameplates)
                {
                    b.ParseDesignation(session.Bushings);
                }
            }
        }

        /// <summary>
        /// Maps each apparatus text to its nameplate element name, with both autotransformer
        /// variants sharing one element. Returns null for any other text, or when the mapped
        /// element is absent.
        /// </summary>
        public XmlNode SelectNameplateNode(XmlNode DocElem)
        {
            XmlNode Nameplate = null;

            XmlNode ApparatusNode = DocElem.SelectSingleNode("Apparatus");
            if (ApparatusNode == null)
            {
                ApparatusNode = DocElem.SelectSingleNode("ApparatusType");
            }


            if (ApparatusNode.InnerText == "TwoWindingTransformer")
            {
                Nameplate = DocElem.SelectSingleNode("two-winding-transformer-nameplate");
            }
            else if (ApparatusNode.InnerText == "ThreeWindingTransformer")
            {
                Nameplate = DocElem.SelectSingleNode("three-winding-transformer-nameplate");
            }
            else if (ApparatusNode.InnerText == "AutotransformerWithoutTertiary" || ApparatusNode.InnerText == "AutotransformerWithTertiary")
            {
                Nameplate = DocElem.SelectSingleNode("autotransformer-nameplate");
            }
            else if (ApparatusNode.InnerText == "DryTypeTransformer")
            {
                Nameplate = DocElem.SelectSingleNode("drytype-transformer-nameplate");
            }
            else if (ApparatusNode.InnerText == "VoltageRegulator")
            {
                Nameplate = DocElem.SelectSingleNode("voltage-regulator-nameplate");
            }
            else if (ApparatusNode.InnerText == "OilCircuitBreaker")
            {
                Nameplate = DocElem.SelectSingleNode("oil-breaker-nameplate");
            }
            else if (ApparatusNode.InnerText == "SF6DeadTankBreaker")
            {
                Nameplate = DocElem.SelectSingleNode("sf6-breaker-nameplate");
            }
            else if (ApparatusNode.InnerText == "AirBlastBreaker")
            {
                Nameplate = DocElem.SelectSingleNode("airblast-breaker-nameplate");
            }

            return Nameplate;
        }
    }
}

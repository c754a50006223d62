namespace Tests
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using LORMEREL;
    using Xunit;

    public class DTAClassTests
    {
        private static string DataFile(string name)
        {
            return Path.Combine(AppContext.BaseDirectory, "Data", name);
        }

        private static DTAClass Import(string name)
        {
            DTAClass dta = new DTAClass();
            dta.ImportFile(DataFile(name));
            return dta;
        }

        [Fact]
        public void ImportFile_TwoWinding_ReadsTheNameplate()
        {
            DTAClass dta = Import("TwoWinding.xml");

            Assert.True(dta.DTASuccessfullyImported);
            Assert.True(dta.HasWindings);
            Assert.False(dta.IsThreeWinding);
            TwoWindingTransformerNameplate np = dta.TwoWindingNameplate;
            Assert.Equal("TwoWindingTransformer", np.WindingNameplateData.ApparatusType);
            Assert.Equal("NP-555", np.WindingNameplateData.SerialNumber);
            Assert.Equal("T-100", np.WindingNameplateData.AssetID);
            Assert.Equal("", np.WindingNameplateData.CompanyName);
            Assert.Equal("Mineral oil", np.WindingNameplateData.Coolant);
            Assert.Equal("Acme", np.WindingNameplateData.Manufacturer);
            Assert.Equal("69", np.WindingNameplateData.RatedKv0);
            Assert.Equal("13.8", np.WindingNameplateData.RatedKv1);
            Assert.Equal("12.5", np.WindingNameplateData.MvaKva1);
            Assert.Equal("LN", np.WindingNameplateData.KvEnteredAs1);
            Assert.Equal(new[] { "B1", "B2" }, np.BushingNameplates.Select(b => b.ID));
            Assert.Equal("250", np.BushingNameplates[0].CapacitanceC1);
            Assert.Equal("100", np.BushingNameplates[0].CreepDistance);
            Assert.Equal("Dyn1", np.HVWindingNameplateData.IECVector);
            ArrestorNameplateRecord arrester = Assert.Single(np.ArresterNameplates);
            Assert.Equal("60", arrester.RatedKV);
            TapChangerNameplateRecord tapChanger = Assert.Single(np.TapChangerNameplates);
            Assert.Equal("DETC", tapChanger.TapChangerType);
            Assert.Equal(1.725, tapChanger.StepkV);
            Assert.Equal("true", np.TapChangerAttr_UseOnlyCustomTapPosition);
            LeakageReactanceNameplateRecord reactance = Assert.Single(np.LeakageReactanceNameplates);
            Assert.Equal("7.5", reactance.Impedance);
            Assert.Equal("3", Assert.Single(reactance.TCReferenceSet).TapChangerPosition);
        }

        [Fact]
        public void ImportFile_TwoWinding_ReadsEveryTestOfTheSession()
        {
            DTAClass dta = Import("TwoWinding.xml");

            Assert.Equal(2, dta.TransformerSessions.Count);
            DTASession session = dta.TransformerSessions[0];
            Assert.Equal("2024-03-05T14:30:00.123Z", session.RawUTCDate);
            Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0, 123, DateTimeKind.Utc), session.Date.Value.ToUniversalTime());
            Assert.Equal("TS-42", session.SerialNum);
            Assert.Equal("M4100", session.Model);

            // admin data and test conditions
            Assert.Equal("J. Doe", session.Admin.Tester);
            Assert.Equal(3, session.Admin.CrewSize);
            Assert.Equal("PO-9", session.Admin.PurchaseOrder);
            Assert.Equal("5.1", Assert.Single(session.Admin.AdminTests).FirmwareVersion);
            Assert.Equal("Sunny", session.Admin.Weather);
            Assert.Equal(21.5, session.Admin.AirTemp);
            Assert.Equal(40, session.Admin.Humidity);

            // bushings, their designations and the overall tests
            Assert.Equal(new[] { "H1", "H2" }, session.Bushings.Select(b => b.Designation));
            Assert.Equal(new[] { "H1", "H2" }, session.BushingTests.Select(b => b.BushingResults[0].Designation));
            BushingTestResult bushing = session.BushingTests[0].BushingResults[0];
            Assert.Equal(250.5, bushing.Cap);
            Assert.Equal(1.1, bushing.HCIWCData.MMtrL);
            BushingVFPFResult bushingVfpf = session.BushingTests[0].BushingVFPFResults[0];
            Assert.Equal(500, bushingVfpf.StopFreq);
            Assert.Equal("Guard", bushingVfpf.DualCableState.LV1);
            Assert.Equal("Off", bushingVfpf.SingleCableState.HV1);
            OverallTestResult overall = Assert.Single(session.Overall.OverallTestResults);
            Assert.Equal(8000, overall.MeasuredCap);
            Assert.Equal(1, overall.LineId);
            Assert.Equal("2", Assert.Single(session.Overall.OverallVFPFResults).LineId);

            // surge arresters, completed from their nameplates
            ArresterTestResult arrester = Assert.Single(session.Arrester.ArresterTestResults);
            Assert.Equal(60, arrester.RatedkV);
            Assert.Equal("Ohio Brass", arrester.Manufacturer);
            Assert.Equal("2", arrester.Order);
            Assert.Equal("H1", arrester.Phase);
            Assert.Equal("Top", arrester.Position);

            // exciting current and hot collar
            ExcitationTest excitation = Assert.Single(session.ExcitationTests);
            Assert.Equal("H<sub1> - H<sub2>", excitation.FormattedConn1);
            Assert.Equal("X<sub1> - X<subO>", excitation.FormattedConn2);
            Assert.Equal("", excitation.FormattedConn3);
            ExcitationResult excitationResult = Assert.Single(excitation.ExcitationResults);
            Assert.True(excitationResult.Included);
            Assert.Equal(20.5, excitationResult.mA1);
            Assert.Equal(10.5, Assert.Single(excitationResult.LineFreqs).HighFreq);
            HotCollarTestResult hotCollar = Assert.Single(Assert.Single(session.HotCollarTests).HotCollarTestResults);
            Assert.Equal("H1", hotCollar.Designation);
            Assert.Equal(2, Assert.Single(hotCollar.HCIWCList).MMtrL);

            // ratio, winding resistance and demagnetization
            DobleTTRTestResult ratio = Assert.Single(Assert.Single(session.DobleTTRTests).DobleTTRTestResults);
            Assert.Equal(13.8, ratio.LV);
            Assert.Equal(5.01, ratio.Ratio1);
            Assert.Equal("TC1", Assert.Single(ratio.TapChangers).ID);
            Assert.Equal("Megger", session.WindingResistance.Manufacturer);
            WindingResistanceTestResult primary = Assert.Single(session.WindingResistance.Primary);
            Assert.Equal("H<sub1> - H<sub2>", primary.FormattedConnection1);
            Assert.True(primary.Standard);
            Assert.Equal(0.512, primary.Field.CalcRes1);
            Assert.Equal(0.011, Assert.Single(session.WindingResistance.Secondary).Field.CalcRes1);
            Assert.Empty(session.WindingResistance.Tertiary);
            DemagnetizationTest demag = Assert.Single(session.DemagnetizationTests);
            Assert.Equal("Red", demag.EnergizeLead1);
            DemagnetizationTestResult demagResult = Assert.Single(demag.DemagnetizationTestResults);
            Assert.True(demagResult.Phase2Completion);
            Assert.False(demagResult.Phase3Completion);
            Assert.Equal(5, Assert.Single(demagResult.ExcitationResults).mA1);

            // leakage reactance, per phase and 3-phase
            Assert.Equal(2, session.LeakageTests.Count);
            LeakageResult perPhase = Assert.Single(session.LeakageTests[0].LeakageTestResults);
            Assert.Equal(0.5, perPhase.DeltaAvgImpedance);
            Assert.Equal(0.4, perPhase.DeltaAvgReactance);
            Assert.Equal(49, perPhase.ResultField.Reactance);
            Assert.Equal(7.3, perPhase.ReactanceField.PercentReactance);
            LeakageTest threePhase = session.LeakageTests[1];
            Assert.True(threePhase.Is3Phase);
            Assert.Equal("LR1", threePhase.NameplateID);
            Assert.Equal(7.45, threePhase.ImpedanceField.PercentImpedance);
            Assert.Equal(0.6, Assert.Single(threePhase.LeakageTestResults).DeltaAvgReactance);

            // LV TTR and OLTC DRM
            var lvTTR = Assert.Single(Assert.Single(session.LVTTRTests).LVTTRTestResults);
            Assert.Equal("X1-X2", lvTTR.Label);
            Assert.Equal(13800, lvTTR.LvVolt);
            Assert.Equal("On", lvTTR.CableState.HV1);
            var oltc = Assert.Single(session.OLTCDRMTests);
            Assert.Equal("H0", oltc.Conn2);
            var oltcResult = Assert.Single(oltc.OLTCDRMResults);
            Assert.Equal("10kHz", oltcResult.SamplingRate);
            Assert.Equal("1", Assert.Single(oltcResult.TapChangerReferences).TapPosition);
            Assert.Equal("2", oltcResult.TestedOLTC.TapPosition);
            Assert.Equal(5, oltcResult.RequestedAmps);
            Assert.Equal(4.9, Assert.Single(oltcResult.PhaseResults).ActualAmps);
            Assert.True(oltcResult.IncludeDRM);

            // insulating fluid
            InsulatingFluidTest fluid = Assert.Single(session.InsulatingFluidTests);
            Assert.Equal("Bottom", Assert.Single(fluid.InsulatingFluidResults).Location);
            Assert.Equal(14.5, Assert.Single(fluid.OilQualityResults).WaterContent);
            Assert.Equal(900, Assert.Single(fluid.DissolvedGasResults).TotalGas);
            Assert.Equal("Karl Fischer", fluid.H2ODescr);
            Assert.Equal(12, fluid.H2OPPM);
            Assert.Equal(2, fluid.GasO2);
        }

        [Fact]
        public void ImportFile_ThreeWindingDryType_ReadsTheThirdWindingAndHTLTSets()
        {
            DTAClass dta = Import("DryType.xml");

            Assert.True(dta.IsThreeWinding);
            Assert.Equal("4.16", dta.ThreeWindingNameplate.WindingNameplateData.RatedKv2);
            Assert.Equal("DT-1", dta.ThreeWindingNameplate.WindingNameplateData.AssetID);
            Assert.Equal("", dta.ThreeWindingNameplate.WindingNameplateData.CompanyLocation);
            Assert.Equal("LR-HT", Assert.Single(dta.ThreeWindingNameplate.LeakageReactanceHTNameplates).ID);
            DTASession session = Assert.Single(dta.TransformerSessions);
            Assert.Equal(0.003, Assert.Single(session.WindingResistance.Tertiary).Field.CalcRes1);
            Assert.Equal(new[] { "HT", "LT" }, session.DobleTTRTests.Select(t => Assert.Single(t.DobleTTRTestResults).WindingID));
            LeakageTest leakage = Assert.Single(session.LeakageTests);
            Assert.Equal("LR-HT", leakage.NameplateID);
            Assert.Equal(0.8, Assert.Single(leakage.LeakageTestResults).DeltaAvgReactance);
        }

        [Fact]
        public void GetDryTypeWinding_OneUnderscore_IsTwoWinding()
        {
            DTAClass dta = new DTAClass();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<dta><drytype-transformer-nameplate config=\"D_Y\"/></dta>");

            dta.GetDryTypeWinding(doc.DocumentElement);

            Assert.False(dta.IsThreeWinding);
        }

        [Fact]
        public void ImportFile_Breaker_HasNoWindings_AndReadsItsSession()
        {
            DTAClass dta = Import("Breaker.xml");

            Assert.False(dta.HasWindings);
            Assert.Equal("OilBreaker", dta.TwoWindingNameplate.WindingNameplateData.ApparatusType);
            Assert.Equal("OCB-3", dta.TwoWindingNameplate.WindingNameplateData.SerialNumber);
            DTASession session = Assert.Single(dta.TransformerSessions);
            Assert.Equal("B. Lee", session.Admin.Tester);
            Assert.Equal("Bushing 1", Assert.Single(session.Overall.OverallTestResults).Insulation);
        }

        [Fact]
        public void ImportSessions_TakesTheAssetIdFromTheSpecialId()
        {
            DTAClass dta = new DTAClass();

            dta.ImportSessions(DataFile("TwoWinding.xml"));

            Assert.Equal(new[] { "T-100", "T-100" }, dta.TransformerSessions.Select(s => s.AssetID));
            Assert.Equal(new[] { "TS-42", "TS-41" }, dta.TransformerSessions.Select(s => s.SerialNum));
            Assert.All(dta.TransformerSessions, s => Assert.Equal("NP-555", s.NameplateSerialNum));
            Assert.Equal(3, dta.TransformerSessions[0].Admin.CrewSize);
        }

        [Fact]
        public void ImportSessions_WithoutSpecialId_TakesTheSessionSerialNumber()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<dta><Apparatus>TwoWindingTransformer</Apparatus><two-winding-transformer-nameplate serial-num=\"NP-1\"/>"
                + "<dta-sessions><dta-session><two-winding-transformer><admin-data top_sn=\"TS-9\"/></two-winding-transformer></dta-session></dta-sessions></dta>");
            DTAClass dta = new DTAClass();

            dta.ImportSessions(path);
            File.Delete(path);

            DTASession session = Assert.Single(dta.TransformerSessions);
            Assert.Equal("TS-9", session.AssetID);
            Assert.Equal("NP-1", session.NameplateSerialNum);
        }

        [Fact]
        public void FindSession_MatchesTheExactRawDate()
        {
            DTAClass dta = Import("TwoWinding.xml");

            Assert.Equal(1, dta.FindSession("2023-01-10T08:00:00Z"));
            Assert.Equal(-1, dta.FindSession("2024-03-05T14:30:00Z"));
        }

        [Fact]
        public void GetDesignations_GivesTheNameplateBushingsTheSessionDesignations()
        {
            DTAClass dta = Import("TwoWinding.xml");

            dta.GetDesignations(dta.TransformerSessions[0]);

            Assert.Equal(new[] { "H1", "H2" }, dta.TwoWindingNameplate.BushingNameplates.Select(b => b.BushingDesignation));
        }

        [Fact]
        public void GetDataAsString_DumpsEverySession()
        {
            DTAClass dta = Import("TwoWinding.xml");

            string text = dta.GetDataAsString();

            Assert.StartsWith("Transformer Data\nDTA Session 0\nAdmin Data\nTester, J. Doe;\n", text);
            Assert.Contains("Crew Size, 3;\n", text);
            Assert.Contains("Overall Result 0;\n", text);
            Assert.Contains("Bushing 1;\nBushing Result 0;\n", text);
            Assert.Contains("Capacitance, 250.5;\n", text);
            Assert.Contains("Dual Cable State: \nHV1, On;\n", text);
            // bushing B2 has no iwc-data and no cable states
            Assert.Contains("Arrhenius TCF, 0;\nDual Cable State: \nSingle Cable State: \nHot Collar 0;\n", text);
            Assert.Contains("Arrester Result 0;\n", text);
            Assert.Contains("Manufacturer, Megger;\n", text);
            Assert.Contains("Demagnetization Result 0;\n", text);
            Assert.Contains("DTA Session 1\nAdmin Data\nTester, A. Smith;\n", text);
        }

        [Fact]
        public void ImportFile_UnderACommaDecimalCulture_ReadsTheDotDecimals()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                DTAClass dta = Import("TwoWinding.xml");
                AdminData admin = new AdminData();
                using (XmlReader reader = XmlReader.Create(new StringReader("<test-conditions air-temp=\"18.5\"/>")))
                {
                    reader.MoveToContent();
                    admin.ReadXml(reader);
                }

                DTASession session = dta.TransformerSessions[0];
                Assert.Equal(1.725, Assert.Single(dta.TwoWindingNameplate.TapChangerNameplates).StepkV);
                Assert.Equal(21.5, session.Admin.AirTemp);
                Assert.Equal(18.5, admin.AirTemp);
                Assert.Equal(250.5, session.BushingTests[0].BushingResults[0].Cap);
                Assert.Equal(0.25, Assert.Single(session.Overall.OverallTestResults).Pfm);
                Assert.Equal(0.5, Assert.Single(session.Arrester.ArresterTestResults).mA);
                Assert.Equal(20.5, Assert.Single(Assert.Single(session.ExcitationTests).ExcitationResults).mA1);
                Assert.Equal(0.1, Assert.Single(Assert.Single(session.HotCollarTests).HotCollarTestResults).mA);
                Assert.Equal(5.01, Assert.Single(Assert.Single(session.DobleTTRTests).DobleTTRTestResults).Ratio1);
                Assert.Equal(69000.5, Assert.Single(session.WindingResistance.Primary).RatedVoltage);
                Assert.Equal(0.512, Assert.Single(session.WindingResistance.Primary).Field.CalcRes1);
                Assert.Equal(69000.5, Assert.Single(session.DemagnetizationTests).RatedVoltage);
                Assert.Equal(0.5, Assert.Single(session.LeakageTests[0].LeakageTestResults).DeltaAvgImpedance);
                Assert.Equal(5.02, Assert.Single(Assert.Single(session.LVTTRTests).LVTTRTestResults).BenchRatio);
                Assert.Equal(2.5, Assert.Single(Assert.Single(session.OLTCDRMTests).OLTCDRMResults).DCLimit);
                InsulatingFluidTest fluid = Assert.Single(session.InsulatingFluidTests);
                Assert.Equal(0.5, fluid.GasCG);
                Assert.Equal(0.05, Assert.Single(fluid.InsulatingFluidResults).PF);
                Assert.Equal(14.5, Assert.Single(fluid.OilQualityResults).WaterContent);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ImportFile_TestsWithoutTheirFlags_ReadThemAsFalse()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<dta><Apparatus>TwoWindingTransformer</Apparatus><two-winding-transformer-nameplate apparatus-type=\"TwoWindingTransformer\"/>"
                + "<dta-sessions><dta-session><two-winding-transformer>"
                + "<m7winding-resistance-tests-winding-1><m7winding-resistance-test-set><m7winding-resistance-test/></m7winding-resistance-test-set></m7winding-resistance-tests-winding-1>"
                + "<demagnetization-test-set><demagnetization-test-results-set><demagnetization-test-results>"
                + "<demagnetization-excitation-test1/><demagnetization-demag-test voltage-ac=\"10\"/>"
                + "</demagnetization-test-results></demagnetization-test-results-set></demagnetization-test-set>"
                + "</two-winding-transformer></dta-session></dta-sessions></dta>");
            DTAClass dta = new DTAClass();

            dta.ImportFile(path);
            File.Delete(path);

            DTASession session = Assert.Single(dta.TransformerSessions);
            WindingResistanceTestResult resistance = Assert.Single(session.WindingResistance.Primary);
            Assert.False(resistance.Standard);
            Assert.False(resistance.Included);
            DemagnetizationTestResult demag = Assert.Single(Assert.Single(session.DemagnetizationTests).DemagnetizationTestResults);
            Assert.Equal(10, demag.ACVoltage);
            Assert.False(demag.Phase1Completion);
            Assert.False(Assert.Single(demag.ExcitationResults).Included);
        }

        [Fact]
        public void ReadXml_ReadsAdminDataAndTestConditions()
        {
            AdminData admin = new AdminData();
            using (XmlReader reader = XmlReader.Create(new StringReader(
                "<s><admin-data tested-by=\"J. Doe\" crew-size=\"4\" wo=\"WO-1\" test-name=\"Overall\" firmware-version=\"5.1\"/>"
                + "<admin-data tested-by=\"Nobody\" test-name=\"Undefined\"/><admin-data test-name=\"Ratio\" firmware-version=\"2.0\"/>"
                + "<test-conditions air-temp=\"18.5\" humidity=\"55\"/></s>")))
            {
                while (reader.Read())
                    admin.ReadXml(reader);
            }

            Assert.Equal("J. Doe", admin.Tester);
            Assert.Equal(4, admin.CrewSize);
            Assert.Equal("WO-1", admin.WorkOrder);
            Assert.Equal(new[] { "5.1", "2.0" }, admin.AdminTests.Select(t => t.FirmwareVersion));
            Assert.Equal(new[] { "Overall", "Ratio" }, admin.AdminTests.Select(t => t.TestName));
            Assert.Equal(18.5, admin.AirTemp);
            Assert.Equal(55, admin.Humidity);
        }

        [Fact]
        public void ReaderParsers_KeepEarlierValues_WhereAnAttributeIsBlank()
        {
            TwoWindingNameplate two = new TwoWindingNameplate() { Manufacturer = "Acme", SerialNumber = "old" };
            ThreeWindingNameplate three = new ThreeWindingNameplate() { Manufacturer = "Acme", SerialNumber = "old" };
            BushingNameplateRecord bushing = new BushingNameplateRecord();
            using (XmlReader reader = XmlReader.Create(new StringReader(
                "<np special-id=\"T-1\" serial-num=\"new\" mfr=\" \" apparatus-type=\"\" apparatus=\"VoltageRegulator\" designation=\"H3\" kV=\"\"/>")))
            {
                reader.MoveToContent();
                two.ParseAttributesFromReader(reader);
                three.ParseAttributesFromReader(reader);
                bushing.ParseAttributes(reader);
            }
            using (XmlReader reader = XmlReader.Create(new StringReader(
                "<np apparatus=\"AirBlastBreaker\" tv-winding=\"Wye\" kV-2=\"4.16\" TVWindingLine=\"LL\"/>")))
            {
                reader.MoveToContent();
                TwoWindingNameplate breaker = new TwoWindingNameplate();
                breaker.ParseAttributesFromReader(reader);
                Assert.Equal("AirBlastBreaker", breaker.ApparatusType);
                three.ParseAttributesFromReader(reader);
            }

            Assert.Equal(new[] { "T-1", "new", "Acme", "VoltageRegulator" }, new[] { two.AssetID, two.SerialNumber, two.Manufacturer, two.ApparatusType });
            Assert.Equal(new[] { "T-1", "new", "Acme" }, new[] { three.AssetID, three.SerialNumber, three.Manufacturer });
            Assert.Equal(new[] { "Wye", "4.16", "LL" }, new[] { three.TVWinding, three.RatedKv2, three.KvEnteredAs2 });
            Assert.Equal("H3", bushing.BushingDesignation);
            Assert.Equal("", bushing.RatedkV);
        }
    }
}

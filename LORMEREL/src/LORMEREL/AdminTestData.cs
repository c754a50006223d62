/*
 * Holds the details of one test instrument used in a record: name, model, number, line frequency,
 * firmware, three calibration dates and a version string. AdminData creates one per admin-data
 * test entry and appends it to AdminTests, and GetDataAsString supplies this entry's lines for
 * AdminData's text output.
 */
using System;

namespace LORMEREL
{
    public class AdminTestData
    {
        private string _testName;
        private string _testSetModel;
        private string _testSetNumber;
        /// <summary>
        /// Neither AdminData parser assigns TestSetMode, so after parsing it keeps the empty string
        /// set in the constructor.
        /// </summary>
        private string _testSetMode;
        private string _lineFrequency;
        private string _firmwareVersion;
        private DateTime? _factoryCalibrationDate;
        private DateTime? _factoryRecalibrationDate;
        private DateTime? _fieldCalibrationDate;
        private string _DTAVersion;

        public string TestName
        {
            get { return _testName; }
            set { _testName = value; }
        }
        public string TestSetModel
        {
            get { return _testSetModel; }
            set { _testSetModel = value; }
        }
        public string TestSetNumber
        {
            get { return _testSetNumber; }
            set { _testSetNumber = value; }
        }

        public string TestSetMode
        {
            get { return _testSetMode; }
            set { _testSetMode = value; }
        }
        public string LineFrequency
        {
            get { return _lineFrequency; }
            set { _lineFrequency = value; }
        }
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { _firmwareVersion = value; }
        }
        public DateTime? FactoryCalibrationDate
        {
            get { return _factoryCalibrationDate; }
            set { _factoryCalibrationDate = value; }
        }
        public DateTime? FactoryRecalibrationDate
        {
            get { return _factoryRecalibrationDate; }
            set { _factoryRecalibrationDate = value; }
        }
        public DateTime? FieldCalibrationDate
        {
            get { return _fieldCalibrationDate; }
            set { _fieldCalibrationDate = value; }
        }

        public string DTAVersion
        {
            get { return _DTAVersion; }
            set { _DTAVersion = value; }
        }

        /// <summary>
        /// TestName is not initialised and stays null until assigned; all other strings start empty
        /// and the dates start null.
        /// </summary>
        public AdminTestData()
        {
            _testSetModel = string.Empty;
            _testSetNumber = string.Empty;
            _testSetMode = string.Empty;
            _lineFrequency = string.Empty;
            _firmwareVersion = string.Empty;
            _factoryCalibrationDate = null;
            _factoryRecalibrationDate = null;
            _fieldCalibrationDate = null;
            _DTAVersion = string.Empty;
        }

        /// <summary>
        /// Returns the data as a string.
        /// </summary>
        /// <returns></returns>
        public string GetDataAsString()
        {            
            // Concatenation turns a null TestName into empty text and an unset date into an empty
            // string, so a new instance prints "Test Name, ;" and "Factory Calibration Date, ;".
            // The block has no heading of its own because AdminData writes the "Admin Test n" line
            // before it.
            string returnString = string.Empty +
                              "Test Name, " + this.TestName + ";\n" +
                              "Test Set Model, " + this.TestSetModel + ";\n" +
                              "Test Set Number, " + this.TestSetNumber + ";\n" +
                              "Test Set Mode, " + this.TestSetMode + ";\n" +
                              "Line Frequency, " + this.LineFrequency + ";\n" +
                              "Firmware Version, " + this.FirmwareVersion + ";\n" +
                              "Factory Calibration Date, " + this.FactoryCalibrationDate.ToString() + ";\n" +
                              "Factory Recalibration Date, " + this.FactoryRecalibrationDate.ToString() + ";\n" +
                              "Field Calibration Date, " + this.FieldCalibrationDate.ToString() + ";\n" +
                              "DTA Version, " + this.DTAVersion + ";\n";

            return returnString;
        }
    }
}

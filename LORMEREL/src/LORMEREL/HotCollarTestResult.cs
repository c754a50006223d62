/*
 * Holds one result record as plain settable properties, along with a list of HCIWCData entries. It
 * flattens the record into a text block of "label, value;" lines. Every string property and the
 * list are filled in by the constructor, so a freshly built result can be turned into text without
 * null checks. The list entries are written out after the scalar lines, each by its own
 * GetDataAsString.
 */
using System;
using System.Collections.Generic;

namespace LORMEREL
{
    /// <summary>
    /// Mutable data holder with no validation: any property can be set to any value, including
    /// null, after construction.
    /// </summary>
    public class HotCollarTestResult
    {
        private DateTime? _date;
        private string _rating;
        private string _ratedBy;
        private string _message;
        private double _requestedkV;
        private double _testkV;
        private string _testCircuit;
        private double _mA;
        private double _watts;
        private string _id;
        private string _serialNum;
        private string _description;
        private string _skirt;
        private string _designation;
        /// <summary>
        /// Entries are appended to the text output in list order. A caller that replaces the list
        /// through HCIWCList with null makes GetDataAsString throw when it reaches the foreach.
        /// </summary>
        private List<HCIWCData> _hciwcList;

        public DateTime? Date
        {
            get { return _date; }
            set { this._date = value; }
        }
        public string Rating
        {
            get { return _rating; }
            set { this._rating = value; }
        }
        public string RatedBy
        {
            get { return _ratedBy; }
            set { this._ratedBy = value; }
        }
        public string Message
        {
            get { return _message; }
            set { this._message = value; }
        }
        public double RequestedkV
        {
            get { return _requestedkV; }
            set { this._requestedkV = value; }
        }
        public double TestkV
        {
            get { return _testkV; }
            set { this._testkV = value; }
        }
        public string TestCircuit
        {
            get { return _testCircuit; }
            set { this._testCircuit = value; }
        }
        public double mA
        {
            get { return _mA; }
            set { this._mA = value; }
        }
        public double Watts
        {
            get { return _watts; }
            set { this._watts = value; }
        }
        public string Id
        {
            get { return _id; }
            set { this._id = value; }
        }
        public string SerialNum
        {
            get { return _serialNum; }
            set { this._serialNum = value; }
        }
        public string Description
        {
            get { return _description; }
            set { this._description = value; }
        }
        public string Skirt
        {
            get { return _skirt; }
            set { this._skirt = value; }
        }
        public string Designation
        {
            get { return _designation; }
            set { this._designation = value; }
        }
        public List<HCIWCData> HCIWCList
        {
            get { return _hciwcList; }
            set { this._hciwcList = value; }
        }

        /// <summary>
        /// Numeric properties keep their default of 0 and Date stays null. Only strings and the
        /// list get non-null starting values.
        /// </summary>
        public HotCollarTestResult()
        {
            this.Rating = String.Empty;
            this.RatedBy = String.Empty;
            this.Message = String.Empty;
            this.TestCircuit = String.Empty;
            this.Id = String.Empty;
            this.SerialNum = String.Empty;
            this.Description = String.Empty;
            this.Skirt = String.Empty;
            this.Designation = String.Empty;
            this.HCIWCList = new List<HCIWCData>();
        }

        /// <summary>
        /// Builds the text by repeated concatenation, one line per scalar property in a fixed
        /// order. Each line has the shape "Label, value;\n", so a Rating of "Good" becomes "Rating,
        /// Good;\n". Doubles and the date are formatted with the current culture, so the same
        /// record can read differently on machines with different regional settings.
        /// </summary>
        public string GetDataAsString()
        {
            // Date is nullable; when it has no value, Nullable.ToString yields an empty string,
            // giving "Date Tested, ;\n" rather than throwing.
            string data = "Date Tested, " + this.Date.ToString() + ";\n";
            data += "Rating, " + this.Rating + ";\n";
            data += "Tested by, " + this.RatedBy + ";\n";
            data += "Message, " + this.Message + ";\n";
            data += "Requested Test kV, " + this.RequestedkV.ToString() + ";\n";
            data += "Test kV, " + this.TestkV.ToString() + ";\n";
            data += "Test Circuit, " + this.TestCircuit + ";\n";
            data += "mA, " + this.mA.ToString() + ";\n";
            data += "Watts, " + this.Watts.ToString() + ";\n";
            data += "Id, " + this.Id + ";\n";
            data += "Serial Number, " + this.SerialNum + ";\n";
            data += "Description, " + this.Description + ";\n";
            data += "Skirt, " + this.Skirt + ";\n";
            data += "Designation, " + this.Designation + ";\n";
            // No separator is added between the scalar block and the entries, so each HCIWCData
            // text is appended exactly as its own method returns it.
            foreach(var iwc in this.HCIWCList)
            {
                data += iwc.GetDataAsString();
            }
            return data;
        }
    }
}

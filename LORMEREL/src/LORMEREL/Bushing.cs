/*
 * Holds the identifying attributes of one bushing as strings and fills them from an XML element.
 * Every field starts as an empty string, and ParseFromNode overwrites all five from the attributes
 * id, serial-number, designation, termination-phase and status, so a missing attribute becomes an
 * empty string rather than null. A null node leaves the current values untouched.
 * BushingTest.ParseDesignation matches these objects by ID to copy Designation onto test results.
 */
using System;
using System.Xml;

namespace LORMEREL
{
    public class Bushing
    {
        #region FIELDS
        protected String _id;
        protected String _serialNum;
        protected String _designation;
        protected String _termination;
        protected String _status;
        #endregion

        #region PROPERTIES
        public String ID
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }
        public String SerialNum
        {
            get
            {
                return _serialNum;
            }

            set
            {
                _serialNum = value;
            }
        }

        public String Designation
        {
            get
            {
                return _designation;
            }

            set
            {
                _designation = value;
            }
        }

        public String Termination
        {
            get
            {
                return _termination;
            }

            set
            {
                _termination = value;
            }
        }

        public String Status
        {
            get
            {
                return _status;
            }

            set
            {
                _status = value;
            }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Starts every value as an empty string, the same value ParseFromNode stores for an absent
        /// attribute, so an unparsed bushing and one with no attributes look alike.
        /// </summary>
        public Bushing()
        {
            ID = String.Empty;
            SerialNum = String.Empty;
            Designation = String.Empty;
            Termination = String.Empty;
            Status = String.Empty;
        }

        /// <summary>
        /// Expects an element node, because XmlNode.Attributes is null for other node kinds and
        /// each lookup below dereferences it.
        /// </summary>
        public void ParseFromNode(XmlNode node)
        {
            if (node != null)
            {
                XmlAttributeCollection attributes = node.Attributes;

                // GetNamedItem returns null for an absent attribute, and ?. with ?? turns that
                // into an empty string; a present but empty attribute gives the same result.
                ID = attributes.GetNamedItem("id")?.Value ?? "";

                SerialNum = attributes.GetNamedItem("serial-number")?.Value ?? "";

                Designation = attributes.GetNamedItem("designation")?.Value ?? "";

                Termination = attributes.GetNamedItem("termination-phase")?.Value ?? "";

                Status = attributes.GetNamedItem("status")?.Value ?? "";
            }
        }
        #endregion
    }
}

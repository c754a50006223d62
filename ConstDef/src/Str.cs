/*
 * Holds the string constants for the product's version, names, assembly attributes and
 * registration GUIDs. The four version parts are joined by compile-time concatenation into dotted
 * version strings and names, so editing one part changes every constant derived from it. These are
 * const, so C# embeds each value into any referencing assembly at compile time, and those
 * assemblies must be rebuilt to see a change. The GUID constants, from the upgrade code onward,
 * are listed by name and in the same order in UuidList.Names.
 */
using System;
using System.Runtime.InteropServices;


namespace ConstDef
{
    public class Str
    {
        // These must be maintained to sane semantic standards, and always in string form
        public const string PDB_VERSION_MAJOR    = "11";
        /// <summary>
        /// Because the parts are strings, the derived constants below are built by plain
        /// concatenation without any number formatting.
        /// </summary>
        public const string PDB_VERSION_MINOR    = "3";
        public const string PDB_VERSION_BUILD    = "16";
        /// <summary>
        /// The three-digit form carries into every derived string, since nothing converts it to a
        /// number.
        /// </summary>
        public const string PDB_VERSION_REVISION = "000";

        /// <summary>
        /// Major, a dot, then minor, giving "11.3" with the current values.
        /// </summary>
        public const string MAJOR_VERSION_STR = PDB_VERSION_MAJOR + "." + PDB_VERSION_MINOR;
        /// <summary>
        /// Gives "16.000"; the revision keeps its leading zeros.
        /// </summary>
        public const string BUILD_VERSION_STR = PDB_VERSION_BUILD + "." + PDB_VERSION_REVISION;
        public const string ASSEMBLY_VERSION_STR = MAJOR_VERSION_STR + "." + BUILD_VERSION_STR;

        // Version and Patch Level of "RaldaVo.v11.3"
        public const string MAJOR_VERSION_NAME = "v" + PDB_VERSION_MAJOR + "." + PDB_VERSION_MINOR;
        /// <summary>
        /// The application name is a fixed prefix, a dot, then the "v"-prefixed version name, so it
        /// changes whenever major or minor changes.
        /// </summary>
        public const string APPNAME_STR = "RaldaVo." + MAJOR_VERSION_NAME;

        public const string ASSEMBLY_COMPANY = "RaldaVo, Inc.";
        public const string ASSEMBLY_COPYRIGHT = "Copyright RaldaVo, Inc. 2001-2025";
        public const string ASSEMBLY_TRADEMARK = "RaldaVo";

        public const string MANUFACTURER = "RaldaVo";

        // can be prefixed with "software\"
        public const string REGISTRY_FOLDER = "Northwind Ltd.";

        public const string INSTALL_FOLDER_ROOT_NAME = "RaldaVo Inc";
        /// <summary>
        /// Uses the major.minor string without the "v" prefix, so the result is the name, a space,
        /// then "11.3".
        /// </summary>
        public const string PRODUCT_NAME_WITH_VERSION = "RaldaVo " + MAJOR_VERSION_STR;

        // Upgrade Codes should have the form xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx
        // Uuid's should be lower case, otherwise they don't match.

        public const string PDB_UPGRADE_CODE = "cc380270-6cdd-46fa-8b49-078d15e3e278"; // 11.3
        /// <summary>
        /// Trailing notes mark which version a GUID belongs to; the value itself is what consumers
        /// receive.
        /// </summary>
        public const string PDB_BUNDLE_UPGRADE_CODE = "cd8c53c1-0826-4648-a96e-81f2e254eb44"; // 11.3

        // Application Registry ID's  
        public const string PDB_APP_ID    /*  11.0 */ = "536365c7-a236-466f-af7c-fbc56fcba660"; // 11.3

        // Instrument Interfaces (PVDecompLib.dll)
        public const string INSTRUMENT_INTERFACES_LIBID /* 11.0 */ = "3582f165-b06d-47ab-a7c5-1c6e2c522b9c";

        // PDB Update Manager
        public const string PDB_UPDATE_COMPONENT_LIBID = "0a261c8f-4ab4-4721-be7e-814b131bba49"; // RaldaVo.UpdateComponent
        public const string PDB_UPDATE_COMPONENT_CLSID = "5ce6483a-bf25-4a07-86d5-82cddfcdfc22"; // RaldaVo.UpdateComponent.Component

        // PDB HTML Server 
        public const string PDB_HTML_DLL_LIBID = "374e69fb-48ba-498d-bbef-bbd37737df34";

        // RaldaVo API
        public const string PDB_API_LIBID                    = "20cbc820-e728-4437-9f62-c99f2854803d";
        public const string PDB_API_DATA_ACCESS_LIBID        = "b48f456f-a6c3-4f59-8971-2edf8b68f5d6";
        public const string PDB_API_PDBLIB_LIBID             = "03339aaa-073a-49aa-a205-b16cd57226c8";
        
        public const string PDB_API_INTEGRATION_FACTORY_CLSID= "8cfbb261-1fd2-47b3-944a-05fd1901009e";

        // PDB GPS Locator 
        public const string PDB_GPS_LOCATOR_CLSID = "c5ad1626-146a-46d7-8824-0a4e8935d2f2";
        public const string PDB_GPS_LOCATOR_SETTINGS_CLSID = "47f51eb5-cc45-40cd-8d01-32e9a550530a";
        public const string PDB_GPS_LOCATOR_LIBID = "4050f3a5-69ea-4225-95cb-c6e4e9fed6d3";

        // Winding Diagram (Excel Add-In)
        public const string PDB_WINDING_DIAGRAM_CLSID = "a6edc5d3-3f33-41ae-85e1-4948f4be4d80";

        // PDB Automation Server
        public const string PDB_AUTOMATION_CLSID    /*  11.0 */ = "dc09fa8d-6633-4f7a-8b1c-657fb0bf69b0";
        public const string PDB_AUTOMATION_LIBID    /*  11.0 */ = "44f43d59-8e40-4b9c-9ed3-bd918917d672";
        
        // PDB Web Proxy
        public const string PDB_WEB_PROXY_CLSID     /*  11.0 */ = "2f260f44-b04b-4c55-94a8-0d38a90be5b5";
        public const string PDB_WEB_PROXY_LIBID     /*  11.0 */ = "c5f6144e-e09e-48a3-8c36-22008736165e";

        /// <summary>
        /// Unlike the neighbouring groups, this library ID has no matching class ID constant.
        /// </summary>
        public const string PDB_ONBOARD_SERVICE_LIBID /* 11.0 */ = "e8e6f5a1-9192-4481-ad6d-79857f1fc0b4";

        // Authentication Provider for Auth library
        public const string PDB_AUTHENTICATION_PROVIDER_CLSID /* 11.0 */ = "45eff9c7-3026-421f-9f37-711e0f02f426";
        public const string PDB_AUTHENTICATION_LIBID /* 11.0 */ = "37006af7-f03d-4f43-af68-768d664d6590";
        public const string PDB_AUTHENTICATION_AD_LIBID /* 11.0 */ = "f58b8fbf-4807-49a3-bcea-7ff5796aabbc";

        // Breaker Curves 
        public const string PDB_BREAKER_CURVES_CLSID = "f87f8fd4-76a1-45a9-bbd3-c4ea3af337b6";
        public const string PDB_CURVES_LIBID = "1ae99579-49d6-4f96-a67e-1a2d1e290265";

        // Port Forwarding config
        public const string PDB_PORT_FORWARDING_CFG_CLSID = "18322ec7-3651-4134-882e-94a56f1b78d8";
        /// <summary>
        /// This is the last GUID mirrored by UuidList.Names; a GUID constant added to this class is
        /// listed there only if its name is added as well.
        /// </summary>
        public const string PDB_PORT_FORWARDING_LIBID = "d08d8380-6cb3-4152-9cff-2ca65b7301fa";

    }
}

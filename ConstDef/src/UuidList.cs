/*
 * Lists, as plain strings, the names of the 27 GUID constants declared in Str, in the order Str
 * declares them; only names are held, so values must be read from Str separately.
 */
namespace ConstDef
{
    public class UuidList
    {
        /// <summary>
        /// Nothing ties these strings to Str at compile time, so renaming, adding or removing a
        /// GUID constant there needs the same edit here; readonly fixes only the array reference,
        /// not its elements.
        /// </summary>
        public static readonly string[] Names = {
            "PDB_UPGRADE_CODE",
            "PDB_BUNDLE_UPGRADE_CODE",
            "PDB_APP_ID",
            "INSTRUMENT_INTERFACES_LIBID",
            "PDB_UPDATE_COMPONENT_LIBID",
            "PDB_UPDATE_COMPONENT_CLSID",
            "PDB_HTML_DLL_LIBID",
            "PDB_API_LIBID",
            "PDB_API_DATA_ACCESS_LIBID",
            "PDB_API_PDBLIB_LIBID",
            "PDB_API_INTEGRATION_FACTORY_CLSID",
            "PDB_GPS_LOCATOR_CLSID",
            "PDB_GPS_LOCATOR_SETTINGS_CLSID",
            "PDB_GPS_LOCATOR_LIBID",
            "PDB_WINDING_DIAGRAM_CLSID",
            "PDB_AUTOMATION_CLSID",
            "PDB_AUTOMATION_LIBID",
            "PDB_WEB_PROXY_CLSID",
            "PDB_WEB_PROXY_LIBID",
            "PDB_ONBOARD_SERVICE_LIBID",
            "PDB_AUTHENTICATION_PROVIDER_CLSID",
            "PDB_AUTHENTICATION_LIBID",
            "PDB_AUTHENTICATION_AD_LIBID",
            "PDB_BREAKER_CURVES_CLSID",
            "PDB_CURVES_LIBID",
            "PDB_PORT_FORWARDING_CFG_CLSID",
            "PDB_PORT_FORWARDING_LIBID"
        };
    }
}

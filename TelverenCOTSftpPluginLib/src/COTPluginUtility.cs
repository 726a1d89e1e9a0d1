/*
 * Supplies the plugin's result codes as HRESULT-style integers: zero for success, and error values
 * built from an error severity bit, a fixed facility and a per-error code.
 */
using System;
using System.Xml.Serialization;

namespace Telveren.COT.SftpPluginLib
{
    public static class COTPluginUtility
    {
        public static readonly Int32 S_OK = 0;
        /// <summary>
        /// Each value follows the MAKE_HRESULT layout. For code 0x100 the result is 0x8FFC0100,
        /// which the unchecked Int32 cast turns into -1879310080, so each error value here is
        /// negative.
        /// </summary>
        public static readonly Int32 PLUGIN_ERROR_NAME = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x100);
        public static readonly Int32 PLUGIN_ERROR_TITLE = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x101);
        public static readonly Int32 PLUGIN_ERROR_VERSION = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x103);
        public static readonly Int32 PLUGIN_ERROR_ICON = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x104);
        public static readonly Int32 PLUGIN_ERROR_SHOWSETTINGBUTTON = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x105);
        public static readonly Int32 PLUGIN_ERROR_SHOWCOMMONSETTINGBUTTON = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x106);
        public static readonly Int32 PLUGIN_ERROR_ISEXECUTABLE = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x107);
        public static readonly Int32 PLUGIN_ERROR_GUIDNOTFOUND = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x200);
        public static readonly Int32 PLUGIN_ERROR_CONNECT = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x201);
        public static readonly Int32 PLUGIN_ERROR_DISCONNECT = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x202);
        public static readonly Int32 PLUGIN_ERROR_SETLANGUAGEID = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x203);
        public static readonly Int32 PLUGIN_ERROR_CREATEID = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x204);
        public static readonly Int32 PLUGIN_ERROR_DELETEID = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x205);
        public static readonly Int32 PLUGIN_ERROR_COPYID = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x206);
        public static readonly Int32 PLUGIN_ERROR_SHOWSETTING = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x207);
        public static readonly Int32 PLUGIN_ERROR_SHOWCOMMONSETTING = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x208);
        public static readonly Int32 PLUGIN_ERROR_ISSUPPORTEDFILETYPE = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x209);
        public static readonly Int32 PLUGIN_ERROR_EXECUTE = (Int32)MAKE_HRESULT(SEVERITY_ERROR, FACILITY_PLUGIN, 0x20A);

        /// <summary>
        /// These are constants, so the readonly fields above can use them even though they are
        /// declared later in the class.
        /// </summary>
        public const UInt64 SEVERITY_ERROR = 0x1;
        public const UInt64 FACILITY_PLUGIN = 0xFFC;

        public static UInt64 MAKE_HRESULT(UInt64 sev, UInt64 fac, UInt64 code)
        {
            // Severity goes to bit 31, the facility to bits 16 and up, and the code to the low
            // bits. Nothing is masked, so a code must fit in 16 bits to stay clear of the facility
            // bits.
            return ((sev << 31) | (fac << 16) | code);
        }
    }
}

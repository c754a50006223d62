/*
 * Numeric constants: one ushort identifier and a synchronization schema range whose minimum and
 * maximum are both 183.
 */
using System.Runtime.InteropServices;

namespace ConstDef
{
    public class Num
    {
        // RaldaVo ProgId's
        public const ushort PDB_ID_PDB_AUTOMATION_CLSID = 65534;

        // RaldaVo.Synchronization Constants
        public const int PDB_MIN_SYNCH_SCHEMA = 183;
        public const int PDB_MAX_SYNCH_SCHEMA = 183;
    }

}

// Stand-in for the instrument vendor's IVI driver library, which cannot be had here.
// It holds only the three calibration constants that CHConfig names; the program talks to
// the analyzer through VNARemote.Remote, not through this library.
namespace ANVNA_IVI_CSHARP_LIB
{
    public static class ANVNA
    {
        /// <summary>
        /// Full two-port calibration (CHConfig.CalSetup case 11 sets up both ports).
        /// </summary>
        public const int VAL_ANRITSU_VNA_CALIBRATION_TYPE_FULLTWOPORT = 11;
        /// <summary>
        /// Short-Open-Load-Thru calibration method.
        /// </summary>
        public const int VAL_ANRITSU_VNA_CALIBRATION_METHOD_SOLT = 0;
        /// <summary>
        /// Coaxial line type.
        /// </summary>
        public const int VAL_ANRITSU_VNA_CALIBRATION_LINETYPE_COAXIAL = 0;
    }
}

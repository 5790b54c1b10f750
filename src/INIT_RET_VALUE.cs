/*
 * Enumerates three init return codes: FAILED is -1, VALID 0, VALID_NO_DLG 2.
 */
namespace BradeVel.Drivers.GARRITRO_SAPS
{
    public enum INIT_RET_VALUE
    {
        FAILED = -1,
        VALID = 0,
        VALID_NO_DLG = 2
    }
}

using CalroVex.MercuryCommonTestService.Enums;

namespace CalroVex.MercuryCommonTestService
{
    /// <summary>
    /// What the instrument's plug-in tells of its tests
    /// </summary>
    public interface ITriosPluginDelegate
    {
        /// <summary>
        /// The display name of a procedure type
        /// </summary>
        string GetTestTypeName(MercuryProcedureType testType);
    }
}

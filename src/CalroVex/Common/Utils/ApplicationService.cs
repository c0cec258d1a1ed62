using CalroVex.PublicInterfaces.Utils.Enums;

namespace CalroVex.Utils
{
    /// <summary>
    /// What the program knows of its session; set by the program
    /// </summary>
    public static class ApplicationService
    {
        /// <summary>
        /// The level of the signed-in user
        /// </summary>
        public static ApplicationUserLevel UserLevel { get; set; }

        /// <summary>
        /// The tokens that name the data files by default
        /// </summary>
        public static string[] DefaultTokens { get; set; }
    }
}

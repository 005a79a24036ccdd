/*
 * Returns two strings from the CSTools.Common.DNAResources resource set, looked up on each access
 * in the current thread's UI culture.
 */
using System.Resources;

namespace CSTools.Common
{
    /// <summary>
    /// Texty výberu geometrie a výpisu elementov (DNAResources.resx).
    /// </summary>
    internal class DNAResources
    {
        /// <summary>
        /// The base name must match the embedded resource's qualified name, or GetString throws
        /// MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("CSTools.Common.DNAResources", typeof(DNAResources).Assembly);

        internal static string Vyber_geometriu => resourceManager.GetString("Vyber_geometriu");

        internal static string Parametre_elementov_geometrie => resourceManager.GetString("Parametre_elementov_geometrie");
    }
}

/*
 * Holds string constants naming an assembly file, a type and two of its methods, plus a data class
 * whose string properties describe one package.
 */
namespace SupportWinRT
{
    public static class Constants
    {
        public const string WinRTWrapperAssemblyName = "WinRTWrapper.dll";
        public const string UwpPackageManagerTypeName = "SupportWinRT.UwpPackageManager";
        public const string EnumeratePackagesMethodName = "EnumeratePackages";
        public const string FindPackageMethodName = "FindPackage";
        /// <summary>
        /// Arrays cannot be const, so both method-name constants are collected here in a static
        /// readonly field, enumerate first, then find.
        /// </summary>
        public readonly static string[] MethodNames = new[]
                                                      {
                                                        EnumeratePackagesMethodName,
                                                        FindPackageMethodName
                                                      };
    }

    /// <summary>
    /// Each property is a settable string that starts as null; none is checked or parsed, Version
    /// included.
    /// </summary>
    public class UwpPackage
    {
        public string Name { get; set; }

        public string FamilyName { get; set; }

        public string FullName { get; set; }

        public string Path { get; set; }

        public string Version { get; set; }

        public string Architecture { get; set; }
    }
}

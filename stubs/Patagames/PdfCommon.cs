/*
 * Stand-in for the Patagames Pdfium.Net SDK: PdfCommon (library start-up) and the exception
 * thrown for a missing or wrong password. No licence decision is made.
 */
using System;

namespace Patagames.Pdf.Net
{
    /// <summary>
    /// Starts the native pdfium library.
    /// </summary>
    public static partial class PdfCommon
    {
        private static bool initialized;

        /// <summary>
        /// Initializes pdfium once; later calls do nothing. The licence key and paths are ignored:
        /// libpdfium.so is loaded from beside the assembly.
        /// </summary>
        public static void Initialize(string licenseKey = null, string dllPath = null, string iniPath = null)
        {
            lock (Pdfium.Sync) InitLibrary();
        }

        /// <summary>FPDF_InitLibraryWithConfig, once. Call inside lock (Pdfium.Sync).</summary>
        internal static void InitLibrary()
        {
            if (initialized) return;
            var config = new Pdfium.FPDF_LIBRARY_CONFIG { version = 2 };
            Pdfium.FPDF_InitLibraryWithConfig(ref config);
            initialized = true;
        }
    }
}

namespace Patagames.Pdf.Net.Exceptions
{
    /// <summary>
    /// Thrown when a document needs a password and none, or a wrong one, was given.
    /// </summary>
    public partial class InvalidPasswordException : Exception
    {
        /// <summary>Creates the exception.</summary>
        public InvalidPasswordException() : base("The password is missing or incorrect.") { }
    }
}

/*
 * Holds the program's fixed texts and defaults as constants, grouped into nested static classes:
 * main form choices, signature appearance labels and date format, timestamp server and hash,
 * certificate locations and stores, and message box captions. Only the configuration file path is
 * computed, and it is computed again on each read.
 */
using System.IO;
using System.Windows.Forms;

namespace PdfSigner
{
    /// <summary>
    /// Texts and default values shared by the forms, the settings and the command line.
    /// </summary>
    internal static class Txt
    {
        /// <summary>
        /// The default configuration file, in the user's application data folder beside the logs.
        /// </summary>
        public static string defaultConfigurationFile
        {
            // Application.UserAppDataPath is built from the company name, product name and product
            // version, and the folder is created if it is missing. A new product version therefore
            // looks for this file in a new, empty folder.
            get { return Path.Combine(Application.UserAppDataPath, "configuration.xml"); }
        }

        /// <summary>
        /// Key of the stored passwords and registration values.
        /// </summary>
        public const string encryptionPassword = "PdfSigner.Settings.5";

        internal static class MainForm
        {
            public const string noChangesAllowed = "No changes allowed";
            public const string permitAnnotationFormFilling = "Permit annotations and form filling";
            public const string permitFormFilling = "Permit form filling";
            /// <summary>
            /// Kept apart from TimeStamping.defaultHashAlgorithm: both read SHA256, but changing
            /// one leaves the other as it is.
            /// </summary>
            public const string defaultHashAlgorithm = "SHA256";
            public const string certificateInfoIsNotAvailable = "Digital certificate is not available. In order to add a signature on the PDF documents, select a digital certificate.";
        }

        internal static class SigAppearance
        {
            public const string standardFontHelvetica = "Helvetica";
            /// <summary>
            /// An alias, so it always follows standardFontHelvetica.
            /// </summary>
            public const string defaultStandardFont = standardFontHelvetica;
            /// <summary>
            /// Two-digit day and month separated by dots, with a 24-hour clock and no seconds, so
            /// two times within the same minute format alike.
            /// </summary>
            public const string dateFormat_ddMMyyyyHHmm = "dd.MM.yyyy HH:mm";
            /// <summary>
            /// Each label ends in a colon and a space so that a value can be appended directly,
            /// giving text like Reason: approval.
            /// </summary>
            public const string labelSignedBy = "Signed by: ";
            public const string labelLocation = "Location: ";
            public const string labelReason = "Reason: ";
            public const string labelSigningDate = "Date: ";
        }

        internal static class TimeStamping
        {
            public const string defaultTsaServer = "http://ca.signfiles.com/TSAServer.aspx";
            public const string defaultHashAlgorithm = "SHA256";
        }

        internal static class DigitalCertificateLocation
        {
            public const string microsoftStore = "Microsoft Certificate Store";
            public const string pfxFile = "PFX File";
            public const string pkcs11 = "PKCS#11 Device";
        }

        internal static class DigitalCertificates
        {
            public const string defaultCertificateStoreCurrentUser = "Current User";
            public const string certificateStoreLocalMachine = "Local Machine";
        }

        internal static class MsgBox
        {
            public const string warning = "Warning";
            public const string error = "Error";
            public const string registration = "Registration";
            public const string purchaseRegisteredVersion = "The trial period has expired. Would you like to purchase the registered version?";
        }
    }
}

/*
 * Holds every option of the PDF signing program as public fields and moves them to and from one
 * XML configuration file through XMLConfig. The constructor records the file path and writes a
 * file of defaults when none exists, but it does not load anything, so callers must call
 * ReadConfiguration to pick up stored values. ReadConfiguration reads each key inside its own try
 * block, so a missing or malformed entry leaves that field at its current value while the rest
 * still load. SaveConfiguration writes every field back under the same key names, and
 * password-like fields pass through Encrypt on save and Decrypt on load so the file holds Base64
 * text for them.
 */
namespace PdfSigner
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Settings.
    /// </summary>
    internal class Settings
    {
        /// <summary>
        /// Path passed to the constructor; ReadConfiguration and the parameterless
        /// SaveConfiguration both use it, while the overload taking a path can write elsewhere
        /// without changing it.
        /// </summary>
        private string _configurationFile;

        #region Security Settings

        /// <summary>
        /// Like every bool field here, it is written with bool.ToString as True or False and read
        /// back with bool.Parse, which accepts either case, so the value survives a save and load
        /// unchanged.
        /// </summary>
        public bool SignFolder;

        public string SignSourceFolderPath = string.Empty;

        public string SignDestinationFolderPath = string.Empty;

        public bool RequirePDFPassword;

        /// <summary>
        /// Kept as clear text in memory; SaveConfiguration stores it through Encrypt and
        /// ReadConfiguration restores it through Decrypt, so the file holds only the Base64 form.
        /// </summary>
        public string PDFPassword = string.Empty;

        #endregion

        #region Signature Settings

        public string SigningReason = string.Empty;

        public string SigningLocation = string.Empty;

        public bool CertifyDocument;

        /// <summary>
        /// Starts from a Txt constant; ReadConfiguration replaces it with whatever text the file
        /// holds, without checking it against any list of known methods.
        /// </summary>
        public string CertifyDocumentMethod = Txt.MainForm.noChangesAllowed;

        /// <summary>
        /// Default comes from Txt; a loaded value is taken as a plain string with no validation, so
        /// any name stored in the file reaches whatever code uses this field.
        /// </summary>
        public string DigitalSignatureHashAlgorithm = Txt.MainForm.defaultHashAlgorithm;
        #endregion

        #region TimeStamp Settings

        public bool TimestampDocument;

        #endregion

        #region Encryption Settings

        public bool EncryptDocument;

        #endregion

        #region Email Settings

        public bool SendByEmail;

        #endregion


        #region FTP Settings

        public bool UploadToFtp;

        public bool CheckSourceFolder;

        public bool PerformAdditionalOperation;


        #endregion

        #region Certificate Settings

        public bool ShowExpiredCertificates;

        public bool UseSmartCardPIN;

        /// <summary>
        /// Read with int.Parse, so text that is not an integer leaves the previous value, which is
        /// 0 for a new instance.
        /// </summary>
        public int PKCS11SlotNumber;

        #endregion

        #region Advanced Settings

        public bool IncludeCRLRevocationInfo;

        #endregion

        #region Signature Appearance Settings

        /// <summary>
        /// One of the few bools that start as true, so a freshly created file records True for this
        /// key.
        /// </summary>
        public bool VisibleSignatureBox = true;

        public bool AdobeSignatureStatus;

        public bool LargeSignatureBox;

        public bool CustomPosition;

        public bool UseSignatureFontSize;

        public bool TextDirectionRightToLeft;

        public bool UseCustomFont;

        #endregion

        #region Additional Settings

        public bool SaveAsPDFA;

        #endregion

        /// <summary>
        /// Starts at 60 and is read with int.Parse; no range check is applied, so zero or negative
        /// values in the file are accepted as written.
        /// </summary>
        public int CheckingTime = 60;

        public string CertificateLocation = Txt.DigitalCertificateLocation.microsoftStore;

        public string CertificateStore = Txt.DigitalCertificates.defaultCertificateStoreCurrentUser;

        /// <summary>
        /// ReadConfiguration strips this value down to upper-case letters and digits after loading,
        /// so the field holds the normalized form rather than the exact file text.
        /// </summary>
        public string MicrosoftStoreDigitalCertificateThumbprint = string.Empty;

        public string SmartCardPIN = string.Empty;

        public string PFXFileDigitalCertificatePath = string.Empty;

        public string PFXDigitalCertificatePassword = string.Empty;

        public string PKCS11DriverPath = string.Empty;

        public string PKCS11Pin = string.Empty;

        public string PKCS11CertificateFile = string.Empty;

        /// <summary>
        /// Starts as true, so a new configuration file enables this option until it is changed.
        /// </summary>
        public bool UsePadesSignatureStandard = true;

        /// <summary>
        /// SignaturePage and SignaturePosition are free text with these defaults; loading copies
        /// the file text as is, without checking it against the choices offered elsewhere.
        /// </summary>
        public string SignaturePage = "First Page";

        public string SignaturePosition = "Top Right";

        /// <summary>
        /// XCoord, Width, YCoord and Height are strings, but ReadConfiguration only accepts integer
        /// text for them, so they stay empty until a whole number is stored.
        /// </summary>
        public string XCoord = string.Empty;

        public string Width = string.Empty;

        public string YCoord = string.Empty;

        public string Height = string.Empty;

        /// <summary>
        /// Decimal with a default of 10; it is saved with ToString and read with decimal.Parse,
        /// both of which use the current culture.
        /// </summary>
        public decimal SignatureFontSize = 10;

        public string StandardFont = Txt.SigAppearance.defaultStandardFont;

        public string CustomFont = string.Empty;

        public bool UseSignatureImage;

        public string SignatureImage = string.Empty;

        /// <summary>
        /// Integer read with int.Parse; starts at 0 and keeps its previous value when the stored
        /// text is not a whole number.
        /// </summary>
        public int SignatureImagePosition;

        /// <summary>
        /// AddName, AddReason, AddLocation and AddSigningDate start as true, while
        /// AddEntireSubject, AddLabels and AddCustomText start as false.
        /// </summary>
        public bool AddName = true;

        public bool AddEntireSubject;

        public bool AddReason = true;

        public bool AddLocation = true;

        public bool AddSigningDate = true;

        public string SigningDateFormat = Txt.SigAppearance.dateFormat_ddMMyyyyHHmm;

        public bool AddLabels;

        public bool AddCustomText;

        public string LabelSignedBy = Txt.SigAppearance.labelSignedBy;

        public string LabelLocation = Txt.SigAppearance.labelLocation;

        public string LabelReason = Txt.SigAppearance.labelReason;

        public string LabelSigningDate = Txt.SigAppearance.labelSigningDate;

        public string SignatureCustomText = string.Empty;

        /// <summary>
        /// Default server address comes from Txt; a loaded value replaces it with no format check.
        /// </summary>
        public string TimeStampServerURL = Txt.TimeStamping.defaultTsaServer;

        public bool TimeStampRequiresAuthentication;

        public string TimeStampUserName = string.Empty;

        public string TimeStampServerPassword = string.Empty;

        public bool TimeStampRequiresPolicy;

        public string TimeStampPolicy = string.Empty;

        public bool TimeStampUseNonce;

        public string TimeStampHashAlgorithm = Txt.TimeStamping.defaultHashAlgorithm;

        /// <summary>
        /// Only this permission flag starts as true; the other Encryption permission flags start as
        /// false.
        /// </summary>
        public bool EncryptionNoChangesPermitted = true;

        public bool EncryptionAllowFillingOfFormFields;

        public bool EncryptionAllowDocumentAssembly;

        public bool EncryptionAllowContentCopying;

        public bool EncryptionAllowContentCopyingForAccessibility;

        public bool EncryptionAllowPrinting;

        public string EncryptionUserPassword = string.Empty;

        public string EncryptionOwnerPassword = string.Empty;

        /// <summary>
        /// Integer read with int.Parse; 0 for a new instance and kept as is when the stored text
        /// fails to parse.
        /// </summary>
        public int EncryptionLevel;

        public string EmailServer = string.Empty;

        /// <summary>
        /// Defaults to 587, the standard SMTP submission port.
        /// </summary>
        public int EmailPort = 587;

        public bool EmailIsSSL;

        public string EmailUsername = string.Empty;

        public string EmailPassword = string.Empty;

        public bool EmailStrongSSL;

        public string EmailFromAddress = string.Empty;

        public string EmailSubject = string.Empty;

        public string EmailBodyFile = string.Empty;

        public bool EmailIsHTML;

        /// <summary>
        /// Starts as true, so a new file records True for this key.
        /// </summary>
        public bool EmailIsSingleEmail = true;

        public string EmailToAddress = string.Empty;

        /// <summary>
        /// Stored under the key EmailCSVEmailFile, not the field name, in both SaveConfiguration
        /// and ReadConfiguration; the two key strings must be changed together.
        /// </summary>
        public string EmailCSVFile = string.Empty;

        public string FtpServer = string.Empty;

        public string FtpUsername = string.Empty;

        public string FtpPassword = string.Empty;

        public bool FtpUsePassiveMode;

        public string BackupFolder = string.Empty;

        public string ErrorFolder = string.Empty;

        public bool DeleteFileAfterSignature;

        /// <summary>
        /// Field initializers have already run when this body starts, so a newly written file
        /// contains those initial values.
        /// </summary>
        public Settings(string configFile)
        {
            // Must be set before the SaveConfiguration call below, because the parameterless
            // overload writes to this path.
            _configurationFile = configFile;

            // When the file already exists nothing is read here; the fields keep their initial
            // values until ReadConfiguration is called.
            if (File.Exists(configFile) == false)
            {
                // If the configuration file does not exist, a new one is created with the default options.
                SaveConfiguration();
            }
        }

        /// <summary>
        /// Reads the configuration.
        /// </summary>
        public void ReadConfiguration()
        {
            // Any exception from creating or reading the XMLConfig reaches the caller through the
            // rethrow at the end; only the per-field reads below are swallowed.
            try
            {
                // A new XMLConfig is built for each read, so values come from the file as it is
                // now rather than from an earlier load.
                XMLConfig xml_conf = new XMLConfig(_configurationFile);
                xml_conf.ReadConfiguration();

                #region Security Settings

                // Each key has its own try block, so if GetConfigValue or the parse throws, this
                // field keeps its current value and the next key is still read.
                try
                {
                    SignFolder = bool.Parse(xml_conf.GetConfigValue("SignFolder"));
                }
                catch
                {
                }

                try
                {
                    SignSourceFolderPath = xml_conf.GetConfigValue("SignSourceFolderPath");
                }
                catch
                {
                }

                try
                {
                    SignDestinationFolderPath = xml_conf.GetConfigValue("SignDestinationFolderPath");
                }
                catch
                {
                }

                try
                {
                    RequirePDFPassword = bool.Parse(xml_conf.GetConfigValue("RequirePDFPassword"));
                }
                catch
                {
                }

                try
                {
                    // Decrypt turns the stored Base64 text back into the password; if the text is
                    // not valid Base64 or does not decrypt, the exception lands in this catch and
                    // PDFPassword keeps its previous value.
                    PDFPassword = Decrypt(xml_conf.GetConfigValue("PDFPassword"));
                }
                catch
                {
                }

                #endregion

                #region Signature Settings

                try
                {
                    SigningReason = xml_conf.GetConfigValue("SigningReason");
                }
                catch
                {
                }

                try
                {
                    SigningLocation = xml_conf.GetConfigValue("SigningLocation");
                }
                catch
                {
                }

                try
                {
                    CertifyDocument = bool.Parse(xml_conf.GetConfigValue("CertifyDocument"));
                }
                catch
                {
                }

                try
                {
                    CertifyDocumentMethod = xml_conf.GetConfigValue("CertifyDocumentMethod");
                }
                catch
                {
                }

                try
                {
                    DigitalSignatureHashAlgorithm = xml_conf.GetConfigValue("DigitalSignatureHashAlgorithm");
                }
                catch
                {
                }

                try
                {
                    VisibleSignatureBox = bool.Parse(xml_conf.GetConfigValue("VisibleSignatureBox"));
                }
                catch
                {
                }

                #endregion

                #region TimeStamp Settings

                try
                {
                    TimestampDocument = bool.Parse(xml_conf.GetConfigValue("TimestampDocument"));
                }
                catch
                {
                }

                #endregion

                #region Encryption Settings

                try
                {
                    EncryptDocument = bool.Parse(xml_conf.GetConfigValue("EncryptDocument"));
                }
                catch
                {
                }

                #endregion

                #region Email Settings

                try
                {
                    // The key is spelled SendbyEmail with a lower-case b, matching the spelling in
                    // SaveConfiguration; renaming either side alone would stop the value from
                    // loading.
                    SendByEmail = bool.Parse(xml_conf.GetConfigValue("SendbyEmail"));
                }
                catch
                {
                }

                #endregion


                #region FTP Settings

                try
                {
                    UploadToFtp = bool.Parse(xml_conf.GetConfigValue("UploadToFtp"));
                }
                catch
                {
                }

                try
                {
                    CheckSourceFolder = bool.Parse(xml_conf.GetConfigValue("CheckSourceFolder"));
                }
                catch
                {
                }

                try
                {
                    // int.Parse accepts surrounding whitespace and a sign, so " -5 " loads as -5;
                    // a decimal such as 1.5 throws and leaves the previous value.
                    CheckingTime = int.Parse(xml_conf.GetConfigValue("CheckingTime"));
                }
                catch
                {
                }

                try
                {
                    PerformAdditionalOperation = bool.Parse(xml_conf.GetConfigValue("PerformAdditionalOperation"));
                }
                catch
                {
                }

                #endregion

                #region Certificate Settings

                try
                {
                    CertificateLocation = xml_conf.GetConfigValue("CertificateLocation");
                }
                catch
                {
                }

                try
                {
                    CertificateStore = xml_conf.GetConfigValue("CertificateStore");
                }
                catch
                {
                }

                try
                {
                    ShowExpiredCertificates = bool.Parse(xml_conf.GetConfigValue("ShowExpiredCertificates"));
                }
                catch
                {
                }

                try
                {
                    // The raw text is assigned first, so if the normalization below throws the
                    // field still holds the unnormalized value.
                    MicrosoftStoreDigitalCertificateThumbprint = xml_conf.GetConfigValue("MicrosoftStoreDigitalCertificateThumbprint");
                    // The pattern matches any character that is not an ASCII letter, digit or
                    // whitespace, so those characters are removed while whitespace is kept for the
                    // next step.
                    Regex rgx = new Regex("[^a-zA-Z0-9\\s]");
                    // Example: "ab cd:12" loses the colon to the regex, becomes "abcd12" after
                    // removing spaces, and "ABCD12" after ToUpper; only space characters are
                    // removed inside the string, while Trim only strips whitespace at the ends.
                    MicrosoftStoreDigitalCertificateThumbprint = rgx.Replace(MicrosoftStoreDigitalCertificateThumbprint, "").Replace(" ", "").Trim().ToUpper();
                }
                catch
                {
                }

                try
                {
                    UseSmartCardPIN = bool.Parse(xml_conf.GetConfigValue("UseSmartCardPIN"));
                }
                catch
                {
                }

                try
                {
                    SmartCardPIN = Decrypt(xml_conf.GetConfigValue("SmartCardPIN"));
                }
                catch
                {
                }

                try
                {
                    PFXFileDigitalCertificatePath = xml_conf.GetConfigValue("PFXFileDigitalCertificatePath");
                }
                catch
                {
                }

                try
                {
                    PFXDigitalCertificatePassword = Decrypt(xml_conf.GetConfigValue("PFXDigitalCertificatePassword"));
                }
                catch
                {
                }

                try
                {
                    PKCS11DriverPath = xml_conf.GetConfigValue("PKCS11DriverPath");
                }
                catch
                {
                }

                try
                {
                    // A non-integer slot value leaves PKCS11SlotNumber at its previous value, 0
                    // for a new instance.
                    PKCS11SlotNumber = int.Parse(xml_conf.GetConfigValue("PKCS11SlotNumber"));
                }
                catch
                {
                }

                try
                {
                    // Decrypted like the other secrets; a failure leaves the PIN at its previous
                    // value rather than clearing it.
                    PKCS11Pin = Decrypt(xml_conf.GetConfigValue("PKCS11Pin"));
                }
                catch
                {
                }

                try
                {
                    PKCS11CertificateFile = xml_conf.GetConfigValue("PKCS11CertificateFile");
                }
                catch
                {
                }

                #endregion

                #region Advanced Settings

                try
                {
                    IncludeCRLRevocationInfo = bool.Parse(xml_conf.GetConfigValue("IncludeCRLRevocationInfo"));
                }
                catch
                {
                }

                try
                {
                    UsePadesSignatureStandard = bool.Parse(xml_conf.GetConfigValue("UsePadesSignatureStandard"));
                }
                catch
                {
                }

                #endregion

                #region Signature Appearance Settings

                try
                {
                    SignaturePage = xml_conf.GetConfigValue("SignaturePage");
                }
                catch
                {
                }

                try
                {
                    AdobeSignatureStatus = bool.Parse(xml_conf.GetConfigValue("AdobeSignatureStatus"));
                }
                catch
                {
                }

                try
                {
                    SignaturePosition = xml_conf.GetConfigValue("SignaturePosition");
                }
                catch
                {
                }

                try
                {
                    LargeSignatureBox = bool.Parse(xml_conf.GetConfigValue("LargeSignatureBox"));
                }
                catch
                {
                }

                try
                {
                    CustomPosition = bool.Parse(xml_conf.GetConfigValue("CustomPosition"));
                }
                catch
                {
                }

                try
                {
                    // Parsing and then calling ToString normalizes the stored text, so " 042 "
                    // becomes "42"; empty or non-integer text throws and leaves XCoord unchanged,
                    // empty for a new instance.
                    XCoord = int.Parse(xml_conf.GetConfigValue("XCoord")).ToString();
                }
                catch
                {
                }

                try
                {
                    Width = int.Parse(xml_conf.GetConfigValue("Width")).ToString();
                }
                catch
                {
                }

                try
                {
                    YCoord = int.Parse(xml_conf.GetConfigValue("YCoord")).ToString();
                }
                catch
                {
                }

                try
                {
                    Height = int.Parse(xml_conf.GetConfigValue("Height")).ToString();
                }
                catch
                {
                }

                try
                {
                    UseSignatureFontSize = bool.Parse(xml_conf.GetConfigValue("UseSignatureFontSize"));
                }
                catch
                {
                }

                try
                {
                    // decimal.Parse uses the current culture, matching SignatureFontSize.ToString
                    // in SaveConfiguration, so a value loads back as written when the culture has
                    // not changed.
                    SignatureFontSize = decimal.Parse(xml_conf.GetConfigValue("SignatureFontSize"));
                }
                catch
                {
                }

                try
                {
                    TextDirectionRightToLeft = bool.Parse(xml_conf.GetConfigValue("TextDirectionRightToLeft"));
                }
                catch
                {
                }

                try
                {
                    // A failure here keeps the current StandardFont, and the block below reads the
                    // same key again.
                    StandardFont = xml_conf.GetConfigValue("StandardFont");
                }
                catch 
                {
                }

                try
                { 
                    // Second read of StandardFont; when it succeeds it gives the same value as the
                    // block above.
                    StandardFont = xml_conf.GetConfigValue("StandardFont"); 
                }
                catch 
                {
                    // Unlike the other fields, a failed read here resets StandardFont to the Txt
                    // default instead of keeping its previous value.
                    StandardFont = Txt.SigAppearance.defaultStandardFont;
                }

                try
                {
                    UseCustomFont = bool.Parse(xml_conf.GetConfigValue("UseCustomFont"));
                }
                catch
                {
                }

                try
                {
                    // Copied as plain text; nothing here checks that the named font exists.
                    CustomFont = xml_conf.GetConfigValue("CustomFont");
                }
                catch
                {
                }

                #endregion

                #region Additional Settings

                try
                {
                    SaveAsPDFA = bool.Parse(xml_conf.GetConfigValue("SaveAsPDFA"));
                }
                catch
                {
                }

                #endregion

                try
                {
                    UseSignatureImage = bool.Parse(xml_conf.GetConfigValue("UseSignatureImage"));
                }
                catch
                {
                }

                try
                {
                    SignatureImage = xml_conf.GetConfigValue("SignatureImage");
                }
                catch
                {
                }

                try
                {
                    // Integer code read with int.Parse; non-numeric text leaves the previous
                    // value, 0 for a new instance.
                    SignatureImagePosition = int.Parse(xml_conf.GetConfigValue("SignatureImagePosition"));
                }
                catch
                {
                }

                try
                {
                    AddName = bool.Parse(xml_conf.GetConfigValue("AddName"));
                }
                catch
                {
                }

                try
                {
                    AddEntireSubject = bool.Parse(xml_conf.GetConfigValue("AddEntireSubject"));
                }
                catch
                {
                }

                try
                {
                    AddReason = bool.Parse(xml_conf.GetConfigValue("AddReason"));
                }
                catch
                {
                }

                try
                {
                    AddLocation = bool.Parse(xml_conf.GetConfigValue("AddLocation"));
                }
                catch
                {
                }

                try
                {
                    AddSigningDate = bool.Parse(xml_conf.GetConfigValue("AddSigningDate"));
                }
                catch
                {
                }

                try
                {
                    // The format string is taken as is; it is not tried against a date here, so an
                    // unusable format only shows up where the field is used.
                    SigningDateFormat = xml_conf.GetConfigValue("SigningDateFormat");
                }
                catch
                {
                }

                try
                {
                    AddLabels = bool.Parse(xml_conf.GetConfigValue("AddLabels"));
                }
                catch
                {
                }

                try
                {
                    AddCustomText = bool.Parse(xml_conf.GetConfigValue("AddCustomText"));
                }
                catch
                {
                }

                try
                {
                    LabelSignedBy = xml_conf.GetConfigValue("LabelSignedBy");
                }
                catch
                {
                }

                try
                {
                    LabelLocation = xml_conf.GetConfigValue("LabelLocation");
                }
                catch
                {
                }

                try
                {
                    LabelReason = xml_conf.GetConfigValue("LabelReason");
                }
                catch
                {
                }

                try
                {
                    LabelSigningDate = xml_conf.GetConfigValue("LabelSigningDate");
                }
                catch
                {
                }

                try
                {
                    SignatureCustomText = xml_conf.GetConfigValue("SignatureCustomText");
                }
                catch
                {
                }

                try
                {
                    TimeStampServerURL = xml_conf.GetConfigValue("TimeStampServerURL");
                }
                catch
                {
                }

                try
                {
                    TimeStampRequiresAuthentication = bool.Parse(xml_conf.GetConfigValue("TimeStampRequiresAuthentication"));
                }
                catch
                {
                }

                try
                {
                    TimeStampUserName = xml_conf.GetConfigValue("TimeStampUserName");
                }
                catch
                {
                }

                try
                {
                    // Decrypted from Base64; on any failure the catch below leaves
                    // TimeStampServerPassword at its previous value.
                    TimeStampServerPassword = Decrypt(xml_conf.GetConfigValue("TimeStampServerPassword"));
                }
                catch
                {
                }

                try
                {
                    TimeStampRequiresPolicy = bool.Parse(xml_conf.GetConfigValue("TimeStampRequiresPolicy"));
                }
                catch
                {
                }

                try
                {
                    TimeStampPolicy = xml_conf.GetConfigValue("TimeStampPolicy");
                }
                catch
                {
                }

                try
                {
                    TimeStampUseNonce = bool.Parse(xml_conf.GetConfigValue("TimeStampUseNonce"));
                }
                catch
                {
                }

                try
                {
                    TimeStampHashAlgorithm = xml_conf.GetConfigValue("TimeStampHashAlgorithm");
                }
                catch
                {
                }

                try
                {
                    EncryptionNoChangesPermitted = bool.Parse(xml_conf.GetConfigValue("EncryptionNoChangesPermitted"));
                }
                catch
                {
                }

                try
                {
                    EncryptionAllowFillingOfFormFields = bool.Parse(xml_conf.GetConfigValue("EncryptionAllowFillingOfFormFields"));
                }
                catch
                {
                }

                try
                {
                    EncryptionAllowDocumentAssembly = bool.Parse(xml_conf.GetConfigValue("EncryptionAllowDocumentAssembly"));
                }
                catch
                {
                }

                try
                {
                    EncryptionAllowContentCopying = bool.Parse(xml_conf.GetConfigValue("EncryptionAllowContentCopying"));
                }
                catch
                {
                }

                try
                {
                    EncryptionAllowContentCopyingForAccessibility = bool.Parse(xml_conf.GetConfigValue("EncryptionAllowContentCopyingForAccessibility"));
                }
                catch
                {
                }

                try
                {
                    EncryptionAllowPrinting = bool.Parse(xml_conf.GetConfigValue("EncryptionAllowPrinting"));
                }
                catch
                {
                }

                try
                {
                    // EncryptionUserPassword and EncryptionOwnerPassword below both go through
                    // Decrypt, so each is restored only if its stored text decrypts.
                    EncryptionUserPassword = Decrypt(xml_conf.GetConfigValue("EncryptionUserPassword"));
                }
                catch
                {
                }

                try
                {
                    EncryptionOwnerPassword = Decrypt(xml_conf.GetConfigValue("EncryptionOwnerPassword"));
                }
                catch
                {
                }

                try
                {
                    // A non-integer stored value keeps EncryptionLevel at its previous value.
                    EncryptionLevel = int.Parse(xml_conf.GetConfigValue("EncryptionLevel"));
                }
                catch
                {
                }

                try
                {
                    EmailServer = xml_conf.GetConfigValue("EmailServer");
                }
                catch
                {
                }

                try
                {
                    // A non-integer stored value keeps the port at its previous value, 587 for a
                    // new instance.
                    EmailPort = int.Parse(xml_conf.GetConfigValue("EmailPort"));
                }
                catch
                {
                }

                try
                {
                    EmailIsSSL = bool.Parse(xml_conf.GetConfigValue("EmailIsSSL"));
                }
                catch
                {
                }

                try
                {
                    EmailUsername = xml_conf.GetConfigValue("EmailUsername");
                }
                catch
                {
                }

                try
                {
                    // Decrypted like the other stored secrets; a failure keeps EmailPassword at
                    // its previous value.
                    EmailPassword = Decrypt(xml_conf.GetConfigValue("EmailPassword"));
                }
                catch
                {
                }

                try
                {
                    EmailStrongSSL = bool.Parse(xml_conf.GetConfigValue("EmailStrongSSL"));
                }
                catch
                {
                }

                try
                {
                    EmailFromAddress = xml_conf.GetConfigValue("EmailFromAddress");
                }
                catch
                {
                }

                try
                {
                    EmailSubject = xml_conf.GetConfigValue("EmailSubject");
                }
                catch
                {
                }

                try
                {
                    EmailBodyFile = xml_conf.GetConfigValue("EmailBodyFile");
                }
                catch
                {
                }

                try
                {
                    EmailIsHTML = bool.Parse(xml_conf.GetConfigValue("EmailIsHTML"));
                }
                catch
                {
                }

                try
                {
                    EmailIsSingleEmail = bool.Parse(xml_conf.GetConfigValue("EmailIsSingleEmail"));
                }
                catch
                {
                }

                try
                {
                    EmailToAddress = xml_conf.GetConfigValue("EmailToAddress");
                }
                catch
                {
                }

                try
                {
                    // Note the key EmailCSVEmailFile, which differs from the field name and must
                    // match the key written in SaveConfiguration.
                    EmailCSVFile = xml_conf.GetConfigValue("EmailCSVEmailFile");
                }
                catch
                {
                }

                try
                {
                    FtpServer = xml_conf.GetConfigValue("FtpServer");
                }
                catch
                {
                }

                try
                {
                    FtpUsername = xml_conf.GetConfigValue("FtpUsername");
                }
                catch
                {
                }

                try
                {
                    // Decrypted from the stored Base64 text; a failure keeps FtpPassword at its
                    // previous value.
                    FtpPassword = Decrypt(xml_conf.GetConfigValue("FtpPassword"));
                }
                catch
                {
                }

                try
                {
                    FtpUsePassiveMode = bool.Parse(xml_conf.GetConfigValue("FtpUsePassiveMode"));
                }
                catch
                {
                }

                try
                {
                    BackupFolder = xml_conf.GetConfigValue("BackupFolder");
                }
                catch
                {
                }
                
                try
                {
                    ErrorFolder = xml_conf.GetConfigValue("ErrorFolder");
                }
                catch
                {
                }

                try
                {
                    DeleteFileAfterSignature = bool.Parse(xml_conf.GetConfigValue("DeleteFileAfterSignature"));
                }
                catch
                {
                }
                
            }
            catch
            {
                // Rethrows the exception unchanged; only failures outside the per-field blocks
                // reach here.
                throw;
            }
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        public void SaveConfiguration()
        {
            try
            {
                // Delegates to the overload with the path given to the constructor, so both save
                // paths share one list of keys.
                SaveConfiguration(_configurationFile);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="path">The path.</param>
        public void SaveConfiguration(string path)
        {
            try
            {
                // A new XMLConfig is created without reading the file first, and every value below
                // comes from the current fields.
                XMLConfig xml_conf = new XMLConfig(path);

                // Every key written here has a matching read in ReadConfiguration; adding a
                // setting means adding it in both places with the same key string.
                xml_conf.SetConfigValue("SignFolder", SignFolder.ToString());
                xml_conf.SetConfigValue("SignSourceFolderPath", SignSourceFolderPath);
                xml_conf.SetConfigValue("SignDestinationFolderPath", SignDestinationFolderPath);

                // The third argument is an extra text string passed with the value; overloads
                // without it, like the lines above, pass only key and value.
                xml_conf.SetConfigValue("RequirePDFPassword", RequirePDFPassword.ToString(), "When the document is encrypted with an Owner Password, it can be opened using the password.");

                // Encrypt returns an empty string for an empty password, so an unset password is
                // stored as empty text rather than ciphertext.
                xml_conf.SetConfigValue("PDFPassword", Encrypt(PDFPassword));

                xml_conf.SetConfigValue("SigningReason", SigningReason);
                xml_conf.SetConfigValue("SigningLocation", SigningLocation);

                xml_conf.SetConfigValue("CertifyDocument", CertifyDocument.ToString(), "Certify document");
                xml_conf.SetConfigValue("CertifyDocumentMethod", CertifyDocumentMethod);

                xml_conf.SetConfigValue("DigitalSignatureHashAlgorithm", DigitalSignatureHashAlgorithm, "Algorithm used for digital signature creation.");

                xml_conf.SetConfigValue("VisibleSignatureBox", VisibleSignatureBox.ToString(), "Signature can be invisible.");

                xml_conf.SetConfigValue("TimestampDocument", TimestampDocument.ToString(), "The document can be time stamped.");

                xml_conf.SetConfigValue("EncryptDocument", EncryptDocument.ToString(), "Encrypt the document with a password.");

                // Written under SendbyEmail, matching the key that ReadConfiguration looks up.
                xml_conf.SetConfigValue("SendbyEmail", SendByEmail.ToString(), "");

                xml_conf.SetConfigValue("UploadToFtp", UploadToFtp.ToString(), "");

                xml_conf.SetConfigValue("CheckSourceFolder", CheckSourceFolder.ToString(), "");

                // Written with int.ToString, which ReadConfiguration reads back with int.Parse.
                xml_conf.SetConfigValue("CheckingTime", CheckingTime.ToString(), "");

                xml_conf.SetConfigValue("PerformAdditionalOperation", PerformAdditionalOperation.ToString(), "");

                xml_conf.SetConfigValue("CertificateLocation", CertificateLocation, "The certificate is loaded from Microsoft Certificate Store or PFX file or PKCS11 module.");

                xml_conf.SetConfigValue("CertificateStore", CertificateStore, "Current User or Local Machine");

                xml_conf.SetConfigValue("ShowExpiredCertificates", ShowExpiredCertificates.ToString(), "Expired certifciates can be used for digital signature.");

                // The thumbprint is saved as currently held; it was normalized if it came from
                // ReadConfiguration, but a value set directly is written as is.
                xml_conf.SetConfigValue("MicrosoftStoreDigitalCertificateThumbprint", MicrosoftStoreDigitalCertificateThumbprint, "The certificate is loaded using the certificate Thumbprint - unique.");

                xml_conf.SetConfigValue("UseSmartCardPIN", UseSmartCardPIN.ToString(), "To bypass the Smart Card PIN dialog.");

                xml_conf.SetConfigValue("SmartCardPIN", Encrypt(SmartCardPIN));

                xml_conf.SetConfigValue("PFXFileDigitalCertificatePath", PFXFileDigitalCertificatePath, "The certificate is loaded from a PFX file.");

                xml_conf.SetConfigValue("PFXDigitalCertificatePassword", Encrypt(PFXDigitalCertificatePassword));

                xml_conf.SetConfigValue("PKCS11DriverPath", PKCS11DriverPath);

                // Written as plain integer text that int.Parse in ReadConfiguration can read back.
                xml_conf.SetConfigValue("PKCS11SlotNumber", PKCS11SlotNumber.ToString());

                xml_conf.SetConfigValue("PKCS11Pin", Encrypt(PKCS11Pin));

                xml_conf.SetConfigValue("PKCS11CertificateFile", PKCS11CertificateFile);

                xml_conf.SetConfigValue("IncludeCRLRevocationInfo", IncludeCRLRevocationInfo.ToString(), "Include the revocation info on the PDF signature.");

                xml_conf.SetConfigValue("UsePadesSignatureStandard", UsePadesSignatureStandard.ToString(), "Use PAdES signature standard.");

                xml_conf.SetConfigValue("SignaturePage", SignaturePage);

                xml_conf.SetConfigValue("AdobeSignatureStatus", AdobeSignatureStatus.ToString());

                xml_conf.SetConfigValue("SignaturePosition", SignaturePosition);

                xml_conf.SetConfigValue("LargeSignatureBox", LargeSignatureBox.ToString());

                xml_conf.SetConfigValue("CustomPosition", CustomPosition.ToString());

                // XCoord, Width, YCoord and Height are written as the strings held; an empty value
                // is saved as empty and stays empty on the next load because int.Parse rejects it.
                xml_conf.SetConfigValue("XCoord", XCoord);

                xml_conf.SetConfigValue("Width", Width);

                xml_conf.SetConfigValue("YCoord", YCoord);

                xml_conf.SetConfigValue("Height", Height);

                xml_conf.SetConfigValue("UseSignatureFontSize", UseSignatureFontSize.ToString(), "Font size text inserted on the signature rectangle.");

                // decimal.ToString uses the current culture, so the decimal separator in the file
                // depends on the machine settings when saving.
                xml_conf.SetConfigValue("SignatureFontSize", SignatureFontSize.ToString(), "Font size");

                xml_conf.SetConfigValue("TextDirectionRightToLeft", TextDirectionRightToLeft.ToString(), "For Hebrew language.");

                xml_conf.SetConfigValue("StandardFont", StandardFont);

                xml_conf.SetConfigValue("UseCustomFont", UseCustomFont.ToString(), "Use a custom font. i.e. windows-fonts folder");

                xml_conf.SetConfigValue("CustomFont", CustomFont);

                xml_conf.SetConfigValue("SaveAsPDFA", SaveAsPDFA.ToString(), "Save document as PDFA");

                xml_conf.SetConfigValue("UseSignatureImage", UseSignatureImage.ToString(), "Add an image on signature");

                xml_conf.SetConfigValue("SignatureImage", SignatureImage);

                xml_conf.SetConfigValue("SignatureImagePosition", SignatureImagePosition.ToString());

                xml_conf.SetConfigValue("AddName", AddName.ToString());

                xml_conf.SetConfigValue("AddEntireSubject", AddEntireSubject.ToString());

                xml_conf.SetConfigValue("AddReason", AddReason.ToString());

                xml_conf.SetConfigValue("AddLocation", AddLocation.ToString());

                xml_conf.SetConfigValue("AddSigningDate", AddSigningDate.ToString());

                xml_conf.SetConfigValue("SigningDateFormat", SigningDateFormat);

                xml_conf.SetConfigValue("AddLabels", AddLabels.ToString());

                xml_conf.SetConfigValue("AddCustomText", AddCustomText.ToString());

                xml_conf.SetConfigValue("LabelSignedBy", LabelSignedBy);

                xml_conf.SetConfigValue("LabelLocation", LabelLocation);

                xml_conf.SetConfigValue("LabelReason", LabelReason);

                xml_conf.SetConfigValue("LabelSigningDate", LabelSigningDate);

                xml_conf.SetConfigValue("SignatureCustomText", SignatureCustomText);

                xml_conf.SetConfigValue("TimeStampServerURL", TimeStampServerURL);

                xml_conf.SetConfigValue("TimeStampRequiresAuthentication", TimeStampRequiresAuthentication.ToString());

                xml_conf.SetConfigValue("TimeStampUserName", TimeStampUserName);

                // Encrypted before writing; a non-empty password appears in the file only as
                // Base64.
                xml_conf.SetConfigValue("TimeStampServerPassword", Encrypt(TimeStampServerPassword));

                xml_conf.SetConfigValue("TimeStampRequiresPolicy", TimeStampRequiresPolicy.ToString());

                xml_conf.SetConfigValue("TimeStampPolicy", TimeStampPolicy);

                xml_conf.SetConfigValue("TimeStampUseNonce", TimeStampUseNonce.ToString());

                xml_conf.SetConfigValue("TimeStampHashAlgorithm", TimeStampHashAlgorithm);

                xml_conf.SetConfigValue("EncryptionNoChangesPermitted", EncryptionNoChangesPermitted.ToString());

                xml_conf.SetConfigValue("EncryptionAllowFillingOfFormFields", EncryptionAllowFillingOfFormFields.ToString());

                xml_conf.SetConfigValue("EncryptionAllowDocumentAssembly", EncryptionAllowDocumentAssembly.ToString());

                xml_conf.SetConfigValue("EncryptionAllowContentCopying", EncryptionAllowContentCopying.ToString());

                xml_conf.SetConfigValue("EncryptionAllowContentCopyingForAccessibility", EncryptionAllowContentCopyingForAccessibility.ToString());

                xml_conf.SetConfigValue("EncryptionAllowPrinting", EncryptionAllowPrinting.ToString());

                xml_conf.SetConfigValue("EncryptionUserPassword", Encrypt(EncryptionUserPassword));

                xml_conf.SetConfigValue("EncryptionOwnerPassword", Encrypt(EncryptionOwnerPassword));

                xml_conf.SetConfigValue("EncryptionLevel", EncryptionLevel.ToString());

                xml_conf.SetConfigValue("EmailServer", EmailServer, "");

                xml_conf.SetConfigValue("EmailPort", EmailPort.ToString(), "");

                xml_conf.SetConfigValue("EmailIsSSL", EmailIsSSL.ToString(), "");

                xml_conf.SetConfigValue("EmailUsername", EmailUsername, "");

                xml_conf.SetConfigValue("EmailPassword", Encrypt(EmailPassword), "");

                xml_conf.SetConfigValue("EmailStrongSSL", EmailStrongSSL.ToString(), "");

                xml_conf.SetConfigValue("EmailFromAddress", EmailFromAddress, "");

                xml_conf.SetConfigValue("EmailSubject", EmailSubject, "");

                xml_conf.SetConfigValue("EmailBodyFile", EmailBodyFile, "");

                xml_conf.SetConfigValue("EmailIsHTML", EmailIsHTML.ToString(), "");

                xml_conf.SetConfigValue("EmailIsSingleEmail", EmailIsSingleEmail.ToString(), "");

                xml_conf.SetConfigValue("EmailToAddress", EmailToAddress, "");

                // The key EmailCSVEmailFile must stay identical to the one read in
                // ReadConfiguration.
                xml_conf.SetConfigValue("EmailCSVEmailFile", EmailCSVFile, "");

                xml_conf.SetConfigValue("FtpServer", FtpServer, "");

                xml_conf.SetConfigValue("FtpUsername", FtpUsername, "");

                xml_conf.SetConfigValue("FtpPassword", Encrypt(FtpPassword), "");

                xml_conf.SetConfigValue("FtpUsePassiveMode", FtpUsePassiveMode.ToString(), "");

                xml_conf.SetConfigValue("BackupFolder", BackupFolder, "");
                
                xml_conf.SetConfigValue("ErrorFolder", ErrorFolder, "");
                
                xml_conf.SetConfigValue("DeleteFileAfterSignature", DeleteFileAfterSignature.ToString(), "");

                // The file is written only here, after every value has been set; an exception in
                // any earlier call leaves the file as it was.
                xml_conf.SaveConfigFile("PDF Signer Server Configuration");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Decrypts the specified cipher text.
        /// </summary>
        /// <param name="cipherText">The cipher text.</param>
        private string Decrypt(string cipherText)
        {
            try
            {
                // Built from Txt.encryptionPassword and the same salt bytes as in Encrypt; both
                // methods must derive from the same inputs to get the same key and IV.
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(Txt.encryptionPassword, new byte[] { 0x00, 0x00 });
                // Throws FormatException for text that is not Base64; the rethrow below passes it
                // to the per-field catch in ReadConfiguration.
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                MemoryStream ms = new MemoryStream();
                AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
                // The key must be taken before the IV: successive GetBytes calls continue one
                // derived stream, so this 32-byte key and the 16-byte IV after it match Encrypt
                // only when both methods use the same order and lengths.
                aes.Key = pdb.GetBytes(32);
                aes.IV = pdb.GetBytes(16);
                // In write mode, ciphertext written to the CryptoStream is decrypted into ms.
                CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(cipherBytes, 0, cipherBytes.Length);
                // Closing flushes the final block and removes the padding; ms.ToArray must come
                // after this, and it still works on the MemoryStream that Close has also closed.
                cs.Close();
                // Encoding.Unicode is UTF-16 little endian, the same encoding Encrypt uses to turn
                // the text into bytes.
                return Encoding.Unicode.GetString(ms.ToArray());
            }
            catch
            {
                // Rethrows so the calling per-field block in ReadConfiguration decides what
                // happens on failure.
                throw;
            }
        }

        /// <summary>
        /// Encrypts the specified clear text.
        /// </summary>
        /// <param name="clearText">The clear text.</param>
        private string Encrypt(string clearText)
        {
            try
            {
                // Empty input returns empty output without encryption, so the unset secrets saved
                // by the constructor stay empty in the file.
                if (clearText == string.Empty)
                {
                    return string.Empty;
                }

                // Must match the derivation in Decrypt exactly, including the salt and the order
                // of the GetBytes calls below.
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(Txt.encryptionPassword, new byte[] { 0x00, 0x00 });
                // UTF-16 bytes, so each character of a typical password becomes two bytes before
                // encryption.
                byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
                MemoryStream ms = new MemoryStream();
                AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
                // The key is taken first and the IV second from the same derivation, mirroring
                // Decrypt, so the same clear text always yields the same ciphertext.
                aes.Key = pdb.GetBytes(32);
                aes.IV = pdb.GetBytes(16);
                // In write mode, clear bytes written to the CryptoStream are encrypted into ms.
                CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write);
                cs.Write(clearBytes, 0, clearBytes.Length);
                // Closing writes the padded final block; without it the last block would be
                // missing from ms and Decrypt could not restore the text.
                cs.Close();
                // Base64 turns the cipher bytes into text that can be stored as an XML value and
                // read back by Decrypt.
                return Convert.ToBase64String(ms.ToArray());
            }
            catch
            {
                // Rethrows to the caller, so a failure during save stops SaveConfiguration before
                // SaveConfigFile runs.
                throw;
            }
        }
    }
}

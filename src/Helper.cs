/*
 * Turns a settings file into a ready-to-use PdfSignature and handles the work around a signing
 * run. BuildPDFSignatureObject reads Settings and picks the certificate from the Windows store, a
 * PFX file or a PKCS#11 token, then fills in the standard, hash, timestamp, encryption and visible
 * appearance. After signing, the file can be mailed or uploaded over FTP, the source can be backed
 * up or deleted, and a failed file can be moved to an error folder; every step appends a
 * timestamped line to a normal or an error log. The PKCS#11 provider and the smart-card PIN live
 * in static members of DigitalCertificate, so they apply process-wide; each build clears the
 * provider first, while this code only ever assigns the PIN. TestPkcs11Connection checks the
 * token, PIN and key match on their own, without signing anything.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Net;
using System.Net.Security;
using System.Windows.Forms;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using SignLib;
using SignLib.Pdf;
using SignLib.Certificates;

using Org.BouncyCastle.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;

namespace PdfSigner
{
    /// <summary>
    /// Static helpers with no instance state; the one field below is shared by every signature
    /// built here.
    /// </summary>
    static class Helper
    {

        /// <summary>
        /// Copied from FrmMain when this type is initialized, so a later reassignment of the
        /// FrmMain value does not reach this field.
        /// </summary>
        internal static string doNotSignSignedFile = FrmMain.doNotsignSignedFiles;

        /// <summary>
        /// Returns a txt object to be show on the demo version
        /// </summary>
        /// <returns></returns>
        public static CustomText GetDemoMessageText()
        {
            // A new object is built on every call, so a caller can change it without affecting the
            // banner on other documents.
            CustomText text = new CustomText();
            text.UseBaseFont = true;
            text.FontSize = 14;
            text.Align = TextAlign.left;
            text.PageNumber = 1;
            text.StartingPointPosition = new Point(50, 50);
            text.Text = "PDF SIGNER SERVER DEMO VERSION";
            return text;
        }

        /// <summary>
        /// Return the name of the CSP
        /// </summary>
        /// <param name="cert"></param>
        /// <returns></returns>
        static public string getCSPName(X509Certificate2 cert)
        {
            // Stays empty when the certificate has no private key or the key is not a CryptoAPI
            // RSA key: the as-cast then yields null, and the resulting exception is swallowed by
            // the empty catch.
            string name = string.Empty;
            try
            {
                RSACryptoServiceProvider key = new RSACryptoServiceProvider();
                key = cert.PrivateKey as RSACryptoServiceProvider;
                name = key.CspKeyContainerInfo.ProviderName;
            }
            catch
            {
            }
            // An empty result is how getCertificateInfo decides to leave the provider part out of
            // its text.
            return name;
        }

        /// <summary>
        /// Get certificate information
        /// </summary>
        /// <param name="cert">Digital certificate</param>
        /// <param name="certificateLocation">Location of the certificate</param>
        /// <returns>Certificate information</returns>
        static public string getCertificateInfo(X509Certificate2 cert,string certificateLocation)
        {
            // csp is reused: first the raw provider name, then the ready-to-append ", Certificate
            // Service Provider: ..." fragment, or still empty.
            string csp;
            string certInfo;
            try
            {
                // get the certificate service provider
                csp = getCSPName(cert);
                // is the certificate security protected ?
                if (csp != string.Empty)
                    csp = ", Certificate Service Provider: " + csp;
                // retreive certificate information
                certInfo = "Current certificate was issued to: " + cert.GetNameInfo(X509NameType.SimpleName, false) + ", Valid until: " + cert.NotAfter.ToShortDateString() + csp + ", Location: " + certificateLocation;
                // Example shape: "Current certificate was issued to: <simple name>, Valid until:
                // <short date>, Certificate Service Provider: <provider>, Location: <location>",
                // with the provider segment absent when getCSPName returned empty.
                return certInfo;
            }
            catch
            {
                // The bare throw keeps the original exception and stack trace; the try/catch adds
                // no handling.
                throw;
            }
        }

        /// <summary>
        /// Gets the certificate from the current computer
        /// </summary>
        /// <param name="store">Certificate store, Current User or Personal</param>
        /// <param name="thumbprint">Certificate</param>
        /// <returns>Certificate</returns>
        public static X509Certificate2 GetCertificateFromStore(string store, string thumbprint)
        {
            // Starting with a default store means the finally block always has an object to close,
            // even if opening the chosen store throws.
            X509Store xstore = new X509Store();
            X509Certificate2Collection certificates = new X509Certificate2Collection();
            // Any store text other than exactly "Current User", including null or a different
            // spelling, selects the local machine's personal store.
            try
            {

                // create store object
                if (store != "Current User")
                    xstore = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                else
                    xstore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                // open the store
                xstore.Open(OpenFlags.OpenExistingOnly);
                // find the selected certificate using the thumbprint
                certificates = xstore.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                // Find is called with validOnly false, so expired or untrusted certificates are
                // still returned; the first match is used.
                if (certificates.Count == 0)
                {
                    // certificate not found
                    return null;
                }
                else
                {
                    // return certificate
                    return certificates[0];
                }
            }
            catch
            {
                // Every failure, such as a store that cannot be opened with OpenExistingOnly,
                // becomes null, which BuildPDFSignatureObject then reports as "certificate is not
                // set".
                return null;
            }
            finally
            {
                // Runs on every path, including both early returns inside the try.
                xstore.Close();
            }
        }

        /// <summary>
        /// Matches only the exact, case-sensitive names SHA1, SHA256, SHA384 and SHA512; anything
        /// else, such as "sha1" or null, falls back to SHA256.
        /// </summary>
        public static SignLib.HashAlgorithm GetHashAlgorithm(string hashAlgorithm)
        {
            if (hashAlgorithm == "SHA1")
            {
                return SignLib.HashAlgorithm.SHA1;
            }
            else if (hashAlgorithm == "SHA256")
            {
                return SignLib.HashAlgorithm.SHA256;
            }
            else if (hashAlgorithm == "SHA384")
            {
                return SignLib.HashAlgorithm.SHA384;
            }
            else if (hashAlgorithm == "SHA512")
            {
                return SignLib.HashAlgorithm.SHA512;
            }
            return SignLib.HashAlgorithm.SHA256;
        }

        /// <summary>
        /// Uses the default configuration file; the overload below applies each setting.
        /// </summary>
        public static PdfSignature BuildPDFSignatureObject()
        {
            return BuildPDFSignatureObject(Txt.defaultConfigurationFile);
        }


        /// <summary>
        /// Builds PdfSignature Class
        /// </summary>
        /// <param name="configurationFile">The file to read the configurations</param>
        /// <returns>PdfSignature Class</returns>
        public static PdfSignature BuildPDFSignatureObject(string configurationFile)
        {
            try
            {
                // The flag captured from FrmMain is passed straight to the constructor.
                PdfSignature signature = new PdfSignature(doNotSignSignedFile);
                
                // A new Settings object is read on every call, so edits to the configuration file
                // take effect on the next build.
                Settings settings = new Settings(configurationFile);
                settings.ReadConfiguration();

                // PDF file password
                if (settings.RequirePDFPassword)
                    signature.DocumentProperties.Password = settings.PDFPassword;
                
                // a provider set for an earlier PKCS#11 signature must not sign with another certificate
                DigitalCertificate.UseExternalSignatureProvider = null;
                // digital signature certificate location
                if (settings.CertificateLocation == Txt.DigitalCertificateLocation.microsoftStore)
                {
                    // A certificate missing from the store comes back as null here and is rejected
                    // by the check after all three location branches. The PIN is applied only when
                    // the option is on and a PIN is present; SmartCardPin is static, and this
                    // method does not clear it.
                    signature.DigitalSignatureCertificate = GetCertificateFromStore(settings.CertificateStore, settings.MicrosoftStoreDigitalCertificateThumbprint);
                    // smart card pin
                    if (settings.UseSmartCardPIN && !string.IsNullOrEmpty(settings.SmartCardPIN))
                        DigitalCertificate.SmartCardPin= settings.SmartCardPIN;
                }

                if (settings.CertificateLocation == Txt.DigitalCertificateLocation.pfxFile)
                {
                    try
                    {
                        signature.DigitalSignatureCertificate = new X509Certificate2(settings.PFXFileDigitalCertificatePath, settings.PFXDigitalCertificatePassword);
                    }
                    catch (Exception ex)
                    {
                        // The wrapper keeps only the message, so the inner exception type and
                        // stack trace do not reach the caller.
                        throw new Exception("PFX digital signature certificate error: " + ex.Message);
                    }
                }

                if (settings.CertificateLocation == Txt.DigitalCertificateLocation.pkcs11)
                {
                    // For PKCS#11, only the public certificate is read from a file; signing is
                    // routed through the static external provider, which receives the driver path,
                    // PIN and slot.
                    signature.DigitalSignatureCertificate = new X509Certificate2(File.ReadAllBytes(settings.PKCS11CertificateFile));
                    // The cast on the next line is needed because the static property is not typed
                    // as ExternalSignature; the provider is given the same certificate object set
                    // on the signature.
                    DigitalCertificate.UseExternalSignatureProvider = new ExternalSignature(settings.PKCS11DriverPath, settings.PKCS11Pin, settings.PKCS11SlotNumber);
                    ((ExternalSignature)DigitalCertificate.UseExternalSignatureProvider).PKCS11SignatureCertificate = signature.DigitalSignatureCertificate;

                }
                

                // Reached with null when the store lookup failed, or when the location matched
                // none of the three options.
                if (signature.DigitalSignatureCertificate == null)
                    throw new Exception("Digital signature certificate is not set.");

                // signature level
                if (settings.IncludeCRLRevocationInfo == true)
                    signature.PadesLtvLevel = PadesLtvLevel.pades_lt1;
                else
                    signature.PadesLtvLevel = PadesLtvLevel.none;


                // pades
                if (settings.UsePadesSignatureStandard == true)
                    signature.SignatureStandard = PdfSignatureStandard.PAdES;
                else
                    signature.SignatureStandard = PdfSignatureStandard.PKCS7;

                
                // reason
                signature.SigningReason = settings.SigningReason;
                // location
                signature.SigningLocation = settings.SigningLocation;
                // certify
                if (settings.CertifyDocument)
                {
                    // Three separate checks; if the method text matches none of them,
                    // CertifySignature keeps its default even though certifying is switched on.
                    if (settings.CertifyDocumentMethod == Txt.MainForm.noChangesAllowed)
                        signature.CertifySignature = CertifyMethod.PDFDocumentCertifiedNoChangesAllowed;
                    if (settings.CertifyDocumentMethod == Txt.MainForm.permitAnnotationFormFilling)
                        signature.CertifySignature = CertifyMethod.PDFDocumentCertifiedFormFillingPermitAnnotationFilling;
                    if (settings.CertifyDocumentMethod == Txt.MainForm.permitFormFilling)
                        signature.CertifySignature = CertifyMethod.PDFDocumentCertifiedFormFillingPermitted;
                }
                // hash algorithm
                signature.HashAlgorithm = GetHashAlgorithm(settings.DigitalSignatureHashAlgorithm);
                
                // timestamp
                if (settings.TimestampDocument)
                {
                    // new Uri throws UriFormatException for a malformed or relative address, which
                    // aborts the whole build.
                    signature.TimeStamping.ServerUrl = new Uri(settings.TimeStampServerURL);
                    // Credentials are set only when the server requires them; otherwise UserName
                    // and Password keep their defaults.
                    if (settings.TimeStampRequiresAuthentication)
                    {
                        signature.TimeStamping.UserName = settings.TimeStampUserName;
                        signature.TimeStamping.Password = settings.TimeStampServerPassword;
                    }
                    // Oid accepts the policy text as given; it is set only when a policy is
                    // required.
                    if (settings.TimeStampRequiresPolicy)
                        signature.TimeStamping.PolicyOid = new Oid(settings.TimeStampPolicy);
                    signature.TimeStamping.UseNonce = settings.TimeStampUseNonce;
                    // timestamp hash algorithm
                    signature.TimeStamping.HashAlgorithm = GetHashAlgorithm(settings.TimeStampHashAlgorithm);
                }
                


                // encryption parameter list
                if (settings.EncryptDocument == true)
                {
                    // encryption method
                    signature.Encryption.EncryptionMethod = PdfEncryptionMethod.ContentEncryption;

                    // permissions
                    // fill fields
                    if (settings.EncryptionAllowFillingOfFormFields)
                        signature.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowFillingOfExistingFormFieldsAndSignating;
                    // document assembly
                    if (settings.EncryptionAllowDocumentAssembly)
                        signature.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowDocumentAssembly;
                    // content copy
                    if (settings.EncryptionAllowContentCopying)
                        signature.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowContentCopying;
                    // content copy for accessibility
                    if (settings.EncryptionAllowContentCopyingForAccessibility)
                        signature.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowContentCopyingForAccessibility;
                    // printing
                    if (settings.EncryptionAllowPrinting)
                        signature.Encryption.DocumentRestrictions |= PdfDocumentRestrictions.AllowPrinting;
                    // passwords
                    if (!string.IsNullOrEmpty(settings.EncryptionOwnerPassword))
                        signature.Encryption.OwnerPassword = settings.EncryptionOwnerPassword;
                    // The permission flags above are OR-ed into DocumentRestrictions, so each
                    // enabled option adds one flag. The owner and user passwords are independent,
                    // and each is set only when it has text.
                    if (!string.IsNullOrEmpty(settings.EncryptionUserPassword))
                        signature.Encryption.UserPassword = settings.EncryptionUserPassword;

                    // encryption level
                    signature.Encryption.EncryptionAlgorithm = (PdfEncryptionAlgorithm)settings.EncryptionLevel;
                }
                

                // visible signature
                if (settings.VisibleSignatureBox == false)
                {
                    // With no visible box, none of the page, position, image, font or text
                    // settings below are read.
                    signature.VisibleSignature = false;
                }
                else
                {
                    // which page to include ?
                    if (settings.SignaturePage == "First Page")
                        signature.SignaturePage = 1;
                    // "Last Page" is passed as Int32.MaxValue because the page count is not known
                    // while the object is built.
                    if (settings.SignaturePage == "Last Page")
                        signature.SignaturePage = Int32.MaxValue;
                    // "All Pages" leaves SignaturePage as it is and sets the all-pages flag
                    // instead; any other text sets neither.
                    if (settings.SignaturePage == "All Pages")
                        signature.SignatureAppearsOnAllPages = true;
                    // for adding old style adobe signature appearances
                    // for backward compatibility only
                    signature.OldStyleAdobeSignature = settings.AdobeSignatureStatus;
                    // Custom coordinates replace both the named position and the large-box option.
                    // Int32.Parse throws FormatException on non-numeric text. Example: X 10, Y 20,
                    // width 200, height 50 gives a rectangle from (10,20) to (210,70).
                    if (settings.CustomPosition)
                    {
                        // xy is base 0,0
                        signature.SignatureAdvancedPosition = new Rectangle(Int32.Parse(settings.XCoord), Int32.Parse(settings.YCoord), Int32.Parse(settings.Width), Int32.Parse(settings.Height));
                    }
                    else
                    {
                        // position
                        switch (settings.SignaturePosition)
                        {
                            // The labels say "Middle" where the enum says "Centre"; the case text
                            // must match exactly.
                            case "Top Right":
                                signature.SignaturePosition = SignaturePosition.TopRight;
                                break;
                            case "Top Middle":
                                signature.SignaturePosition = SignaturePosition.TopCentre;
                                break;
                            case "Top Left":
                                signature.SignaturePosition = SignaturePosition.TopLeft;
                                break;
                            case "Bottom Right":
                                signature.SignaturePosition = SignaturePosition.BottomRight;
                                break;
                            case "Bottom Middle":
                                signature.SignaturePosition = SignaturePosition.BottomCentre;
                                break;
                            case "Bottom Left":
                                signature.SignaturePosition = SignaturePosition.BottomLeft;
                                break;
                            // Any unmatched text, including null, gives TopRight, the same result
                            // as "Top Right".
                            default:
                                signature.SignaturePosition = SignaturePosition.TopRight;
                                break;
                        }
                        // large signature rectangle
                        if (settings.LargeSignatureBox)
                            signature.LargeSignatureRectangle = true;

                    }
                    // signature image
                    if (settings.UseSignatureImage)
                    {
                        // Checking first turns a missing image into a clear message rather than a
                        // FileNotFoundException; the bytes are read once and stored on the
                        // signature.
                        if (File.Exists(settings.SignatureImage))
                        {
                            signature.SignatureImage = File.ReadAllBytes(settings.SignatureImage);
                        }
                        else
                        {
                            throw new System.Exception("Signature image file not exists.");
                        }
                        // Positions 0, 1 and 2 map to background, top and left; any other number
                        // leaves SignatureImageType at its default.
                        if (settings.SignatureImagePosition == 0)
                            signature.SignatureImageType = SignatureImageType.ImageBackground;
                        if (settings.SignatureImagePosition == 1)
                            signature.SignatureImageType = SignatureImageType.ImageTop;
                        if (settings.SignatureImagePosition == 2)
                            signature.SignatureImageType = SignatureImageType.ImageLeft;
                    }
                    // signature font setting
                    if (settings.UseSignatureFontSize)
                        signature.FontSize = (int)settings.SignatureFontSize;
                    // set text direction
                    if (settings.TextDirectionRightToLeft)
                        signature.TextDirection = TextDirection.RightToLeft;
                    // set font
                    if (!settings.UseCustomFont)
                    {
                        // With standard fonts only the name is set, and no file is checked.
                        signature.FontName = settings.StandardFont;
                    }
                    else
                    {
                        // A custom font must exist on disk; its path, not its bytes, is handed to
                        // the signature.
                        if (File.Exists(settings.CustomFont))
                        {
                            signature.FontFile = settings.CustomFont;
                        }
                        else
                        {
                            throw new System.Exception("Custom font file not exists.");
                        }
                    }

                    // content
                    string content = string.Empty;
                    // with label
                    if (settings.AddLabels)
                    {
                        // name
                        if (settings.AddName)
                        {
                            // Each enabled part becomes its own line, in the fixed order name,
                            // subject, reason, location, date, custom text. Example: label "Signed
                            // by: " with name "A", plus reason "R" with label "Reason: ", gives
                            // "Signed by: A" and then "Reason: R" on the next line.
                            content = settings.LabelSignedBy + signature.DigitalSignatureCertificate.GetNameInfo(X509NameType.SimpleName, false);
                        }
                        // entire subject
                        if (settings.AddEntireSubject)
                        {
                            // The full subject comes from the certificate, so it reads the same
                            // whichever of the three locations supplied it.
                            content += Environment.NewLine + settings.LabelSignedBy + signature.DigitalSignatureCertificate.Subject;
                        }
                        // reason
                        if (settings.AddReason)
                        {
                            content += Environment.NewLine + settings.LabelReason + settings.SigningReason;
                        }
                        // location
                        if (settings.AddLocation)
                        {
                            content += Environment.NewLine + settings.LabelLocation + settings.SigningLocation;
                        }
                        // signing date
                        if (settings.AddSigningDate)
                        {
                            // The date is DateTime.Now in local time, taken when this method runs
                            // and formatted with the configured format string; an invalid custom
                            // format throws FormatException.
                            content += Environment.NewLine + settings.LabelSigningDate + DateTime.Now.ToString(settings.SigningDateFormat);
                        }
                    }
                    // without label
                    else
                    {
                        // name
                        if (settings.AddName)
                        {
                            // Same order and parts as the labelled branch, but each value appears
                            // without its label.
                            content = signature.DigitalSignatureCertificate.GetNameInfo(X509NameType.SimpleName, false);
                        }
                        // entire subject
                        if (settings.AddEntireSubject)
                        {
                            content += Environment.NewLine + signature.DigitalSignatureCertificate.Subject;
                        }
                        // reason
                        if (settings.AddReason)
                        {
                            content += Environment.NewLine + settings.SigningReason;
                        }
                        // location
                        if (settings.AddLocation)
                        {
                            content += Environment.NewLine + settings.SigningLocation;
                        }
                        // signing date
                        if (settings.AddSigningDate)
                        {
                            // As in the labelled branch, the timestamp comes from this moment of
                            // building, not from any later signing call.
                            content += Environment.NewLine + DateTime.Now.ToString(settings.SigningDateFormat);
                        }
                    }
                    // add custom text
                    if (settings.AddCustomText)
                    {
                        // Custom text is appended last, whether or not labels are used.
                        content += Environment.NewLine + settings.SignatureCustomText;
                    }

                    // add to the signature object
                    signature.SignatureText = content;
                }
                return signature;
            }
            catch
            {
                // A bare rethrow, so exceptions from any step above reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Checks run before any connection is made, each throwing into the catch below. In
        /// single-recipient mode a failure is logged and rethrown; in CSV mode it is only logged,
        /// and the method returns normally.
        /// </summary>
        public static void SendEmail(Settings settings,string pathToAttachment)
        {
            try
            {
                if (String.IsNullOrEmpty(settings.EmailServer))
                    throw new Exception("Email Server cannot be empty.");
                if (String.IsNullOrEmpty(settings.EmailFromAddress))
                    throw new Exception("Email address cannot be empty.");

                string emailAddress = null;
                if (settings.EmailIsSingleEmail)
                {
                    if (String.IsNullOrEmpty(settings.EmailToAddress))
                        throw new Exception("Recipient email address cannot be empty.");
                    emailAddress = settings.EmailToAddress;
                }
                else
                {
                    // In CSV mode the configured CSV file must exist before the recipient lookup
                    // runs.
                    if (!File.Exists(settings.EmailCSVFile))
                        throw new Exception("CSV file not exists.");

                    // The recipient is looked up by the attachment's file name alone, without its
                    // folder.
                    emailAddress = CsvHelper.GetEmailAddress(Path.GetFileName(pathToAttachment));
                    if (String.IsNullOrEmpty(emailAddress))
                        throw new Exception("Recipient email address was not found on the CSV file.");
                }

                // The body must be a readable file; its whole text becomes the message body.
                if (String.IsNullOrEmpty(settings.EmailBodyFile))
                    throw new Exception("Email body file cannot be empty.");
                if (!File.Exists(settings.EmailBodyFile))
                    throw new Exception("Email body file not exists.");

                Helper.WriteLog("The file " + pathToAttachment + " was send by email to the email address: " + emailAddress, false);

                // Port, SSL and delivery method are all taken from settings; credentials are added
                // only when a username is configured.
                System.Net.Mail.SmtpClient SmtpServer = new SmtpClient();
                SmtpServer.Host = settings.EmailServer;
                SmtpServer.Port = settings.EmailPort;
                SmtpServer.EnableSsl = settings.EmailIsSSL;

                SmtpServer.DeliveryMethod = SmtpDeliveryMethod.Network;
                // if there is a username
                if (!String.IsNullOrEmpty(settings.EmailUsername))
                    SmtpServer.Credentials = new System.Net.NetworkCredential(settings.EmailUsername, settings.EmailPassword);

                // compose the email
                MailMessage msg = new MailMessage(settings.EmailFromAddress, emailAddress);
                msg.Subject = settings.EmailSubject;
                msg.Body = File.ReadAllText(settings.EmailBodyFile);
                msg.Attachments.Add(new Attachment(pathToAttachment));
                // Decides whether the body file's text is sent as HTML or as plain text.
                msg.IsBodyHtml = settings.EmailIsHTML;
                // any server certificate is accepted for this e-mail alone; the check comes back
                // after sending
                RemoteCertificateValidationCallback certificateValidation = ServicePointManager.ServerCertificateValidationCallback;
                // The previous callback is saved even when strong SSL is on, so in that case the
                // restore below just puts back the same value.
                if (settings.EmailStrongSSL == false)
                    ServicePointManager.ServerCertificateValidationCallback = delegate (object s, System.Security.Cryptography.X509Certificates.X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                {
                    return true;
                };

                // send the email message
                try
                {
                    SmtpServer.Send(msg);
                }
                finally
                {
                    // Being in finally means a failed Send still restores the callback, so other
                    // connections in the process are not left accepting every certificate.
                    ServicePointManager.ServerCertificateValidationCallback = certificateValidation;
                }
                Helper.WriteLog("The file " + pathToAttachment + " was send by email to the email address: " + emailAddress, false);
                // A 200 ms pause after each successful send; a failed send skips it through the
                // catch.
                System.Threading.Thread.Sleep(200);
            }
            catch (Exception ex)
            {
                Helper.WriteLog("The file " + pathToAttachment + " was not send by email. Error message: " + ex.Message, true);
                if (settings.EmailIsSingleEmail)
                {
                    // Only the message is kept; the caller gets a plain Exception without the
                    // original type or stack trace.
                    throw new Exception(ex.Message);
                }
            }
         }

        /// <summary>
        /// Determines whether the specified email address is valid.
        /// </summary>
        public static bool IsEmailAddressValid(string emailAddress)
        {
            try
            {
                // let .NET determine if this is a valid address
                var mailAddress = new MailAddress(emailAddress);
                // Validity means only that the MailAddress constructor parsed the text; null or
                // empty input throws there and yields false. No DNS or mailbox check is made.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Upload a file to a FTP server
        /// </summary>
        public static void UploadFileToFtp(Settings settings, string fileName)
        {
            try
            {
                // The server is checked first; other FTP settings are passed through as they are.
                if (String.IsNullOrEmpty(settings.FtpServer))
                    throw new Exception("FTP Server cannot be empty.");

                // Get the object used to communicate with the server.
                FtpWebRequest ftpRequest;

                var file = Path.GetFileName(fileName);
                ftpRequest = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + settings.FtpServer + "/" + file));
                ftpRequest.Method =  WebRequestMethods.Ftp.UploadFile;
                // Binary mode transfers the PDF bytes unchanged, with no line-ending conversion.
                ftpRequest.UseBinary = true;
                // Enable the passive mode
                ftpRequest.UsePassive = settings.FtpUsePassiveMode;
                // The control connection is closed after this request instead of being kept for
                // reuse.
                ftpRequest.KeepAlive = false;

                ftpRequest.Credentials = new NetworkCredential(settings.FtpUsername, settings.FtpPassword);

                // Requests from this method share a named connection group, separate from the
                // default group.
                ftpRequest.ConnectionGroupName = "group";

                using (FileStream fileStream = File.OpenRead(fileName))
                {
                    // The whole file is loaded into memory before the upload, sized from the
                    // stream length.
                    byte[] fileContents = new byte[fileStream.Length];
                    fileStream.Read(fileContents, 0, fileContents.Length);
                    fileStream.Close();

                    // Get the stream containing content to be uploaded.
                    Stream requestStream = ftpRequest.GetRequestStream();

                    // Write content to be uploaded to the server.
                    requestStream.Write(fileContents, 0, fileContents.Length);

                    // Flush and close the stream.
                    requestStream.Flush();
                    // Closing the request stream completes the upload of the bytes written above.
                    requestStream.Close();
                }
                WriteLog("The file " + fileName + " was uploaded to the FTP server " + settings.FtpServer, false);
            }
            catch (Exception ex)
            {
                // Failures are logged to the error log and always rethrown as a plain Exception
                // carrying the message, unlike CSV-mode e-mail.
                WriteLog("The file " + fileName + " cannot be uploaded to the FTP server " + settings.FtpServer + ". Error message: " + ex.Message, true);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Do addition tasks after signing the file.
        /// </summary>
        /// <param name="settings">Settings to be used</param>
        /// <param name="unsignedFile">Path of the file</param>
        public static void AdditionalTasks(Settings settings, string unsignedFile)
        {
            try
            {
                // backup 
                if (!String.IsNullOrEmpty(settings.BackupFolder) && Directory.Exists(settings.BackupFolder))
                {
                    // The copy overwrites any same-named file in the backup folder; a missing or
                    // unset backup folder skips the backup without an error.
                    File.Copy(unsignedFile, settings.BackupFolder + "\\" + Path.GetFileName(unsignedFile), true);
                    Helper.WriteLog("The file " + unsignedFile + " was saved as backup to the folder " + settings.BackupFolder, false);
                }
                // delete unsigned file
                if (settings.DeleteFileAfterSignature)
                {
                    // Runs after the backup, so the order matters: deleting first would leave
                    // nothing to copy.
                    File.Delete(unsignedFile);
                    Helper.WriteLog("The source file " + unsignedFile + " was deleted", false);
                }
            }
            catch (Exception ex)
            {
                // Any copy or delete failure is logged, then rethrown with only its message.
                Helper.WriteLog("An error has occurred when on executing an additional task: " + ex.Message, true);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Saves an error file 
        /// </summary>
        /// <param name="settings">Settings to be used</param>
        /// <param name="unsignedFile">Path of the file</param>
        /// <param name="errorMessage">Error</param>
        public static void SaveErrorFile(Settings settings, string unsignedFile,string errorMessage)
        {
            try
            {
                // The error is logged first, even when no error folder is set; in that case the
                // source file stays where it is.
                Helper.WriteLog("The file " + unsignedFile + " cannot be signed. Error message: " + errorMessage, true);
                // if there is an error folder
                if (!String.IsNullOrEmpty(settings.ErrorFolder) && Directory.Exists(settings.ErrorFolder))
                {
                    // Overwrites a same-named file already in the error folder.
                    File.Copy(unsignedFile, settings.ErrorFolder + "\\" + Path.GetFileName(unsignedFile), true);
                    Helper.WriteLog("The file " + unsignedFile + " cannot be processed and was saved on the error folder " + settings.ErrorFolder + ". Error message: " + errorMessage, false);
                    // The delete is reached only after a successful copy; if Copy throws, the
                    // source file remains.
                    File.Delete(unsignedFile);
                    Helper.WriteLog("The source file " + unsignedFile + " was deleted", false);
                }
            }
            catch (Exception ex)
            {
                // A failure while moving the file is logged to the error log as well, then
                // rethrown with its message only.
                Helper.WriteLog("An error has occurred when on saving the error file: " + ex.Message, true);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Writes a log file
        /// </summary>
        public static void WriteLog(String message, Boolean isError)
        {
            try
            {
                // log file
                if (!isError)
                {
                    // Normal messages go to log.txt and errors to errorlog.txt in the per-user
                    // application data folder; each line is the local time in current-culture
                    // format, a colon and the message.
                    File.AppendAllText(Application.UserAppDataPath + "\\log.txt", DateTime.Now.ToString() + ":" + message + Environment.NewLine);
                }
                else
                {
                    File.AppendAllText(Application.UserAppDataPath + "\\errorlog.txt", DateTime.Now.ToString() + ":" + message + Environment.NewLine);
                }
                return;
            }
            catch
            {
                // Any failure to write is swallowed, so logging cannot break the operation being
                // logged.
                return;
            }
        }

        /// <summary>
        /// Test if the PKCS#11 certificate works for the connection
        /// </summary>
        public static void TestPkcs11Connection(string pkcs11LibraryPath, int slotNumber, string _smartCardPin, X509Certificate2 PKCS11SignatureCertificate)
        {
            try
            {
                Pkcs11InteropFactories factories = new Pkcs11InteropFactories();
                // The driver is loaded from the given path in multi-threaded mode and unloaded
                // when the using block ends.
                using (IPkcs11Library pkcs11 = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, pkcs11LibraryPath, AppType.MultiThreaded))
                {
                    // get the number of devices
                    var devices = pkcs11.GetSlotList(SlotsType.WithTokenPresent);

                    // Only slots with a token present are counted.
                    if (devices.Count == 0)
                        throw new System.Security.Cryptography.CryptographicException("PKCS#11 device is not present.");

                    // Slot numbers are zero-based among those slots: with two tokens, 0 and 1
                    // pass, and 2 fails here.
                    if (slotNumber > devices.Count - 1)
                        throw new System.Security.Cryptography.CryptographicException("Total number of slots on the device are: " + devices.Count + ". The first slot is: 0");

                    // pick the configured slot
                    ISlot pin = pkcs11.GetSlotList(SlotsType.WithTokenPresent)[slotNumber];

                    // open session
                    using (ISession session = pin.OpenSession(SessionType.ReadOnly))
                    {
                        // login
                        session.Login(CKU.CKU_USER, _smartCardPin);

                        // The login above must already have succeeded; a rejected PIN surfaces as
                        // an exception from Login.
                        X509CertificateParser parser = new X509CertificateParser();
                        Org.BouncyCastle.X509.X509Certificate certificate;
                        
                        // The certificate's DER bytes are parsed with BouncyCastle to get its
                        // public key.
                        certificate = parser.ReadCertificate(PKCS11SignatureCertificate.RawData);

                        AsymmetricKeyParameter publicKey = certificate.GetPublicKey();

                        // ensure key is a type we support
                        if (!(publicKey is RsaKeyParameters))
                            throw new NotSupportedException("Only RSA keys are supported.");
                        // search attributes - we can use our knowledge of what type of key we are looking for to reduce search time
                        List<IObjectAttribute> findAttributes = new List<IObjectAttribute>();
                        // we are looking for a private key, so add an attribute to the search - reduces the search time
                        findAttributes.Add(factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY));
                        // we are looking for an RSA key, so add an attribute to the search - reduces the search time
                        findAttributes.Add(factories.ObjectAttributeFactory.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA));
                        // find all key objects matching our search criteria 
                        List<IObjectHandle> foundKeys = session.FindAllObjects(findAttributes);
                        // This first search only proves the token holds some RSA private key.
                        if (foundKeys.Count == 0)
                            throw new System.Security.Cryptography.CryptographicException("No keys was not found on the device.");

                        // cast to type we support
                        RsaKeyParameters key = (RsaKeyParameters)publicKey;

                        // this time lets search for a private key with the same modulus and public exponent as the key in certificate - reduces the search time much more
                        findAttributes.Clear();
                        findAttributes.Add(factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY));
                        findAttributes.Add(factories.ObjectAttributeFactory.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA));
                        // Modulus and exponent are given as unsigned big-endian bytes, the form
                        // PKCS#11 uses for these attributes, so a match is the private key paired
                        // with this certificate.
                        findAttributes.Add(factories.ObjectAttributeFactory.Create(CKA.CKA_MODULUS, key.Modulus.ToByteArrayUnsigned()));
                        findAttributes.Add(factories.ObjectAttributeFactory.Create(CKA.CKA_PUBLIC_EXPONENT, key.Exponent.ToByteArrayUnsigned()));
                        // find all key objects matching our search criteria
                        foundKeys = session.FindAllObjects(findAttributes);
                        // Success means only that a matching private key exists; nothing is
                        // signed, and the using blocks close the session and unload the library.
                        if (foundKeys.Count == 0)
                            throw new System.Security.Cryptography.CryptographicException("Private key of the selected certificate was not found on the device.");
                    }
                }
            }
            catch (Exception)
            {
               // A bare rethrow, so callers see the original PKCS#11 or cryptographic exception.
               throw;
            }

        }

    }
     
} 

/*
 * Produces RSA signatures on a PKCS#11 token for a signing library that passes in the data and the
 * hash algorithm through its external-signature interface. Each SignData call loads the driver,
 * picks a slot with a token present, opens a read-only session and logs in with the PIN. It then
 * finds the private key matching the public key of PKCS11SignatureCertificate, signs, and logs
 * out. getMechanism turns the requested hash into a combined hash-and-sign mechanism, so the token
 * hashes the data itself.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.X509;

namespace PdfSigner
{
    /// <summary>
    /// Signs on a PKCS#11 token with the private key of PKCS11SignatureCertificate.
    /// </summary>
    internal class ExternalSignature : SignLib.Certificates.IExternalSignature
    {
        private readonly string _pkcs11LibraryPath;
        private readonly string _pin;
        private readonly int _slotNumber;

        /// <summary>
        /// Must be set before SignData, because its RSA public key is what selects the private key
        /// on the token; a null value fails when its raw data is read.
        /// </summary>
        public X509Certificate2 PKCS11SignatureCertificate { get; set; }

        public ExternalSignature(string pkcs11LibraryPath, string pin, int slotNumber)
        {
            _pkcs11LibraryPath = pkcs11LibraryPath;
            _pin = pin;
            _slotNumber = slotNumber;
        }

        public byte[] SignData(byte[] data, SignLib.HashAlgorithm hashAlgorithm)
        {
            Pkcs11InteropFactories factories = new Pkcs11InteropFactories();
            using (IPkcs11Library pkcs11 = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, _pkcs11LibraryPath, AppType.MultiThreaded))
            {
                List<ISlot> slots = pkcs11.GetSlotList(SlotsType.WithTokenPresent);
                // Slot numbers index the list of slots that have a token present, counted from
                // zero: with two such slots, 0 and 1 are accepted and 2 throws.
                if (_slotNumber > slots.Count - 1)
                    throw new System.Security.Cryptography.CryptographicException("Total number of slots on the device are: " + slots.Count + ". The first slot is: 0");
                using (ISession session = slots[_slotNumber].OpenSession(SessionType.ReadOnly))
                {
                    session.Login(CKU.CKU_USER, _pin);
                    // The try begins after Login, so Logout runs only for a session that has
                    // logged in.
                    try
                    {
                        // the private key has the modulus and public exponent of the certificate's key
                        RsaKeyParameters key = (RsaKeyParameters)new X509CertificateParser().ReadCertificate(PKCS11SignatureCertificate.RawData).GetPublicKey();
                        List<IObjectAttribute> findAttributes = new List<IObjectAttribute>();
                        findAttributes.Add(factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY));
                        findAttributes.Add(factories.ObjectAttributeFactory.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA));
                        findAttributes.Add(factories.ObjectAttributeFactory.Create(CKA.CKA_MODULUS, key.Modulus.ToByteArrayUnsigned()));
                        findAttributes.Add(factories.ObjectAttributeFactory.Create(CKA.CKA_PUBLIC_EXPONENT, key.Exponent.ToByteArrayUnsigned()));
                        List<IObjectHandle> foundKeys = session.FindAllObjects(findAttributes);
                        if (foundKeys.Count == 0)
                            throw new System.Security.Cryptography.CryptographicException("Private key of the selected certificate was not found on the device.");
                        // When several keys match, the first handle found is used; data is the raw
                        // content for the token to hash, not a digest.
                        return session.Sign(factories.MechanismFactory.Create(getMechanism(hashAlgorithm)), foundKeys[0], data);
                    }
                    finally
                    {
                        session.Logout();
                    }
                }
            }
        }

        /// <summary>
        /// Any value other than SHA1, SHA384 and SHA512, SHA256 included, falls to SHA-256 with
        /// PKCS#1 v1.5 padding.
        /// </summary>
        private static CKM getMechanism(SignLib.HashAlgorithm hashAlgorithm)
        {
            switch (hashAlgorithm)
            {
                case SignLib.HashAlgorithm.SHA1:
                    return CKM.CKM_SHA1_RSA_PKCS;
                case SignLib.HashAlgorithm.SHA384:
                    return CKM.CKM_SHA384_RSA_PKCS;
                case SignLib.HashAlgorithm.SHA512:
                    return CKM.CKM_SHA512_RSA_PKCS;
                default:
                    return CKM.CKM_SHA256_RSA_PKCS;
            }
        }
    }
}

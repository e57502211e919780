/*
 * Revocation settings for signing: revocation servers given by address, port and SSL flag, and the
 * internal provider's CRL and OCSP options, including OCSP response time tolerances and request
 * signing. ARPServerInfo and PSSRevProviderInfo are fixed once constructed; the OCSP and CRL
 * classes are settable holders.
 */
using System.Collections.Generic;

namespace PDFSnSLib.Policy
{
    /// <summary>
    /// An ARP (revocation) server.
    /// </summary>
    public class ARPServerInfo
    {
        /// <summary>
        /// Values are stored as given, with no check of address or port.
        /// </summary>
        public ARPServerInfo(string address, int port, bool useSSL)
        {
            Address = address;
            Port = port;
            UseSSL = useSSL;
        }

        public string Address { get; private set; }

        public int Port { get; private set; }

        public bool UseSSL { get; private set; }
    }

    /// <summary>
    /// The internal revocation provider's CRL and OCSP settings; either may be null.
    /// </summary>
    public class PSSRevProviderInfo
    {
        public PSSRevProviderInfo(CRLRevInfo crlRevInfo, OCSPRevInfo ocspRevInfo)
        {
            CRLRevInfo = crlRevInfo;
            OCSPRevInfo = ocspRevInfo;
        }

        public CRLRevInfo CRLRevInfo { get; private set; }

        public OCSPRevInfo OCSPRevInfo { get; private set; }
    }

    public class OCSPRevInfo
    {
        /// <summary>
        /// Every flag here defaults to false, and the lists and nested settings stay null until
        /// set.
        /// </summary>
        public bool CheckResponderAuthority { get; set; }

        public bool CheckResponderRevocation { get; set; }

        public bool nonce { get; set; }

        public List<string> HWAddresses { get; set; }

        public OCSPRespTolerenceInfo OCSPRespTolerenceInfo { get; set; }

        public OCSPSignerInfo OCSPSignerInfo { get; set; }
    }

    public class OCSPRespTolerenceInfo
    {
        public int NextUpdate { get; set; }

        public int ThisUpdate { get; set; }

        public int ProducedAt { get; set; }
    }

    public class OCSPSignerInfo
    {
        /// <summary>
        /// The thumbprint is only a string here; nothing in this class looks up the certificate it
        /// names.
        /// </summary>
        public bool SignRequest { get; set; }

        public string SignerThumbprint { get; set; }
    }

    public class CRLRevInfo
    {
        public List<string> HWAddresses { get; set; }

        public string CacheAddress { get; set; }
    }
}

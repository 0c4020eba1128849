/*
 * Builds and sends signed XML requests to the NAV online invoice API and returns the parsed
 * replies. Each public request method draws a new reqID and builds a root element from a header, a
 * user block from createuser and a software block. It then moves unqualified elements into the api
 * namespace, saves a copy of the request to disk, posts it through HttpUtil and parses the reply
 * with ResultProcessor. createuser signs with the reqID field, so reqID must be set before
 * createuser runs. SendInvoice runs GetExchangetoken first, because SendXmlInvoice sends the token
 * that GetExchangetoken stored.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using navonline.core;
using navonline.core.Http;
using navonline.DTO;
using navonline.core.NAVClasses;

namespace navonline.Managers
{
    public class NavMainManager
    {
        private string userid;
        private string password;
        private string xmlkey;
        private string xmlexchangekey;
        private string taxnumber;
        /// <summary>
        /// Each request method overwrites this before building its request, and
        /// calcrequestsignature reads the field, so the header and the signature carry the same ID.
        /// </summary>
        private string reqID = "193312312331214";
        /// <summary>
        /// Set only by GetExchangetoken; SendXmlInvoice sends whatever value is stored, which is
        /// empty until a token has been fetched.
        /// </summary>
        private string exchangeToken = "";
        /// <summary>
        /// Holds the transaction ID of the most recent invoice submission.
        /// </summary>
        private string tranid = "";

        public static string nsApiString = "http://schemas.nav.gov.hu/OSA/3.0/api";
        /// <summary>
        /// Elements built without a namespace are moved into this one before each request is saved
        /// and sent.
        /// </summary>
        public static XNamespace nsApi = nsApiString;
        public static XNamespace nsData = "http://schemas.nav.gov.hu/OSA/3.0/data";
        public static XNamespace nsCommon = "http://schemas.nav.gov.hu/NTCA/1.0/common";
        public static XNamespace nsBase = "http://schemas.nav.gov.hu/OSA/3.0/base";

        public NavMainManager(string user, string pwd, string xmlk, string xmlexch, string pTaxnumber)
        {
            userid = user;
            password = pwd;
            xmlkey = xmlk;
            xmlexchangekey = xmlexch;
            // Only the first 8 characters are kept, so "12345678-2-41" becomes "12345678".
            // createuser sends this value as the user's taxNumber.
            if (pTaxnumber.Length > 8)
            {
                pTaxnumber = pTaxnumber.Substring(0, 8);
            }
            taxnumber = pTaxnumber;

            // Utils.xmlpath and Utils.loggerpath are static, so the most recently constructed
            // manager sets the paths for every instance.
            var appdatafolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal)+ "\\OnlineSzamla\\";
            if (!Directory.Exists(appdatafolder))
            {
                Directory.CreateDirectory(appdatafolder);
            }
            Utils.xmlpath = appdatafolder;
            Utils.loggerpath = appdatafolder + "\\onlineszamlalog.txt";
        }

        /// <summary>
        /// Replaces the credentials but keeps the tax number untruncated and leaves the storage
        /// paths as the constructor set them.
        /// </summary>
        public void Init(string user, string pwd, string xmlk, string xmlexch, string pTaxnumber)
        {
            userid = user;
            password = pwd;
            xmlkey = xmlk;
            xmlexchangekey = xmlexch;
            taxnumber = pTaxnumber;
        }

        public ExchangeTokenResult GetExchangetoken()
        {
            Random nr = new Random();
            // Gives a 7- or 8-digit ID, because Next excludes its upper bound of 100000000.
            reqID = nr.Next(1000000, 100000000).ToString();
            DateTime most = DateTime.Now;

            // The empty invoice hash makes the signature reqID + timestamp + xmlkey.
            XElement xe = new XElement(nsApi + "TokenExchangeRequest",
                new XAttribute(XNamespace.Xmlns + "common", nsCommon),
                XMLUtil.createheader(most, reqID),
                createuser(most, ""),
                XMLUtil.createsoftware()
                );

            XDocument xdoc = new XDocument(
                xe
            );

            // The header, software and other helper elements come without a namespace and are
            // moved into nsApi; elements already in the common namespace keep it.
            foreach (XElement ex in xdoc.Root.DescendantsAndSelf())
            {
                if (ex.Name.Namespace == "")
                {
                    ex.Name = nsApi + ex.Name.LocalName;
                }
            }

            // Each request file is named by a timestamp down to ten-thousandths of a second,
            // followed by "_request.xml".
            xdoc.Save(Utils.xmlpath + HttpUtil.GetTimeStamp("yyyy_MM_dd_HH_mm_ss_ffff") + "_request.xml");
            var resultstr = HttpUtil.makethehttpcall(xdoc, NAV_APIType.XML_TOKEN_EXCHANGE);
            var generalErrorResponse = ResultProcessor.CheckError(resultstr);
            // Throws if the reply is not XML, since CheckError and this parser both parse it; an
            // unparseable token also throws in DecodeExchangeToken.
            exchangeToken = ResultProcessor.getResultExchangetoken(resultstr, xmlexchangekey);

            // The token comes back together with any general error that CheckError found.
            return new ExchangeTokenResult(this.exchangeToken, generalErrorResponse);
        }

        public SendInvoiceResult SendInvoice(navSzamla szamla)
        {
            // The returned result, with its error response, is not used here; the submission goes
            // ahead with whatever token is now stored.
            this.GetExchangetoken();
            return this.SendXmlInvoice(szamla);
        }

        public InvoiceStatus GetInvoicestatus(string tranzid)
        {
            // A null or empty transaction ID returns null without any HTTP call.
            if (String.IsNullOrEmpty(tranzid)) return null;
            Random nr = new Random();
            reqID = nr.Next(1000000, 100000000).ToString();
            DateTime most = DateTime.Now;

            XDocument xdoc = new XDocument(
                new XElement(nsApi + "QueryTransactionStatusRequest",
                               XMLUtil.createheader(most, reqID),
                               createuser(most, ""),
                               XMLUtil.createsoftware(),
                               new XElement("transactionId", tranzid)
                               )
                );

            foreach (XElement ex in xdoc.Root.DescendantsAndSelf())
            {
                if (ex.Name.Namespace == "")
                {
                    ex.Name = nsApi + ex.Name.LocalName;
                }
            }

            xdoc.Save(Utils.xmlpath + HttpUtil.GetTimeStamp("yyyy_MM_dd_HH_mm_ss_ffff") + "_request.xml");
            var resultstr = HttpUtil.makethehttpcall(xdoc, NAV_APIType.INVOICE_STATUS);

            var generalErrorResponse = ResultProcessor.CheckError(resultstr);
            var invoiceStatus = ResultProcessor.getResultInvoiceStatus(resultstr);
            // This assumes getResultInvoiceStatus returns an object and not null.
            invoiceStatus.ErrorResponse = generalErrorResponse;

            return invoiceStatus;
        }

       public string GetInvoiceData(string szamlaszam)
        {
            Random nr = new Random();
            reqID = nr.Next(1000000, 100000000).ToString();
            DateTime most = DateTime.Now;

            // The query looks up one invoice number and asks only for the OUTBOUND direction.
            XDocument xdoc = new XDocument(
                new XElement(nsApi + "QueryInvoiceDataRequest",
                               XMLUtil.createheader(most, reqID),
                               createuser(most, ""),
                               XMLUtil.createsoftware(),
                               new XElement("invoiceNumberQuery", new XElement("invoiceNumber", szamlaszam),
                               new XElement("invoiceDirection", "OUTBOUND"))
                               )
                );

            foreach (XElement ex in xdoc.Root.DescendantsAndSelf())
            {
                if (ex.Name.Namespace == "")
                {
                    ex.Name = nsApi + ex.Name.LocalName;
                }
            }

            xdoc.Save(Utils.xmlpath + HttpUtil.GetTimeStamp("yyyy_MM_dd_HH_mm_ss_ffff") + "_request.xml");
            var resultstr = HttpUtil.makethehttpcall(xdoc, NAV_APIType.INVOICE_DATA);
            // Returns the string that ResultProcessor extracts from the reply, not the reply XML
            // itself.
            return ResultProcessor.getTransactionIdFromInvoiceDataResponse(resultstr);
        }

        public QueryTaxpayerResponse QueryTaxpayer(string adoszam)
        {
            Random nr = new Random();
            reqID = nr.Next(1000000, 100000000).ToString();
            DateTime most = DateTime.Now;

            XDocument xdoc = new XDocument(
                new XElement(nsApi + "QueryTaxpayerRequest",
                               XMLUtil.createheader(most, reqID),
                               createuser(most, ""),
                               XMLUtil.createsoftware(),
                               new XElement("taxNumber", adoszam)
                           )
            );

            foreach (XElement ex in xdoc.Root.DescendantsAndSelf())
            {
                if (ex.Name.Namespace == "")
                {
                    ex.Name = nsApi + ex.Name.LocalName;
                }
            }

            xdoc.Save(Utils.xmlpath + HttpUtil.GetTimeStamp("yyyy_MM_dd_HH_mm_ss_ffff") + "_request.xml");
            var resultstr = HttpUtil.makethehttpcall(xdoc, NAV_APIType.QUERY_TAXPAYER);
            // This path makes no CheckError call, so reading errors is left to getResultTaxpayer.
            return ResultProcessor.getResultTaxpayer(resultstr);
        }

        #region közös methodok

        private SendInvoiceResult SendXmlInvoice(navSzamla szamla)
        {
            // Needs GetExchangetoken to have run first, because exchangeToken is sent as it
            // stands.
            Random nr = new Random();
            string invoiceHash = "";

            reqID = nr.Next(1000000, 100000000).ToString();
            DateTime most = DateTime.Now;

            // The invoice builder supplies the hash through invoiceHash, and it must be set
            // before createuser so it enters the request signature.
            var invoiceelement = XMLInvoiceUtil.createInvoiceXML(szamla, out invoiceHash);

            XDocument xdoc = new XDocument(
                new XElement(nsApi + "ManageInvoiceRequest",
                               XMLUtil.createheader(most, reqID),
                               createuser(most, invoiceHash),
                               XMLUtil.createsoftware(),
                               new XElement("exchangeToken", exchangeToken),
                               invoiceelement
                               )
                );

            foreach (XElement ex in xdoc.Root.DescendantsAndSelf())
            {
                if (ex.Name.Namespace == "")
                {
                    ex.Name = nsApi + ex.Name.LocalName;
                }
            }

            xdoc.Save(Utils.xmlpath + HttpUtil.GetTimeStamp("yyyy_MM_dd_HH_mm_ss_ffff") + "_request.xml");

            var resultstr = HttpUtil.makethehttpcall(xdoc, NAV_APIType.INVOICE_API);

            SendInvoiceResult res = new SendInvoiceResult();
            res.ErrorResponse = ResultProcessor.CheckError(resultstr);
            // The ID is also kept in tranid, so it outlives this call.
            tranid = ResultProcessor.getResultTransactionID(resultstr);
            res.TransactionID = tranid;

            return res;
        }

        /// <summary>
        /// invoiceHash is empty for every request except an invoice submission.
        /// </summary>
        private XElement createuser(DateTime most, string invoiceHash) {

            // The password hash is the SHA-512 of the password's ASCII bytes, written as 2-digit
            // hex per byte and upper-cased: 64 bytes give 128 characters.
            string passwordhash = "";

            using (SHA512 sha512Hash = new SHA512Managed())
            {
                // ASCII encoding turns each non-ASCII character into '?' before hashing.
                byte[] bytes = sha512Hash.ComputeHash(Encoding.ASCII.GetBytes(password));
                foreach (var xByte in bytes)
                {
                    passwordhash += String.Format("{0:x2}", xByte);
                }
            }

            // The password hash goes in the common namespace, which the namespace loop leaves
            // unchanged.
            XElement passwordhashelement = new XElement(NavMainManager.nsCommon + "passwordHash", passwordhash.ToUpper());
            passwordhashelement.Add(new XAttribute("cryptoType", "SHA-512"));


            // The signature uses the same timestamp that the caller passed to createheader, so
            // both parts of the request carry the same instant.
            XElement requestsignatureelement = new XElement(NavMainManager.nsCommon + "requestSignature", calcrequestsignature(most, invoiceHash));
            requestsignatureelement.Add(new XAttribute("cryptoType", "SHA3-512"));

            return new XElement(NavMainManager.nsCommon + "user",
                    new XElement(NavMainManager.nsCommon + "login", userid),
                    passwordhashelement,
                    new XElement(NavMainManager.nsCommon + "taxNumber", this.taxnumber),
                    requestsignatureelement);
        }

        private string calcrequestsignature(DateTime most, string invoiceHash)
        {
            // Local time as 14 digits, so reqID "1234567" gives "1234567" + 14 digits + xmlkey,
            // with the invoice hash appended only for submissions.
            string dstr = most.ToString("yyyyMMddHHmmss");
            string calcsigstr = (reqID + dstr + xmlkey + invoiceHash);
            return SHA3Util.calcsha3_512(calcsigstr);
        }

        #endregion
    }
}

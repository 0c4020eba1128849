/*
 * Sends XML requests to the online invoice service. The caller picks an API type, makethehttpcall
 * maps it to an operation name appended to BaseAddress, and it returns the raw reply text for the
 * caller to parse.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace navonline.core.Http
{
    public enum NAV_APIType
    {
        XML_TOKEN_EXCHANGE,
        INVOICE_API,
        INVOICE_STATUS,
        INVOICE_DATA,
        QUERY_TAXPAYER
    }

    public class HttpUtil
    {
        /// <summary>
        /// The service address comes from the appSettings key NavApiBaseAddress of the application
        /// config; without it the production address is used.
        /// </summary>
        public static string BaseAddress
        {
            // The operation name is appended directly to this value, so a configured address must
            // end with a slash.
            get { return ConfigurationManager.AppSettings["NavApiBaseAddress"] ?? "https://api.onlineszamla.nav.gov.hu/invoiceService/v3/"; }
        }

        public static string GetTimeStamp(string format)
        {
            // Uses local time, not UTC; XMLInvoiceUtil passes "yyyy_MM_dd_HH_mm_ss_ffff" here to
            // name its saved invoice copies.
            return DateTime.Now.ToString(format);
        }

        /// <summary>
        /// POSTs the document to the operation's address and returns the reply body, also when the
        /// service answers with an error status.
        /// </summary>
        public static string makethehttpcall(XDocument xdoc, NAV_APIType apiType)
        {
            // XML_TOKEN_EXCHANGE has no case below and keeps this default, as would any enum value
            // not listed.
            string operation = "tokenExchange";
            switch (apiType)
            {
                case NAV_APIType.INVOICE_API: operation = "manageInvoice"; break;
                case NAV_APIType.INVOICE_STATUS: operation = "queryTransactionStatus"; break;
                case NAV_APIType.INVOICE_DATA: operation = "queryInvoiceData"; break;
                case NAV_APIType.QUERY_TAXPAYER: operation = "queryTaxpayer"; break;
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BaseAddress + operation);
            request.Method = "POST";
            request.ContentType = "application/xml";
            // XDocument.ToString leaves out the XML declaration, so it is prepended by hand. A
            // document without one adds nothing, since concatenating null gives the empty string.
            byte[] body = Encoding.UTF8.GetBytes(xdoc.Declaration + xdoc.ToString(SaveOptions.DisableFormatting));
            using (Stream rs = request.GetRequestStream())
            {
                rs.Write(body, 0, body.Length);
            }

            WebResponse response;
            // A WebException that carries a response, such as an HTTP error status, is read like a
            // normal reply. One without a response, such as a connection failure, propagates to
            // the caller.
            try
            {
                response = request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = ex.Response;
            }
            // The response is disposed together with the reader, on both the success and the error
            // path.
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}

/*
 * Turns the service's XML replies into result objects and decrypts the exchange token. Each method
 * parses the whole reply, calls StripNamespace, and then finds elements by plain local name
 * anywhere in the tree with FirstOrDefault, so the first match in document order wins whatever its
 * nesting. Those comparisons only match elements whose names have no namespace, so they depend on
 * StripNamespace having removed the namespaces first. CheckError reads the common result block,
 * and the other readers each handle one kind of reply. Three of the methods return empty values
 * for an empty reply; the rest throw from XDocument.Parse.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Linq;
using navonline.DTO;
using navonline.core;
using navonline.core.NAVClasses;
using navonline.core.Extensions;

namespace navonline.Managers
{
    public class ResultProcessor
    {
        /// <summary>
        /// Builds a status from a transaction status reply: the first invoiceStatus text, plus one
        /// entry for each technical and business validation block.
        /// </summary>
        public static InvoiceStatus getResultInvoiceStatus(string xmldoc) {

            InvoiceStatus result = new InvoiceStatus();
            // An empty reply gives a status with no fields set instead of throwing.
            if (string.IsNullOrEmpty(xmldoc))
            {
                return new InvoiceStatus();
            }
            XDocument doc = XDocument.Parse(xmldoc);
            doc.StripNamespace();

            // If the reply holds several invoiceStatus elements, only the first one in document
            // order is read, and the others are ignored.
            var resultelem = doc.Descendants().FirstOrDefault(p => p.Name == "invoiceStatus");
            if (resultelem != null)
            {
                result.invoiceStatus = resultelem.Value;
            }

            // Where never returns null, so the check is always true; an empty sequence just skips
            // the loop.
            var mest = doc.Descendants().Where(p => p.Name == "technicalValidationMessages");
            if (mest != null)
            {
                // Each technicalValidationMessages element becomes one entry. A missing child
                // element leaves that field null rather than throwing, because of the
                // null-conditional ?.Value.
                foreach(var mex in mest) {
                    TechnicalValidationMessage xmes = new TechnicalValidationMessage();
                    var mestext = mex.Descendants().FirstOrDefault(p => p.Name == "message");
                    var vres = mex.Descendants().FirstOrDefault(p => p.Name == "validationResultCode");
                    var verr = mex.Descendants().FirstOrDefault(p => p.Name == "validationErrorCode");

                    xmes.message = mestext?.Value;
                    xmes.validationErrorCode = verr?.Value;
                    xmes.validationResultCode = vres?.Value;
                    result.TechnicalValidationMessages.Add(xmes);
                }
            }

            var mest2 = doc.Descendants().Where(p => p.Name == "businessValidationMessages");
            if (mest2 != null)
            {
                // Business messages are read the same way but go into their own list, so a reply
                // with two technical blocks and one business block yields lists of two and one.
                foreach (var mex in mest2)
                {
                    BusinessValidationMessage xmes = new BusinessValidationMessage();
                    var mestext = mex.Descendants().FirstOrDefault(p => p.Name == "message");
                    var vres = mex.Descendants().FirstOrDefault(p => p.Name == "validationResultCode");
                    var verr = mex.Descendants().FirstOrDefault(p => p.Name == "validationErrorCode");

                    xmes.message = mestext?.Value;
                    xmes.validationErrorCode = verr?.Value;
                    xmes.validationResultCode = vres?.Value;
                    result.BusinessValidationMessages.Add(xmes);
                }
            }

            return result;

        }

        public static string getResultTransactionID(string xmldoc)
        {
            // This method has no empty-reply check, unlike the status and taxpayer readers, so a
            // null or empty string throws here.
            XDocument doc = XDocument.Parse(xmldoc);
            doc.StripNamespace();
            // The first transactionId anywhere in the reply is returned, whichever parent holds
            // it.
            var resultelem = doc.Descendants().FirstOrDefault(p => p.Name == "transactionId");
            if (resultelem != null)
            {
                return resultelem.Value;
            }
            return "";
        }

        public static string DecodeExchangeToken(string exchtoken, string xmlexchangekey)
        {
            
                // The key is the ASCII bytes of the exchange key, so it must be 16, 24 or 32
                // characters. ECB uses no IV, so the generated IV passed below has no effect.
                using (AesCryptoServiceProvider service = new AesCryptoServiceProvider() { Key = System.Text.Encoding.ASCII.GetBytes(xmlexchangekey), BlockSize = 128, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
                {
                    // A token that is not valid Base64 throws FormatException here. Decoded bytes
                    // that are not a whole number of 16-byte blocks, or whose PKCS7 padding does
                    // not check out, throw in TransformFinalBlock.
                    byte[] encryptedTokenBytes = Convert.FromBase64String(exchtoken);


                    var decryptor = service.CreateDecryptor(service.Key, service.IV);
                    byte[] resultArray = decryptor.TransformFinalBlock(encryptedTokenBytes, 0, encryptedTokenBytes.Length);

                    // The plaintext bytes are read back as ASCII, so any byte above 127 turns into
                    // '?'.
                    return Encoding.ASCII.GetString(resultArray);
                }

        }

        /// <summary>
        /// Returns an empty string when the element is absent; the log records only whether a token
        /// arrived, never its value.
        /// </summary>
        public static string getResultExchangetoken(string xmldoc, string xmlexchangekey)
        {
            var exchtoken = "";
            XDocument doc = XDocument.Parse(xmldoc);
            doc.StripNamespace();

            var resultelem = doc.Descendants().FirstOrDefault(p => p.Name == "encodedExchangeToken");
            if (resultelem != null)
            {
                // Any exception from decoding propagates to the caller, so a reply that carries a
                // malformed token aborts GetExchangetoken instead of returning an empty token.
                exchtoken = DecodeExchangeToken(resultelem.Value, xmlexchangekey);
            }

            Utils.Logger("Exchange token:" + (string.IsNullOrEmpty(exchtoken) ? "none" : "received"), Utils.loggerpath, false);

            return exchtoken;
        }

        /// <summary>
        /// Expects a result element in every reply; without one, or when a GeneralErrorResponse
        /// lacks funcCode, errorCode or message, it throws.
        /// </summary>
        public static GeneralErrorResponse CheckError(string xmldoc)
        {
            GeneralErrorResponse response = new GeneralErrorResponse();
            XDocument doc = XDocument.Parse(xmldoc);
            doc.StripNamespace();

            // The error branch is chosen when a GeneralErrorResponse element appears anywhere in
            // the reply, not only when it is the root.
            var GeneralErrorResponseelem = doc.Descendants().FirstOrDefault(p => p.Name == "GeneralErrorResponse");

            if (GeneralErrorResponseelem != null)
            {
                var allres = doc.Descendants().FirstOrDefault(p => p.Name == "result");
                var funcCode = allres.Descendants().FirstOrDefault(p => p.Name == "funcCode");
                var errorCode = allres.Descendants().FirstOrDefault(p => p.Name == "errorCode");
                var message = allres.Descendants().FirstOrDefault(p => p.Name == "message");

                // All three values come from the first result element in the document. For
                // example, funcCode ERROR, errorCode X and message Y become one Result carrying
                // all three.
                response.Result = new Result(){funcCode = funcCode.Value, errorCode = errorCode.Value, message = message.Value } ;

                // Validation messages are gathered only in the error branch; for a normal reply
                // none are collected, even if the reply contains some.
                var mest = doc.Descendants().Where(p => p.Name == "technicalValidationMessages");
                if (mest != null)
                {
                    foreach (var mex in mest)
                    {
                        TechnicalValidationMessage xmes = new TechnicalValidationMessage();
                        var mestext = mex.Descendants().FirstOrDefault(p => p.Name == "message");
                        var vres = mex.Descendants().FirstOrDefault(p => p.Name == "validationResultCode");
                        var verr = mex.Descendants().FirstOrDefault(p => p.Name == "validationErrorCode");

                        xmes.message = mestext?.Value;
                        xmes.validationErrorCode = verr?.Value;
                        xmes.validationResultCode = vres?.Value;
                        response.TechnicalValidationMessages.Add(xmes);
                    }
                } 
            }
            else
            {
                // For a normal reply only funcCode is copied; errorCode and message stay unset.
                var allres = doc.Descendants().FirstOrDefault(p => p.Name == "result");
                // This is the first funcCode under the first result element. A reply whose result
                // lacks funcCode throws at the next line when .Value is read on null.
                var funcCode = allres.Descendants().FirstOrDefault(p => p.Name == "funcCode");
                response.Result = new Result() { funcCode = funcCode.Value };

            }

            return response;
        }

        public static string getTransactionIdFromInvoiceDataResponse(string xmldoc)
        {
            var result = "";

            // Apart from this empty check, the method does the same lookup as
            // getResultTransactionID: the first transactionId in the reply, or an empty string
            // when there is none.
            if (string.IsNullOrEmpty(xmldoc))
            {
                return "";
            }           
            XDocument doc = XDocument.Parse(xmldoc);

            doc.StripNamespace();

            var transactionidelem = doc.Descendants().FirstOrDefault(p => p.Name == "transactionId");
            if (transactionidelem != null)
            {
                result = transactionidelem.Value;
            }

            return result;
        }

        public static QueryTaxpayerResponse getResultTaxpayer(string xmldoc)
        {
            QueryTaxpayerResponse result = new QueryTaxpayerResponse();

            // An empty reply returns an object with no fields set, without attempting to parse.
            if (string.IsNullOrEmpty(xmldoc))
            {
                return result;
            }
            XDocument doc = XDocument.Parse(xmldoc);

            doc.StripNamespace();

            // The first taxpayerName anywhere in the reply is used as the name.
            var tpelem = doc.Descendants().FirstOrDefault(p => p.Name == "taxpayerName");
            if (tpelem != null)
            {
                result.taxpayername = tpelem.Value;
            }

            // Only the first taxpayerAddressItem is read, even if the reply lists more than one
            // address.
            var tpaddrelem = doc.Descendants().FirstOrDefault(p => p.Name == "taxpayerAddressItem");
            if (tpaddrelem != null)
            {
                var cityelem = tpaddrelem.Descendants().FirstOrDefault(p => p.Name == "city");
                var pccode = tpaddrelem.Descendants().FirstOrDefault(p => p.Name == "postalCode");
                var stname = tpaddrelem.Descendants().FirstOrDefault(p => p.Name == "streetName");
                var pplace = tpaddrelem.Descendants().FirstOrDefault(p => p.Name == "publicPlaceCategory");
                var num = tpaddrelem.Descendants().FirstOrDefault(p => p.Name == "number");
                var floor = tpaddrelem.Descendants().FirstOrDefault(p => p.Name == "floor");
                var door = tpaddrelem.Descendants().FirstOrDefault(p => p.Name == "door");

                // City and postal code stay null when their elements are missing, unlike the
                // street line, which always gets a string.
                result.city = cityelem?.Value;
                result.postalcode = pccode?.Value;
                // Missing parts become empty strings, so an address without any of them still
                // yields "  " (two spaces).
                result.utca = (stname?.Value ?? "") + " " + (pplace?.Value ?? "") + " " + (num?.Value ?? "");
                // Floor and door are appended only when present, each after one space.
                if (floor != null)
                {
                    // Worked example: streetName "Main", publicPlaceCategory "road", number "5"
                    // and floor "2" with no door give "Main road 5 2".
                    result.utca = result.utca + " " + floor.Value;
                }
                if (door != null)
                {
                    // Door follows floor when both are present, for example "Main road 5 2 7". If
                    // floor is absent, door follows the number directly.
                    result.utca = result.utca + " " + door.Value;
                }
            }

            return result;
        }
    }
}

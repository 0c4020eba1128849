/*
 * Result types that the online invoice client hands to its callers. GeneralErrorResponse holds the
 * reply's result and technical messages and is carried by the token, send and status results. The
 * other types hold the token, the transaction id, an invoice's status with its messages, and a
 * taxpayer's name and address. Message lists start empty rather than null, so they can be
 * enumerated without a null check unless a setter replaces them.
 */
using System.Collections.Generic;

namespace navonline.core.NAVClasses
{
    public class Result
    {
        public string funcCode { get; set; }
        public string errorCode { get; set; }
        public string message { get; set; }
    }

    public class TechnicalValidationMessage
    {
        public string message { get; set; }
        public string validationResultCode { get; set; }
        public string validationErrorCode { get; set; }
    }

    public class BusinessValidationMessage
    {
        public string message { get; set; }
        public string validationResultCode { get; set; }
        public string validationErrorCode { get; set; }
    }

    public class GeneralErrorResponse
    {
        public Result Result { get; set; }
        public List<TechnicalValidationMessage> TechnicalValidationMessages { get; set; } = new List<TechnicalValidationMessage>();

        /// <summary>
        /// True when the reply's funcCode is ERROR.
        /// </summary>
        public bool IsAnyError
        {
            // A missing Result counts as no error, and so does any funcCode other than ERROR, such
            // as OK.
            get { return Result != null && Result.funcCode == "ERROR"; }
        }
    }

    public class ExchangeTokenResult
    {
        public string ExchToken { get; set; }
        public GeneralErrorResponse ErrorResponse { get; set; }

        /// <summary>
        /// This is the only constructor and it takes both values, so an ExchangeTokenResult cannot
        /// be created with new ExchangeTokenResult().
        /// </summary>
        public ExchangeTokenResult(string token, GeneralErrorResponse error)
        {
            ExchToken = token;
            ErrorResponse = error;
        }
    }

    public class InvoiceStatus
    {
        public string invoiceStatus { get; set; }
        public List<TechnicalValidationMessage> TechnicalValidationMessages { get; set; } = new List<TechnicalValidationMessage>();
        public List<BusinessValidationMessage> BusinessValidationMessages { get; set; } = new List<BusinessValidationMessage>();
        public GeneralErrorResponse ErrorResponse { get; set; }
    }

    public class SendInvoiceResult
    {
        public GeneralErrorResponse ErrorResponse { get; set; }
        public string TransactionID { get; set; }
    }

    public class QueryTaxpayerResponse
    {
        public string taxpayername { get; set; }
        public string postalcode { get; set; }
        public string city { get; set; }
        public string utca { get; set; }
    }
}

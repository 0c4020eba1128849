/*
 * Builds shared XML pieces: the tax-number element used for both seller and buyer, the fixed
 * software block, and the request header in NavMainManager.nsCommon.
 */
using System;
using System.Xml.Linq;
using System.Security.Cryptography;
using navonline.core;
using navonline.core.Http;
using navonline.DTO;

namespace navonline.Managers
{
    public class XMLUtil
    {
        /// <summary>
        /// Returns null for a null or blank number, and the callers' XElement constructors skip
        /// that null. The number is sliced untrimmed at positions 0–7, 9 and 11–12, so
        /// "12345678-2-41" gives taxpayerId 12345678, vatCode 2 and countyCode 41, and anything
        /// shorter than 13 characters throws. A customer is wrapped in customerVatData, and an
        /// OTHER customer gets the trimmed whole value as communityVatNumber instead. Any tipus
        /// other than customer gets the bare element named tipus plus TaxNumber.
        /// </summary>
        public static XElement createAdoszam(string tipus, string adoszam, CustomerVatStatusEnum? customerVatStatusEnum)
        {
            if (string.IsNullOrEmpty(adoszam) || string.IsNullOrEmpty(adoszam.Trim()))
            {
                return null;
            }
            else if (tipus == "customer")
            {
                if (customerVatStatusEnum == CustomerVatStatusEnum.Other)
                {
                    return new XElement("customerVatData",
                        new XElement("communityVatNumber", adoszam.Trim()));
                }
                else
                    return new XElement("customerVatData",
                                    new XElement(tipus + "TaxNumber",
                                        new XElement(NavMainManager.nsBase + "taxpayerId", adoszam.Substring(0, 8)),
                                        new XElement(NavMainManager.nsBase + "vatCode", adoszam.Substring(9, 1)),
                                        new XElement(NavMainManager.nsBase + "countyCode", adoszam.Substring(11, 2))
                                        )
                                    );

            }
            else
                return new XElement(tipus + "TaxNumber",
                                        new XElement(NavMainManager.nsBase + "taxpayerId", adoszam.Substring(0, 8)),
                                        new XElement(NavMainManager.nsBase + "vatCode", adoszam.Substring(9, 1)),
                                        new XElement(NavMainManager.nsBase + "countyCode", adoszam.Substring(11, 2))
                                        );
        }

        /// <summary>
        /// Every value here is a fixed literal, and the elements carry no namespace.
        /// </summary>
        public static XElement createsoftware()
        {
            return new XElement("software",
                        new XElement("softwareId", "YOUR_SOFTWARE_ID"),
                        new XElement("softwareName", "Szamlamester"),
                        new XElement("softwareOperation", "LOCAL_SOFTWARE"),
                        new XElement("softwareMainVersion", "5.6"),
                        new XElement("softwareDevName", "VelsaTo"),
                        new XElement("softwareDevContact", "dev@invoicing.example")
            );
        }

        /// <summary>
        /// The T and Z in the timestamp format are written as literal text, so most should already
        /// be UTC for the suffix to hold; milliseconds are kept to three digits. Both version
        /// values are fixed.
        /// </summary>
        public static XElement createheader(DateTime most, string reqID)
        {
            return new XElement(NavMainManager.nsCommon + "header",
                        new XElement(NavMainManager.nsCommon + "requestId", reqID),
                        new XElement(NavMainManager.nsCommon + "timestamp", most.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")),
                        new XElement(NavMainManager.nsCommon + "requestVersion", "3.0"),
                        new XElement(NavMainManager.nsCommon + "headerVersion", "1.0")
            );

        }
    }
}

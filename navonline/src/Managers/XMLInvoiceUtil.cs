/*
 * Turns a navSzamla into the invoice XML and its operation wrapper. createInvoiceXML calls
 * createInvoiceElement, which assembles the reference, head, lines and summary from the other
 * builders. Elements built without a namespace are then moved into NavMainManager.nsData, and the
 * document is saved to Utils.xmlpath, Base64-encoded and hashed. The lines and the summary compute
 * net and VAT independently from the items, rounding to two decimals away from zero, and each HUF
 * figure is the rounded amount times Arfolyam, rounded again. Null children returned by builders
 * are skipped by LINQ to XML, which is how optional parts drop out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using navonline.core;
using navonline.core.Http;
using navonline.Managers;
using navonline.DTO;

namespace navonline.Managers
{
    public class XMLInvoiceUtil
    {
        /// <summary>
        /// Builds the seller block. The tax number goes through createAdoszam with no VAT status,
        /// which yields supplierTaxNumber directly, or nothing when Adoszam is blank. Only
        /// supplierName is put in nsData here; createInvoiceXML later moves the unqualified names
        /// there, while the nsBase address parts keep their namespace. The country code is fixed to
        /// HU.
        /// </summary>
        public static XElement createSupplierInfo(navSzamla szamla)
        {
            return new XElement(
                        "supplierInfo",
                        XMLUtil.createAdoszam("supplier",
                        szamla.Elado.Adoszam,
                        null),
                        new XElement(NavMainManager.nsData + "supplierName", szamla.Elado.Nev),
                        new XElement("supplierAddress",
                            new XElement(NavMainManager.nsBase + "simpleAddress",
                                new XElement(NavMainManager.nsBase + "countryCode", "HU"),
                                new XElement(NavMainManager.nsBase + "postalCode", szamla.Elado.Iranyitoszam),
                                new XElement(NavMainManager.nsBase + "city", szamla.Elado.Varos),
                                new XElement(NavMainManager.nsBase + "additionalAddressDetail", szamla.Elado.Utca)
                            )
                        ),
                        new XElement("supplierBankAccountNumber", szamla.Elado.Bankszamlaszam)
                    );
        }

        /// <summary>
        /// A private person gets only the status element, so the name, address and tax number are
        /// never read. For the other two statuses Nev, Varos and Utca are trimmed and must not be
        /// null. The status is passed on so that OTHER writes a community VAT number instead of the
        /// split tax number.
        /// </summary>
        public static XElement createCustomerInfo(navSzamla szamla)
        {
            if (szamla.Vevo.CustomerVatStatus == CustomerVatStatusEnum.PrivatePerson)
            {
                return new XElement("customerInfo",
                    new XElement("customerVatStatus", "PRIVATE_PERSON"));
            }
            else
                return new XElement(
                            "customerInfo",
                            new XElement("customerVatStatus", szamla.Vevo.CustomerVatStatus == CustomerVatStatusEnum.Domestic ? "DOMESTIC" : "OTHER"),
                            XMLUtil.createAdoszam("customer", szamla.Vevo.Adoszam, szamla.Vevo.CustomerVatStatus),
                            new XElement(NavMainManager.nsData + "customerName", szamla.Vevo.Nev.Trim()),
                            new XElement("customerAddress",
                                new XElement(NavMainManager.nsBase + "simpleAddress",
                                    new XElement(NavMainManager.nsBase + "countryCode", "HU"),
                                    new XElement(NavMainManager.nsBase + "postalCode", szamla.Vevo.Iranyitoszam),
                                    new XElement(NavMainManager.nsBase + "city", szamla.Vevo.Varos.Trim()),
                                    new XElement(NavMainManager.nsBase + "additionalAddressDetail", szamla.Vevo.Utca.Trim())
                                )
                            )
                        );
        }

        /// <summary>
        /// Groups the items by Afa and writes one summaryByVatRate per distinct rate, then the
        /// invoice totals. Items with a negative Afa get no rate group and are left out of every
        /// total here, though createInvoiceLines still writes them.
        /// </summary>
        public static XElement createInvoiceSummary(navSzamla szamla)
        {
            List<XElement> elements = new List<XElement>();

            var afak = (from p in szamla.Tetelek
                        where p.Afa >= 0
                        select p.Afa).Distinct();

            decimal nettoOssz = 0;
            decimal afaOssz = 0;

            // A group's net and VAT are summed unrounded and rounded once per group. Two 27% items
            // at 0.333 × 1 give net 0.666 → 0.67 and VAT 0.17982 → 0.18, while each of the two
            // lines shows a net of 0.33.
            foreach (var afa in afak)
            {
                decimal net = 0;
                decimal vat = 0;

                foreach (var tetel in szamla.Tetelek)
                {
                    if (tetel.Afa == afa)
                    {
                        net += tetel.Egysegar * tetel.Mennyiseg;
                        vat += (tetel.Egysegar * tetel.Mennyiseg) * tetel.Afa / 100;
                    }
                }
                net = Math.Round(net, 2, MidpointRounding.AwayFromZero);
                vat = Math.Round(vat, 2, MidpointRounding.AwayFromZero);

                var ele =
                    new XElement("summaryByVatRate",
                        afa > 0 ?
                            new XElement("vatRate", new XElement("vatPercentage", (double)afa / 100)) :
                            new XElement("vatRate", getVatExemption(szamla.NullasAfaIndoklas)),
                        new XElement("vatRateNetData",
                                new XElement("vatRateNetAmount", net),
                                new XElement("vatRateNetAmountHUF", Math.Round(net * szamla.Arfolyam, 2, MidpointRounding.AwayFromZero))
                            ),
                        new XElement("vatRateVatData",
                                new XElement("vatRateVatAmount", vat),
                                new XElement("vatRateVatAmountHUF", Math.Round(vat * szamla.Arfolyam, 2, MidpointRounding.AwayFromZero))
                            )
                );

                elements.Add(ele);
                afaOssz += vat;
                // The gross total is formed below as net plus VAT.
                nettoOssz += net;
            }

            // The totals add the already rounded per-rate amounts. The HUF totals are recomputed
            // from those totals rather than summed from the per-rate HUF values: Arfolyam 400 with
            // a net of 0.67 gives 268.00.
            elements.Add(new XElement("invoiceNetAmount", nettoOssz));
            elements.Add(new XElement("invoiceNetAmountHUF", Math.Round(nettoOssz * szamla.Arfolyam, 2, MidpointRounding.AwayFromZero)));

            elements.Add(new XElement("invoiceVatAmount", afaOssz));
            elements.Add(new XElement("invoiceVatAmountHUF", Math.Round(afaOssz * szamla.Arfolyam, 2, MidpointRounding.AwayFromZero)));

            // The gross HUF figure is likewise (net + VAT) × Arfolyam rounded once, so it can
            // differ by a cent from the net HUF plus the VAT HUF.
            return new XElement("invoiceSummary",
                    new XElement("summaryNormal", elements.ToArray()),
                    new XElement("summaryGrossData",
                            new XElement("invoiceGrossAmount", nettoOssz + afaOssz),
                            new XElement("invoiceGrossAmountHUF", Math.Round((nettoOssz + afaOssz) * szamla.Arfolyam, 2, MidpointRounding.AwayFromZero))
                        )
            );
        }

        /// <summary>
        /// Writes the fixed NORMAL category and PAPER appearance. The delivery date keeps only the
        /// date part of Teljesites, and exchangeRate is Arfolyam unrounded.
        /// </summary>
        public static XElement createInvoiceData(navSzamla szamla)
        {
            return new XElement("invoiceDetail",
                new XElement("invoiceCategory", "NORMAL"),
                new XElement("invoiceDeliveryDate", szamla.Teljesites.ToString("yyyy-MM-dd")),
                new XElement("currencyCode", szamla.Devizanem),
                new XElement("exchangeRate", szamla.Arfolyam),
                new XElement("invoiceAppearance", "PAPER")
            );
        }

        /// <summary>
        /// Writes one line per item in list order, numbered from 1, with net, VAT and gross each
        /// rounded separately.
        /// </summary>
        public static XElement createInvoiceLines(navSzamla szamla)
        {
            List<XElement> lines = new List<XElement>();

            int i = 1;

            foreach (var tetel in szamla.Tetelek)
            {
                XElement lineModificationReference = null;
                if (szamla.Storno)
                {
                    lineModificationReference = new XElement("lineModificationReference",
                        new XElement("lineNumberReference", szamla.Tetelek.Count + i),
                        new XElement("lineOperation", "CREATE")
                    );
                }
                if (szamla.Modosito)
                {
                    lineModificationReference = new XElement("lineModificationReference",
                        new XElement("lineNumberReference", szamla.EredetiTetelSzam + i),
                        new XElement("lineOperation", "CREATE")
                    );
                } 

                // Gross is not net + VAT but a separate rounding through a double factor. For
                // 0.105 × 1 at 27%, net is 0.11, VAT is 0.03 and gross is 0.13.
                decimal net = Math.Round(tetel.Egysegar * tetel.Mennyiseg, 2, MidpointRounding.AwayFromZero);
                decimal vat = Math.Round(tetel.Egysegar * tetel.Mennyiseg * tetel.Afa / 100, 2, MidpointRounding.AwayFromZero);
                decimal gross = Math.Round(tetel.Egysegar * tetel.Mennyiseg * (decimal)(1d + tetel.Afa / 100d), 2, MidpointRounding.AwayFromZero);

                var line =
                    new XElement("line",
                        new XElement("lineNumber", i),
                        lineModificationReference,
                        new XElement("lineExpressionIndicator", "true"),
                        new XElement("lineDescription", tetel.Cikknev),
                        new XElement("quantity", tetel.Mennyiseg),
                        new XElement("unitOfMeasure", getUnitOfMeasure(tetel.MEgyseg)),
                        new XElement("unitOfMeasureOwn", tetel.MEgyseg.Trim()),
                        new XElement("unitPrice", tetel.Egysegar),
                        new XElement("lineAmountsNormal",
                            new XElement("lineNetAmountData",
                                new XElement("lineNetAmount", net),
                                new XElement("lineNetAmountHUF", Math.Round(net * szamla.Arfolyam, 2, MidpointRounding.AwayFromZero))
                            ),
                            createLineVatRate(tetel, szamla.NullasAfaIndoklas),
                            new XElement("lineVatData",
                                new XElement("lineVatAmount", vat),
                                new XElement("lineVatAmountHUF", Math.Round(vat * szamla.Arfolyam, 2, MidpointRounding.AwayFromZero))
                            ),
                            new XElement("lineGrossAmountData",
                                new XElement("lineGrossAmountNormal", gross),
                                new XElement("lineGrossAmountNormalHUF", Math.Round(gross * szamla.Arfolyam, 2, MidpointRounding.AwayFromZero))
                            )
                        )
                    );

                // The extra line data is appended after lineAmountsNormal only when atorlokod has
                // non-whitespace text, and its value is written untrimmed.
                if (!string.IsNullOrWhiteSpace(tetel.atorlokod))
                {
                    line.Add(new XElement("additionalLineData",
                        new XElement("dataName", "A10000_VEGLEGES_ADATTORLO_KOD"),
                        new XElement("dataDescription", "Adattörlő kód"),
                        new XElement("dataValue", tetel.atorlokod)
                        )
                    );
                }

                lines.Add(line);

                i++;
            }

            // mergedItemIndicator comes before the lines and is always false here.
            return new XElement("invoiceLines",
                new XElement("mergedItemIndicator", false),
                lines.ToArray()
            );
        }

        /// <summary>
        /// Rate 0 becomes the exemption chosen by nullasafaindoklas. Any other rate, negative ones
        /// included, is written as a fraction, for example 5 → 0.05.
        /// </summary>
        public static XElement createLineVatRate(navTetel navTetel, string nullasafaindoklas)
        {
            if (navTetel.Afa == 0)
            {
                return new XElement("lineVatRate", getVatExemption(nullasafaindoklas));
            }
            else
                return new XElement("lineVatRate",
                                    new XElement("vatPercentage", (double)navTetel.Afa / 100)
                                    );
        }

        /// <summary>
        /// Matches the trimmed code case-sensitively. FORD gives vatDomesticReverseCharge, and the
        /// other four codes give a vatExemption with fixed case and reason texts. A null argument
        /// throws on Trim and any unknown value throws ArgumentException, so a 0% item without a
        /// valid code stops the whole build.
        /// </summary>
        private static XElement getVatExemption(string nullasafaindoklas)
        {
            nullasafaindoklas = nullasafaindoklas.Trim();

            switch (nullasafaindoklas)
            {
                case "FORD":
                    return new XElement("vatDomesticReverseCharge", true);

                case "AAM":
                    return new XElement("vatExemption",
                                new XElement("case", "AAM"),
                                new XElement("reason", "XIII. fejezet")
                            );

                case "TAM":
                    return new XElement("vatExemption",
                                new XElement("case", "TAM"),
                                new XElement("reason", "85. 86. paragrafus")
                            );

                case "KBAET":
                    return new XElement("vatExemption",
                                new XElement("case", "KBAET"),
                                new XElement("reason", "89. paragrafus")
                            );

                case "EAM":
                    return new XElement("vatExemption",
                                new XElement("case", "EAM"),
                                new XElement("reason", "98-109. paragrafus")
                            );

                default:
                    throw new ArgumentException("Hiányzó nullás áfa indoklás");
            }
        }

        /// <summary>
        /// Outputs the operation wrapper and, through invoiceHash, a SHA3-512 of the operation name
        /// joined to the Base64 payload.
        /// </summary>
        public static XElement createInvoiceXML(navSzamla szamla, out string invoiceHash)
        {
            // The full tree is built first, so an exception from any builder surfaces before
            // anything is written to disk.
            XDocument invoice = createInvoiceElement(szamla);

            // Elements created with plain names carry the empty namespace, and giving them nsData
            // puts the whole invoice in the data namespace. Elements in nsBase are left as they
            // are because their namespace is not empty.
            foreach (XElement element in invoice.Root.DescendantsAndSelf())
            {
                if (element.Name.Namespace == "")
                {
                    element.Name = NavMainManager.nsData + element.Name.LocalName;
                }
            }

            // A copy is saved under Utils.xmlpath with a timestamped name before encoding; a
            // failing save ends the call before invoiceHash is set.
            invoice.Save(Utils.xmlpath + HttpUtil.GetTimeStamp("yyyy_MM_dd_HH_mm_ss_ffff") + "_invoice.xml");

            // The Base64 text encodes the ToString() output, which is indented and has no XML
            // declaration, so the payload and the hash both depend on that exact text.
            string invoiceData = invoice.ToString();
            var invoiceDataBase64 = Utils.Base64Encode(invoiceData);
            // Modosito is checked last, so it overrides Storno when both are set; with neither
            // flag set the operation is CREATE.
            string invoiceOperation = "CREATE";
            if (szamla.Storno)
            {
                invoiceOperation = "STORNO";
            }
            if (szamla.Modosito)
            {
                invoiceOperation = "MODIFY";
            }

            invoiceHash = SHA3Util.calcsha3_512(invoiceOperation + invoiceDataBase64);

            // The wrapper elements carry no namespace and hold a single operation with index 1.
            return new XElement("invoiceOperations",
                            new XElement("compressedContent", false),
                            new XElement("invoiceOperation",
                                    new XElement("index", "1"),
                                    new XElement("invoiceOperation", invoiceOperation),
                                    new XElement("invoiceData", invoiceDataBase64)
                                )
                        );
        }

        /// <summary>
        /// Puts the invoice number and issue date at the root, then the optional reference, the
        /// head, the lines and the summary in that order. Szamlaszam must not be null, and
        /// completenessIndicator is fixed to false.
        /// </summary>
        public static XDocument createInvoiceElement(navSzamla szamla)
        {
            return new XDocument(
                new XElement(NavMainManager.nsData + "InvoiceData",
                             new XAttribute(XNamespace.Xmlns + "base", NavMainManager.nsBase),
                            new XElement("invoiceNumber", szamla.Szamlaszam.Trim()),
                            new XElement("invoiceIssueDate", szamla.Kelt.ToString("yyyy-MM-dd")),
                            new XElement("completenessIndicator", false),
                            new XElement("invoiceMain",
                                        new XElement("invoice",
                                                    createPreviousMarker(szamla),
                                                    new XElement("invoiceHead",
                                                                createSupplierInfo(szamla),
                                                                createCustomerInfo(szamla),
                                                                createInvoiceData(szamla)
                                                                ),
                                                    createInvoiceLines(szamla),
                                                    createInvoiceSummary(szamla)
                                                    )
                            )
                )
            );
        }

        /// <summary>
        /// Only Storno or Modosito invoices get a reference to the trimmed EredetiSzamlaszam, with
        /// modificationIndex fixed to 1. Otherwise null is returned and createInvoiceElement simply
        /// omits the element.
        /// </summary>
        private static XElement createPreviousMarker(navSzamla szamla)
        {
            if (szamla.Storno || szamla.Modosito)
            {
                return new XElement("invoiceReference",
                                    new XElement("originalInvoiceNumber", szamla.EredetiSzamlaszam.Trim()),
                                    new XElement("modifyWithoutMaster", "false"),
                                    new XElement("modificationIndex", "1")
                                );
            }
            return null;
        }

        /// <summary>
        /// The two arrays are parallel: the trimmed unit is looked up in megysegek and the same
        /// index is read from megysegEnum, so both must keep equal length and order. Matching is
        /// case-sensitive, so "kg " gives KILOGRAM, while "Kg" or any unknown unit gives OWN.
        /// </summary>
        private static string getUnitOfMeasure(string megyseg)
        {
            string[] megysegEnum = { "PIECE", "KILOGRAM", "TON", "KWH", "DAY", "HOUR", "MINUTE", "MONTH", "LITER", "KILOMETER", "CUBIC_METER", "METER", "LINEAR_METER", "CARTON", "PACK", "OWN" };
            string[] megysegek = { "db", "kg", "t", "KWH", "nap", "óra", "perc", "hónap", "l", "KILOMETER", "CUBIC_METER", "m", "LINEAR_METER", "doboz", "csomag", "OWN" };
            string retval = "OWN";

            int index = Array.IndexOf(megysegek, megyseg.Trim());
            if (index >= 0)
            {
                retval = megysegEnum[index];
            }
            return retval;
        }
    }
}

/*
 * Offline tests of two things: the reply parsing in ResultProcessor, fed with hand-built XML in
 * the api and common namespaces, and FoxproCompatiblity, which builds the database connection from
 * an ini file or, when there is none, from the registry. Parallel test runs are turned off for the
 * whole assembly because the registry test changes the process-wide current directory and writes
 * registry keys that other tests would see.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Briberen;
using navonline.Managers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public class ReplyTests
    {
        /// <summary>
        /// Reply template: {0} is the root element name and {1} its content; unprefixed children
        /// fall into the api namespace, and the common: prefix binds to the common namespace.
        /// </summary>
        const string Api = "<{0} xmlns=\"http://schemas.nav.gov.hu/OSA/3.0/api\" xmlns:common=\"http://schemas.nav.gov.hu/NTCA/1.0/common\">{1}</{0}>";

        static string Msg(string kind, string code, string text)
        {
            // Builds one validation message under the given element name, always with result code
            // ERROR; code and text are inserted without escaping, so they must be plain XML-safe
            // text.
            return $"<{kind}><validationResultCode>ERROR</validationResultCode><validationErrorCode>{code}</validationErrorCode><message>{text}</message></{kind}>";
        }

        [Fact]
        public void ErrorReplyCarriesResultAndTechnicalMessages()
        {
            var xml = string.Format(Api, "GeneralErrorResponse",
                "<common:result><common:funcCode>ERROR</common:funcCode><common:errorCode>INVALID_USER</common:errorCode><common:message>Hibás felhasználó</common:message></common:result>"
                + Msg("technicalValidationMessages", "SCHEMA_VIOLATION", "Séma"));
            var err = ResultProcessor.CheckError(xml);
            Assert.True(err.IsAnyError);
            Assert.Equal("INVALID_USER", err.Result.errorCode);
            Assert.Equal("Hibás felhasználó", err.Result.message);
            Assert.Equal("SCHEMA_VIOLATION", Assert.Single(err.TechnicalValidationMessages).validationErrorCode);
            // With the error code child removed, the parser must still yield one message with its
            // text, so a missing child does not drop the whole entry.
            var partial = ResultProcessor.CheckError(xml.Replace("<validationErrorCode>SCHEMA_VIOLATION</validationErrorCode>", ""));
            Assert.Equal("Séma", Assert.Single(partial.TechnicalValidationMessages).message);

            // A reply whose result funcCode is OK must report no error.
            var ok = ResultProcessor.CheckError(string.Format(Api, "QueryTaxpayerResponse", "<common:result><common:funcCode>OK</common:funcCode></common:result>"));
            Assert.False(ok.IsAnyError);
        }

        [Fact]
        public void StatusReplyReadsBothMessageKinds()
        {
            var xml = string.Format(Api, "QueryTransactionStatusResponse",
                "<common:result><common:funcCode>OK</common:funcCode></common:result><processingResults><processingResult><index>1</index><invoiceStatus>ABORTED</invoiceStatus>"
                + Msg("technicalValidationMessages", "T1", "tech") + Msg("businessValidationMessages", "B1", "biz") + Msg("businessValidationMessages", "B2", "biz2")
                + "</processingResult></processingResults>");
            // The status parser reads the invoice status and sorts the messages by element name
            // into the technical and business lists, keeping document order (B1 before B2).
            var st = ResultProcessor.getResultInvoiceStatus(xml);
            Assert.Equal("ABORTED", st.invoiceStatus);
            Assert.Equal("tech", Assert.Single(st.TechnicalValidationMessages).message);
            Assert.Equal(new[] { "B1", "B2" }, st.BusinessValidationMessages.ConvertAll(m => m.validationErrorCode));
            var partial = ResultProcessor.getResultInvoiceStatus(xml.Replace("<message>tech</message>", ""));
            Assert.Equal("T1", Assert.Single(partial.TechnicalValidationMessages).validationErrorCode);
            // An empty string gives a result with a null status instead of an exception.
            Assert.Null(ResultProcessor.getResultInvoiceStatus("").invoiceStatus);
        }

        [Fact]
        public void TaxpayerReplyJoinsTheStreet()
        {
            var xml = string.Format(Api, "QueryTaxpayerResponse",
                "<common:result><common:funcCode>OK</common:funcCode></common:result><taxpayerValidity>true</taxpayerValidity><taxpayerData><taxpayerName>Minta Kft.</taxpayerName>"
                + "<taxpayerAddressList><taxpayerAddressItem><taxpayerAddress xmlns:base=\"http://schemas.nav.gov.hu/OSA/3.0/base\"><base:postalCode>1051</base:postalCode><base:city>Budapest</base:city>"
                + "<base:streetName>Fő</base:streetName><base:publicPlaceCategory>utca</base:publicPlaceCategory><base:number>12</base:number><base:door>3</base:door></taxpayerAddress></taxpayerAddressItem></taxpayerAddressList></taxpayerData>");
            var tp = ResultProcessor.getResultTaxpayer(xml);
            Assert.Equal("Minta Kft.", tp.taxpayername);
            Assert.Equal("1051", tp.postalcode);
            Assert.Equal("Budapest", tp.city);
            // The street is streetName, publicPlaceCategory, number and door joined by single
            // spaces: Fő, utca, 12 and 3 give Fő utca 12 3.
            Assert.Equal("Fő utca 12 3", tp.utca);
        }

        [Fact]
        public void ExchangeTokenIsDecryptedWithTheExchangeKey()
        {
            const string key = "3A1B5C7D9E2F4061";
            string encoded;
            // The token is encrypted the way the parser must decrypt it: AES with the 16 ASCII
            // bytes of the exchange key as a 128-bit key, ECB mode and the default PKCS7 padding,
            // then Base64.
            using (var aes = Aes.Create())
            {
                aes.Key = Encoding.ASCII.GetBytes(key);
                aes.Mode = CipherMode.ECB;
                var plain = Encoding.ASCII.GetBytes("token-0123456789-abcdef");
                encoded = Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            }
            var xml = string.Format(Api, "TokenExchangeResponse",
                "<common:result><common:funcCode>OK</common:funcCode></common:result><encodedExchangeToken>" + encoded + "</encodedExchangeToken>");
            Assert.Equal("token-0123456789-abcdef", ResultProcessor.getResultExchangetoken(xml, key));
            // A reply without encodedExchangeToken yields an empty string.
            Assert.Equal("", ResultProcessor.getResultExchangetoken(string.Format(Api, "TokenExchangeResponse", ""), key));
        }

        [Fact]
        public void ConnectionComesFromTheIniFile()
        {
            // With the current directory of the test run left unchanged, the connection comes from
            // an ini file and uses a SQL login, not integrated security.
            var ci = FoxproCompatiblity.ConvertFromOldConnectionString();
            Assert.Equal("szamlamester", ci.Database);
            Assert.Equal("szamlamester", ci.User);
            Assert.Equal("Szamla2026", ci.Password);
            Assert.False(ci.TrustedConnection);
            // The connection string must begin with the server, then the database.
            Assert.StartsWith("Data Source=" + ci.Server + ";Initial Catalog=szamlamester;", ci.ConnectionString);
        }

        [Fact]
        public void ConnectionComesFromTheRegistryWithoutIni()
        {
            var key = @"HKEY_CURRENT_USER\Software\Briberen\Szamlamester";
            var here = Environment.CurrentDirectory;
            // Lower-case keys (server, database, Trusted_Connection) must parse the same as
            // mixed-case ones, and yes turns on the trusted connection.
            Microsoft.Win32.Registry.SetValue(key, "ConnectString", "server=db.example,1433;database=konyv;Trusted_Connection=yes");
            // Switching to the temp folder makes the ini lookup fail, so the registry path is
            // taken, and Info reports that.
            Environment.CurrentDirectory = System.IO.Path.GetTempPath();
            try
            {
                var ci = FoxproCompatiblity.ConvertFromOldConnectionString();
                Assert.Equal("db.example,1433", ci.Server);
                Assert.Equal("konyv", ci.Database);
                Assert.True(ci.TrustedConnection);
                Assert.Equal("Nincs ini.", ci.Info);

                // The app key without the value falls back to the Filter key; keys match in any case.
                Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Briberen\Szamlamester", true).DeleteValue("ConnectString");
                Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Briberen\Filter", "ConnectString", "Server=db2.example;Database=szuro;UID=olvaso;PWD=titok");
                // In the Filter key's string, UID maps to User.
                ci = FoxproCompatiblity.ConvertFromOldConnectionString();
                Assert.Equal("db2.example", ci.Server);
                Assert.Equal("szuro", ci.Database);
                Assert.Equal("olvaso", ci.User);
            }
            finally
            {
                // Even when an assertion fails, the directory is restored and the whole Briberen
                // key tree, holding both the app key and the Filter key, is removed.
                Environment.CurrentDirectory = here;
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Briberen");
            }
        }
    }
}

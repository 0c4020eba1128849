// Stand-in for the tax authority's online invoice API 3.0, used by the tests and examples.
// Serves POST http://127.0.0.1:PORT/invoiceService/v3/{tokenExchange|manageInvoice|queryTransactionStatus|
// queryInvoiceData|queryTaxpayer}. Usage: navapi [PORT [DATAFILE]]; PORT defaults to env NAVSTUB_PORT, then
// 18088; DATAFILE (technical users and taxpayers) to navapi-data.json beside the program. Tokens and invoices
// live in memory only, so a restart forgets them. Requests are handled one at a time.
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

XNamespace Api = "http://schemas.nav.gov.hu/OSA/3.0/api", Common = "http://schemas.nav.gov.hu/NTCA/1.0/common",
    Data = "http://schemas.nav.gov.hu/OSA/3.0/data", Base = "http://schemas.nav.gov.hu/OSA/3.0/base";
var tokenLife = TimeSpan.FromMinutes(5);
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

var port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("NAVSTUB_PORT") ?? "18088";
var dataPath = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "navapi-data.json");
var data = JsonSerializer.Deserialize<Store>(File.ReadAllText(dataPath), JsonSerializerOptions.Web)!;
var tokens = new Dictionary<string, Token>();
var invoices = new List<Kept>();

var handlers = new Dictionary<string, Func<XElement, User, string, (XElement, string)>>
{
    ["tokenExchange"] = (req, user, id) => TokenExchange(user, id),
    ["manageInvoice"] = ManageInvoice,
    ["queryTransactionStatus"] = QueryTransactionStatus,
    ["queryInvoiceData"] = QueryInvoiceData,
    ["queryTaxpayer"] = (req, user, id) => QueryTaxpayer(req, id),
};

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"navapi: listening on http://127.0.0.1:{port}/invoiceService/v3/ with {dataPath}");

while (true)
{
    var ctx = listener.GetContext();
    var path = ctx.Request.Url!.AbsolutePath;
    var op = path.Split('/')[^1];
    string login = "-", outcome;
    XElement reply;
    var status = 200;
    string? requestId = null;
    try
    {
        if (ctx.Request.HttpMethod != "POST" || path != "/invoiceService/v3/" + op || !handlers.TryGetValue(op, out var handler))
            throw new ApiError(404, "INVALID_REQUEST", "expected POST /invoiceService/v3/ + one of " + string.Join(", ", handlers.Keys));
        XElement req;
        try { req = XElement.Load(ctx.Request.InputStream); }
        catch (XmlException e) { throw new ApiError(400, "INVALID_REQUEST", "request body is not XML: " + e.Message); }
        requestId = req.Element(Common + "header")?.Element(Common + "requestId")?.Value;
        login = req.Element(Common + "user")?.Element(Common + "login")?.Value ?? "-";
        (reply, outcome) = handler(req, Authenticate(req, op), requestId!);
    }
    catch (Exception ex)
    {
        var e = ex as ApiError ?? new ApiError(500, "OPERATION_FAILED", ex.Message);
        status = e.Status;
        outcome = $"ERROR {e.Code}: {e.Message}";
        reply = Reply("GeneralErrorResponse", requestId, "ERROR", e.Code, e.Message);
    }
    Console.WriteLine($"{DateTime.Now:HH:mm:ss} {op} login={login} {outcome}");
    var body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + reply);
    try
    {
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/xml;charset=UTF-8";
        ctx.Response.OutputStream.Write(body);
        ctx.Response.Close();
    }
    catch (HttpListenerException e) { Console.WriteLine("navapi: reply not delivered: " + e.Message); }
}

// Checks login, password hash, tax number and the request signature; the signature of manageInvoice also
// covers the hash of each invoice operation (operation name + Base64 data), in document order.
User Authenticate(XElement req, string op)
{
    var header = req.Element(Common + "header");
    var u = req.Element(Common + "user");
    var timestamp = header?.Element(Common + "timestamp")?.Value ?? "";
    if (header?.Element(Common + "requestId") is null || u is null || !Regex.IsMatch(timestamp, @"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\d"))
        throw new ApiError(400, "INVALID_REQUEST", "header (requestId, timestamp) or user missing or malformed");
    var user = data.Users.FirstOrDefault(x => x.Login == u.Element(Common + "login")?.Value)
        ?? throw new ApiError(401, "INVALID_USER", "unknown login");
    if (u.Element(Common + "passwordHash")?.Value != Convert.ToHexString(SHA512.HashData(Encoding.ASCII.GetBytes(user.Password))))
        throw new ApiError(401, "INVALID_USER", "wrong password hash");
    if (u.Element(Common + "taxNumber")?.Value != user.TaxNumber)
        throw new ApiError(401, "INVALID_USER", "tax number is not the user's");
    var invoiceHashes = op != "manageInvoice" ? "" : string.Concat(Operations(req).Select(o =>
        Sha3(o.Element(Api + "invoiceOperation")?.Value + o.Element(Api + "invoiceData")?.Value)));
    var digits = Regex.Replace(timestamp[..19], @"\D", "");
    if (u.Element(Common + "requestSignature")?.Value != Sha3(header.Element(Common + "requestId")!.Value + digits + user.SigningKey + invoiceHashes))
        throw new ApiError(401, "INVALID_REQUEST_SIGNATURE", "request signature does not match");
    return user;
}

(XElement, string) TokenExchange(User user, string requestId)
{
    var token = RandomNumberGenerator.GetHexString(32);
    var now = DateTime.UtcNow;
    tokens[token] = new Token(user.Login, now);
    using var aes = Aes.Create();
    aes.Key = Encoding.ASCII.GetBytes(user.ExchangeKey);
    var encoded = Convert.ToBase64String(aes.EncryptEcb(Encoding.ASCII.GetBytes(token), PaddingMode.PKCS7));
    return (Reply("TokenExchangeResponse", requestId, "OK", null, null,
        new XElement(Api + "encodedExchangeToken", encoded),
        new XElement(Api + "tokenValidityFrom", Stamp(now)),
        new XElement(Api + "tokenValidityTo", Stamp(now + tokenLife))), "OK token issued");
}

(XElement, string) ManageInvoice(XElement req, User user, string requestId)
{
    var value = req.Element(Api + "exchangeToken")?.Value ?? "";
    if (!tokens.TryGetValue(value, out var token) || token.Login != user.Login)
        throw new ApiError(400, "INVALID_EXCHANGE_TOKEN", "exchange token was not issued to this user");
    if (token.Used) throw new ApiError(400, "INVALID_EXCHANGE_TOKEN", "exchange token already used");
    if (DateTime.UtcNow > token.Issued + tokenLife) throw new ApiError(400, "INVALID_EXCHANGE_TOKEN", "exchange token expired");
    token.Used = true;
    var ops = Operations(req).ToList();
    if (ops.Count == 0 || ops.Any(o => o.Element(Api + "invoiceData") is null))
        throw new ApiError(400, "INVALID_REQUEST", "invoiceOperations must hold invoiceOperation elements with invoiceData");
    string txId;
    do txId = RandomNumberGenerator.GetString("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", 16);
    while (invoices.Any(k => k.TxId == txId));
    foreach (var (o, i) in ops.Select((o, i) => (o, i + 1)))
    {
        var base64 = o.Element(Api + "invoiceData")!.Value;
        XElement? doc = null;
        string? error = null;
        try
        {
            doc = XElement.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(base64)));
            if (doc.Name != Data + "InvoiceData") throw new XmlException($"root element is {doc.Name}, expected {Data + "InvoiceData"}");
        }
        catch (Exception e) when (e is FormatException or XmlException) { doc = null; error = e.Message; }
        invoices.Add(new Kept(txId, user.Login, int.TryParse(o.Element(Api + "index")?.Value, out var n) ? n : i,
            o.Element(Api + "invoiceOperation")?.Value ?? "", base64, doc, error, DateTime.UtcNow));
    }
    return (Reply("ManageInvoiceResponse", requestId, "OK", null, null, new XElement(Api + "transactionId", txId)),
        $"OK transactionId={txId} invoices={ops.Count}");
}

(XElement, string) QueryTransactionStatus(XElement req, User user, string requestId)
{
    var txId = req.Element(Api + "transactionId")?.Value;
    var kept = invoices.Where(k => k.TxId == txId && k.Login == user.Login).ToList();
    if (kept.Count == 0) throw new ApiError(400, "INVALID_REQUEST", $"no transaction {txId} of this user");
    var results = kept.Select(k =>
    {
        // The status is worked out afresh from the kept invoice on every query and is only ever
        // DONE or ABORTED. The real service processes invoices asynchronously and can report
        // RECEIVED, PROCESSING or SAVED before a final status.
        var messages = Validate(k, user);
        return (k, Result: new XElement(Api + "processingResult", new XElement(Api + "index", k.Index),
            new XElement(Api + "invoiceStatus", messages.Count == 0 ? "DONE" : "ABORTED"), messages));
    }).ToList();
    return (Reply("QueryTransactionStatusResponse", requestId, "OK", null, null, new XElement(Api + "processingResults", results.Select(r => r.Result))),
        $"OK transactionId={txId} " + string.Join(" ", results.Select(r => $"{r.k.Index}:{r.k.Operation}:{r.Result.Element(Api + "invoiceStatus")!.Value}")));
}

// This stub checks only that the invoice parsed, the supplier tax number and the net total, each
// reported as an ERROR. The real service validates the whole schema and many more business rules,
// and can also return WARN and INFO messages.
List<XElement> Validate(Kept k, User user)
{
    if (k.Doc is null) return [Message("technicalValidationMessages", "SCHEMA_VIOLATION", "invoiceData is not an InvoiceData document: " + k.Error)];
    var messages = new List<XElement>();
    var supplier = k.Doc.Descendants(Data + "supplierTaxNumber").FirstOrDefault()?.Element(Base + "taxpayerId")?.Value;
    if (supplier != user.TaxNumber)
        messages.Add(Message("businessValidationMessages", "SUPPLIER_TAX_NUMBER_MISMATCH", $"supplier tax number {supplier ?? "(none)"} is not the user's {user.TaxNumber}"));
    try
    {
        var summary = (decimal?)k.Doc.Descendants(Data + "invoiceNetAmount").FirstOrDefault();
        var lines = k.Doc.Descendants(Data + "lineNetAmount").Sum(e => (decimal)e);
        if (summary != lines)
            messages.Add(Message("businessValidationMessages", "INCORRECT_SUMMARY_NET_AMOUNT", $"invoiceNetAmount {summary?.ToString() ?? "(none)"} differs from the lines' total {lines}"));
    }
    catch (FormatException e) { messages.Add(Message("technicalValidationMessages", "SCHEMA_VIOLATION", "bad amount: " + e.Message)); }
    return messages;
}

(XElement, string) QueryInvoiceData(XElement req, User user, string requestId)
{
    var number = req.Element(Api + "invoiceNumberQuery")?.Element(Api + "invoiceNumber")?.Value
        ?? throw new ApiError(400, "INVALID_REQUEST", "invoiceNumberQuery/invoiceNumber missing");
    var k = invoices.LastOrDefault(k => k.Login == user.Login && k.Doc?.Element(Data + "invoiceNumber")?.Value == number);
    return (Reply("QueryInvoiceDataResponse", requestId, "OK", null, null, k is null ? null :
        new XElement(Api + "invoiceDataResult",
            new XElement(Api + "invoiceData", k.Base64),
            new XElement(Api + "auditData",
                new XElement(Api + "insdate", Stamp(k.Received)),
                new XElement(Api + "insCusUser", k.Login),
                new XElement(Api + "source", "MGM"),
                new XElement(Api + "transactionId", k.TxId),
                new XElement(Api + "index", k.Index)),
            new XElement(Api + "compressedContentIndicator", false))),
        k is null ? $"OK {number} not found" : $"OK {number} in transactionId={k.TxId}");
}

(XElement, string) QueryTaxpayer(XElement req, string requestId)
{
    var taxNumber = req.Element(Api + "taxNumber")?.Value ?? "";
    if (!Regex.IsMatch(taxNumber, @"^\d{8}$")) throw new ApiError(400, "INVALID_REQUEST", "taxNumber must be 8 digits");
    var t = data.Taxpayers.FirstOrDefault(t => t.TaxNumber == taxNumber);
    return (Reply("QueryTaxpayerResponse", requestId, "OK", null, null,
        new XElement(Api + "infoDate", Stamp(DateTime.UtcNow)),
        new XElement(Api + "taxpayerValidity", t is not null),
        t is null ? null : new XElement(Api + "taxpayerData",
            new XElement(Api + "taxpayerName", t.Name),
            new XElement(Api + "taxpayerAddressList", new XElement(Api + "taxpayerAddressItem",
                new XElement(Api + "taxpayerAddressType", "HQ"),
                new XElement(Api + "taxpayerAddress",
                    new XElement(Base + "countryCode", "HU"),
                    new XElement(Base + "postalCode", t.PostalCode),
                    new XElement(Base + "city", t.City),
                    new XElement(Base + "streetName", t.StreetName),
                    new XElement(Base + "publicPlaceCategory", t.PublicPlaceCategory),
                    new XElement(Base + "number", t.Number)))))),
        t is null ? $"OK {taxNumber} unknown" : $"OK {taxNumber} {t.Name}");
}

// Every reply carries a header and result/funcCode; errorCode and message only for errors.
XElement Reply(string name, string? requestId, string funcCode, string? errorCode, string? message, params object?[] content) =>
    new(Api + name,
        new XAttribute(XNamespace.Xmlns + "common", Common), new XAttribute(XNamespace.Xmlns + "base", Base),
        new XElement(Common + "header",
            new XElement(Common + "requestId", requestId ?? "-"),
            new XElement(Common + "timestamp", Stamp(DateTime.UtcNow)),
            new XElement(Common + "requestVersion", "3.0"),
            new XElement(Common + "headerVersion", "1.0")),
        new XElement(Api + "result",
            new XElement(Common + "funcCode", funcCode),
            errorCode is null ? null : new XElement(Common + "errorCode", errorCode),
            message is null ? null : new XElement(Common + "message", message)),
        content);

XElement Message(string kind, string code, string text) =>
    new(Api + kind, new XElement(Api + "validationResultCode", "ERROR"),
        new XElement(Api + "validationErrorCode", code), new XElement(Api + "message", text));

IEnumerable<XElement> Operations(XElement req) =>
    req.Element(Api + "invoiceOperations")?.Elements(Api + "invoiceOperation") ?? [];

static string Sha3(string s) => Convert.ToHexString(SHA3_512.HashData(Encoding.ASCII.GetBytes(s)));
static string Stamp(DateTime utc) => utc.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

record User(string Login, string Password, string SigningKey, string ExchangeKey, string TaxNumber);
record Taxpayer(string TaxNumber, string Name, string PostalCode, string City, string StreetName, string PublicPlaceCategory, string Number);
record Store(User[] Users, Taxpayer[] Taxpayers);
record Kept(string TxId, string Login, int Index, string Operation, string Base64, XElement? Doc, string? Error, DateTime Received);
class Token(string login, DateTime issued) { public string Login = login; public DateTime Issued = issued; public bool Used; }
class ApiError(int status, string code, string message) : Exception(message) { public int Status = status; public string Code = code; }

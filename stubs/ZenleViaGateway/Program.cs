// Stand-in for the payment gateway, which can't be had here. It serves the SOAP service's
// GetToken, Confirm and Reverse at /ZenleVia.asmx and the payment page at /Route/Payment,
// keeping the orders in memory. Nothing is charged: the pay button only marks the order paid.
using System.Collections.Concurrent;
using System.Net;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;
using ZalvaTro.Infrastructure;
using ZalvaTro.Models;
using ZenleVia;

namespace ZenleViaGateway
{
    public class Order
    {
        public GenerateToken Request;
        public PaymentModels.ConfReverse Payment;
        public bool Confirmed, Reversed;
    }

    public static class Gateway
    {
        const string Ns = "https://rt.velvirio.com/";

        public static void Main(string[] args) => Build(args, "http://localhost:5100").Run();

        public static WebApplication Build(string[] args, string url)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            app.Urls.Add(url);
            var orders = new ConcurrentDictionary<string, Order>();
            Order Find(string token, string merchantID, string terminalID) =>
                token != null && orders.TryGetValue(token, out var order)
                && order.Request.MerchantID == merchantID && order.Request.TerminalID == terminalID ? order : null;

            app.MapPost("/ZenleVia.asmx", async http =>
            {
                string action = http.Request.Headers["SOAPAction"].ToString().Trim('"');
                var body = new MemoryStream();
                await http.Request.Body.CopyToAsync(body);
                body.Position = 0;
                var message = Message.CreateMessage(XmlReader.Create(body), int.MaxValue, MessageVersion.Soap11);
                T Read<T>() => (T)TypedMessageConverter.Create(typeof(T), action).FromMessage(message);
                object reply = action.Substring(Ns.Length) switch
                {
                    "GetToken" => new GetTokenResponse { Body = new() { GetTokenResult = GetToken(Read<GetTokenRequest>().Body.param, orders) } },
                    "Confirm" => new ConfirmResponse { Body = new() { ConfirmResult = Confirm(Read<ConfirmRequest>().Body.param, Find) } },
                    "Reverse" => new ReverseResponse { Body = new() { ReverseResult = Reverse(Read<ReverseRequest>().Body.param, Find) } },
                    _ => throw new InvalidOperationException("Unknown SOAPAction " + action)
                };
                var output = new MemoryStream();
                using (var writer = XmlWriter.Create(output))
                    TypedMessageConverter.Create(reply.GetType(), null).ToMessage(reply, MessageVersion.Soap11).WriteMessage(writer);
                http.Response.ContentType = "text/xml; charset=utf-8";
                await http.Response.Body.WriteAsync(output.ToArray());
            });

            app.MapPost("/Route/Payment", async http =>
            {
                var form = await http.Request.ReadFormAsync();
                string token = form["Token"];
                var order = Find(token, form["MerchantID"], form["TerminalID"]);
                if (order == null || order.Payment != null)
                {
                    http.Response.StatusCode = 404;
                    await Page(http, "<h1>خطا</h1><p>توکن نامعتبر است یا پیش‌تر پرداخت شده است.</p>");
                    return;
                }
                var request = order.Request;
                if (form["Pay"] != "1")
                {
                    var fields = string.Concat(new[] { "MerchantID", "TerminalID", "Token" }.Select(name =>
                        $"<input type=\"hidden\" name=\"{name}\" value=\"{WebUtility.HtmlEncode(form[name])}\" />"));
                    await Page(http, $"<h1>درگاه پرداخت</h1><p>مبلغ: {request.Amount:N0} ریال</p>" +
                        $"<form method=\"post\">{fields}<button type=\"submit\" name=\"Pay\" value=\"1\">پرداخت</button></form>");
                    return;
                }
                var payer = request.AppExtraInf;
                order.Payment = new PaymentModels.ConfReverse
                {
                    MerchantID = request.MerchantID, TerminalID = request.TerminalID, OrderID = request.OrderID,
                    InvoiceNo = request.InvoiceNo, ExtraInf = request.ExtraInf, Token = token, Amount = request.Amount,
                    AppExtraInf = new TokenModels.AppExtraInf { PayerNm = payer?.PayerNm, PayerMobile = payer?.PayerMobile,
                        PayerEmail = payer?.PayerEmail, PayerIP = payer?.PayerIP, Descr = payer?.Descr },
                    CardNo = "603799******" + Random.Shared.Next(1000, 10000),
                    TransNo = Random.Shared.NextInt64(100000000, 1000000000).ToString(),
                    RefNo = Random.Shared.NextInt64(100000000000, 1000000000000),
                    TraceNo = Random.Shared.Next(100000, 1000000).ToString(),
                    TransDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")
                };
                await Page(http, Tools.pubFunPreparePOSTForm(request.ReturnURL, new Dictionary<string, string>
                {
                    { "MerchantID", request.MerchantID }, { "TerminalID", request.TerminalID },
                    { "InvoiceNo", request.InvoiceNo }, { "OrderID", request.OrderID },
                    { "ExtraInf", request.ExtraInf }, { "Token", token },
                    { "PayerName", payer?.PayerNm }, { "PayerNumber", payer?.PayerMobile },
                    { "PayerEmail", payer?.PayerEmail }, { "Dsc", payer?.Descr },
                    { "Message", "پرداخت با موفقیت انجام شد" }, { "IsSuccess", "true" }
                }));
            });
            return app;
        }

        static Task Page(HttpContext http, string body)
        {
            http.Response.ContentType = "text/html; charset=utf-8";
            return http.Response.WriteAsync($"<!DOCTYPE html><html lang=\"fa\" dir=\"rtl\"><head><meta charset=\"utf-8\" /><title>درگاه پرداخت</title></head><body>{body}</body></html>");
        }

        static TokenModels.TokenResponse GetToken(GenerateToken request, ConcurrentDictionary<string, Order> orders)
        {
            var missing = new[] { ("UserName", request.UserName), ("Password", request.Password),
                ("MerchantID", request.MerchantID), ("TerminalID", request.TerminalID) }
                .Where(field => string.IsNullOrWhiteSpace(field.Item2)).Select(field => field.Item1).ToList();
            if (request.Amount <= 0)
                missing.Add("Amount");
            if (missing.Count > 0)
                return new() { ResCod = -1, Message = "این فیلدها خالی یا نادرست است: " + string.Join(", ", missing) };
            string token = Guid.NewGuid().ToString("N");
            orders[token] = new Order { Request = request };
            return new() { ResCod = 0, Message = "توکن صادر شد", Token = token };
        }

        static PaymentModels.ConfReverse Confirm(PaymentRequest request, Func<string, string, string, Order> find)
        {
            var order = find(request.Token, request.MerchantID, request.TerminalID);
            if (order?.Payment == null || order.Reversed)
                return new() { ResCod = -2, Message = "تراکنش پرداخت شده‌ای با این توکن یافت نشد" };
            order.Confirmed = true;
            return Answer(order.Payment, "تراکنش تایید شد");
        }

        static PaymentModels.ConfReverse Reverse(PaymentRequest request, Func<string, string, string, Order> find)
        {
            var order = find(request.Token, request.MerchantID, request.TerminalID);
            if (order == null || !order.Confirmed || order.Reversed)
                return new() { ResCod = -3, Message = "تراکنش تایید شده و برگشت نخورده‌ای با این توکن یافت نشد" };
            order.Reversed = true;
            return Answer(order.Payment, "تراکنش برگشت خورد");
        }

        static PaymentModels.ConfReverse Answer(PaymentModels.ConfReverse payment, string message)
        {
            payment.ResCod = 0;
            payment.Message = message;
            return payment;
        }
    }
}

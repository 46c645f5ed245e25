/*
 * Runs the ZenleViaGateway app and this app as real HTTP servers and drives both through
 * HttpClient. AppFixture starts them once per test class and points the app's MyConfig at the
 * gateway's address, so every SOAP call and payment page the app uses lands there. The helpers
 * chain the flow: GetToken asks the app for a token, and Pay walks the gateway's two-step payment
 * page. The Confirm and Reverse tests depend on a token having gone through Pay first. Pages are
 * checked by substring and regex, so markup changes in the views can break these tests.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;
using ZalvaTro.Models;
using ZenleViaGateway;

namespace ZalvaTro.Tests
{
    /// <summary>
    /// The gateway stand-in and the app, both on Kestrel on loopback, the app pointed at the stand-in.
    /// </summary>
    public class AppFixture : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS pick a free port, so the real address is only known after Start, and
        /// it is read from Urls then.
        /// </summary>
        readonly WebApplication gateway = Gateway.Build([], "http://127.0.0.1:0");
        readonly WebApplicationFactory<Program> factory;
        public readonly string GatewayUrl;
        public readonly HttpClient Client;

        public AppFixture()
        {
            // The gateway must start before its URL is read, and that URL must exist before the
            // app's services are configured, so this order cannot change.
            gateway.Start();
            GatewayUrl = gateway.Urls.First();
            // This Configure runs after the app's binding of the MyConfig section, so both URLs
            // are overwritten with the gateway address.
            factory = new WebApplicationFactory<Program>().WithWebHostBuilder(builder => builder.UseUrls("http://127.0.0.1:0").ConfigureServices(
                services => services.Configure<MyConfig>(config => config.IPGWebSrvcURL = config.IPGRouteSrvcURL = GatewayUrl)));
            // UseKestrel hosts the app on a real socket instead of the in-memory TestServer, and
            // StartServer must run before CreateClient so that relative paths below reach it.
            factory.UseKestrel(0);
            factory.StartServer();
            Client = factory.CreateClient();
        }

        public void Dispose()
        {
            // The app is stopped before the gateway it calls. Wait blocks because Dispose cannot
            // be async.
            factory.Dispose();
            gateway.StopAsync().Wait();
        }
    }

    public class AppTests : IClassFixture<AppFixture>
    {
        /// <summary>
        /// Form fields shared by every app request. The gateway finds orders by MerchantID and
        /// TerminalID as well as by token, so Pay must send the same M1 and T1.
        /// </summary>
        const string Keys = "FirstKey=k1&SecondKey=k2&MerchantID=M1&TerminalID=T1";
        readonly AppFixture fixture;

        public AppTests(AppFixture fixture) => this.fixture = fixture;

        /// <summary>
        /// Posts a hand-built url-encoded body, so callers must escape values themselves, as
        /// GetToken does for the payer name. The status code is ignored and only the body is
        /// returned.
        /// </summary>
        async Task<string> Post(string url, string form)
        {
            var response = await fixture.Client.PostAsync(url, new StringContent(form, null, "application/x-www-form-urlencoded"));
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>The validation summary, where the app shows both its own and the gateway's messages.</summary>
        static string Errors(string page) => WebUtility.HtmlDecode(Regex.Match(page, "validation-summary-errors.*?</ul>", RegexOptions.Singleline).Value);

        /// <summary>
        /// Scrapes the token from the element with id token, giving an empty string if the page has
        /// none. The payer name is an encoded &lt;b&gt;Ali&lt;/b&gt;, which later tests expect to
        /// come back HTML-escaped.
        /// </summary>
        async Task<string> GetToken() => Regex.Match(
            await Post("/VelviRioSoap/GetToken", Keys + "&Amount=12345&InvoiceNo=INV1&PayerName=%3Cb%3EAli%3C%2Fb%3E"), "id=\"token\">([^<]+)<").Groups[1].Value;

        /// <summary>Pays on the stand-in's page as the payer would; returns the form that posts back to the app.</summary>
        async Task<string> Pay(string token)
        {
            string form = $"MerchantID=M1&TerminalID=T1&Token={token}";
            // The first post, without Pay, only shows the amount. The expected 12,345 is 12345
            // formatted with N0, which assumes a culture whose group separator is a comma.
            Assert.Contains("مبلغ: 12,345 ریال", await Post(fixture.GatewayUrl + "/Route/Payment", form));
            // Pay=1 records the payment and returns a form that posts back to the app's return
            // URL.
            return await Post(fixture.GatewayUrl + "/Route/Payment", form + "&Pay=1");
        }

        [Fact]
        public async Task HomePagesAreServed()
        {
            Assert.Contains("href=\"/VelviRioSoap\"", await fixture.Client.GetStringAsync("/"));
            Assert.Contains("حریم خصوصی</h1>", await fixture.Client.GetStringAsync("/Home/Privacy"));
            // The error page is requested directly with GET and must still render a request id.
            Assert.Matches("شناسه درخواست: <code>[^<]+</code>", await fixture.Client.GetStringAsync("/Home/Error"));
        }

        [Fact]
        public async Task GetTokenShowsTheGatewaysTokenOrTheRequiredMessage()
        {
            Assert.NotEmpty(await GetToken());
            // An empty MerchantID is stopped by the app's own validation: the page shows the
            // required message and no token.
            string page = await Post("/VelviRioSoap/GetToken", "FirstKey=k1&SecondKey=k2&MerchantID=&TerminalID=T1&Amount=1");
            Assert.Contains("<li>شماره پذیرنده الزامی است</li>", Errors(page));
            Assert.DoesNotContain("id=\"token\"", page);
            Assert.Contains("<li>مبلغ الزامی است</li>", Errors(await Post("/VelviRioSoap/GetToken", Keys)));
        }

        [Fact]
        public async Task PaymentWritesTheFormThatPostsToTheGatewayPage()
        {
            // The token a"<b must appear HTML-encoded as a&quot;&lt;b in the value attribute, and
            // the form's action must be built from the gateway URL.
            var response = await fixture.Client.PostAsync("/VelviRioSoap/Payment", new FormUrlEncodedContent(
                new Dictionary<string, string> { ["MerchantID"] = "M1", ["TerminalID"] = "T1", ["Token"] = "a\"<b" }));
            Assert.Contains($"<form id=\"PostForm\" name=\"PostForm\" action=\"{fixture.GatewayUrl}/Route/Payment\" method=\"POST\">" +
                "<input type=\"hidden\" name=\"MerchantID\" value=\"M1\"><input type=\"hidden\" name=\"TerminalID\" value=\"T1\">" +
                "<input type=\"hidden\" name=\"Token\" value=\"a&quot;&lt;b\"></form>", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task ReturnPageShowsWhatTheGatewayPostsBack()
        {
            string token = await GetToken();
            string form = await Pay(token);
            // Collects every hidden input of the returned form, decoding entities, and replays
            // them to the form's action, as a browser would.
            var fields = Regex.Matches(form, "name=\"(\\w+)\" value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            var response = await fixture.Client.PostAsync(Regex.Match(form, "action=\"([^\"]+)\"").Groups[1].Value, new FormUrlEncodedContent(fields));
            string page = WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync());
            Assert.Contains("پرداخت موفق بود", page);
            Assert.Contains("<li>توکن : " + token + "</li>", page);
            // OrderID is read from the posted fields because the test never chose one.
            Assert.Contains("<li>شناسه خرید : " + fields["OrderID"] + "</li>", page);
        }

        [Fact]
        public async Task ConfirmListsThePaidTransactionOrTheGatewaysMessage()
        {
            string token = await GetToken();
            // Before Pay the order has no payment, so the gateway's refusal text must reach the
            // error summary.
            Assert.Contains("<li>تراکنش پرداخت شده‌ای با این توکن یافت نشد</li>", Errors(await Post("/VelviRioSoap/Confirm", $"{Keys}&Token={token}")));
            await Pay(token);
            string page = await Post("/VelviRioSoap/Confirm", $"{Keys}&Token={token}");
            Assert.Contains("<li>مبلغ : 12,345</li>", page);
            // The payer name shows escaped, so HTML sent at GetToken comes back as text, not
            // markup.
            Assert.Contains("<li>نام پرداخت کننده : &lt;b&gt;Ali&lt;/b&gt;</li>", page);
            Assert.Contains("<li>توکن : " + token + "</li>", page);
        }

        [Fact]
        public async Task ReverseListsTheReversedTransactionOnce()
        {
            string token = await GetToken();
            await Pay(token);
            // The gateway reverses only a confirmed payment, so Confirm must come first.
            await Post("/VelviRioSoap/Confirm", $"{Keys}&Token={token}");
            string page = await Post("/VelviRioSoap/Reverse", $"{Keys}&Token={token}");
            Assert.Contains("<li>تراکنش برگشت خورد</li>", page);
            Assert.Contains("<li>نام پرداخت کننده : &lt;b&gt;Ali&lt;/b&gt;</li>", page);
            Assert.Contains("<li>توکن : " + token + "</li>", page);
            // A second Reverse of the same token is refused because the order is already marked
            // reversed.
            Assert.Contains("<li>تراکنش تایید شده و برگشت نخورده‌ای با این توکن یافت نشد</li>", Errors(await Post("/VelviRioSoap/Reverse", $"{Keys}&Token={token}")));
        }
    }
}

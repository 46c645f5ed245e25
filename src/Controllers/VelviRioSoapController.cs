/*
 * Drives a payment gateway flow through paired GET and POST actions: each GET action prefills a
 * form model from Constants, and each POST action validates the form, then calls the ZenleVia SOAP
 * service or builds a redirect form. GetToken asks the service for a token with a fresh order id
 * and a return URL on this site. Payment, Confirm and Reverse each read a token from the posted
 * form, such as the one GetToken places in ViewBag.Token. Service base URLs come from the injected
 * MyConfig. A nonzero ResCod or any exception becomes a model-level error under an empty key.
 */
using System;
using System.Net;
using ZenleVia;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using ZalvaTro.Infrastructure;
using ZalvaTro.Models;

namespace ZalvaTro.Controllers
{
    public class VelviRioSoapController : Controller
    {
        /// <summary>
        /// Gives access to the current request, which supplies the scheme and host for the return
        /// URL and the client address sent as PayerIP.
        /// </summary>
        private readonly IHttpContextAccessor _httpContextAccessor;
        /// <summary>
        /// Supplies IPGWebSrvcURL, the base for SOAP calls, and IPGRouteSrvcURL, the base for the
        /// payment redirect form.
        /// </summary>
        private readonly IOptions<MyConfig> _config;

        public VelviRioSoapController(IHttpContextAccessor httpContextAccessor
            , IOptions<MyConfig> config)
        {
            _httpContextAccessor = httpContextAccessor;
            _config = config;
        }

        public IActionResult Index()
        {
            return View();
        }

        public IActionResult GetToken()
        {
            // Credentials and ids come from Constants, and the amount starts at 10000 and can be
            // edited in the form.
            TokenSoapMetaModel model = new TokenSoapMetaModel()
            {
                FirstKey = Constants.FirstKey,
                SecondKey = Constants.SecondKey,
                TerminalID = Constants.TerminalId,
                MerchantID = Constants.MerchantId,
                Amount = 10000
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult GetToken(TokenSoapMetaModel model)
        {
            // Invalid input returns to the form so the validation errors from ModelState are
            // shown.
            if (!ModelState.IsValid)
                return View();

            // TrimEnd removes any trailing slashes before the path is appended, so a base with or
            // without a final slash yields exactly one slash before ZenleVia.asmx.
            string url = _config.Value.IPGWebSrvcURL.TrimEnd("/".ToCharArray()) + "/ZenleVia.asmx";

            // A new SOAP client is created for each request against the computed endpoint URL;
            // Confirm and Reverse repeat the same construction.
            ZenleViaSoap client = new ZenleViaSoapClient(
                ZenleViaSoapClient.EndpointConfiguration.ZenleViaSoap, url);

            // The gateway is told to come back to /VelviRioResult/Index on the same scheme and
            // host that served this request.
            string returnURL = _httpContextAccessor.HttpContext.Request.Scheme + "://" +
            _httpContextAccessor.HttpContext.Request.Host.ToString() + "/VelviRioResult/Index";

            try
            {
                // Reading .Result blocks until the SOAP call completes, and a failed call surfaces
                // here wrapped in an AggregateException, which the catch below handles. OrderID is
                // a new GUID on each submission, so posting the same form twice sends two distinct
                // order ids. Optional fields use ?.Trim(), so null stays null, while MerchantID,
                // TerminalID, FirstKey and SecondKey must be non-null before Trim is called.
                // FirstKey is sent as UserName, SecondKey as Password, and SignData as an empty
                // string.
                var tokenRespone = client
                    .GetTokenAsync(new GetTokenRequest(new GetTokenRequestBody(
                        new GenerateToken
                        {
                            Amount = Convert.ToInt64(model.Amount),
                            DocDate = model.DocDate?.Trim(),
                            ExtraInf = model.ExtraInf?.Trim(),
                            InvoiceNo = model.InvoiceNo?.Trim(),
                            MerchantID = model.MerchantID.Trim(),
                            OrderID = Guid.NewGuid().ToString(),
                            Password = model.SecondKey.Trim(),
                            ReturnURL = returnURL,
                            TerminalID = model.TerminalID.Trim(),
                            UserName = model.FirstKey.Trim(),
                            SignData = string.Empty,
                            AppExtraInf = new AppExtraInf()
                            {
                                Descr = model.Dsc?.Trim(),
                                PayerEmail = model.PayerEmail?.Trim(),
                                PayerMobile = model.PayerNumber?.Trim(),
                                PayerNm = model.PayerName?.Trim(),
                                PayerIP = _httpContextAccessor.HttpContext.Connection.RemoteIpAddress.ToString()
                            }
                        }))).Result;

                // A ResCod of 0 means success; any other code shows the service's Message and
                // returns the view without a token.
                if (tokenRespone.Body.GetTokenResult.ResCod != 0)
                {
                    ModelState.AddModelError(string.Empty, tokenRespone.Body.GetTokenResult.Message);
                    return View();
                }
                // The view reads the issued token from ViewBag so the user can carry it into the
                // Payment, Confirm or Reverse form.
                ViewBag.Token = tokenRespone.Body.GetTokenResult.Token;
            }
            catch (Exception ex)
            {
                // Exception messages are shown as model-level errors, and the token is cleared so
                // no stale value is displayed.
                ModelState.AddModelError(string.Empty, ex.Message);
                ViewBag.Token = string.Empty;
            }
            return View();
        }

        public IActionResult Payment()
        {
            // Only the terminal and merchant ids are prefilled; the token has to be entered by the
            // user.
            PaymentSoapMetaModel model = new PaymentSoapMetaModel()
            {
                TerminalID = Constants.TerminalId,
                MerchantID = Constants.MerchantId
            };
            return View(model);
        }

        [HttpPost]
        public IActionResult Payment(PaymentSoapMetaModel model)
        {
            if (!ModelState.IsValid)
                return View();
            try
            {
                #region ریدایرکت به درگاه پرداخت
                // Only the merchant id, the terminal id and the token are posted to the route
                // service; the keys are not part of this form.
                var dicPOST = new System.Collections.Generic.Dictionary<string, string>
                {
                    {"MerchantID",model.MerchantID.Trim() },
                    {"TerminalID",model.TerminalID.Trim() },
                    {"Token",model.Token.Trim() }
                };
                // The route URL is the configured base with /Route/Payment appended directly, with
                // no slash trimming, so the base must not end with a slash; the prepared form
                // markup reaches the view through ViewBag.Result.
                ViewBag.Result = Tools.pubFunPreparePOSTForm(_config.Value.IPGRouteSrvcURL + "/Route/Payment", dicPOST);
                return View();
                #endregion
            }
            catch (Exception ex)
            {
                ModelState.AddModelError(string.Empty, ex.Message);
                ViewBag.Token = string.Empty;
            }
            return View();
        }

        public IActionResult Confirm()
        {
            // Confirm needs the keys as well as the ids, because the SOAP call authenticates with
            // them.
            PaymentConfirmSoapMetaModel model = new PaymentConfirmSoapMetaModel()
            {
                FirstKey = Constants.FirstKey,
                SecondKey = Constants.SecondKey,
                TerminalID = Constants.TerminalId,
                MerchantID = Constants.MerchantId
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult Confirm(PaymentConfirmSoapMetaModel model)
        {
            if (!ModelState.IsValid)
                return View();

            string url = _config.Value.IPGWebSrvcURL.TrimEnd("/".ToCharArray()) + "/ZenleVia.asmx";

            ZenleViaSoap client = new ZenleViaSoapClient(
                ZenleViaSoapClient.EndpointConfiguration.ZenleViaSoap, url);

            try
            {
                // Confirm and Reverse send the same PaymentRequest shape: the ids, FirstKey as
                // UserName, SecondKey as Password, an empty SignData and the trimmed token.
                var req = new PaymentRequest()
                {
                    MerchantID = model.MerchantID.Trim(),
                    Password = model.SecondKey.Trim(),
                    TerminalID = model.TerminalID.Trim(),
                    UserName = model.FirstKey.Trim(),
                    SignData = string.Empty,
                    Token = model.Token.Trim(),
                };

                // The task is not awaited; each later read of result.Result blocks until it
                // finishes, and a failure is thrown from that first read inside the try.
                var result = client.ConfirmAsync
                (
                    new ConfirmRequest(new ConfirmRequestBody(req))
                );

                // Any nonzero ResCod shows the service's Message and skips building the result
                // list.
                if (result.Result.Body.ConfirmResult.ResCod != 0)
                {
                    ModelState.AddModelError(string.Empty, result.Result.Body.ConfirmResult.Message);
                    return View();
                }

                // Each value becomes one labelled list item for the view. Text fields go through
                // WebUtility.HtmlEncode before they are joined into the markup. Amount is
                // formatted with N0 in the current culture, so under en-US 1234567 prints as
                // 1,234,567, and RefNo is converted with ToString.
                ViewBag.Result = "<li>" + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.Message) +
                    "</li><li>شماره پذیرنده : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.MerchantID) +
                    "</li><li>شماره پایانه : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.TerminalID) +
                    "</li><li>شماره تراکنش : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.TransNo) +
                    "</li><li>تاریخ تراکنش : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.TransDate) +
                    "</li><li>مبلغ : " + result.Result.Body.ConfirmResult.Amount.ToString("N0") +
                    "</li><li>شماره مرجع : " + result.Result.Body.ConfirmResult.RefNo.ToString() +
                    "</li><li>شماره پیگیری : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.TraceNo) +
                    "</li><li>شناسه پرداخت : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.InvoiceNo) +
                    "</li><li>شناسه خرید : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.OrderID) +
                    "</li><li>شماره کارت : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.CardNo) +
                    "</li><li>اطلاعات اضافی : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.ExtraInf) +
                    "</li><li>نام پرداخت کننده : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.AppExtraInf.PayerNm) +
                    "</li><li>موبایل پرداخت کننده : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.AppExtraInf.PayerMobile) +
                    "</li><li>ایمیل پرداخت کننده : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.AppExtraInf.PayerEmail) +
                    "</li><li>توضیحات : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.AppExtraInf.Descr) +
                    "</li><li>توکن : " + WebUtility.HtmlEncode(result.Result.Body.ConfirmResult.Token) + "</li>";
            }
            catch (Exception ex)
            {
                // Exception messages, including those from the blocking .Result reads, are shown
                // as model-level errors, and ViewBag.Result stays unset.
                ModelState.AddModelError(string.Empty, ex.Message);
            }

            return View();
        }

        public IActionResult Reverse()
        {
            // The prefill matches Confirm, because the reverse call uses the same credentials and
            // ids.
            PaymentReverseSoapMetaModel model = new PaymentReverseSoapMetaModel()
            {
                FirstKey = Constants.FirstKey,
                SecondKey = Constants.SecondKey,
                TerminalID = Constants.TerminalId,
                MerchantID = Constants.MerchantId
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult Reverse(PaymentReverseSoapMetaModel model)
        {
            if (!ModelState.IsValid)
                return View();

            string url = _config.Value.IPGWebSrvcURL.TrimEnd("/".ToCharArray()) + "/ZenleVia.asmx";

            ZenleViaSoap client = new ZenleViaSoapClient(
                ZenleViaSoapClient.EndpointConfiguration.ZenleViaSoap, url);

            try
            {
                var req = new PaymentRequest()
                {
                    MerchantID = model.MerchantID.Trim(),
                    Password = model.SecondKey.Trim(),
                    TerminalID = model.TerminalID.Trim(),
                    UserName = model.FirstKey.Trim(),
                    SignData = string.Empty,
                    Token = model.Token.Trim(),
                };

                // This mirrors Confirm but calls ReverseAsync, so the same blocking and exception
                // rules apply.
                var result = client.ReverseAsync
                (
                    new ReverseRequest(new ReverseRequestBody(req))
                );

                // A nonzero ResCod from the reverse call shows the service's Message and returns
                // without a result list.
                if (result.Result.Body.ReverseResult.ResCod != 0)
                {
                    ModelState.AddModelError(string.Empty, result.Result.Body.ReverseResult.Message);
                    return View();
                }

                // This uses the same list layout and encoding as Confirm, but reads from
                // ReverseResult.
                ViewBag.Result = "<li>" + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.Message) +
                    "</li><li>شماره پذیرنده : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.MerchantID) +
                    "</li><li>شماره پایانه : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.TerminalID) +
                    "</li><li>شماره تراکنش : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.TransNo) +
                    "</li><li>تاریخ تراکنش : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.TransDate) +
                    "</li><li>مبلغ : " + result.Result.Body.ReverseResult.Amount.ToString("N0") +
                    "</li><li>شماره مرجع : " + result.Result.Body.ReverseResult.RefNo.ToString() +
                    "</li><li>شماره پیگیری : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.TraceNo) +
                    "</li><li>شناسه پرداخت : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.InvoiceNo) +
                    "</li><li>شناسه خرید : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.OrderID) +
                    "</li><li>شماره کارت : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.CardNo) +
                    "</li><li>اطلاعات اضافی : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.ExtraInf) +
                    "</li><li>نام پرداخت کننده : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.AppExtraInf.PayerNm) +
                    "</li><li>موبایل پرداخت کننده : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.AppExtraInf.PayerMobile) +
                    "</li><li>ایمیل پرداخت کننده : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.AppExtraInf.PayerEmail) +
                    "</li><li>توضیحات : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.AppExtraInf.Descr) +
                    "</li><li>توکن : " + WebUtility.HtmlEncode(result.Result.Body.ReverseResult.Token) + "</li>";
            }
            catch (Exception ex)
            {
                // Failures in building the request, making the call or reading the result all end
                // here as a model-level error.
                ModelState.AddModelError(string.Empty, ex.Message);
            }

            return View();
        }
    }
}

using Microsoft.AspNetCore.Mvc;
using ZalvaTro.Models;

namespace ZalvaTro.Controllers
{
    /// <summary>
    /// The ReturnURL that GetToken sends: the gateway posts the payment's outcome here.
    /// </summary>
    public class VelviRioResultController : Controller
    {
        [HttpPost]
        public IActionResult Index(VelviRioResultMetaModel model)
        {
            return View(model);
        }
    }
}

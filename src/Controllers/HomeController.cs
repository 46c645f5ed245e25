/*
 * MVC controller for the home, privacy and error pages; each action only renders its view, and the
 * error page shows the current diagnostic activity id or, failing that, the request trace
 * identifier.
 */
using System;
using System.Diagnostics;
using Microsoft.AspNetCore.Mvc;
using ZalvaTro.Models;

using System.ComponentModel.DataAnnotations;
using ZalvaTro.Infrastructure;
using System.Net.Http;

namespace ZalvaTro.Controllers
{
    public class HomeController : Controller
    {
        public IActionResult Index()
        {
            return View();
        }

        public IActionResult Privacy()
        {
            return View();
        }

        /// <summary>
        /// Zero duration, no location and NoStore keep error pages out of every cache.
        /// </summary>
        [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
        public IActionResult Error()
        {
            return View(new ErrorViewModel { RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier });
        }
    }
}

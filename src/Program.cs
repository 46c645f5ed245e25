/*
 * Builds the MVC app, binds the MyConfig section for injection, sends unhandled exceptions to
 * /Home/Error, and routes controller/action/id with Home/Index defaults.
 */
using ZalvaTro.Models;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllersWithViews();
builder.Services.AddHttpContextAccessor();
builder.Services.Configure<MyConfig>(builder.Configuration.GetSection("MyConfig"));

var app = builder.Build();
app.UseExceptionHandler("/Home/Error");
app.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");
app.Run();

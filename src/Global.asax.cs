using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Jalvitec.Controllers;
using Jalvitec.Models;

namespace Jalvitec
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
            // AdminController takes its item repository from here; other types fall back to MVC's own.
            DependencyResolver.SetResolver(
                t => t == typeof(AdminController) ? new AdminController(new ItemRepository()) : null,
                t => Enumerable.Empty<object>());
        }
    }
}

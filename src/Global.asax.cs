/*
 * Registers a single conventional MVC route at startup, so an empty path reaches Home/Index and
 * the id segment may be left out.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace ngoseng
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}

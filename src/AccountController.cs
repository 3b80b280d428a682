// The shop's plain sign-in stand-in: the typed email becomes the session's person.
// There is no password and no user table.
using System.Web.Mvc;

namespace Jalvitec.Controllers
{
    public class AccountController : Controller
    {
        public ActionResult Login()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Login(string email)
        {
            Session["email"] = email;
            return RedirectToAction("Index", "Home");
        }
    }
}

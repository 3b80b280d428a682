/*
 * Serves the storefront pages: item searches, company listings, a per-user cart and a message
 * form, all read from and written to MyDatabaseEntities. Most actions read their inputs from
 * Request form or query values rather than from parameters. Many also put the full Photos list
 * into ViewBag.PhotoList beside the item model. The logged-in user is known only by
 * Session["email"]: Logout clears it, AddCart sends users without it to login, and the cart
 * actions use it to select rows. Searches whose query throws redirect to NoItem, while failed
 * lookups of a single item or cart row redirect to NotFound.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Jalvitec.Models;

namespace Jalvitec.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Shared context for the lifetime of this controller instance, used by the search,
        /// company, slider and message actions; the cart and listing actions create their own
        /// context instead.
        /// </summary>
        MyDatabaseEntities ed = new MyDatabaseEntities();

        // GET: Home
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult NotFound()
        {
            return View();
        }
        public ActionResult SearchByCompany()
        {
            return View(ed.Companies.ToList());
        }
        public ActionResult Search()
        {
            return View();
        }
        public ActionResult SearchPrice() 
        {
            string p1=Request["inp1"];
            string p2=Request["inp2"];
            // Both inputs must be integer strings. A blank or non-numeric value redirects to NoItem.
            int price1, price2;
            if (!int.TryParse(p1, out price1) || !int.TryParse(p2, out price2))
            {
                return RedirectToAction("NoItem");
            }
            // Both bounds are inclusive: inp1=100 and inp2=500 keep prices 100 through 500. If the
            // first bound is larger than the second nothing matches, and the view gets an empty
            // list rather than a redirect.
            var list=ed.Items.Where(i => i.Price >= price1 && i.Price <= price2);
            List<Item> items = null;
            // The query runs only at ToList, so a database error surfaces here; it leaves items
            // null and sends the user to NoItem.
            try
            {
                items = list.ToList();
            }
            catch (Exception e)
            {

            }
            if (items == null)
            {
                return RedirectToAction("NoItem");
            }
            // The full Photos table is loaded on each search regardless of how many items matched.
            var pic = ed.Photos.ToList();
            ViewBag.PhotoList = pic;
            return View(items);
        }
        public ActionResult SearchByPrice()
        {
            return View();
        }
        public ActionResult SearchForCompany() 
        {
           string name= Request["Input"];
           List<Item> items = null;
           try
           {
               // Substring match on item Name; an empty result still renders the view, and only a
               // query that throws redirects to NoItem.
               items = ed.Items.Where(x => x.Name.Contains(name)).ToList();  
           }
           catch (Exception e) { }

           if (items == null)
           {
               return RedirectToAction("NoItem");
           }
           var pic = ed.Photos.ToList();
           ViewBag.PhotoList = pic;
           return View(items);	
        }
        public ActionResult SearchForAll() 
        {
            string name = Request["Input"];
            string company = Request["Comp"];
            List<Item> items = null;
            try
            {
                // Name must contain Input and Company must equal Comp exactly, so an item with a
                // matching name under another company is excluded.
                items = ed.Items.Where(x => x.Name.Contains(name) && x.Company.Equals(company)).ToList();
            }
            catch (Exception e) { }

            if (items == null)
            {
                return RedirectToAction("NoItem");
            }
            var pic = ed.Photos.ToList();
            ViewBag.PhotoList = pic;
            return View(items);
        }
        public ActionResult NoItem()
        {
            return View();
        }
        public ActionResult SearchByNameCompany() 
        {
            string company = Request["inp"];
            // The company is handed to the view unchanged; nothing here checks it against
            // Companies.
            ViewBag.company = company;
            return View();
        }
        public ActionResult SearchByName()
        {
            return View();
        }
        public ActionResult Message()
        {
            return View();
        }
        public ActionResult StoreMessage(Message msg)
        {
            // A logged-in user's session email replaces whatever Email was posted; without a
            // session the bound value is stored as is.
            if (Session["email"]!=null)
            {
                msg.Email = Session["email"].ToString();
            }
            ed.Messages.Add(msg); 
            ed.SaveChanges();

            return View();
        }
        public ActionResult AddCart(string id)
        {
            Item item = null;
            MyDatabaseEntities model=new MyDatabaseEntities();
            try
            {
                // Ids are compared as strings, so id must match the text of Id exactly; First
                // throws when no row matches, which leaves item null.
                item = model.Items.First(x => x.Id.ToString().Equals(id));
            }
            catch (Exception e) { }

            // The item is checked before the login, so an unknown id gives NotFound even to a
            // logged-out user.
            if (item == null)
            {
                return RedirectToAction("NotFound");
            }
            
            if (Session["email"] == null)
            {
                return RedirectToAction("Login", "Account");
            }
            // The cart row copies the item's fields rather than referencing the item, so later
            // item edits do not change existing carts; the price is stored as text.
            Cart cart = new Cart();
            cart.ItemName = item.Name;
            cart.ItemModel = item.Model;
            cart.ItemPrice = item.Price.ToString();
            cart.Person = Session["email"].ToString();
            cart.ItemCompany = item.Company;
            cart.ItemType = item.Type;
            model.Carts.Add(cart);
            model.SaveChanges();
            return View();
        }
        public ActionResult CheckOut()
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            // With no session, person becomes an empty string, so only rows whose Person is empty
            // are read and deleted.
            string person = Convert.ToString(Session["email"]);
            // ToList reads the cart into ViewBag before the delete below; without materialising it
            // first the view would see the emptied cart.
            ViewBag.List = model.Carts.Where(x => x.Person == person).ToList();
            // The delete bypasses the context and opens a SQLite connection on the context's own
            // connection string, removing every cart row for this person in one parameterised
            // statement.
            string connectionString = model.Database.Connection.ConnectionString;
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            string query = "Delete from Cart where person=@person";
            SQLiteCommand cmd = new SQLiteCommand(query, conn);
            cmd.Parameters.AddWithValue("@person", person);
            conn.Open();
            cmd.ExecuteNonQuery();
            conn.Close();

           
            return View();
        }
        public ActionResult ViewCart() 
        {
            MyDatabaseEntities model=new MyDatabaseEntities();
            var pic = model.Photos.ToList();
            ViewBag.PhotoList = pic;
            string person = Convert.ToString(Session["email"]);
            // Only rows whose Person equals the session email are shown, the same value AddCart
            // writes into each cart row.
            var list = model.Carts.Where(x => x.Person == person).ToList();
            return View(list);        
        }
        public ActionResult RemoveItem(string id) 
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            Cart cart = null;
            string person = Convert.ToString(Session["email"]);
            try
            {
                // Matching both Id and Person means a user can remove rows only from their own
                // cart; a row owned by someone else is treated as not found.
                cart = model.Carts.First(x => x.Id.ToString().Equals(id) && x.Person == person);
            }
            catch (Exception e) { }

            if (cart == null)
            {
                return RedirectToAction("NotFound");
            }
            model.Carts.Remove(cart);
            model.SaveChanges();
        
            
            // Redirecting after the delete means a page refresh reloads CartRemoved instead of
            // repeating the removal.
            return RedirectToAction("CartRemoved");
        }
        public ActionResult CartRemoved()
        {
            return View();
        }
        public ActionResult Slider()
        {
            string name = Request["inp"];
            var pic = ed.Photos.ToList();
            ViewBag.PhotoList = pic;
            // The inp value reaches the view as ViewBag.Model alongside every photo; no item is
            // looked up here.
            ViewBag.Model = name;
            return View();
        }
        public ActionResult AllItems() 
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            string comp = Request["inp"];
            // With inp given, only items whose Company equals it exactly are listed; without it
            // every item is listed. An inp that matches nothing still renders the view with an
            // empty list.
            if (comp != null)
            {
                var list = model.Items.Where(i => i.Company.Equals(comp)); 
                List<Item> items = null;
                try
                {
                    items = list.ToList();
                }
                catch (Exception e)
                {

                }
                if (items == null)
                {
                    return RedirectToAction("NoItem");
                }
                var pic = model.Photos.ToList();
                ViewBag.PhotoList = pic;
                return View(items);
            }
            else
            {
                var pic = model.Photos.ToList();
                ViewBag.PhotoList = pic;
                return View(model.Items.ToList());
            }
        }
        /// <summary>
        /// This and the eight Get actions after it load the same data, every item plus every photo,
        /// and differ only in which view renders it.
        /// </summary>
        public ActionResult GetFood() 
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            var pic = model.Photos.ToList();
            ViewBag.PhotoList = pic;
            return View(model.Items.ToList());        
        }
        public ActionResult GetFoodPel()
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            var pic = model.Photos.ToList();
            ViewBag.PhotoList = pic;
            return View(model.Items.ToList());
        }
        public ActionResult GetFoodHaier()
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            var pic = model.Photos.ToList();
            ViewBag.PhotoList = pic;
            return View(model.Items.ToList());
        }
        public ActionResult GetClothDawlance()
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            var pic = model.Photos.ToList();
            ViewBag.PhotoList = pic;
            return View(model.Items.ToList());
        }
        public ActionResult GetClothPel()
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            var pic = model.Photos.ToList();
            ViewBag.PhotoList = pic;
            return View(model.Items.ToList());
        }
        public ActionResult GetClothHaier()
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            var pic = model.Photos.ToList();
            ViewBag.PhotoList = pic;
            return View(model.Items.ToList());
        }
        public ActionResult GetHomeDawlance()
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            var pic = model.Photos.ToList();
            ViewBag.PhotoList = pic;
            return View(model.Items.ToList());
        }
        public ActionResult GetHomePel()
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            var pic = model.Photos.ToList();
            ViewBag.PhotoList = pic;
            return View(model.Items.ToList());
        }
        public ActionResult GetHomeHaier()
        {
            MyDatabaseEntities model = new MyDatabaseEntities();
            var pic = model.Photos.ToList();
            ViewBag.PhotoList = pic;
            return View(model.Items.ToList());
        }
        public ActionResult CompanyName() 
        {
            // Same company list as SearchByCompany, read through the shared context and rendered
            // by a different view.
            return View(ed.Companies.ToList());
        }
        public ActionResult CompanyNameFabric() 
        {
            return View();
        }
        public ActionResult CompanyNameHome()
        {
            return View();
        }
        public ActionResult About()
        {
            ViewBag.Message = "Jalvitec Electronics";

            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Jalvitec Electronics";

            return View();
        }
        public ActionResult Logout()
        {
            // Clearing the email is enough to log out, since every session check in this
            // controller tests that key only.
            Session["email"] = null;
            return RedirectToAction("Login", "Account");
        }

    }
}

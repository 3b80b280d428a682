/*
 * Serves the admin pages for vendors, stock items, their photos and customer messages, working
 * against the database through the entity context held in the field and, for saving new stock,
 * through the injected item repository. Edits follow a two-step pattern: an Edit action loads the
 * item by id and hands it to its form, and the matching Change action finds the item again by
 * model, applies the posted value and saves. Lookups that find nothing are sent to the NotFound
 * page. ValidateStock stores up to four uploaded images on disk, writes their file names to the
 * Photo table with direct SQL, then passes the item to the repository.
 */
using Jalvitec.Models;
using System;
using System.Linq;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Data.SQLite;

namespace Jalvitec.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// Names of the files saved by ValidateStock, one per upload slot; a slot that was skipped
        /// stays null until the insert turns it into an empty string.
        /// </summary>
        private string sendName;
        private string sendName1;
        private string sendName2;
        private string sendName3;
        // Only image files are stored, so nothing the server would run lands in ~/Images.
        private static readonly string[] imageTypes = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };

        /// <summary>
        /// Used only by ValidateStock, which stores the new item through it after the photo row is
        /// written.
        /// </summary>
        private IItemRepository repo;

        /// <summary>
        /// One context per controller instance, shared by every action that does not declare its
        /// own local context.
        /// </summary>
        MyDatabaseEntities ed = new MyDatabaseEntities();

        public AdminController(IItemRepository item)
        {
            repo = item;
        }
        
        // GET: Admin
        public ActionResult Index()
        {
           
            return View();
        }


        //message
        public ActionResult Message()
        {

            return View(ed.Messages.ToList());
        }

        

        public ActionResult Stock()
        {
            return View();
        }

        public ActionResult Admin()
        {
            return View();
        }

        public ActionResult Types()
        {
            return View();
        }

        public ActionResult AddVendor()
        {
            return View();
        }

        /// <summary>
        /// Adds a company built from the posted "Company" form field as it stands, with no check on
        /// its value, and returns to the stock page.
        /// </summary>
        public ActionResult StoreVendor()
        {
            string companyName = Request["Company"];
            Company c = new Company();
            c.CompanyName = companyName;
            ed.Companies.Add(c);
            ed.SaveChanges();

            return RedirectToAction("Stock");
        }

        public ActionResult NotFound()
        {
            return View();
        }

        /// <summary>
        /// Deletes the item first and then its photo record, each saved on its own, so an item with
        /// no matching photo is already gone when the NoModel page is shown.
        /// </summary>
        public ActionResult RemoveItem(string id)
        {
            Item item = null;
            try
            {
                // First throws when no row matches, which the empty catch absorbs, leaving item
                // null for the NotFound check; the id is matched against the string form of the
                // key.
                item = ed.Items.First(x => x.Id.ToString().Equals(id));
            }
            catch (Exception)
            {
                ;
            }
            if (item == null)
            {
                return RedirectToAction("NotFound");
            }
            ed.Items.Remove(item);
            ed.SaveChanges();

            Photo p = null;
            try
            {
                // Matches photos to items by model name and removes only the first match.
                p = ed.Photos.First(y => y.ModelName.Equals(item.Model));
            }
            catch (Exception)
            {
                ;
            }
            if (p == null)
            {
                return RedirectToAction("NoModel");
            }

            ed.Photos.Remove(p);
            ed.SaveChanges();
            return RedirectToAction("SuccessfulDel");
        }

        public ActionResult NoModel()
        {
            return View();
        }

        public ActionResult SuccessfulDel()
        {
            return View();
        }

        public ActionResult CompanyNameFood()
        {
            return View();
        }

        public ActionResult CompanyNameFabric()
        {
            return View();
        }

        public ActionResult CompanyNameHome()
        {
            return View();
        }


        /// <summary>
        /// Like each of the nine Get actions below, this one loads all items and all photos with
        /// its own context; they differ only in the view that the action name selects.
        /// </summary>
        public ActionResult GetFoodDawlance()
        {
            MyDatabaseEntities ed = new MyDatabaseEntities();
            ViewBag.PhotoList = ed.Photos.ToList();
            return View(ed.Items.ToList());
        }

        public ActionResult GetFoodPel()
        {
            MyDatabaseEntities ed = new MyDatabaseEntities();
            ViewBag.PhotoList = ed.Photos.ToList();
            return View(ed.Items.ToList());
        }

        public ActionResult GetFoodHaier()
        {
            MyDatabaseEntities ed = new MyDatabaseEntities();
            ViewBag.PhotoList = ed.Photos.ToList();
            return View(ed.Items.ToList());
        }

        public ActionResult GetFabricDawlance()
        {
            MyDatabaseEntities ed = new MyDatabaseEntities();
            ViewBag.PhotoList = ed.Photos.ToList();
            return View(ed.Items.ToList());
        }

        public ActionResult GetFabricPel()
        {
            MyDatabaseEntities ed = new MyDatabaseEntities();
            ViewBag.PhotoList = ed.Photos.ToList();
            return View(ed.Items.ToList());
        }

        public ActionResult GetFabricHaier()
        {
            MyDatabaseEntities ed = new MyDatabaseEntities();
            ViewBag.PhotoList = ed.Photos.ToList();
            return View(ed.Items.ToList());
        }

        public ActionResult GetHomeDawlance()
        {
            MyDatabaseEntities ed = new MyDatabaseEntities();
            ViewBag.PhotoList = ed.Photos.ToList();
            return View(ed.Items.ToList());
        }

        public ActionResult GetHomePel()
        {
            MyDatabaseEntities ed = new MyDatabaseEntities();
            ViewBag.PhotoList = ed.Photos.ToList();
            return View(ed.Items.ToList());
        }

        public ActionResult GetHomeHaier()
        {
            MyDatabaseEntities ed = new MyDatabaseEntities();
            ViewBag.PhotoList = ed.Photos.ToList();
            return View(ed.Items.ToList());
        }

        /// <summary>
        /// Loads the item so its form can show it; the form posts back to ChangeQuantity, which
        /// finds the item again by model and not by id.
        /// </summary>
        public ActionResult EditQuantity(string id)
        {
            Item item = null;
            try
            {
                item = ed.Items.First(x => x.Id.ToString().Equals(id));

            }
            catch (Exception)
            {
                ;
            }
            if (item == null)
            {
                return RedirectToAction("NotFound");
            }
            ViewBag.Item = item;
            return View();
        }

        public ActionResult ChangeQuantity()
        {
            string itemModel = Request["Model"];
            string itemQuantity = Request["Quantity"];
            Item item = null;

            try
            {
                // If no item has this model, First throws before the assignment, so item stays
                // null and the request goes to NotFound.
                item = ed.Items.First(x => x.Model.Equals(itemModel));
                item.Quantity = itemQuantity;
               
            }
            catch (Exception)
            {
                ;
            }
            if (item == null)
            {
                return RedirectToAction("NotFound");
            }

            // Marks the whole entity as changed so SaveChanges writes it back.
            ed.Entry(item).State=System.Data.Entity.EntityState.Modified;
            ed.SaveChanges();
            return RedirectToAction("SuccessfulUpdate");
        }

        public ActionResult EditName(string id)
        {
            Item item = null;
            try
            {
                item = ed.Items.First(x => x.Id.ToString().Equals(id));

            }
            catch (Exception)
            {
                ;
            }
            if (item == null)
            {
                return RedirectToAction("NotFound");
            }
            ViewBag.Item = item;
            return View();
        }

        /// <summary>
        /// Same flow as ChangeQuantity, but sets the name.
        /// </summary>
        public ActionResult ChangeName()
        {
            string itemModel = Request["Model"];
            string itemName = Request["Name"];
            Item item = null;

            try
            {
                item = ed.Items.First(x => x.Model.Equals(itemModel));
                item.Name = itemName;

            }
            catch (Exception)
            {
                ;
            }
            if (item == null)
            {
                return RedirectToAction("NotFound");
            }

            ed.Entry(item).State = System.Data.Entity.EntityState.Modified;
            ed.SaveChanges();
            return RedirectToAction("SuccessfulUpdate");
        }


        public ActionResult EditPrice(string id)
        {
            Item item = null;
            try
            {
                item = ed.Items.First(x => x.Id.ToString().Equals(id));

            }
            catch (Exception)
            {
                ;
            }
            if (item == null)
            {
                return RedirectToAction("NotFound");
            }
            ViewBag.Item = item;
            return View();
        }

        /// <summary>
        /// Same flow as ChangeQuantity, except that the price must parse as an int.
        /// </summary>
        public ActionResult ChangePrice()
        {
            string itemModel = Request["Model"];
            string itemPrice = Request["Price"];
            Item item = null;

            try
            {
                item = ed.Items.First(x => x.Model.Equals(itemModel));
                // The item is assigned before parsing, so in the catch a non-null item means the
                // model was found and only the price failed; for example, a posted "12.5" or "abc"
                // leads back to EditPrice for that item.
                item.Price = int.Parse(itemPrice);

            }
            catch (Exception)
            {
                // A price that is not a whole number shows the form again, unsaved.
                if (item != null)
                {
                    return RedirectToAction("EditPrice", new { id = item.Id });
                }
            }
            if (item == null)
            {
                return RedirectToAction("NotFound");
            }

            ed.Entry(item).State = System.Data.Entity.EntityState.Modified;
            ed.SaveChanges();
            return RedirectToAction("SuccessfulUpdate");
        }
        

        



        public ActionResult SuccessfulUpdate()
        {
            return View();
        }


        public ActionResult GetFood()
        {
            MyDatabaseEntities ed = new MyDatabaseEntities();
            return View(ed.Items.ToList());
        }

        /// <summary>
        /// The stock form gets the list of companies, presumably to choose a vendor from.
        /// </summary>
        public ActionResult StockForm()
        {
            return View(ed.Companies.ToList());
        }

        /// <summary>
        /// Saves the uploaded photos of the item, records their file names and then stores the item in the database
        /// </summary>
        /// <param name="item">This item object holds the details of the stock item</param>
        /// <returns>Redirects back to the stock form</returns>
        [HttpPost]
        public ActionResult ValidateStock(Item item)
        {
            // Each of the four upload slots is handled alike: it is skipped unless a file was
            // sent, is not empty, and has one of the allowed image extensions, compared in lower
            // case so ".JPG" passes.
            HttpPostedFileBase file = Request.Files["photo"];
            string destFolder = "~/Images";
            if (file != null && file.ContentLength > 0 && imageTypes.Contains(Path.GetExtension(file.FileName).ToLower()))
            {
                // A 32-digit GUID prefix keeps two uploads with the same name from overwriting
                // each other, and GetFileName drops any folder path the browser sent along with
                // the name.
                string fname = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(file.FileName);
                sendName = fname;
                string targetfile = Path.Combine(Server.MapPath(destFolder), fname);
                file.SaveAs(targetfile);

            }

     
            HttpPostedFileBase photo1 = Request.Files["photo1"];
            if (photo1 != null && photo1.ContentLength > 0 && imageTypes.Contains(Path.GetExtension(photo1.FileName).ToLower()))
            {
                string fname = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(photo1.FileName);
                sendName1 = fname;
                string targetfile = Path.Combine(Server.MapPath(destFolder), fname);
                photo1.SaveAs(targetfile);

            }


            HttpPostedFileBase photo2 = Request.Files["photo2"];
            if (photo2 != null && photo2.ContentLength > 0 && imageTypes.Contains(Path.GetExtension(photo2.FileName).ToLower()))
            {
                string fname = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(photo2.FileName);
                sendName2 = fname;
                string targetfile = Path.Combine(Server.MapPath(destFolder), fname);
                photo2.SaveAs(targetfile);

            }


            HttpPostedFileBase photo3 = Request.Files["photo3"];
            if (photo3 != null && photo3.ContentLength > 0 && imageTypes.Contains(Path.GetExtension(photo3.FileName).ToLower()))
            {
                string fname = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(photo3.FileName);
                sendName3 = fname;
                string targetfile = Path.Combine(Server.MapPath(destFolder), fname);
                photo3.SaveAs(targetfile);

            }



            // Opens a separate SQLite connection built from the context's connection string, so
            // that string must be one SQLiteConnection accepts.
            string connectionString = ed.Database.Connection.ConnectionString;
            SQLiteConnection connection = new SQLiteConnection(connectionString);
            // Parameters carry the file names and model into the query rather than being joined
            // into its text.
            string query = "insert into Photo(FileName, F1, F2, F3, ModelName) Values(@FileName, @F1, @F2, @F3, @ModelName)";
            SQLiteCommand command = new SQLiteCommand(query, connection);
            command.Parameters.AddWithValue("@FileName", sendName ?? "");
            command.Parameters.AddWithValue("@F1", sendName1 ?? "");
            command.Parameters.AddWithValue("@F2", sendName2 ?? "");
            command.Parameters.AddWithValue("@F3", sendName3 ?? "");
            command.Parameters.AddWithValue("@ModelName", item.Model ?? "");
            connection.Open();
            command.ExecuteNonQuery();
            connection.Close();

            // Runs only after the photo insert has succeeded, so an exception there leaves the
            // item unsaved.
            repo.save(item);
           
            return RedirectToAction("StockForm");
            
        }
    }
}

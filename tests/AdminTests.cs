/*
 * Drives the admin pages of a running site over HTTP, checking links, vendor and stock entry,
 * listings by type and company, edits, removal and messages. Data is named with Site.Unique, so
 * rows left by earlier runs cannot satisfy a check, and ids are scraped from listing links with
 * Site.IdOf before later requests use them.
 */
using Xunit;

namespace Jalvitec.Tests
{
    public class AdminTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own visitor and cookie
        /// session.
        /// </summary>
        readonly Site site = new Site();

        [Fact]
        public void PagesLinkTheAdminJobs()
        {
            // Both admin landing pages must link all six admin jobs; the stock page then links its
            // four stocking jobs.
            foreach (string page in new[] { "Admin/Index", "Admin/Admin" })
            {
                string body = site.Get(page);
                foreach (string action in new[] { "Stock", "Types", "Message", "AddVendor", "StockForm", "GetFood" })
                {
                    Assert.Contains("href=\"/Admin/" + action + "\"", body);
                }
            }
            string stock = site.Get("Admin/Stock");
            foreach (string action in new[] { "StockForm", "AddVendor", "Types", "GetFood" })
            {
                Assert.Contains("href=\"/Admin/" + action + "\"", stock);
            }
        }

        [Fact]
        public void AddedVendorIsOfferedInTheStockForm()
        {
            string company = Site.Unique("Vendor");
            // Storing a vendor answers with the Stock page, and the new name then appears as an
            // option value in the stock form.
            Assert.Contains("<h2>Stock</h2>", site.Post("Admin/StoreVendor", "Company", company));
            Assert.Contains("<option value=\"" + company + "\">", site.Get("Admin/StockForm"));
        }

        [Fact]
        public void StockedItemIsListedWithItsPhoto()
        {
            // One item has a photo, one reuses the same photo file name, and one uploads a text
            // file.
            string name = Site.Unique("Fridge"), sameFileName = Site.Unique("Freezer"), notImage = Site.Unique("Cooler");
            string photo = Site.Unique("fridge") + ".jpg";
            Assert.Contains("<h2>Add stock</h2>", site.AddItem(name, Site.Unique("M"), 900, "Dawlance", "Food", photo));
            site.AddItem(sameFileName, Site.Unique("M"), 900, "Dawlance", "Food", photo);
            site.AddItem(notImage, Site.Unique("M"), 900, "Dawlance", "Food", "notes.txt");
            Assert.Contains("<td>" + name + "</td>", site.Get("Admin/GetFood"));
            string list = site.Get("Admin/GetFoodDawlance");
            // Each photo URL scraped from its row must return the body AddItem uploaded, the
            // item's name, so equal file names stay apart.
            Assert.Equal(name, site.Get(Site.PhotoOf(list, name)));
            Assert.Equal(sameFileName, site.Get(Site.PhotoOf(list, sameFileName)));
            // The text upload shows no image in its row.
            Assert.Null(Site.PhotoOf(list, notImage));
        }

        [Fact]
        public void TypeListsShowOnlyTheirTypeAndCompany()
        {
            // Types links the fabric company page, which links the fabric list for Pel.
            Assert.Contains("href=\"/Admin/CompanyNameFabric\"", site.Get("Admin/Types"));
            Assert.Contains("href=\"/Admin/GetFabricPel\"", site.Get("Admin/CompanyNameFabric"));
            // Only the first item fits both filters; the others differ in type or in company.
            string wanted = Site.Unique("Shirt"), otherType = Site.Unique("Oven"), otherCompany = Site.Unique("Scarf");
            site.AddItem(wanted, Site.Unique("M"), 10, "Pel", "Fabric");
            site.AddItem(otherType, Site.Unique("M"), 10, "Pel", "Home");
            site.AddItem(otherCompany, Site.Unique("M"), 10, "Haier", "Fabric");
            string list = site.Get("Admin/GetFabricPel");
            Assert.Contains(wanted, list);
            Assert.DoesNotContain(otherType, list);
            Assert.DoesNotContain(otherCompany, list);
        }

        [Fact]
        public void EditsChangeQuantityNameAndPrice()
        {
            string name = Site.Unique("Lamp"), model = Site.Unique("M"), renamed = Site.Unique("Lantern");
            site.AddItem(name, model, 70, "Haier", "Home");
            // The id comes from the RemoveItem link that follows the item's name on Admin/GetFood.
            string id = site.IdOf("Admin/GetFood", name, "RemoveItem");
            Assert.Contains("value=\"" + model + "\"", site.Get("Admin/EditQuantity/" + id));
            Assert.Contains("The item was updated", site.Post("Admin/ChangeQuantity", "Model", model, "Quantity", "42"));
            // A non-numeric price returns the price edit form instead of updating.
            Assert.Contains("Edit price of", site.Post("Admin/ChangePrice", "Model", model, "Price", "seventy"));
            Assert.Contains("The item was updated", site.Post("Admin/ChangePrice", "Model", model, "Price", "75"));
            Assert.Contains("The item was updated", site.Post("Admin/ChangeName", "Model", model, "Name", renamed));
            // Cells run name, model, price, quantity, so all three edits must have reached the
            // same model.
            Assert.Contains("<td>" + renamed + "</td><td>" + model + "</td><td>75</td><td>42</td>", site.Get("Admin/GetHomeHaier"));
        }

        [Fact]
        public void UnknownIdOrModelEndsAtNotFound()
        {
            // Id 0 and a fresh random model match no item.
            Assert.Contains("<h2>Not found</h2>", site.Get("Admin/EditQuantity/0"));
            Assert.Contains("<h2>Not found</h2>", site.Get("Admin/RemoveItem/0"));
            Assert.Contains("<h2>Not found</h2>", site.Post("Admin/ChangePrice", "Model", Site.Unique("Nothing"), "Price", "1"));
        }

        [Fact]
        public void RemovingEndsAtNoModelWithoutPhotoRowAndSuccessfulDelWithOne()
        {
            string withRow = Site.Unique("Kettle"), withoutRow = Site.Unique("Toaster");
            site.AddItem(withRow, Site.Unique("M"), 20, "Pel", "Home");
            // An item stocked without a model gets a Photo row under the empty model name, not its own.
            site.AddItem(withoutRow, "", 20, "Pel", "Home");
            Assert.Contains("it had no photos", site.Get("Admin/RemoveItem/" + site.IdOf("Admin/GetFood", withoutRow, "RemoveItem")));
            Assert.Contains("The item and its photos were removed", site.Get("Admin/RemoveItem/" + site.IdOf("Admin/GetFood", withRow, "RemoveItem")));
            string list = site.Get("Admin/GetHomePel");
            Assert.DoesNotContain(withRow, list);
            Assert.DoesNotContain(withoutRow, list);
        }

        [Fact]
        public void MessagesAreListed()
        {
            string text = Site.Unique("Hello");
            // A separate visitor that never signed in posts it, so the typed email is stored.
            new Site().Post("Home/StoreMessage", "Email", "admin-test@example.com", "Text", text);
            Assert.Contains("<td>admin-test@example.com</td><td>" + text + "</td>", site.Get("Admin/Message"));
        }
    }
}

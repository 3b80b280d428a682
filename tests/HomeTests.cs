/*
 * Exercises the shop's visitor pages over HTTP: layout links, browsing by type and company, price
 * and name searches, the photo slider, messages and the session cart. Items and vendors are
 * created through the admin pages with unique names. Account/Login stores the posted email in the
 * session, so cart and message checks depend on the order of calls on one Site and its cookie.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Jalvitec.Tests
{
    public class HomeTests
    {
        readonly Site site = new Site();

        [Fact]
        public void PagesShowTheLayoutAndLinkTheThreeTypes()
        {
            string index = site.Get("Home/Index");
            Assert.Contains("<title>Jalvitec Electronics</title>", index);
            // The index links each of the three item types, with the type name as link text.
            Assert.Contains("href=\"/Home/CompanyName\">Food", index);
            Assert.Contains("href=\"/Home/CompanyNameFabric\">Fabric", index);
            Assert.Contains("href=\"/Home/CompanyNameHome\">Home", index);
            Assert.Contains("<p>Jalvitec Electronics</p>", site.Get("Home/About"));
            Assert.Contains("<p>Jalvitec Electronics</p>", site.Get("Home/Contact"));
            Assert.Contains("No item was found", site.Get("Home/NoItem"));
        }

        [Fact]
        public void BrowsingByTypeAndCompanyShowsOnlyThoseItems()
        {
            string company = Site.Unique("Vendor");
            site.Post("Admin/StoreVendor", "Company", company);
            Assert.Contains("<li>" + company + "</li>", site.Get("Home/CompanyName"));
            // The Fabric company page links the Pel list under the GetCloth action.
            Assert.Contains("href=\"/Home/GetClothPel\"", site.Get("Home/CompanyNameFabric"));
            string wanted = Site.Unique("Shirt"), otherType = Site.Unique("Rice"), otherCompany = Site.Unique("Coat");
            site.AddItem(wanted, Site.Unique("M"), 10, "Pel", "Fabric", Site.Unique("shirt") + ".jpg");
            site.AddItem(otherType, Site.Unique("M"), 10, "Pel", "Food");
            site.AddItem(otherCompany, Site.Unique("M"), 10, "Dawlance", "Fabric");
            // Only the Fabric item from Pel may appear; AllItems lists every company, while
            // inp=Pel narrows it.
            string list = site.Get("Home/GetClothPel");
            Assert.Contains(wanted, list);
            Assert.DoesNotContain(otherType, list);
            Assert.DoesNotContain(otherCompany, list);
            Assert.Contains(otherCompany, site.Get("Home/AllItems"));
            Assert.DoesNotContain(otherCompany, site.Get("Home/AllItems?inp=Pel"));
        }

        [Fact]
        public void PriceSearchIncludesBothBounds()
        {
            // Prices step around the bounds: searching 31001 to 31003 must keep both ends and drop
            // 31000 and 31004.
            string below = Site.Unique("Below"), low = Site.Unique("Low"), high = Site.Unique("High"), above = Site.Unique("Above");
            site.AddItem(below, Site.Unique("M"), 31000, "Pel", "Home");
            site.AddItem(low, Site.Unique("M"), 31001, "Pel", "Home");
            site.AddItem(high, Site.Unique("M"), 31003, "Pel", "Home");
            site.AddItem(above, Site.Unique("M"), 31004, "Pel", "Home");
            string found = site.Post("Home/SearchPrice", "inp1", "31001", "inp2", "31003");
            Assert.Contains(low, found);
            Assert.Contains(high, found);
            Assert.DoesNotContain(below, found);
            Assert.DoesNotContain(above, found);
            // An empty lower bound gives the no-item page.
            Assert.Contains("No item was found", site.Post("Home/SearchPrice", "inp1", "", "inp2", "31003"));
        }

        [Fact]
        public void NameSearchesMatchPartOfTheNameAndTheWholeCompany()
        {
            string part = Site.Unique("Kettle"), company = Site.Unique("Vendor");
            // The searched part sits after "Steel ", so only a substring match can find this name.
            string name = "Steel " + part;
            site.Post("Admin/StoreVendor", "Company", company);
            site.AddItem(name, Site.Unique("M"), 15, company, "Home");
            site.AddItem(part + " Pel", Site.Unique("M"), 15, "Pel", "Home");
            // Each vendor links to its own search page, which carries the name in a field named
            // Comp.
            Assert.Contains("href=\"/Home/SearchByNameCompany?inp=" + company + "\"", site.Get("Home/SearchByCompany"));
            Assert.Contains("name=\"Comp\" value=\"" + company + "\"", site.Get("Home/SearchByNameCompany?inp=" + company));
            // SearchForCompany matches part of the name across all companies; an unknown term
            // gives no rows.
            Assert.Contains(name, site.Post("Home/SearchForCompany", "Input", part));
            Assert.DoesNotContain("<td>", site.Post("Home/SearchForCompany", "Input", Site.Unique("None")));
            // Adding the company drops the Pel item, and a company missing its first letter finds
            // nothing, so the company must match whole.
            string found = site.Post("Home/SearchForAll", "Input", part, "Comp", company);
            Assert.Contains(name, found);
            Assert.DoesNotContain(part + " Pel", found);
            Assert.DoesNotContain(name, site.Post("Home/SearchForAll", "Input", part, "Comp", company.Substring(1)));
        }

        [Fact]
        public void SliderShowsEveryPhotoOfTheModel()
        {
            string model = Site.Unique("M"), photo = Site.Unique("p") + ".jpg";
            site.AddItem(Site.Unique("Radio"), model, 30, "Pel", "Home", photo);
            string slider = site.Get("Home/Slider?inp=" + model);
            // One uploaded photo gives exactly one img tag, its source ending in an underscore and
            // the file name.
            Assert.Contains("_" + photo + "\"", slider);
            Assert.Single(Regex.Matches(slider, "<img "));
        }

        [Fact]
        public void MessageTakesTheSessionEmailWhenSignedIn()
        {
            string anonymous = Site.Unique("Anonymous"), signedIn = Site.Unique("SignedIn");
            // Before sign-in the typed email is stored; after Account/Login the session email
            // replaces it.
            Assert.Contains("Your message was sent", site.Post("Home/StoreMessage", "Email", "guest@example.com", "Text", anonymous));
            site.Post("Account/Login", "Email", "member@example.com");
            site.Post("Home/StoreMessage", "Email", "typed@example.com", "Text", signedIn);
            string messages = site.Get("Admin/Message");
            Assert.Contains("<td>guest@example.com</td><td>" + anonymous + "</td>", messages);
            Assert.Contains("<td>member@example.com</td><td>" + signedIn + "</td>", messages);
        }

        [Fact]
        public void CartAddsRemovesAndChecksOut()
        {
            string kept = Site.Unique("Fan"), removed = Site.Unique("Iron");
            site.AddItem(kept, Site.Unique("M"), 40, "Haier", "Home");
            site.AddItem(removed, Site.Unique("M"), 45, "Haier", "Home");
            string keptId = site.IdOf("Home/AllItems", kept, "AddCart");
            // Without a session email, adding ends at Login and checkout lists no rows.
            Assert.Contains("<h2>Login</h2>", site.Get("Home/AddCart/" + keptId));
            Assert.DoesNotContain("<td>", site.Get("Home/CheckOut"));
            // Login redirects to Home/Index, whose body carries "Shop by type".
            Assert.Contains("Shop by type", site.Post("Account/Login", "Email", Site.Unique("buyer") + "@example.com"));
            Assert.Contains("href=\"/Home/ViewCart\"", site.Get("Home/AddCart/" + keptId));
            site.Get("Home/AddCart/" + site.IdOf("Home/AllItems", removed, "AddCart"));
            Assert.Contains("<h2>Not found</h2>", site.Get("Home/AddCart/0"));
            // A fresh visitor with no session cannot remove this row; only its owner can.
            string row = site.IdOf("Home/ViewCart", removed, "RemoveItem");
            Assert.Contains("<h2>Not found</h2>", new Site().Get("Home/RemoveItem/" + row));
            Assert.Contains(removed, site.Get("Home/ViewCart"));
            Assert.Contains("removed from your cart", site.Get("Home/RemoveItem/" + row));
            // Checkout lists only the kept item, and the cart is empty afterwards.
            string bought = site.Get("Home/CheckOut");
            Assert.Contains(kept, bought);
            Assert.DoesNotContain(removed, bought);
            Assert.DoesNotContain("<td>", site.Get("Home/ViewCart"));
        }

        [Fact]
        public void LogoutHidesThePersonsCart()
        {
            string name = Site.Unique("Heater");
            site.AddItem(name, Site.Unique("M"), 60, "Dawlance", "Home");
            site.Post("Account/Login", "Email", Site.Unique("leaver") + "@example.com");
            site.Get("Home/AddCart/" + site.IdOf("Home/AllItems", name, "AddCart"));
            Assert.Contains(name, site.Get("Home/ViewCart"));
            // Logout ends at Login and ends the session, so this visitor's cart view no longer
            // shows the item.
            Assert.Contains("<h2>Login</h2>", site.Get("Home/Logout"));
            Assert.DoesNotContain(name, site.Get("Home/ViewCart"));
        }
    }
}

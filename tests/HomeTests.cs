using Xunit;

namespace Jalvitec.Tests
{
    public class HomeTests
    {
        [Fact]
        public void PagesShowTheLayoutAndLinkTheThreeTypes()
        {
            var site = new Site();
            string index = site.Get("Home/Index");
            Assert.Contains("<title>Jalvitec Electronics</title>", index);
            Assert.Contains("href=\"/Home/CompanyName\">Food", index);
            Assert.Contains("href=\"/Home/CompanyNameFabric\">Fabric", index);
            Assert.Contains("href=\"/Home/CompanyNameHome\">Home", index);
            Assert.Contains("<p>Jalvitec Electronics</p>", site.Get("Home/About"));
            Assert.Contains("<p>Jalvitec Electronics</p>", site.Get("Home/Contact"));
        }
    }
}

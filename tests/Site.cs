using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Jalvitec.Tests
{
    /// <summary>
    /// One visitor of the running site (test.sh starts it), with its own session cookie.
    /// </summary>
    public class Site
    {
        readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8081/")
        };

        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public string Get(string path)
        {
            return Read(http.GetAsync(path).Result);
        }

        public string Post(string path, params string[] nameValues)
        {
            var fields = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                fields.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
            }
            return Read(http.PostAsync(path, new FormUrlEncodedContent(fields)).Result);
        }

        /// <summary>The first id in a link to this action next to the item named in that page's rows.</summary>
        public string IdOf(string page, string name, string action)
        {
            var match = Regex.Match(Get(page), "<td>" + name + "</td>.*?" + action + "/(\\d+)", RegexOptions.Singleline);
            Assert.True(match.Success, name + " is not in " + page);
            return match.Groups[1].Value;
        }

        /// <summary>The path of the photo shown in the row of the item named, or null when that row has none.</summary>
        public static string PhotoOf(string page, string name)
        {
            var match = Regex.Match(page, "<td>" + name + "</td>((?!</tr>).)*?src=\"/(Images/[^\"]+)\"", RegexOptions.Singleline);
            return match.Success ? match.Groups[2].Value : null;
        }

        /// <summary>Stocks an item through Admin/ValidateStock, with one photo file (holding the name) when photo is given.</summary>
        public string AddItem(string name, string model, int price, string company, string type, string photo = null)
        {
            var form = new MultipartFormDataContent();
            form.Add(new StringContent(name), "Name");
            form.Add(new StringContent(model), "Model");
            form.Add(new StringContent(price.ToString()), "Price");
            form.Add(new StringContent("5"), "Quantity");
            form.Add(new StringContent(company), "Company");
            form.Add(new StringContent(type), "Type");
            if (photo != null)
            {
                form.Add(new StringContent(name), "photo", photo);
            }
            return Read(http.PostAsync("Admin/ValidateStock", form).Result);
        }

        static string Read(HttpResponseMessage response)
        {
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, body);
            return body;
        }
    }
}

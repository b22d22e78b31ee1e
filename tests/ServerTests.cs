/*
 * Integration tests that drive the running server over HTTP at BACKEND_URL, falling back to a
 * local address. Each test builds its own client with a fresh cookie jar, so sessions never leak
 * between tests. Redirects are not followed, so a 302 can be checked by its Location. Logging on
 * posts the userName and passWord form fields. LoggedOn uses the user name as the password and
 * requires a redirect to MainFrame before handing the client on.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Telnolor.Library.Tests
{
    /// <summary>
    /// The jobs, through the server that test.sh starts (BACKEND_URL).
    /// </summary>
    public class ServerTests
    {
        /// <summary>
        /// The text the logon page shows after a failed attempt. A fresh logon page must not
        /// contain it.
        /// </summary>
        private const string Error = "用户名或密码错误";

        private static HttpClient Client()
        {
            // Because AllowAutoRedirect is false, responses arrive as sent. The per-client
            // CookieContainer carries the session cookie from the logon post to later requests on
            // the same client.
            HttpClientHandler handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() };
            return new HttpClient(handler) { BaseAddress = new Uri(Environment.GetEnvironmentVariable("BACKEND_URL") ?? "http://127.0.0.1:8080") };
        }

        private static Task<HttpResponseMessage> Post(HttpClient client, string userName, string passWord)
        {
            var form = new Dictionary<string, string> { { "userName", userName }, { "passWord", passWord } };
            return client.PostAsync("/Platform/Home/Logon", new FormUrlEncodedContent(form));
        }

        private static async Task<HttpClient> LoggedOn(string userName)
        {
            HttpClient client = Client();
            // For the accounts these tests use, the password equals the user name; a successful
            // post answers with a redirect to the main frame.
            Assert.Equal("/Platform/Home/MainFrame", (await Post(client, userName, userName)).Headers.Location.ToString());
            return client;
        }

        /// <summary>
        /// The page's text where it answers 200, or the address a 302 sends to.
        /// </summary>
        private static async Task<string> Get(HttpClient client, string path)
        {
            HttpResponseMessage res = await client.GetAsync(path);
            // A 302 yields its target address. Any status other than 302 or 200 fails the assert
            // below.
            if (res.StatusCode == HttpStatusCode.Found)
            {
                return res.Headers.Location.ToString();
            }
            Assert.Equal(HttpStatusCode.OK, res.StatusCode);
            return await res.Content.ReadAsStringAsync();
        }

        [Fact]
        public async Task LogonPageShowsTheForm()
        {
            string page = await Get(Client(), "/Platform");
            Assert.Contains("action=\"/Platform/Home/Logon\"", page);
            Assert.Contains("name=\"userName\"", page);
            Assert.Contains("name=\"passWord\"", page);
            Assert.DoesNotContain(Error, page);
        }

        [Theory]
        [InlineData("wrong")]
        [InlineData("")]
        public async Task WrongOrEmptyPasswordRendersLogonWithTheError(string passWord)
        {
            // A failed or empty password does not redirect: the server answers 200 with the logon
            // form re-rendered, including the error text.
            HttpResponseMessage res = await Post(Client(), "admin", passWord);
            Assert.Equal(HttpStatusCode.OK, res.StatusCode);
            string page = await res.Content.ReadAsStringAsync();
            Assert.Contains(Error, page);
            Assert.Contains("name=\"passWord\"", page);
        }

        [Fact]
        public async Task LogOnShowsTheMembersMenuInTheMainFrame()
        {
            string page = await Get(await LoggedOn("admin"), "/Platform/Home/MainFrame");
            Assert.Contains("admin (Administrator)", page);
            Assert.Contains("System", page);
            // Menu links take the form /Area/Controller/Action/PKey and open in the "main" frame.
            // The admin menu spans both the Platform and App1 areas.
            Assert.Contains("<a href=\"/Platform/User/List/2\" target=\"main\">Users</a>", page);
            Assert.Contains("<a href=\"/App1/Home/Index/3\" target=\"main\">App1 home</a>", page);
            Assert.Contains("href=\"/Platform/Home/Logoff\"", page);
            Assert.Contains("src=\"/Platform/Home/Welcome\"", page);
        }

        [Fact]
        public async Task MenuHoldsOnlyWhatTheRoleHolds()
        {
            HttpClient client = await LoggedOn("guest");
            string page = await Get(client, "/Platform/Home/MainFrame");
            Assert.Contains("guest (Guest)", page);
            Assert.Contains("App1 home", page);
            // The guest's role lacks the Users page: it is missing from the menu, and requesting
            // it directly still gets 403 Forbidden.
            Assert.DoesNotContain("Users", page);
            Assert.Equal(HttpStatusCode.Forbidden, (await client.GetAsync("/Platform/User/List/2")).StatusCode);
        }

        [Fact]
        public async Task WelcomeRendersWhenLoggedOn()
        {
            Assert.Contains("Welcome.", await Get(await LoggedOn("admin"), "/Platform/Home/Welcome"));
        }

        [Fact]
        public async Task GuardSendsAClientThatHasNotLoggedOnToOvertime()
        {
            HttpClient client = Client();
            // A client that has not logged on is redirected to Overtime from every guarded page.
            // Overtime itself renders, and its logon link targets _top so it escapes the frameset.
            Assert.Equal("/Platform/Home/Overtime", await Get(client, "/Platform/Home/MainFrame"));
            Assert.Equal("/Platform/Home/Overtime", await Get(client, "/Platform/Home/Welcome"));
            Assert.Equal("/Platform/Home/Overtime", await Get(client, "/Platform/User/List/2"));
            string page = await Get(client, "/Platform/Home/Overtime");
            Assert.Contains("expired", page);
            Assert.Contains("<a href=\"/Platform/Home/Logon\" target=\"_top\">", page);
        }

        [Fact]
        public async Task LogoffClearsTheMember()
        {
            HttpClient client = await LoggedOn("admin");
            // Logoff redirects to the logon page and clears the session, so the same client's next
            // MainFrame request is sent to Overtime.
            Assert.Equal("/Platform/Home/Logon", await Get(client, "/Platform/Home/Logoff"));
            Assert.Equal("/Platform/Home/Overtime", await Get(client, "/Platform/Home/MainFrame"));
        }

        [Fact]
        public async Task App1HomeRendersItsView()
        {
            // A fresh client reaches App1's home page without logging on.
            Assert.Contains("App1 home.", await Get(Client(), "/App1/Home"));
        }

        [Fact]
        public async Task UsersListDrawsTheGridFromModConfig()
        {
            string page = await Get(await LoggedOn("admin"), "/Platform/User/List/2");
            // The heading joins the page's block and name. The columns, rows, "View" links (one
            // alert per user key) and page count all come from the grid that Mod.config sets up
            // for the List action.
            Assert.Contains("<h2>System / Users</h2>", page);
            Assert.Contains("<th>UserName</th>", page);
            Assert.Contains("<td>guest</td>", page);
            Assert.Contains("<td>Administrator</td>", page);
            Assert.Contains("<a href=\"javaScript:alert('1');\">View</a>", page);
            Assert.Contains("<a href=\"javaScript:alert('2');\">View</a>", page);
            Assert.Contains("Page 1 of 1", page);
        }
    }
}

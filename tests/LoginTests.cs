using System.Net;

namespace Allarel.Tests;

public class LoginTests
{
    [Fact]
    public async Task P2_admin_logs_in_loads_menu_and_logs_out()
    {
        // LogIn returns a client that carries the signed-in session, so every later call on c runs
        // as the admin.
        var c = await Site.LogIn("admin@allarel.local", "admin123");
        Assert.Equal("1", (await c.Post("/Home/GetAdminUserId").Json()).GetString());

        // Asking for the Admin menu must list admin pages only; a store page in it would mean the
        // two menu types are mixed.
        var menu = await c.Post("/Home/GetMenu", ("type", "Admin")).Json();
        var urls = menu.GetProperty("ListUserRights").EnumerateArray().Select(m => m.GetProperty("URL").GetString()).ToList();
        Assert.Contains("/AdminArea/Index", urls);
        Assert.DoesNotContain("/Store/Index", urls);

        // Logout must redirect to the login page and end the session. The same admin-id call that
        // returned "1" above then returns an empty string.
        var r = await c.GetAsync("/Home/logout");
        Assert.Equal("/Home/Login", r.Headers.Location.OriginalString);
        Assert.Equal("", (await c.Post("/Home/GetAdminUserId").Json()).GetString());
    }

    [Fact]
    public async Task Admin_login_redirects_to_the_admin_area()
    {
        // The admin's landing page is read from the Location header of the login response itself.
        var r = await Site.Client().Post("/Home/Login", ("UserName", "admin@allarel.local"), ("Password", "admin123"));
        Assert.Equal("/AdminArea", r.Headers.Location.OriginalString);
    }

    [Fact]
    public async Task Wrong_password_stays_on_the_login_page_with_the_error()
    {
        var r = await Site.Client().Post("/Home/Login", ("UserName", "admin@allarel.local"), ("Password", "wrong"));
        Assert.Equal(HttpStatusCode.OK, r.StatusCode);
        var page = await r.Content.ReadAsStringAsync();
        // Assert.Single checks that the error text is rendered exactly once on the page.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(page, "The user name or password provided is incorrect."));
    }

    [Fact]
    public async Task Store_user_goes_to_the_store_dashboard_and_sees_store_menus_by_rights()
    {
        // Each test uses its own store number so the rows it creates and its menu grants do not
        // overlap with other tests.
        var user = Site.StoreUser("STOREUSER", 900001);
        var c = Site.Client();
        var r = await c.Post("/Home/Login", ("UserName", user.email), ("Password", user.password));
        Assert.Equal("/StoreDashboard/StoreDashBoard", r.Headers.Location.OriginalString);

        // A store user sees only the store menus granted to him.
        var menu = await c.Post("/Home/GetMenu", ("type", "Store")).Json();
        Assert.Empty(menu.GetProperty("ListUserRights").EnumerateArray());
        // user_rights.UserId holds a comma-separated list of user ids. Appending this user's id to
        // the OrderHistory row grants him that one menu and nothing else.
        Site.Exec("update user_rights set UserId=concat(UserId, ',', @u) where URL='/Store/OrderHistory'", ("@u", user.id.ToString()));
        menu = await c.Post("/Home/GetMenu", ("type", "Store")).Json();
        Assert.Equal(new[] { "/Store/OrderHistory" }, menu.GetProperty("ListUserRights").EnumerateArray().Select(m => m.GetProperty("URL").GetString()));
    }

    [Fact]
    public async Task Store_admin_sees_doordash_menus_only_when_the_store_delivers_through_doordash()
    {
        var plain = Site.StoreUser("STOREADMIN", 900002);
        var c = await Site.LogIn(plain.email, plain.password);
        var urls = (await c.Post("/Home/GetMenu", ("type", "Store")).Json()).GetProperty("ListUserRights").EnumerateArray().Select(m => m.GetProperty("URL").GetString()).ToList();
        Assert.Contains("/Store/Index", urls);
        Assert.DoesNotContain("/Store/ReportOrderRejectedByDoordash", urls);

        var dd = Site.StoreUser("STOREADMIN", 900003);
        // This store number gets a DoorDash delivery row; the store used above has none. That row
        // is the only difference between the two menus.
        Site.Exec("insert into tbl_store_delivery_through_master (StoreID,Delivery_Through_Type_ID,Delivery_Through_Type) values (900003,2,'DOOR DASH DELIVERY')");
        c = await Site.LogIn(dd.email, dd.password);
        urls = (await c.Post("/Home/GetMenu", ("type", "Store")).Json()).GetProperty("ListUserRights").EnumerateArray().Select(m => m.GetProperty("URL").GetString()).ToList();
        Assert.Contains("/Store/ReportOrderRejectedByDoordash", urls);
    }

    [Fact]
    public async Task Forgot_password_mails_the_stored_password_or_rejects_an_unknown_email()
    {
        var user = Site.StoreUser("STOREUSER", 900004);
        var c = Site.Client();
        var page = await (await c.Post("/Home/ForgotPassword", ("AdminEmail", user.email))).Content.ReadAsStringAsync();
        Assert.Contains("Password has been sent on your registered Email.", page);
        var mail = Site.MailWith(user.email);
        Assert.NotNull(mail);
        Assert.Contains(user.password, mail);

        page = await (await c.Post("/Home/ForgotPassword", ("AdminEmail", "nobody@test.local"))).Content.ReadAsStringAsync();
        Assert.Contains("Invalid Email, Please Enter Valid Email.", page);
    }
}

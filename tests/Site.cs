using System.Net;
using System.Text.Json;
using MySqlConnector;

namespace Allarel.Tests;

// Drives the running site over HTTP; ALLAREL_URL, ALLAREL_DB and ALLAREL_MAIL_DIR point it elsewhere.
public static class Site
{
    /// <summary>
    /// The trailing slash is trimmed so Url + "/Home/Login" never yields a double slash.
    /// </summary>
    public static readonly string Url = (Environment.GetEnvironmentVariable("ALLAREL_URL") ?? "http://127.0.0.1:8080").TrimEnd('/');
    static readonly string Db = Environment.GetEnvironmentVariable("ALLAREL_DB") ?? "Server=127.0.0.1;Database=allarel;Uid=allarel;Pwd=allarel";

    // Store 1 is the store the payment test endpoint (AllarelApi.TestEPXCancel) names; it is made
    // before any test runs, so that no test's own store is given that id.
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void ReserveStoreOne()
    {
        // The module initializer runs once, before any test code. The "where not exists" guard
        // makes reruns against the same database leave the single row in place.
        try { Exec("insert into tbl_storemaster (StoreID,StoreName,Status,Latitude,Longititude) select 1,'EPX test store',1,39.8,-89.64 where not exists (select 1 from tbl_storemaster where StoreID=1)"); }
        catch (MySqlException) { } // no database yet: the tests themselves will say so
    }

    public static string MailDir => Environment.GetEnvironmentVariable("ALLAREL_MAIL_DIR")
        ?? Path.Combine(RepoRoot(), "src", "App_Data", "Mail");

    /// <summary>
    /// Walks up from the build output to the first folder holding src/Views; with none found, falls
    /// back to the current directory.
    /// </summary>
    static string RepoRoot()
    {
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (d != null && !Directory.Exists(Path.Combine(d.FullName, "src", "Views"))) d = d.Parent;
        return d?.FullName ?? ".";
    }

    // Panel pages are opened from the site's own pages, so requests carry its Referer.
    public static HttpClient Client()
    {
        // Redirects are not followed, so tests can assert the 302 and its Location. The cookie
        // container carries the login session between requests.
        var c = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = new Uri(Url), Timeout = TimeSpan.FromSeconds(120) };
        c.DefaultRequestHeaders.Referrer = new Uri(Url + "/Home/Login");
        return c;
    }

    public static Task<HttpResponseMessage> PostJson(this HttpClient c, string path, object body) =>
        c.PostAsync(path, new StringContent(JsonSerializer.Serialize(body), System.Text.Encoding.UTF8, "application/json"));

    public static Task<HttpResponseMessage> Post(this HttpClient c, string path, params (string, string)[] form) =>
        c.PostAsync(path, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))));

    /// <summary>
    /// Parses the whole body as JSON, so a non-JSON answer such as an HTML error page throws here.
    /// </summary>
    public static async Task<JsonElement> Json(this Task<HttpResponseMessage> r) =>
        JsonDocument.Parse(await (await r).Content.ReadAsStringAsync()).RootElement;

    public static async Task<HttpClient> LogIn(string email, string password)
    {
        var c = Client();
        var r = await c.Post("/Home/Login", ("UserName", email), ("Password", password));
        // A good login answers with a redirect, and the session cookie stays in this client's
        // container.
        Assert.Equal(HttpStatusCode.Redirect, r.StatusCode);
        return c;
    }

    public static long Exec(string sql, params (string, object)[] args)
    {
        using var con = new MySqlConnection(Db);
        con.Open();
        using var cmd = new MySqlCommand(sql, con);
        foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v);
        cmd.ExecuteNonQuery();
        // This is the auto-increment id of the inserted row, which tests use as that row's key.
        return cmd.LastInsertedId;
    }

    public static object Scalar(string sql, params (string, object)[] args)
    {
        using var con = new MySqlConnection(Db);
        con.Open();
        using var cmd = new MySqlCommand(sql, con);
        foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v);
        // ExecuteScalar gives null when no row comes back and DBNull when the value itself is
        // null.
        return cmd.ExecuteScalar();
    }

    /// <summary>
    /// Eight hex digits of a new GUID, so "Visitor" becomes "Visitor" plus 8 characters and names
    /// stay apart across runs that share one database.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    // The mail in the pickup folder that contains the given text.
    public static string MailWith(string text)
    {
        // Polls 20 times, 250 ms apart, giving mail about 5 seconds to land. Each pass rereads
        // every file and returns the first match; after the last pass it returns null.
        for (int i = 0; i < 20; i++)
        {
            if (Directory.Exists(MailDir))
                foreach (var f in Directory.GetFiles(MailDir))
                {
                    var body = File.ReadAllText(f);
                    if (body.Contains(text)) return body;
                }
            Thread.Sleep(250);
        }
        return null;
    }

    // A store panel user; the store jobs create these through the admin panel.
    public static (string email, string password, long id) StoreUser(string userType, int storeId)
    {
        // Returns the password it stored so the caller can hand it straight to LogIn.
        var email = Unique("store") + "@test.local";
        var id = Exec("insert into tbl_user_master (StoreID,UserType,FirstName,LastName,EmailID,Password,Status,IsAdmin,IsSuperAdmin,CreateDate) values (@s,@t,'Store','User',@e,'pw123',1,1,0,curdate())",
            ("@s", storeId), ("@t", userType), ("@e", email));
        return (email, "pw123", id);
    }
}

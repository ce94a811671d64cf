using System.Net;

namespace Allarel.Tests;

public class PublicPagesTests
{
    [Fact]
    public async Task P1_visitor_reads_public_pages_and_sends_support_request()
    {
        var c = Site.Client();
        // The lowercase "/home/about" checks that routes match regardless of case.
        foreach (var page in new[] { "/Home/Index", "/home/about", "/Home/Contact", "/Home/LandingPage", "/Home/Support" })
        {
            var r = await c.GetAsync(page);
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.Contains("<main>", await r.Content.ReadAsStringAsync());
        }

        // A unique name lets MailWith pick this request's mail out of every other mail in the
        // pickup folder.
        var name = Site.Unique("Visitor");
        var answer = await c.Post("/Home/SubmitSupport", ("name", name), ("email", "v@test.local"), ("address", "1 Main St"), ("phoneno", "555-0100"), ("problem", "App does not open")).Json();
        Assert.Equal("Thanks For Contacting Us", answer.GetString());
        var mail = Site.MailWith(name);
        Assert.NotNull(mail);
        Assert.Contains("App does not open", mail);
        Assert.Contains("555-0100", mail);
    }
}

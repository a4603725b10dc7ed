/// <summary>
/// Exercises the admin and user dashboards and the admin status actions against the shared site.
/// Since all test classes share one server and database, totals are counted from the live page, and
/// the status test restores recipe 4 to draft after publishing it.
/// </summary>
[Collection("site")]
public class DashboardTests
{
    [Fact]
    public async Task AdminDashboardShowsTotalsAndDraftsAndSearches()
    {
        var http = await Site.Login("admin@ngoseng.id", "admin123");
        // Users are counted as rows on the admin's register page: n rows split into n+1 pieces, so
        // subtracting one gives n, and this stays right after the register test adds a user.
        var users = (await http.GetStringAsync("/Account/Register")).Split("<tr><td>").Length - 1;
        var page = await http.GetStringAsync("/Home/AdminDashboard");
        // The recipe total is fixed at 6 because the tests only change statuses and never add
        // recipes.
        Assert.Contains($"Total user: {users} | Total resep: 6", page);
        Assert.Contains("Es Cendol", page);
        // The admin list shows drafts, so a published recipe must be missing.
        Assert.DoesNotContain("Nasi Goreng", page);
        Assert.DoesNotContain("Sayur Asem", await http.GetStringAsync("/Home/AdminDashboard?searchTerm=CENDOL"));
    }

    [Fact]
    public async Task UserDashboardShowsPublishedAndSearches()
    {
        var http = await Site.Login("budi@ngoseng.id", "budi123");
        var page = await http.GetStringAsync("/Home/PenggunaDashboard");
        Assert.Contains("Resep dipublikasikan: 2", page);
        // Each published recipe must link to its rating page by id.
        Assert.Contains("/Rating/UpRating/3\">Rendang Sapi", page);
        Assert.DoesNotContain("Sayur Asem", page);
        Assert.DoesNotContain("Rendang", await http.GetStringAsync("/Home/PenggunaDashboard?searchTerm=soto"));
        // A logged-in user without the admin role is still sent to login.
        Assert.Equal("/Account/Login", await Site.Location(http.GetAsync("/Home/AdminDashboard")));
        Assert.Equal("/Account/Login", await Site.Location(Site.Client().GetAsync("/Admin/DetailResep/1")));
    }

    [Fact]
    public async Task AdminChangesStatusAndSeesDetail()
    {
        var http = await Site.Login("admin@ngoseng.id", "admin123");
        // Publishing through ValidasiResep must make the recipe appear on the public home page.
        await Site.Post(http, "/Admin/ValidasiResep/4", "status", "published");
        Assert.Contains("Status resep berhasil diperbarui.", await http.GetStringAsync("/Home/AdminDashboard"));
        Assert.Contains("Gado-Gado", await http.GetStringAsync("/"));
        // An unknown status is refused, and the message is shown on the next dashboard load.
        await Site.Post(http, "/Admin/UpdateResepStatus/4", "status", "hapus");
        Assert.Contains("Status tidak valid.", await http.GetStringAsync("/Home/AdminDashboard"));
        // "Draft" with a capital letter is expected to work and to hide the recipe from the home
        // page again.
        await Site.Post(http, "/Admin/UpdateResepStatus/4", "status", "Draft");
        Assert.DoesNotContain("Gado-Gado", await http.GetStringAsync("/"));
        Assert.Contains("Rata-rata rating: 4.5", await http.GetStringAsync("/Admin/DetailResep/2"));
        Assert.Equal(404, (int)(await http.GetAsync("/Admin/DetailResep/999")).StatusCode);
        // Both status actions must turn away an anonymous client before changing anything.
        foreach (var url in new[] { "/Admin/ValidasiResep/5", "/Admin/UpdateResepStatus/5" })
            Assert.Equal("/Account/Login", await Site.Location(Site.Post(Site.Client(), url, "status", "published")));
    }
}

/// <summary>
/// Checks that the public home page shows only published recipes in a set order, while the
/// catalogue lists drafts as well.
/// </summary>
[Collection("site")]
public class HomeTests
{
    [Fact]
    public async Task IndexShowsPublishedNewestFirstAndKatalogShowsAll()
    {
        var http = Site.Client();
        var page = await http.GetStringAsync("/");
        // A lower bound of 0 also requires Rendang Sapi to be present; if Nasi Goreng Kampung were
        // absent, the upper bound would be -1 and the check would fail.
        Assert.InRange(page.IndexOf("Rendang Sapi"), 0, page.IndexOf("Nasi Goreng Kampung"));
        Assert.DoesNotContain("Sayur Asem", page);
        var katalog = await http.GetStringAsync("/Home/KatalogResep");
        Assert.Contains("Nasi Goreng Kampung", katalog);
        Assert.Contains("Sayur Asem", katalog);
    }
}

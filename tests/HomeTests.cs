using Xunit;

[Collection("site")]
public class HomeTests
{
    [Fact]
    public async Task IndexShowsPublishedNewestFirstAndKatalogShowsAll()
    {
        var http = Site.Client();
        foreach (var url in new[] { "/", "/Home/Index" })
        {
            var page = await http.GetStringAsync(url);
            Assert.InRange(page.IndexOf("Rendang Sapi"), 0, page.IndexOf("Nasi Goreng Kampung"));
            Assert.DoesNotContain("Sayur Asem", page);
        }
        var katalog = await http.GetStringAsync("/Home/KatalogResep");
        Assert.Contains("Nasi Goreng Kampung", katalog);
        Assert.Contains("Sayur Asem", katalog);
    }
}

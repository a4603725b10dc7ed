/// <summary>
/// Rates recipe 1 as two users, checking the JSON summary after each rating, that a repeat rating
/// replaces the earlier one, and the rating page, lookup, index and login redirect.
/// </summary>
[Collection("site")]
public class RatingTests
{
    static Task<string> Rate(HttpClient http, int rating) =>
        Site.Text(Site.Post(http, "/Rating/SubmitRating", "idResep", "1", "rating", rating.ToString()));

    [Fact]
    public async Task UsersRateARecipeAndReplaceTheirOwnRating()
    {
        var budi = await Site.Login("budi@ngoseng.id", "budi123");
        var sari = await Site.Login("sari@ngoseng.id", "sari123");
        // The first rating gives 4 over 1, and a second user's 2 gives (4+2)/2 = 3 over 2.
        Assert.Contains("\"averageRating\":4,\"totalRatings\":1", await Rate(budi, 4));
        Assert.Contains("\"averageRating\":3,\"totalRatings\":2", await Rate(sari, 2));
        // Re-rating with 5 replaces the earlier 4 instead of adding a rating: (5+2)/2 = 3.5, with
        // the total still 2.
        Assert.Contains("\"averageRating\":3.5,\"totalRatings\":2", await Rate(budi, 5));
        Assert.Contains("<span id=\"avg\">3.5</span> dari <span id=\"total\">2</span>", await budi.GetStringAsync("/Rating/UpRating/1"));
        // The lookup returns only the caller's own rating, not the average.
        Assert.Equal("{\"nilai_rating\":5}", await budi.GetStringAsync("/Rating/GetRecipeRating?idResep=1"));
        Assert.Contains("PenggunaDashboard", await budi.GetStringAsync("/Rating/Index"));
        Assert.Equal(404, (int)(await budi.GetAsync("/Rating/UpRating/999")).StatusCode);
        // StartsWith accepts anything after the login path in the redirect.
        Assert.StartsWith("/Account/Login", await Site.Location(Site.Post(Site.Client(), "/Rating/SubmitRating", "idResep", "1", "rating", "1")));
    }
}

using Xunit;

[Collection("site")]
public class AccountTests
{
    static async Task<HttpResponseMessage> Login(HttpClient http, string email, string password) =>
        await Site.Post(http, "/Account/Login", "email", email, "password", password);

    [Fact]
    public async Task LoginSendsEachRoleToItsDashboardOrGivesItsMessage()
    {
        var http = Site.Client();
        Assert.Equal("/Home/AdminDashboard", (await Login(http, "admin@ngoseng.id", "admin123")).Headers.Location?.OriginalString);
        Assert.Equal("/Home/PenggunaDashboard", (await Login(http, "budi@ngoseng.id", "budi123")).Headers.Location?.OriginalString);
        Assert.Contains("Email dan password harus diisi.", await (await Login(http, "budi@ngoseng.id", "")).Content.ReadAsStringAsync());
        Assert.Contains("Email atau password salah.", await (await Login(http, "budi@ngoseng.id", "salah")).Content.ReadAsStringAsync());
        Assert.Contains("action=\"/Account/Login\"", await http.GetStringAsync("/Home/Login"));
    }

    [Fact]
    public async Task LogoutEndsTheSession()
    {
        var http = await Site.Login("budi@ngoseng.id", "budi123");
        Assert.Equal("/Account/Login", (await http.GetAsync("/Account/Logout")).Headers.Location?.OriginalString);
        Assert.Equal("/Account/Login", (await http.GetAsync("/Home/PenggunaDashboard")).Headers.Location?.OriginalString);
    }

    [Fact]
    public async Task RegisterAddsAUserWhoLogsInAsUser()
    {
        var http = Site.Client();
        var done = await Site.Post(http, "/Account/Register", "nama", "Dewi", "email", "dewi@ngoseng.id", "password", "dewi123");
        Assert.Equal("/Account/Login", done.Headers.Location?.OriginalString);
        Assert.Contains("dewi@ngoseng.id", await http.GetStringAsync("/Account/Register"));
        Assert.Equal("/Home/PenggunaDashboard", (await Login(http, "dewi@ngoseng.id", "dewi123")).Headers.Location?.OriginalString);

        var taken = await Site.Post(http, "/Account/Register", "nama", "Lain", "email", "budi@ngoseng.id", "password", "x");
        Assert.Contains("Username atau Email sudah digunakan!", await taken.Content.ReadAsStringAsync());
        var empty = await Site.Post(http, "/Account/Register", "nama", "", "email", "eko@ngoseng.id", "password", "x");
        Assert.Contains("Nama harus diisi.", await empty.Content.ReadAsStringAsync());
    }
}

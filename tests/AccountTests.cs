/// <summary>
/// Drives the account pages over HTTP against the shared site, checking where login and logout
/// redirect, the messages shown for empty or wrong passwords, that registration adds a user who can
/// log in, and how duplicate or empty fields are rejected. Because clients never follow redirects,
/// each destination is read from the Location header.
/// </summary>
[Collection("site")]
public class AccountTests
{
    /// <summary>
    /// Every registration uses the same password, so the new account can log in with it afterwards.
    /// </summary>
    static Task<HttpResponseMessage> Register(HttpClient http, string nama, string email) =>
        Site.Post(http, "/Account/Register", "nama", nama, "email", email, "password", "dewi123");

    [Fact]
    public async Task LoginSendsEachRoleToItsDashboardOrGivesItsMessage()
    {
        var http = Site.Client();
        // One client logs in twice in a row, so a second login on a live session is expected to
        // redirect by the new account's role.
        Assert.Equal("/Home/AdminDashboard", await Site.Location(Site.Login(http, "admin@ngoseng.id", "admin123")));
        Assert.Equal("/Home/PenggunaDashboard", await Site.Location(Site.Login(http, "budi@ngoseng.id", "budi123")));
        Assert.Contains("Email dan password harus diisi.", await Site.Text(Site.Login(http, "budi@ngoseng.id", "")));
        Assert.Contains("Email atau password salah.", await Site.Text(Site.Login(http, "budi@ngoseng.id", "salah")));
        Assert.Contains("action=\"/Account/Login\"", await http.GetStringAsync("/Home/Login"));
    }

    [Fact]
    public async Task LogoutEndsTheSession()
    {
        var http = await Site.Login("budi@ngoseng.id", "budi123");
        // The dashboard that worked before logout must now redirect to login, which shows the
        // session cookie no longer authenticates.
        Assert.Equal("/Account/Login", await Site.Location(http.GetAsync("/Account/Logout")));
        Assert.Equal("/Account/Login", await Site.Location(http.GetAsync("/Home/PenggunaDashboard")));
    }

    [Fact]
    public async Task RegisterAddsAUserWhoLogsInAsUser()
    {
        var http = Site.Client();
        Assert.Equal("/Account/Login", await Site.Location(Register(http, "Dewi", "dewi@ngoseng.id")));
        // An anonymous client must not see the new email on the register page, although the admin
        // view of that page lists users.
        Assert.DoesNotContain("dewi@ngoseng.id", await http.GetStringAsync("/Account/Register"));
        Assert.Equal("/Home/PenggunaDashboard", await Site.Location(Site.Login(http, "dewi@ngoseng.id", "dewi123")));
        // A known email is rejected even when paired with a different name.
        Assert.Contains("Username atau Email sudah digunakan!", await Site.Text(Register(http, "Lain", "budi@ngoseng.id")));
        // An empty name must yield the Required message defined on pengguna.
        Assert.Contains("Nama harus diisi.", await Site.Text(Register(http, "", "eko@ngoseng.id")));
    }
}

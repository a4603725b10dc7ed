/*
 * Starts the site once for every test class in the "site" collection: it deletes the database
 * file, runs start.sh, waits until the home page responds, and kills the process tree on dispose.
 * Each client gets its own cookie container and never follows redirects, so logins stay separate
 * and redirect targets can be read from Location.
 */
using System.Diagnostics;
using System.Net;

// Menjalankan situs lewat start.sh dengan database baru dari skrip, sekali untuk semua tes
public class Site : IDisposable
{
    /// <summary>
    /// This climbs four directory levels from the test binary folder to reach the repository root.
    /// </summary>
    static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    readonly Process server;

    public Site()
    {
        File.Delete(Path.Combine(Root, "src/App_Data/cooking.db"));
        server = Process.Start(new ProcessStartInfo("bash", "-c \"./start.sh > /tmp/ngoseng-site.log 2>&1\"") { WorkingDirectory = Root });
        // A failed request or a 502 means the site is not ready yet; the loop retries once per
        // second and gives up after 300 failures, roughly five minutes.
        for (int i = 0; !Client().GetAsync("/").ContinueWith(t => t.IsCompletedSuccessfully && t.Result.StatusCode != HttpStatusCode.BadGateway).Result; i++)
        {
            if (i == 300) throw new Exception("Situs tidak berjalan, lihat /tmp/ngoseng-site.log");
            Thread.Sleep(1000);
        }
    }

    /// <summary>
    /// Passing true kills the shell's child processes as well, not just bash.
    /// </summary>
    public void Dispose() => server.Kill(true);

    public static HttpClient Client() => new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080")
    };

    /// <summary>
    /// Fields are name and value pairs, so an odd count leaves a last chunk with no value and f[1]
    /// throws, and a repeated name throws in ToDictionary.
    /// </summary>
    public static Task<HttpResponseMessage> Post(HttpClient http, string url, params string[] fields) =>
        http.PostAsync(url, new FormUrlEncodedContent(fields.Chunk(2).ToDictionary(f => f[0], f => f[1])));

    /// <summary>
    /// This returns null when the response has no Location header.
    /// </summary>
    public static async Task<string?> Location(Task<HttpResponseMessage> response) => (await response).Headers.Location?.OriginalString;

    public static async Task<string> Text(Task<HttpResponseMessage> response) => await (await response).Content.ReadAsStringAsync();

    public static Task<HttpResponseMessage> Login(HttpClient http, string email, string password) =>
        Post(http, "/Account/Login", "email", email, "password", password);

    /// <summary>
    /// The login response is ignored; the returned client simply carries whatever session cookie
    /// was set.
    /// </summary>
    public static async Task<HttpClient> Login(string email, string password)
    {
        var http = Client();
        await Login(http, email, password);
        return http;
    }
}

/// <summary>
/// The name "site" ties every test class to one shared Site instance, so state changed in one test
/// is visible to the others.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

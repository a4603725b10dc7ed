using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using ngoseng.Models;

namespace ngoseng.Controllers
{
    public class AccountController : Controller
    {
        private cookingEntities1 db = new cookingEntities1();

        // Menampilkan halaman login
        public ActionResult Login()
        {
            return View();
        }

        // Proses login
        [HttpPost]
        public ActionResult Login(string email, string password)
        {
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
            {
                ViewBag.ErrorMessage = "Email dan password harus diisi.";
                return View();
            }

            // Register refuses a second account with the same email or name, so at most one row is
            // expected here. SingleOrDefault would throw if two rows matched.
            var user = db.penggunas.SingleOrDefault(u =>
                u.email == email &&
                u.password == password);

            if (user != null)
            {
                // Simpan informasi penting di session
                Session["UserId"] = user.id_pengguna;
                Session["Email"] = user.email;
                Session["UserRole"] = user.peran;
                // The cookie is non-persistent, so it lasts only for the browser session. The
                // Authorize attribute on RatingController checks this cookie, not the session
                // keys.
                FormsAuthentication.SetAuthCookie(user.email, false);

                // Redirect ke dashboard sesuai dengan peran user
                if (user.peran == "admin")
                {
                    return RedirectToAction("AdminDashboard", "Home");
                }
                else if (user.peran == "user")
                {
                    return RedirectToAction("PenggunaDashboard", "Home");
                }

                ViewBag.ErrorMessage = "Peran pengguna tidak dikenali.";
                return View();
            }
            else
            {
                ViewBag.ErrorMessage = "Email atau password salah.";
                return View();
            }
        }

        // Logout dan redirect ke halaman login
        public ActionResult Logout()
        {
            // Both are cleared so that neither the session role checks nor Authorize still grant
            // access.
            Session.Clear(); // Membersihkan session
            FormsAuthentication.SignOut();
            return RedirectToAction("Login"); // Redirect ke halaman login
        }

        // Halaman register (untuk menampilkan daftar pengguna)
        // GET: Register
        public ActionResult Register()
        {
            // Non-admins get a null model, so the view must handle null.
            var users = Session["UserRole"]?.ToString() == "admin" ? db.penggunas.ToList() : null; // Mengambil semua data pengguna, hanya untuk admin
            return View(users); // Mengirimkan data ke view
        }

        // POST: Tambah pengguna baru
        [HttpPost]
        public ActionResult Register(pengguna model)
        {
            if (ModelState.IsValid) // Server-side validation
            {
                // Cek apakah username atau email sudah ada di database
                var existingUser = db.penggunas
                    .FirstOrDefault(u => u.nama == model.nama || u.email == model.email);

                if (existingUser != null)
                {
                    ViewBag.ErrorMessage = "Username atau Email sudah digunakan!";
                    return View(model);
                }

                // Pengguna baru selalu mendapat peran "user"
                model.peran = "user";

                // Tambahkan pengguna baru
                db.penggunas.Add(model);
                // peran was overwritten above, so a role posted by the form never reaches the
                // database.
                db.SaveChanges();
                return RedirectToAction("Login"); // Redirect ke halaman login setelah berhasil register
            }

            // An invalid model re-renders with the posted values so the form keeps its input.
            return View(model);
        }
    }
}

using System;
using System.Linq;
using System.Web.Mvc;
using ngoseng.Models;

namespace ngoseng.Controllers
{
    public class HomeController : Controller
    {
        private cookingEntities1 db = new cookingEntities1();

        // Halaman utama (Index) - hanya menampilkan resep yang sudah publish
        public ActionResult Index()
        {
            // Only published recipes are shown, newest first by tanggal_dibuat.
            var recipes = db.reseps
                .Where(r => r.status == "published")
                .OrderByDescending(r => r.tanggal_dibuat)
                .ToList();
            return View(recipes);
        }

        // Halaman katalog resep (untuk semua pengguna)
        public ActionResult KatalogResep()
        {
            // There is no status filter, so drafts are included.
            var recipes = db.reseps.ToList();
            return View(recipes);
        }

        // Halaman login
        public ActionResult Login()
        {
            return View();
        }

        // Dashboard Admin - untuk admin melihat semua resep dan validasi
        public ActionResult AdminDashboard(string searchTerm)
        {
            // Periksa apakah pengguna adalah admin
            if (Session["UserRole"] == null || Session["UserRole"].ToString() != "admin")
            {
                return RedirectToAction("Login", "Account"); // Jika bukan admin, redirect ke halaman login
            }

            // Gunakan ViewBag.Username untuk username di dashboard
            ViewBag.Username = Session["Email"]; // Menggunakan email sebagai username
            // These totals count all users and all recipes, whatever their status.
            ViewBag.TotalUser = db.penggunas.Count(); // Mengambil total user
            ViewBag.TotalResep = db.reseps.Count(); // Mengambil total resep

            // Only drafts are listed, which are the recipes awaiting validation. The search below
            // narrows this list in memory.
            var recipes = db.reseps.Where(r => r.status == "draft")
                                   .OrderByDescending(r => r.tanggal_dibuat)
                                   .ToList();

            // Proses pencarian
            if (!string.IsNullOrEmpty(searchTerm))
            {
                // Both sides are lowercased, so the match ignores case. For example, "Soto"
                // matches "soto ayam". This runs after ToList, so it happens in memory.
                searchTerm = searchTerm.ToLower();
                recipes = recipes.Where(r => r.judul.ToLower().Contains(searchTerm)).ToList();
            }

            return View(recipes); // Kirim data resep ke view
        }

        // Dashboard Pengguna (untuk pengguna melihat resep terbaru dan mengirim resep)
        public ActionResult PenggunaDashboard(string searchTerm)
        {
            // Periksa apakah pengguna adalah pengguna biasa
            if (Session["UserRole"] == null || Session["UserRole"].ToString() != "user")
            {
                return RedirectToAction("Login", "Account"); // Jika bukan pengguna, redirect ke halaman login
            }

            ViewBag.Username = Session["Email"];

            // Mengambil ID pengguna yang login
            int userId = (int)Session["UserId"];

            // Menghitung jumlah upload resep oleh pengguna
            ViewBag.TotalUpload = db.reseps.Count(r => r.id_pengguna == userId && r.status == "published");

            // Mengambil resep terbaru yang sudah dipublikasikan
            var recentRecipes = db.reseps
                .Where(r => r.status == "published")
                .OrderByDescending(r => r.tanggal_dibuat)
                .ToList();

            // The search covers every published recipe before Take(8), so it can find recipes
            // older than the newest eight.
            if (!string.IsNullOrEmpty(searchTerm))
            {
                searchTerm = searchTerm.ToLower();
                recentRecipes = recentRecipes.Where(r => r.judul.ToLower().Contains(searchTerm)).ToList();
            }

            // Because the list is ordered newest first, this keeps the eight newest matches, or
            // fewer if fewer exist.
            return View(recentRecipes.Take(8).ToList()); // Ambil 8 data terakhir, kirim ke view
        }
    }
}

/*
 * Handles admin actions on recipes: viewing one recipe with its average rating and changing a
 * recipe's status. Each action first calls IsAdminLoggedIn and sends non-admins to Account/Login.
 * The two status actions write the new status and the change time, save, and then redirect to
 * Home/AdminDashboard, leaving a success or error message in TempData. One context instance serves
 * all of a request's queries.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ngoseng.Models;

namespace ngoseng.Controllers
{
    public class AdminController : Controller
    {
        private cookingEntities1 db = new cookingEntities1();

        // Helper method untuk memeriksa apakah user adalah admin
        private bool IsAdminLoggedIn()
        {
            // Both the user id and an exact, case-sensitive "admin" role must be in the session;
            // for example, a role of "Admin" fails.
            if (Session["UserId"] != null && Session["UserRole"]?.ToString() == "admin")
            {
                return true;
            }
            return false;
        }

        [HttpPost]
        public ActionResult ValidasiResep(int id, string status)
        {
            if (!IsAdminLoggedIn())
            {
                return RedirectToAction("Login", "Account");
            }

            var resep = db.reseps.Find(id);
            if (resep == null)
            {
                TempData["ErrorMessage"] = "Resep tidak ditemukan.";
                return RedirectToAction("AdminDashboard", "Home");
            }

            try
            {
                // The status is written exactly as received, with no allowed-value list and no
                // lowercasing.
                resep.status = status;
                resep.tanggal_diubah = DateTime.Now;
                db.SaveChanges();

                TempData["SuccessMessage"] = "Status resep berhasil diperbarui.";
            }
            catch (Exception ex)
            {
                // A failed save only puts the exception message in TempData, and the method still
                // redirects to the dashboard.
                TempData["ErrorMessage"] = "Terjadi kesalahan: " + ex.Message;
            }

            return RedirectToAction("AdminDashboard", "Home");
        }

        public ActionResult DetailResep(int id)
        {
            if (!IsAdminLoggedIn())
            {
                return RedirectToAction("Login", "Account");
            }

            var resep = db.reseps.Find(id);
            if (resep == null)
            {
                return HttpNotFound();
            }
            // Casting to double? together with DefaultIfEmpty(0) gives 0 for a recipe with no
            // ratings; ratings of 4 and 5 give 4.5.
            double avg = db.rating_resep.Where(r => r.id_resep == id)
                                .Select(r => (double?)r.nilai_rating)
                                .DefaultIfEmpty(0)
                                .Average() ?? 0;
            // The average is set only on the loaded entity for the view, and no save follows here.
            resep.AverageRating = avg;
                                
            return View(resep);
        }

        [HttpPost]
        public ActionResult UpdateResepStatus(int id, string status)
        {
            if (!IsAdminLoggedIn())
            {
                return RedirectToAction("Login", "Account");
            }

            var validStatuses = new[] { "draft", "published" };
            // The check is case-insensitive, so "Published" passes and is stored as "published",
            // while "archived" is rejected before any recipe is loaded.
            if (!validStatuses.Contains(status.ToLower()))
            {
                TempData["ErrorMessage"] = "Status tidak valid.";
                return RedirectToAction("AdminDashboard", "Home");
            }

            var resep = db.reseps.Find(id);
            if (resep == null)
            {
                TempData["ErrorMessage"] = "Resep tidak ditemukan.";
                return RedirectToAction("AdminDashboard", "Home");
            }

            try
            {
                resep.status = status.ToLower();
                resep.tanggal_diubah = DateTime.Now;
                db.SaveChanges();

                TempData["SuccessMessage"] = "Status resep berhasil diperbarui.";
            }
            catch (Exception ex)
            {
                TempData["ErrorMessage"] = "Terjadi kesalahan: " + ex.Message;
            }

            return RedirectToAction("AdminDashboard", "Home");
        }
    }
}

/*
 * Serves recipe ratings. UpRating shows a recipe with its stored average and rating count.
 * SubmitRating inserts or replaces the current user's rating in one raw SQL batch, recomputes the
 * stored average, and returns the new average and count as JSON. GetRecipeRating returns the
 * current user's own rating. The user id comes from Session["UserId"], and the context is disposed
 * with the controller.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;
using ngoseng.Models;

namespace ngoseng.Controllers
{
    public class RatingController : Controller
    {
        private cookingEntities1 db = new cookingEntities1();

        // GET: Rating
        public ActionResult Index()
        {
            return View(); // Mengarahkan ke view yang akan menampilkan rating atau resep
        }

        // Menambahkan rating suka (up rating)
        public ActionResult UpRating(int id)
        {
            resep r = db.reseps.Find(id);
            if (r == null)
            {
                return HttpNotFound();
            }

            // A missing average becomes 0 for display only, since nothing is saved.
            r.rata_rata_rating = r.rata_rata_rating ?? 0; // Jika belum ada rating, set ke 0
            ViewBag.TotalRatings = db.rating_resep.Count(x => x.id_resep == id);

            return View(r); // Kirim data resep ke view
        }

        // Rate aksi (submit rating)
        [HttpPost]
        [Authorize]
        public JsonResult SubmitRating(int idResep, int rating)
        {
            try
            {
                // A missing session value converts to 0.
                int idPengguna = Convert.ToInt32(Session["UserId"]);

                // The batch runs in a fixed order: it upserts the row for this user and recipe,
                // averages every rating of the recipe into resep, and then selects that average
                // and the count. For example, ratings of 3 and 5 store 4 and return a count of 2.
                var avgAndCount = db.Database
                    .SqlQuery<RatingResult>("INSERT OR REPLACE INTO rating_resep (id_pengguna, id_resep, nilai_rating) VALUES ({0}, {1}, {2}); " +
                        "UPDATE resep SET rata_rata_rating = (SELECT AVG(nilai_rating) FROM rating_resep WHERE id_resep = {1}) WHERE id_resep = {1}; " +
                        "SELECT rata_rata_rating AS AverageRating, (SELECT COUNT(*) FROM rating_resep WHERE id_resep = {1}) AS TotalRatings FROM resep WHERE id_resep = {1}",
                        idPengguna, idResep, rating
                    ).FirstOrDefault();

                // If no recipe row exists, the result is null, reading it throws, and the catch
                // returns success false.
                return Json(new
                {
                    success = true,
                    averageRating = avgAndCount.AverageRating,
                    totalRatings = avgAndCount.TotalRatings
                });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message });
            }
        }

        [HttpGet]
        public JsonResult GetRecipeRating(int idResep)
        {
            int idPengguna = Convert.ToInt32(Session["UserId"]);
            var rating = db.rating_resep
                .Where(r => r.id_resep == idResep && r.id_pengguna == idPengguna)
                .Select(r => new { r.nilai_rating })
                .FirstOrDefault();

            // This returns null when the user has not rated the recipe yet, and otherwise an
            // object holding nilai_rating.
            return Json(rating, JsonRequestBehavior.AllowGet);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
    
    public class RatingResult
    {
        /// <summary>
        /// The property names must match the AverageRating and TotalRatings column aliases in the
        /// batch's final SELECT.
        /// </summary>
        public double AverageRating { get; set; }
        public int TotalRatings { get; set; }
    }
}

/*
 * An entity for one rating row that links a user id and a recipe id as plain integers.
 */
using System.ComponentModel.DataAnnotations;

namespace ngoseng.Models
{
    public class rating_resep
    {
        [Key]
        public int id_rating { get; set; }
        public int id_pengguna { get; set; }
        public int id_resep { get; set; }
        public int nilai_rating { get; set; }
    }
}

/*
 * An entity for one account row keyed by id_pengguna, in which nama, email and password must be
 * filled, each failing with its own message, while peran may stay empty.
 */
using System.ComponentModel.DataAnnotations;

namespace ngoseng.Models
{
    public class pengguna
    {
        [Key]
        public int id_pengguna { get; set; }
        [Required(ErrorMessage = "Nama harus diisi.")]
        public string nama { get; set; }
        [Required(ErrorMessage = "Email harus diisi.")]
        public string email { get; set; }
        [Required(ErrorMessage = "Password harus diisi.")]
        public string password { get; set; }
        public string peran { get; set; }
    }
}

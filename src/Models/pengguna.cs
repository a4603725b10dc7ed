using System.ComponentModel.DataAnnotations;

namespace ngoseng.Models
{
    public class pengguna
    {
        [Key]
        public int id_pengguna { get; set; }
        [Required]
        public string nama { get; set; }
        [Required]
        public string email { get; set; }
        [Required]
        public string password { get; set; }
        public string peran { get; set; }
    }
}

/*
 * An entity for one recipe row keyed by id_resep, with its owner id, title, status, dates and an
 * optional stored average, plus an unmapped average that EF does not persist.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ngoseng.Models
{
    public class resep
    {
        [Key]
        public int id_resep { get; set; }
        public int id_pengguna { get; set; }
        public string judul { get; set; }
        public string status { get; set; }
        public DateTime tanggal_dibuat { get; set; }
        /// <summary>
        /// This is nullable, so a row may lack a change date even though tanggal_dibuat always
        /// holds one.
        /// </summary>
        public DateTime? tanggal_diubah { get; set; }
        /// <summary>
        /// The stored average is nullable and stays separate from the unmapped AverageRating below.
        /// </summary>
        public double? rata_rata_rating { get; set; }

        // Bukan kolom: rata-rata rating yang dihitung di DetailResep
        [NotMapped]
        public double AverageRating { get; set; }
    }
}

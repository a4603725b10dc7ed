CREATE TABLE pengguna (
    id_pengguna INTEGER PRIMARY KEY AUTOINCREMENT,
    nama TEXT NOT NULL,
    email TEXT NOT NULL,
    password TEXT NOT NULL,
    peran TEXT NOT NULL
);

CREATE TABLE resep (
    id_resep INTEGER PRIMARY KEY AUTOINCREMENT,
    id_pengguna INTEGER NOT NULL REFERENCES pengguna (id_pengguna),
    judul TEXT NOT NULL,
    status TEXT NOT NULL,
    tanggal_dibuat DATETIME NOT NULL,
    tanggal_diubah DATETIME,
    rata_rata_rating REAL
);

CREATE TABLE rating_resep (
    id_rating INTEGER PRIMARY KEY AUTOINCREMENT,
    id_pengguna INTEGER NOT NULL REFERENCES pengguna (id_pengguna),
    id_resep INTEGER NOT NULL REFERENCES resep (id_resep),
    nilai_rating INTEGER NOT NULL,
    UNIQUE (id_pengguna, id_resep)
);

INSERT INTO pengguna (nama, email, password, peran) VALUES
    ('Admin', 'admin@ngoseng.id', 'admin123', 'admin'),
    ('Budi', 'budi@ngoseng.id', 'budi123', 'user'),
    ('Sari', 'sari@ngoseng.id', 'sari123', 'user');

INSERT INTO resep (id_pengguna, judul, status, tanggal_dibuat, rata_rata_rating) VALUES
    (2, 'Nasi Goreng Kampung', 'published', '2026-01-05 10:00:00', NULL),
    (2, 'Soto Ayam Lamongan', 'published', '2026-02-10 10:00:00', 4.5),
    (3, 'Rendang Sapi', 'published', '2026-03-15 10:00:00', NULL),
    (3, 'Gado-Gado', 'draft', '2026-04-20 10:00:00', NULL),
    (2, 'Es Cendol', 'draft', '2026-05-25 10:00:00', NULL),
    (3, 'Sayur Asem', 'draft', '2026-06-30 10:00:00', NULL);

INSERT INTO rating_resep (id_pengguna, id_resep, nilai_rating) VALUES
    (2, 2, 4),
    (3, 2, 5);

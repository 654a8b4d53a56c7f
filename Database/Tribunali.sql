CREATE TABLE [Distretti] (
  [Codice] TEXT COLLATE NOCASE,
  [Nome] TEXT COLLATE NOCASE
);
CREATE TABLE [EntiDistretti] (
  [NomeEnte] TEXT(255) COLLATE NOCASE,
  [CodiceEnte] TEXT(15) COLLATE NOCASE,
  [CodiceDistretto] TEXT(7) COLLATE NOCASE,
  [Soppresso] BIT DEFAULT 0
);

INSERT INTO [Distretti] VALUES ('MI', 'Milano'), ('NA', 'Napoli'), ('RM', 'Roma'), ('TO', 'Torino');
INSERT INTO [EntiDistretti] VALUES ('Tribunale Ordinario di Milano', '0151460098', 'MI', 0),
  ('Corte d''Appello di Milano', '0151460097', 'MI', 0), ('Tribunale Ordinario di Napoli', '0630490094', 'NA', 0),
  ('Tribunale Ordinario di Roma', '0580910098', 'RM', 0), ('Corte d''Appello di Roma', '0580910097', 'RM', 0),
  ('Giudice di Pace di Roma', '0580910093', 'RM', 0), ('Tribunale Ordinario di Torino', '0012720092', 'TO', 0),
  ('Sezione distaccata di Ostia', '0580910099', 'RM', 1), ('Corte Suprema di Cassazione', '99999CSCMO', 'RM', 0);

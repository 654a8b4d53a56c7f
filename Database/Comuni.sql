CREATE TABLE [CodiciIstat] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodProvincia] INT,
  [NomeComune] TEXT COLLATE NOCASE,
  [CodiceIstat] TEXT COLLATE NOCASE,
  [CodRegione] INT
);
CREATE TABLE [comuni] (
  [id] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodiceComune] TEXT COLLATE NOCASE,
  [comune] TEXT COLLATE NOCASE,
  [Provincia] TEXT COLLATE NOCASE,
  [codiceCatasto] TEXT COLLATE NOCASE,
  [estinto] TINYINT
);
CREATE TABLE [Province] (
  [Provincia] TEXT COLLATE NOCASE,
  [Sigla] TEXT COLLATE NOCASE,
  [CodProvincia] INT
);

INSERT INTO [Province] VALUES ('Milano', 'MI', 15), ('Napoli', 'NA', 63), ('Roma', 'RM', 58), ('Torino', 'TO', 1);
INSERT INTO [CodiciIstat] ([CodProvincia], [NomeComune], [CodiceIstat], [CodRegione]) VALUES
  (15, 'Milano', '015146', 3), (63, 'Napoli', '063049', 15), (58, 'Roma', '058091', 12), (1, 'Torino', '001272', 1);
INSERT INTO [comuni] ([CodiceComune], [comune], [Provincia], [codiceCatasto], [estinto]) VALUES
  ('015146', 'Milano', 'MI', 'F205', 0), ('063049', 'Napoli', 'NA', 'F839', 0), ('058091', 'Roma', 'RM', 'H501', 0),
  ('001272', 'Torino', 'TO', 'L219', 0);

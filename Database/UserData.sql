CREATE TABLE [Statistiche] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Seriale] TEXT COLLATE NOCASE,
  [VersioneAgenda] INT,
  [Prodotto] SMALLINT,
  [MonitorWidth] INT,
  [MonitorHeight] INT,
  [DataRilevamento] DATETIME,
  [DaInviare] BIT DEFAULT 0,
  [DataInvio] DATETIME
);

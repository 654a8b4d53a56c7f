CREATE TABLE [MessaggiScaricati] (
  [destinatario] TEXT COLLATE NOCASE,
  [uid] INT
);

CREATE TABLE [AccountEmailUtenti] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodUtente] INT,
  [TipologiaAccount] SMALLINT,
  [IndirizzoEmail] TEXT COLLATE NOCASE,
  [Username] TEXT COLLATE NOCASE,
  [Password] TEXT COLLATE NOCASE,
  [ImapServer] TEXT COLLATE NOCASE,
  [ImapPort] INT,
  [SmtpServer] TEXT COLLATE NOCASE,
  [SmtpPort] INT,
  [IdRegistroPec] INT,
  [DataVerificaPEC] DATETIME,
  [IsPecPredefinita] BIT DEFAULT 0,
  [Modalita] SMALLINT,
  [ScaricaMailDal] DATETIME,
  [IsPecFatturazione] BIT DEFAULT 0
);
CREATE TABLE [AliasUtenti] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdUtente] INT,
  [IdAlias] INT,
  [IdCreatore] INT,
  [DataCreazione] DATETIME,
  [DataUltimaMod] DATETIME,
  [Note] MEMO COLLATE NOCASE
);
CREATE TABLE [AnagraficaUtente] (
  [CodUtente] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdOrdineAvvocato] INT,
  [Cognome] TEXT(255) COLLATE NOCASE,
  [Nome] TEXT(100) COLLATE NOCASE,
  [Titolo] TEXT(100) COLLATE NOCASE,
  [DataNascita] DATETIME,
  [LuogoNascita] TEXT(100) COLLATE NOCASE,
  [ProvinciaNascita] TEXT(50) COLLATE NOCASE,
  [FlagPostale] BIT DEFAULT 0,
  [Indirizzo] TEXT(100) COLLATE NOCASE,
  [Citta] TEXT(50) COLLATE NOCASE,
  [Provincia] TEXT(50) COLLATE NOCASE,
  [Cap] TEXT(10) COLLATE NOCASE,
  [Sesso] TEXT(1) COLLATE NOCASE,
  [Telefono] TEXT(30) COLLATE NOCASE,
  [Fax] TEXT(30) COLLATE NOCASE,
  [Cellulare] TEXT(30) COLLATE NOCASE,
  [Email] TEXT(100) COLLATE NOCASE,
  [FlagPostale_Ufficio] BIT DEFAULT 0,
  [Indirizzo_Ufficio] TEXT(100) COLLATE NOCASE,
  [Citta_Ufficio] TEXT(50) COLLATE NOCASE,
  [Cap_Ufficio] TEXT(10) COLLATE NOCASE,
  [Provincia_Ufficio] TEXT(50) COLLATE NOCASE,
  [CodiceFiscale] TEXT(20) COLLATE NOCASE,
  [PIva] TEXT(20) COLLATE NOCASE,
  [CodStudio] INT,
  [CodTipoUtente] INT,
  [NaturaGiuridica] TEXT(3) COLLATE NOCASE,
  [CodImportPolisweb] TEXT(255) COLLATE NOCASE,
  [DataImportPW] DATETIME,
  [OraImportPW] DATETIME,
  [NominativoPW] TEXT(255) COLLATE NOCASE,
  [fattelCodIdentificativo] TEXT(7) COLLATE NOCASE,
  [fattelEmailPECFattura] TEXT(255) COLLATE NOCASE,
  [fattelCodiceUnivocoPA] TEXT(18) COLLATE NOCASE,
  [fattelProvinciaUfficioRea] TEXT(2) COLLATE NOCASE,
  [fattelNumeroIscrizioneRea] TEXT(20) COLLATE NOCASE,
  [fattelCapitaleSocialeRea] DOUBLE,
  [fattelTipoSocioRea] TEXT(2) COLLATE NOCASE,
  [fattelStatoLiquidazioneRea] TEXT(2) COLLATE NOCASE,
  [flagPubblicaAmministrazione] BIT DEFAULT 0,
  [EmailPEC] TEXT COLLATE NOCASE,
  [UserPEC] TEXT COLLATE NOCASE,
  [EmailPwdPEC] TEXT COLLATE NOCASE,
  [SmtpPEC] TEXT COLLATE NOCASE,
  [SmtpPortPEC] INT,
  [ImapPEC] TEXT COLLATE NOCASE,
  [ImapPortPEC] INT,
  [IdRegistroPec] INT,
  [DataVerificaPEC] DATETIME,
  [Email_Ufficio] TEXT COLLATE NOCASE,
  [IdNazioneResidenza] INT,
  [FlagEnte] BIT DEFAULT 0,
  [FlagSocieta] BIT DEFAULT 0,
  [Gruppo] TEXT COLLATE NOCASE,
  [RuoloSocietario] TEXT COLLATE NOCASE,
  [Insinuato] TEXT COLLATE NOCASE,
  [Citta_Altro] TEXT COLLATE NOCASE,
  [CodUtentiEmailVisibili] TEXT COLLATE NOCASE,
  [CodUtentiFattureVisibili] TEXT COLLATE NOCASE,
  [DelegaCongiuntaCon] TEXT COLLATE NOCASE,
  [User] TEXT COLLATE NOCASE,
  [Pwd] TEXT COLLATE NOCASE
);
CREATE TABLE [Autorita] (
  [Descrizione] TEXT COLLATE NOCASE,
  [CodAutorita] INT,
  [CodAutoritaFisso] INT
);
CREATE TABLE [BeniPratica] (
  [CodPratica] INT,
  [CodTipoBene] INT,
  [Descrizione] TEXT COLLATE NOCASE,
  [Debitori] TEXT COLLATE NOCASE,
  [StatoDiritto] TEXT COLLATE NOCASE,
  [Classe] TEXT COLLATE NOCASE,
  [Quantita] TEXT COLLATE NOCASE,
  [UnitaDiMisura] TEXT COLLATE NOCASE,
  [Stima] DOUBLE,
  [DataImportPW] DATETIME,
  [OraImportPW] DATETIME,
  [Ubicazione] TEXT COLLATE NOCASE,
  [Frazione] TEXT COLLATE NOCASE,
  [TipoDiritto] TEXT COLLATE NOCASE
);
CREATE TABLE [CompensoCliente] (
  [IDCompensoCliente] INTEGER PRIMARY KEY AUTOINCREMENT,
  [DataInizioPeriodo] DATETIME,
  [DataFinePeriodo] DATETIME,
  [FlagAttivitaDiverse] BIT DEFAULT 0,
  [NaturaIva] TEXT(2) COLLATE NOCASE,
  [RiferimentoNormativo] TEXT(100) COLLATE NOCASE,
  [AliquotaIva] DOUBLE,
  [FlagCassaPrevidenza] BIT DEFAULT 0,
  [FlagRitenutaAcconto] BIT DEFAULT 0,
  [FlagGratuitoPatrocinio] BIT DEFAULT 0,
  [UsaFondoSpese] BIT DEFAULT 0,
  [IDCliente] INT,
  [Descrizione] TEXT COLLATE NOCASE,
  [Quantita] DOUBLE,
  [Importo] DOUBLE,
  [Attori] INT,
  [Posizione] INT,
  [DataCompenso] DATETIME,
  [Esente] DOUBLE,
  [SpesaImponibile] DOUBLE,
  [IDDescrizione] INT,
  [AnnoTariffa] SMALLINT,
  [FlagCheckLimite] TEXT COLLATE NOCASE,
  [FlagSpesa] BIT DEFAULT 0,
  [FlagAttivitaOraria] BIT DEFAULT 0,
  [FlagNotaDiCredito] BIT DEFAULT 0,
  [SettoreTariffario] SMALLINT,
  [AumentoPiuParti] REAL,
  [AumentoAzioneClasse] REAL,
  [AumentoLibero] REAL,
  [AumentoFondatezza] REAL,
  [RiduzioneQuestioniFatto] REAL,
  [RiduzioneArt96] REAL,
  [RiduzioneOstativa] REAL,
  [RiduzionePraticante] REAL,
  [RiduzioneLibera] REAL,
  [MaggiorazioneConciliazione] REAL,
  [Invisibile] BIT DEFAULT 0
);
CREATE TABLE [CompensoPratica] (
  [IDCompensoPratica] INTEGER PRIMARY KEY AUTOINCREMENT,
  [DataInizioPeriodo] DATETIME,
  [DataFinePeriodo] DATETIME,
  [FlagGratuitoPatrocinio] BIT DEFAULT 0,
  [AumentoPiuParti] REAL,
  [AumentoAzioneClasse] REAL,
  [AumentoLibero] REAL,
  [AumentoFondatezza] REAL,
  [RiduzioneQuestioniFatto] REAL,
  [RiduzioneArt96] REAL,
  [RiduzioneOstativa] REAL,
  [RiduzionePraticante] REAL,
  [RiduzioneLibera] REAL,
  [MaggiorazioneConciliazione] REAL,
  [UsaFondoSpese] BIT DEFAULT 0,
  [IDPratica] INT,
  [SettoreTariffario] SMALLINT,
  [Descrizione] TEXT COLLATE NOCASE,
  [Quantita] DOUBLE,
  [Importo] DOUBLE,
  [Attori] INT,
  [Posizione] INT,
  [DataCompenso] DATETIME,
  [Esente] DOUBLE,
  [SpesaImponibile] DOUBLE,
  [IDDescrizione] INT,
  [IDPraticaDati] INT,
  [ID_Scadenza] INT,
  [AnnoTariffa] SMALLINT,
  [FlagCheckLimite] TEXT COLLATE NOCASE,
  [FlagSpesa] BIT DEFAULT 0,
  [FlagAttivitaOraria] BIT DEFAULT 0,
  [FlagNotaDiCredito] BIT DEFAULT 0,
  [Invisibile] BIT DEFAULT 0,
  [AumentoMotiviAggiunti] REAL,
  [AumentoTecnicheInformatiche] REAL
);
CREATE TABLE [ConfigImportPW] (
  [PraticaTitolareSovrascrivi] BIT DEFAULT 0,
  [PraticaStatoSovrascrivi] BIT DEFAULT 0,
  [PraticaOggettoSovrascrivi] BIT DEFAULT 0,
  [PraticaValoreSovrascrivi] BIT DEFAULT 0,
  [ForoGiudiceSovrascrivi] BIT DEFAULT 0,
  [ForoSezioneSovrascrivi] BIT DEFAULT 0,
  [PartiAggiungiNuove] BIT DEFAULT 0,
  [PartiAggiornaEsistenti] BIT DEFAULT 0,
  [PartiScollegaNonEsistentiNelPw] BIT DEFAULT 0,
  [CodPratica] INT,
  [CodUtente] INT
);
CREATE TABLE [Configurazione] (
  [value] TEXT COLLATE NOCASE,
  [key] TEXT COLLATE NOCASE
);
CREATE TABLE [ContributoUnificato] (
  [Ruolo] TEXT COLLATE NOCASE,
  [Oggetto] TEXT COLLATE NOCASE,
  [ValoreMin] DOUBLE,
  [ValoreMax] DOUBLE,
  [Contributo] CURRENCY,
  [categoria] TEXT COLLATE NOCASE,
  [tipoAtto] TEXT COLLATE NOCASE
);
CREATE TABLE [DatiConfigPolisweb] (
  [IdParametro] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodUtente] INT,
  [NomeParametro] TEXT(100) COLLATE NOCASE,
  [Valore] TEXT(255) COLLATE NOCASE,
  [Commento] TEXT(255) COLLATE NOCASE
);
CREATE TABLE [DepositiComplementari] (
  [IdAllegato] INT,
  [NumeroBusta] INT,
  [TipoBusta] TEXT COLLATE NOCASE,
  [NumeroBustaPrincipale] INT,
  [RefId] TEXT COLLATE NOCASE,
  [Ambiente] TEXT COLLATE NOCASE,
  [Ufficio] TEXT COLLATE NOCASE,
  [Ruolo] TEXT COLLATE NOCASE,
  [Tipologia] TEXT COLLATE NOCASE,
  [SoggettoNotificato_codiceFiscale] TEXT COLLATE NOCASE,
  [SoggettoNotificato_indirizzoPec] TEXT COLLATE NOCASE,
  [SoggettoNotificato_pubblicoElenco] TEXT COLLATE NOCASE
);
CREATE TABLE [DirittoPratica] (
  [IDDirittoPratica] INT,
  [DataDiritto] DATETIME,
  [Descrizione] TEXT COLLATE NOCASE,
  [Attori] INT,
  [Quantita] DOUBLE,
  [Importo] DOUBLE,
  [Imponibile] TEXT COLLATE NOCASE,
  [Esente] DOUBLE,
  [Posizione] INT,
  [annotariffa] SMALLINT,
  [IDPratica] INT
);
CREATE TABLE [DisserviziDistretti] (
  [SiglaDistretto] TEXT COLLATE NOCASE,
  [UltimaModifica] DATETIME,
  [Sistema] TEXT COLLATE NOCASE,
  [Note] TEXT COLLATE NOCASE,
  [DataInizio] DATETIME,
  [DataFineDisservizio] DATETIME
);
CREATE TABLE [DocumentiAttivati] (
  [Attivato] TEXT COLLATE NOCASE,
  [Categoria] TEXT COLLATE NOCASE,
  [TipoDocumento] TEXT COLLATE NOCASE
);
CREATE TABLE [EmailBozze] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodUtenteCreatore] INT,
  [CodPratica] INT,
  [TestoMail] TEXT COLLATE NOCASE,
  [TestoMailHtml] TEXT COLLATE NOCASE,
  [ElencoDestinatari] TEXT COLLATE NOCASE,
  [OggettoMail] TEXT COLLATE NOCASE,
  [CodFiscaleFirmatario] TEXT COLLATE NOCASE,
  [CodUtenteMittente] INT,
  [EmailMittente] TEXT COLLATE NOCASE,
  [DataCreazione] DATETIME,
  [DataUltimaMod] DATETIME,
  [AllegaFileInChiaro] BIT DEFAULT 0,
  [ChiediConfermaLettura] BIT DEFAULT 0,
  [IdProcessoTelematico] INT,
  [Invisibile] BIT DEFAULT 0
);
CREATE TABLE [EmailBozzeAllegati] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdEmailBozza] INT,
  [NomeFile] TEXT COLLATE NOCASE,
  [Dimensione] INT,
  [DaFirmare] BIT DEFAULT 0,
  [DataInserimento] DATETIME
);
CREATE TABLE [EmailDestinatari] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdEmailBozza] INT,
  [IdEmailInviata] INT,
  [Email] TEXT COLLATE NOCASE,
  [Nome] TEXT COLLATE NOCASE,
  [CodiceFiscale] TEXT COLLATE NOCASE,
  [PIva] TEXT COLLATE NOCASE,
  [CodUtente] INT,
  [DataMailDiConsegna] DATETIME,
  [StatoMailConsegna] SMALLINT,
  [Cognome] TEXT COLLATE NOCASE
);
CREATE TABLE [EmailInviate] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodUtente] INT,
  [CodPratica] INT,
  [IDPCT] INT,
  [IDNotificazione] INT,
  [IdEmailBozza] INT,
  [DataInviato] DATETIME,
  [Oggetto] TEXT COLLATE NOCASE,
  [Mittente] TEXT COLLATE NOCASE,
  [Destinatario] TEXT COLLATE NOCASE,
  [FolderName] TEXT COLLATE NOCASE,
  [FileName] TEXT COLLATE NOCASE,
  [IdProcessoTelematico] INT
);
CREATE TABLE [EmailInviateStati] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdEmailInviata] INT,
  [Stato] SMALLINT,
  [DataStato] DATETIME,
  [IdDestinatarioEmail] INT
);
CREATE TABLE [EmailScaricate] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [FolderName] TEXT COLLATE NOCASE,
  [CodPratica] INT,
  [IdPct] INT,
  [IdNotificazione] INT,
  [CodUtente] INT,
  [FileName] TEXT COLLATE NOCASE,
  [Uid] INT,
  [MessageId] TEXT COLLATE NOCASE,
  [EmailUtente] TEXT COLLATE NOCASE,
  [DataRicevuto] DATETIME,
  [DataScaricato] DATETIME,
  [Destinatari] TEXT COLLATE NOCASE,
  [Tipologia] TINYINT,
  [IdEmailInviata] INT,
  [FlEmailDaLeggere] BIT DEFAULT 0,
  [Oggetto] TEXT COLLATE NOCASE,
  [DataInviato] DATETIME,
  [Mittente] TEXT COLLATE NOCASE
);
CREATE TABLE [Eventi] (
  [IDEvento] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodPratica] INT,
  [SubProcedimento] TEXT(255) COLLATE NOCASE,
  [Tipo] TEXT(255) COLLATE NOCASE,
  [Descrizione] MEMO COLLATE NOCASE,
  [Data] DATETIME,
  [DataRegistrazione] DATETIME,
  [IDDocumento] TEXT(255) COLLATE NOCASE,
  [AttorePrincipale] TEXT(255) COLLATE NOCASE,
  [ConvenutoPrincipale] TEXT(255) COLLATE NOCASE,
  [DataOraInsertDbPW] DATETIME,
  [note] MEMO COLLATE NOCASE
);
CREATE TABLE [FasePratica] (
  [IdFase] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodPratica] INT,
  [Foro] TEXT(150) COLLATE NOCASE,
  [Sezione] TEXT(150) COLLATE NOCASE,
  [Giudice] TEXT(150) COLLATE NOCASE,
  [NumeroRuolo] TEXT(100) COLLATE NOCASE,
  [NumeroGiudice] TEXT(100) COLLATE NOCASE,
  [Provvedimento] TEXT(150) COLLATE NOCASE,
  [Data] DATETIME,
  [DataDeposito] DATETIME,
  [DataComunicazione] DATETIME,
  [DataNotifica] DATETIME
);
CREATE TABLE [FatturaElettronicaProgressivoInvio] (
  [fatturaElettronicaProgressivoInvioID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [codiceUtente] INT,
  [progressivoInvio] MEMO COLLATE NOCASE
);
CREATE TABLE [FattureParcelle] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodPratica] INT,
  [Testo] MEMO COLLATE NOCASE,
  [Numero] TEXT(50) COLLATE NOCASE,
  [Data] DATETIME,
  [IdSettingsFatturazione] INT,
  [DataCreazione] DATETIME,
  [DataUltimaModifica] DATETIME,
  [Tipologia] INT,
  [OpzioniMostraAcconti] BIT DEFAULT 0,
  [OpzioniMostraTestata] BIT DEFAULT 0,
  [OpzioniUsaIndirizzoStudio] BIT DEFAULT 0,
  [OpzioniMostraDettagli] BIT DEFAULT 0,
  [CodIntestatario] INT,
  [CodDestinatario] INT,
  [Archiviata] BIT DEFAULT 0,
  [IdAcconto] INT,
  [IdFatturaCorrispondente] INT,
  [IdProformaOriginaria] INT,
  [TotaleImporto] DOUBLE,
  [ImportoCassaAvvocati] DOUBLE,
  [ImportoIVA] DOUBLE,
  [ImportoImponibile] DOUBLE,
  [ImportoSpeseEsenti] DOUBLE,
  [ImportoRitenutaAcconto] DOUBLE,
  [MarcaDaBollo_Pagata] BIT DEFAULT 0,
  [MarcaDaBollo_Tipologia] INT,
  [MarcaDaBollo_ID] TEXT(255) COLLATE NOCASE,
  [SpeseGenerali] DOUBLE,
  [fattelRifAmministrazione] TEXT(11) COLLATE NOCASE,
  [fattelCausale] TEXT(200) COLLATE NOCASE,
  [fattelCondizioniPagamento] TEXT(4) COLLATE NOCASE,
  [fattelModalitaPagamento] TEXT(4) COLLATE NOCASE,
  [fattelDataRiferimentoTerminiPagamento] DATETIME,
  [fattelGiorniTerminePagamento] INT,
  [fattelDataScadenzaPagamento] DATETIME,
  [fattelIstitutoFinanziario] TEXT(200) COLLATE NOCASE,
  [fattelIBAN] TEXT(50) COLLATE NOCASE,
  [Stato] INT,
  [fattelEsigibilitaIVA] INT,
  [fattElNomeFileSdi] TEXT(50) COLLATE NOCASE,
  [fattElIdentificativoSdi] TEXT(12) COLLATE NOCASE,
  [FattElXmlSdi] MEMO COLLATE NOCASE,
  [IdAccontoCliente] INT
);
CREATE TABLE [FattureParcelle_AumentiRiduzioni] (
  [CodPratica] INT,
  [SpeseGenerali] REAL,
  [MaggiorazioneConciliazione] REAL,
  [Civile_AumentoPiuParti] REAL,
  [Penale_AumentoPiuParti] REAL,
  [Civile_AumentoAzioneClasse] REAL,
  [Civile_AumentoLibero] REAL,
  [Penale_AumentoLibero] REAL,
  [Stragiudiziale_AumentoLibero] REAL,
  [Civile_AumentoFondatezza] REAL,
  [Civile_AumentoGrandeValore] REAL,
  [Stragiudiziale_AumentoGrandeValore] REAL,
  [Civile_RiduzioneQuestioniFatto] REAL,
  [Penale_RiduzioneQuestioniFatto] REAL,
  [Civile_RiduzioneArt96] REAL,
  [Civile_RiduzioneOstativa] REAL,
  [Civile_RiduzionePraticante] BIT DEFAULT 0,
  [Penale_RiduzionePraticante] BIT DEFAULT 0,
  [Stragiudiziale_RiduzionePraticante] BIT DEFAULT 0,
  [Civile_RiduzioneLibera] REAL,
  [Tariffario_Tipologia] TEXT COLLATE NOCASE,
  [Tariffario_Settore] TEXT COLLATE NOCASE,
  [Tariffario_CodFiltroTariffario] TEXT COLLATE NOCASE,
  [Tariffario_ValDeterminato] TEXT COLLATE NOCASE,
  [Tariffario_ValIndeterminato] INT,
  [Civile_AumentoMotiviAggiunti] REAL,
  [Civile_AumentoTecnicheInformatiche] REAL
);
CREATE TABLE [FattureParcelle_Compensi] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdFatturaParcella] INT,
  [IdCompensoPratica] INT,
  [OrdineStampaInFattura] INT,
  [CodPratica] INT,
  [Descrizione] TEXT(255) COLLATE NOCASE,
  [Quantita] DOUBLE,
  [Importo] DOUBLE,
  [Esente] DOUBLE,
  [DataCompenso] DATETIME,
  [AttivitaOraria] BIT DEFAULT 0,
  [FlagSpesa] BIT DEFAULT 0,
  [AnnoTariffa] INT,
  [SettoreTariffario] INT,
  [UsaFondoSpese] BIT DEFAULT 0
);
CREATE TABLE [FattureParcelle_CompensiCliente] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdFatturaParcella] INT,
  [IdCompensoCliente] INT,
  [OrdineStampaInFattura] INT,
  [CodCliente] INT,
  [Descrizione] TEXT(255) COLLATE NOCASE,
  [Quantita] DOUBLE,
  [Importo] DOUBLE,
  [Esente] DOUBLE,
  [DataCompenso] DATETIME,
  [AttivitaOraria] BIT DEFAULT 0,
  [FlagSpesa] BIT DEFAULT 0,
  [AnnoTariffa] INT,
  [SettoreTariffario] INT,
  [UsaFondoSpese] BIT DEFAULT 0
);
CREATE TABLE [Acconti] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodPratica] INT,
  [Data] DATETIME,
  [Importo] DOUBLE,
  [Descrizione] TEXT COLLATE NOCASE,
  [ConteggioSeparato] BIT DEFAULT 0,
  [SaldoFondoSpese] BIT DEFAULT 0
);
CREATE TABLE [AccontiCliente] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodCliente] INT,
  [Data] DATETIME,
  [Importo] DOUBLE,
  [Descrizione] TEXT COLLATE NOCASE,
  [ConteggioSeparato] BIT DEFAULT 0,
  [SaldoFondoSpese] BIT DEFAULT 0
);
CREATE TABLE [FattureParcelle_DetrazioneAcconti] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdFatturaParcella] INT,
  [IdAcconto] INT,
  [IdAccontoCliente] INT
);
CREATE TABLE [FattureParcelle_DetrazioneAccontiCliente] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdFatturaParcella] INT,
  [IdAcconto] INT
);
CREATE TABLE [FattureParcelle_Pagamenti] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdFatturaParcella] INT,
  [ImportoPagato] DOUBLE,
  [DataPagamento] DATETIME,
  [Note] TEXT COLLATE NOCASE,
  [ImportoCassaAvvocati] DOUBLE,
  [ImportoIVA] DOUBLE,
  [ImportoImponibile] DOUBLE,
  [ImportoSpeseEsenti] DOUBLE,
  [ImportoRitenutaAcconto] DOUBLE
);
CREATE TABLE [FatturePassive] (
  [fatturePassiveID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [codUtente] INT,
  [nomeFileXml] MEMO COLLATE NOCASE,
  [cartella] TEXT(20) COLLATE NOCASE,
  [ragSocFornitore] TEXT(255) COLLATE NOCASE,
  [pIvaFornitore] TEXT(20) COLLATE NOCASE,
  [totale] DOUBLE,
  [tipo] TEXT(5) COLLATE NOCASE,
  [numeroDoc] TEXT(30) COLLATE NOCASE,
  [dataDoc] DATETIME,
  [scadenza] DATETIME,
  [flagVisualizzata] BIT DEFAULT 0,
  [statoPagamento] TEXT(1) COLLATE NOCASE,
  [noteUtente] MEMO COLLATE NOCASE
);
CREATE TABLE [FiltroAtti] (
  [Valore] TEXT COLLATE NOCASE,
  [Sezione] TEXT COLLATE NOCASE
);
CREATE TABLE [FirmaInCalce] (
  [IdFirma] INT,
  [CodUtente] INT,
  [NomeFirma] TEXT COLLATE NOCASE,
  [Firma] TEXT COLLATE NOCASE
);
CREATE TABLE [FormularioChiave] (
  [Chiave] TEXT COLLATE NOCASE,
  [SottoQuery] SMALLINT,
  [Descrizione] TEXT COLLATE NOCASE
);
CREATE TABLE [ForoPratica] (
  [id_foro] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodPratica] INT,
  [Foro] TEXT(150) COLLATE NOCASE,
  [Giudice] TEXT(150) COLLATE NOCASE,
  [Sezione] TEXT(150) COLLATE NOCASE,
  [NumeroRuolo] TEXT(100) COLLATE NOCASE,
  [NumeroGiudice] TEXT(100) COLLATE NOCASE,
  [Attivo] TINYINT,
  [Note] TEXT(255) COLLATE NOCASE,
  [DescRuolo] TEXT(255) COLLATE NOCASE,
  [DescMateria] TEXT(255) COLLATE NOCASE,
  [DescOggetto] TEXT(255) COLLATE NOCASE,
  [Grado] TEXT(255) COLLATE NOCASE,
  [Rito] TEXT(255) COLLATE NOCASE,
  [SubProcedimento] TEXT(2) COLLATE NOCASE,
  [CodForo] INT,
  [Trovato] TINYINT
);
CREATE TABLE [GiuriArchivio] (
  [IdGiuriArchivio] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodiceUtente] INT,
  [idAtto] TEXT(20) COLLATE NOCASE,
  [idFasc] TEXT(20) COLLATE NOCASE,
  [attestazione] DATETIME,
  [senderId] TEXT(20) COLLATE NOCASE,
  [annoRuolo] INT,
  [numeroRuolo] INT,
  [ruolo] TEXT(25) COLLATE NOCASE,
  [subprocedimento] TEXT(20) COLLATE NOCASE,
  [codiceUfficio] TEXT(20) COLLATE NOCASE,
  [descrizioneUfficio] TEXT(255) COLLATE NOCASE,
  [codiceSezione] TEXT(10) COLLATE NOCASE,
  [annoSentenza] INT,
  [numeroSentenza] INT,
  [sentenza] TEXT(25) COLLATE NOCASE,
  [codiceOggetto] TEXT(20) COLLATE NOCASE,
  [codiceStato] TEXT(5) COLLATE NOCASE,
  [nomeGiudice] TEXT(255) COLLATE NOCASE,
  [parte] TEXT(255) COLLATE NOCASE,
  [controparte] TEXT(255) COLLATE NOCASE,
  [dataUltimaModifica] DATETIME,
  [codiceRuolo] TEXT(5) COLLATE NOCASE,
  [cfGiudice] TEXT(20) COLLATE NOCASE,
  [gradoGiudizio] TEXT(5) COLLATE NOCASE,
  [tipoDocumento] TEXT(5) COLLATE NOCASE,
  [tipoContenuto] TEXT(20) COLLATE NOCASE,
  [senderName] TEXT(255) COLLATE NOCASE,
  [tag] MEMO COLLATE NOCASE,
  [nota] MEMO COLLATE NOCASE,
  [proprietario] INT,
  [dataIns] DATETIME,
  [dataMod] DATETIME
);
CREATE TABLE [giuriOpzioni] (
  [idGiuriOpzioni] INTEGER PRIMARY KEY AUTOINCREMENT,
  [codiceUtente] INT,
  [chiave] TEXT(30) COLLATE NOCASE,
  [valore] TEXT(255) COLLATE NOCASE
);
CREATE TABLE [giuriRisultatiRicerca] (
  [idRichiesta] TEXT(15) COLLATE NOCASE,
  [riga] INT,
  [idAtto] TEXT(20) COLLATE NOCASE,
  [idFasc] TEXT(20) COLLATE NOCASE,
  [attestazione] DATETIME,
  [senderId] TEXT(20) COLLATE NOCASE,
  [annoRuolo] INT,
  [numeroRuolo] INT,
  [ruolo] TEXT(25) COLLATE NOCASE,
  [subprocedimento] TEXT(20) COLLATE NOCASE,
  [codiceUfficio] TEXT(20) COLLATE NOCASE,
  [descrizioneUfficio] TEXT(255) COLLATE NOCASE,
  [codiceSezione] TEXT(10) COLLATE NOCASE,
  [annoSentenza] INT,
  [numeroSentenza] INT,
  [sentenza] TEXT(25) COLLATE NOCASE,
  [codiceOggetto] TEXT(20) COLLATE NOCASE,
  [codiceStato] TEXT(5) COLLATE NOCASE,
  [nomeGiudice] TEXT(255) COLLATE NOCASE,
  [parte] TEXT(255) COLLATE NOCASE,
  [controparte] TEXT(255) COLLATE NOCASE,
  [dataUltimaModifica] DATETIME,
  [codiceRuolo] TEXT(5) COLLATE NOCASE,
  [cfGiudice] TEXT(20) COLLATE NOCASE,
  [gradoGiudizio] TEXT(5) COLLATE NOCASE,
  [tipoDocumento] TEXT(5) COLLATE NOCASE,
  [tipoContenuto] TEXT(20) COLLATE NOCASE,
  [senderName] TEXT(255) COLLATE NOCASE
);
CREATE TABLE [IncarichiPratica] (
  [CodPratica] INT,
  [IdIncarico] TEXT COLLATE NOCASE,
  [Tipo] TEXT COLLATE NOCASE,
  [Nominativo] TEXT COLLATE NOCASE,
  [Quesito] TEXT COLLATE NOCASE,
  [DataNomina] DATETIME,
  [DataScadenza] DATETIME,
  [DataDeposito] DATETIME,
  [DataLiquidazione] DATETIME,
  [DataRevoca] DATETIME,
  [DataFineIncarico] DATETIME,
  [DataImportPW] DATETIME,
  [OraImportPW] DATETIME
);
CREATE TABLE [IndiceDocumenti] (
  [ID_Documento] INTEGER PRIMARY KEY AUTOINCREMENT,
  [TipoLink] INT,
  [CodPratica] INT,
  [Descrizione] TEXT(255) COLLATE NOCASE,
  [Data] DATETIME,
  [CodUtente] INT,
  [File] TEXT(255) COLLATE NOCASE,
  [EstensioneFile] TEXT(10) COLLATE NOCASE,
  [FlagPolisweb] TEXT(100) COLLATE NOCASE,
  [IdDocumentoPolisweb] TEXT(50) COLLATE NOCASE,
  [IdDAllegatoPolisweb] TEXT(50) COLLATE NOCASE,
  [DataImportPW] DATETIME,
  [OraImportPW] DATETIME,
  [AutorePW] TEXT(255) COLLATE NOCASE,
  [OriginalePW] BIT DEFAULT 0,
  [NomeFileOriginalePW] TEXT(255) COLLATE NOCASE,
  [VeroNomeFileOriginalePW] TEXT(255) COLLATE NOCASE,
  [PraticaDiProvenienza] INT,
  [SezioneDocumenti] INT
);
CREATE TABLE [IndiceDocumentiUtente] (
  [ID_Documento] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodUtenteProprietario] INT,
  [Descrizione] TEXT COLLATE NOCASE,
  [Data] DATETIME,
  [File] TEXT COLLATE NOCASE,
  [EstensioneFile] TEXT COLLATE NOCASE,
  [OriginalePW] BIT DEFAULT 0,
  [FlagPolisweb] TEXT COLLATE NOCASE
);
CREATE TABLE [InsinuazioniPratica] (
  [CodPratica] INT,
  [Creditore] TEXT COLLATE NOCASE,
  [NumeroEtipo] TEXT COLLATE NOCASE,
  [Data] DATETIME,
  [DataImportPW] DATETIME,
  [OraImportPW] DATETIME
);
CREATE TABLE [InterrogazioniPolisweb] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodUtente] INT,
  [Settore] TEXT COLLATE NOCASE,
  [Registro] TEXT COLLATE NOCASE,
  [Ente] TEXT COLLATE NOCASE,
  [Ruolo] TEXT COLLATE NOCASE,
  [SelezionatoInAggiornaTutto] BIT DEFAULT 0,
  [UltimaEsecuzione] DATETIME
);
CREATE TABLE [LayoutListView] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdListView] SMALLINT,
  [IdColonnaSorter] SMALLINT,
  [SortOrder] SMALLINT,
  [CodUtente] INT,
  [WidthMonitor] INT,
  [HeightMonitor] INT
);
CREATE TABLE [LayoutListViewColumns] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdLayoutListView] INT,
  [IdColonna] INT,
  [Width] INT,
  [Visible] BIT DEFAULT 0,
  [DisplayIndex] INT
);
CREATE TABLE [LibrettiMovimenti] (
  [CodPratica] INT,
  [IdLibretto] TEXT COLLATE NOCASE,
  [Importo] DOUBLE,
  [Causale] TEXT COLLATE NOCASE,
  [DataMovimento] DATETIME
);
CREATE TABLE [LibrettiPratica] (
  [CodPratica] INT,
  [IdLibretto] TEXT COLLATE NOCASE,
  [Numero] TEXT COLLATE NOCASE,
  [Intestazione] TEXT COLLATE NOCASE,
  [DescrizioneStato] TEXT COLLATE NOCASE,
  [Istituto] TEXT COLLATE NOCASE,
  [Filiale] TEXT COLLATE NOCASE,
  [ApertoDa] TEXT COLLATE NOCASE,
  [Saldo] DOUBLE,
  [DataApertura] DATETIME,
  [DataImportPW] DATETIME,
  [OraImportPW] DATETIME
);
CREATE TABLE [LicenzeINVALIDATE] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Seriale] TEXT COLLATE NOCASE
);
CREATE TABLE [LinkParti] (
  [ID-Progressivo] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodPratica] INT,
  [CodUtente] INT,
  [CodPosizProcessuale] INT,
  [CodTipoUtente] INT,
  [Note] TEXT(255) COLLATE NOCASE,
  [IntestatarioPratica] INT,
  [CampoTesto1] TEXT(255) COLLATE NOCASE,
  [CampoNumerico1] INT,
  [IdParte] TEXT(100) COLLATE NOCASE,
  [IdParteCliente] TEXT(100) COLLATE NOCASE,
  [DataImportPW] DATETIME,
  [OraImportPW] DATETIME
);
CREATE TABLE [LottiBeni] (
  [CodPratica] INT,
  [IdLotto] TEXT COLLATE NOCASE,
  [DescrizioneBene] TEXT COLLATE NOCASE,
  [ClasseBene] TEXT COLLATE NOCASE,
  [FrazioneBene] TEXT COLLATE NOCASE,
  [TipoDiritto] TEXT COLLATE NOCASE,
  [Stima] DOUBLE,
  [Immobiliare] INT
);
CREATE TABLE [LottiPratica] (
  [CodPratica] INT,
  [IdLotto] TEXT COLLATE NOCASE,
  [Descrizione] TEXT COLLATE NOCASE,
  [Numero] TEXT COLLATE NOCASE,
  [Tipo] TEXT COLLATE NOCASE,
  [Autorizzato] INT,
  [InVendita] TEXT COLLATE NOCASE,
  [Stato] TEXT COLLATE NOCASE,
  [BaseAsta] DOUBLE,
  [Stima] DOUBLE,
  [Aggiudicatario] TEXT COLLATE NOCASE,
  [Importo] DOUBLE,
  [DataUdienza] DATETIME,
  [DataImportPW] DATETIME,
  [OraImportPW] DATETIME
);
CREATE TABLE [NotificazioniAllegati] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [DaFirmare] BIT DEFAULT 0,
  [ImprontaSha256] TEXT COLLATE NOCASE,
  [ImprontaMD5] TEXT COLLATE NOCASE,
  [TipoFile] SMALLINT,
  [Descrizione] TEXT COLLATE NOCASE,
  [IdNotificazione] INT,
  [Tipologia] SMALLINT,
  [NomeFile] TEXT COLLATE NOCASE,
  [Dimensione] INT,
  [DataInserimento] DATETIME,
  [NomeFileFirmato] TEXT COLLATE NOCASE
);
CREATE TABLE [NotificazioniDestinatari] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdNotificazione] INT,
  [Email] TEXT COLLATE NOCASE,
  [Nome] TEXT COLLATE NOCASE,
  [CodiceFiscale] TEXT COLLATE NOCASE,
  [PIva] TEXT COLLATE NOCASE,
  [IdRegistroPec] INT,
  [DataVerificaPEC] DATETIME,
  [CodUtente] INT,
  [DataMailDiConsegna] DATETIME,
  [StatoMailConsegna] SMALLINT,
  [CodUtenteAvvDomiciliatario] INT,
  [NomeAvvDomiciliatario] TEXT COLLATE NOCASE,
  [CognomeAvvDomiciliatario] TEXT COLLATE NOCASE,
  [Cognome] TEXT COLLATE NOCASE
);
CREATE TABLE [NotificazioniPEC] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [DataConferimentoProcura] DATETIME,
  [CodFiscaleFirmatario] TEXT COLLATE NOCASE,
  [CodUtenteMittente] INT,
  [EmailMittente] TEXT COLLATE NOCASE,
  [AllegaFileInChiaro] BIT DEFAULT 0,
  [OggettoCustom] TEXT COLLATE NOCASE,
  [EscludiProcura] BIT DEFAULT 0,
  [ImprontaHash] BIT DEFAULT 0,
  [CodPratica] INT,
  [Descrizione] TEXT COLLATE NOCASE,
  [DataCreazione] DATETIME,
  [DataUltimaMod] DATETIME,
  [RelazioneGenerataByAgenda] BIT DEFAULT 0
);
CREATE TABLE [NotificazioniStati] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdNotificazione] INT,
  [Stato] SMALLINT,
  [DataStato] DATETIME,
  [CodUtenteLoggato] INT,
  [IdNotificazioniDestinatari] INT
);
CREATE TABLE [OnorarioPratica] (
  [IDOnorarioPratica] INT,
  [DataOnorario] DATETIME,
  [Descrizione] TEXT COLLATE NOCASE,
  [Attori] INT,
  [Quantita] DOUBLE,
  [FlagAttivitaOraria] BIT DEFAULT 0,
  [Importo] DOUBLE,
  [Esente] DOUBLE,
  [FlagEsenteSpeseGenerali] BIT DEFAULT 0,
  [Posizione] INT,
  [annotariffa] SMALLINT,
  [IDPratica] INT
);
CREATE TABLE [OrdiniAvvocati] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Descrizione] TEXT COLLATE NOCASE
);
CREATE TABLE [ParametriConfigurazione] (
  [Valore] TEXT COLLATE NOCASE,
  [NomeParametro] TEXT COLLATE NOCASE
);
CREATE TABLE [PCT] (
  [IdPCT] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Descrizione] TEXT COLLATE NOCASE,
  [Stato] INT,
  [FirmatariAttoPrinc] TEXT COLLATE NOCASE,
  [CodMateriaCassazione] SMALLINT,
  [CodPratica] INT,
  [Path] TEXT COLLATE NOCASE,
  [NomeFileAttoPrincipale] TEXT COLLATE NOCASE,
  [DataAtto] DATETIME,
  [DataNotifica] DATETIME,
  [FirmaAttoPrincipale] INT,
  [FirmaProcuraLiti] INT,
  [OpzioneNIR] SMALLINT,
  [ProcuraLitiEsclusa] BIT DEFAULT 0,
  [CodUtenteMittente] INT,
  [CodFiscaleFirmatario] TEXT COLLATE NOCASE,
  [NirEsclusa] BIT DEFAULT 0,
  [Tipo] INT,
  [DescrizioneAtto] TEXT COLLATE NOCASE,
  [TipologiaDocumento] TEXT COLLATE NOCASE,
  [DataModifica] DATETIME,
  [DataDeposito] DATETIME,
  [Data] DATETIME
);
CREATE TABLE [PctAllegati] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdPct] INT,
  [Deleted] BIT DEFAULT 0,
  [Attivo] BIT DEFAULT 0,
  [IdRefXml] TEXT COLLATE NOCASE,
  [IsIdRefPCT] BIT DEFAULT 0,
  [Tipologia] SMALLINT,
  [NomeFile] TEXT COLLATE NOCASE,
  [Dimensione] INT,
  [DaFirmare] BIT DEFAULT 0,
  [DataInserimento] DATETIME,
  [TipoFile] SMALLINT,
  [ImprontaMD5] TEXT COLLATE NOCASE,
  [ImprontaSha256] TEXT COLLATE NOCASE,
  [Descrizione] TEXT COLLATE NOCASE,
  [AddToConformità] BIT DEFAULT 0
);
CREATE TABLE [PctSoggettoNotificato] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodiceFiscale] TEXT COLLATE NOCASE,
  [IndirizzoPEC] TEXT COLLATE NOCASE,
  [RegistroPEC] SMALLINT,
  [IdAllegatoPct] INT,
  [IdPct] INT
);
CREATE TABLE [PctStati] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdPct] INT,
  [Stato] INT,
  [DataStato] DATETIME,
  [CodUtenteLoggato] INT,
  [VersioneAgenda] INT,
  [DescrizioneEsito] TEXT COLLATE NOCASE,
  [MessageId] TEXT COLLATE NOCASE
);
CREATE TABLE [PendenzePratica] (
  [CodPratica] INT,
  [IdPendenza] TEXT COLLATE NOCASE,
  [RegistroDecode] TEXT COLLATE NOCASE,
  [NumeroRuolo] TEXT COLLATE NOCASE,
  [AnnoRuolo] INT,
  [NumeroEstensione] TEXT COLLATE NOCASE,
  [Debitori] TEXT COLLATE NOCASE,
  [Creditori] TEXT COLLATE NOCASE,
  [Provenienza] TEXT COLLATE NOCASE,
  [DescrizioneRito] TEXT COLLATE NOCASE,
  [TipoDocumento] TEXT COLLATE NOCASE,
  [DataRichiesta] DATETIME,
  [DataTermine] DATETIME,
  [DataSollecito] DATETIME,
  [DataConsegna] DATETIME,
  [DataImportPW] DATETIME,
  [OraImportPW] DATETIME
);
CREATE TABLE [PosizioneProcessuale] (
  [Descrizione] TEXT COLLATE NOCASE,
  [CodPosizProcessuale] INT,
  [Default] BIT DEFAULT 0,
  [CodPolisweb] TEXT COLLATE NOCASE
);
CREATE TABLE [Pratica] (
  [CodPratica] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodTitolare] INT,
  [RifInterno] TEXT(25) COLLATE NOCASE,
  [Oggetto] TEXT(255) COLLATE NOCASE,
  [Note] MEMO COLLATE NOCASE,
  [CodStatoPratica] INT,
  [DecorrenzaStato] DATETIME,
  [DataInizio] DATETIME,
  [CampoTesto1] TEXT(255) COLLATE NOCASE,
  [CampoTesto2] TEXT(255) COLLATE NOCASE,
  [CampoNumerico1] INT,
  [CampoNumerico2] INT,
  [NumeroSentenza] TEXT(50) COLLATE NOCASE,
  [Provvedimento] DATETIME,
  [Registrazione] DATETIME,
  [DepositoSentenza] DATETIME,
  [NotificaSentenza] DATETIME,
  [PassaggioGiudicato] DATETIME,
  [NotaA] TEXT(255) COLLATE NOCASE,
  [NotaB] MEMO COLLATE NOCASE,
  [FlagNote] BIT DEFAULT 0,
  [CodPolisWeb] TEXT(50) COLLATE NOCASE,
  [StatoPolisweb] TEXT(255) COLLATE NOCASE,
  [IdFascicoloPW] TEXT(15) COLLATE NOCASE,
  [numeroRuoloImportPW] TEXT(15) COLLATE NOCASE,
  [annoRuoloImportPW] TEXT(4) COLLATE NOCASE,
  [idDfaImportPW] TEXT(15) COLLATE NOCASE,
  [subProcImportPW] TEXT(2) COLLATE NOCASE,
  [settoreImportPW] TEXT(1) COLLATE NOCASE,
  [VisionePresa] BIT DEFAULT 0,
  [RegistroImportPW] TEXT(2) COLLATE NOCASE,
  [EnteImportPW] TEXT(13) COLLATE NOCASE,
  [DataUltimaUdienzaPW] DATETIME,
  [Registro] TEXT(2) COLLATE NOCASE,
  [TipoSentenza] TEXT(255) COLLATE NOCASE,
  [ProvvedimentoSentenza] TEXT(255) COLLATE NOCASE,
  [EsitoSentenza] TEXT(255) COLLATE NOCASE,
  [ImportoSentenza] DOUBLE,
  [UltimaOperazionePW] INT,
  [CodPraticaPrecedente] INT,
  [fattelRifAmministrazione] TEXT(11) COLLATE NOCASE,
  [fattelCausale] TEXT(200) COLLATE NOCASE
);
CREATE TABLE [PraticaDati] (
  [Id] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodPratica] INT,
  [CodTipologia] INT,
  [CodSettore] INT,
  [CodAutorita] INT,
  [CodProcedimento] SMALLINT,
  [DataInizio] DATETIME,
  [Attivo] TINYINT,
  [Valore] CURRENCY,
  [ValoreIndeterminato] SMALLINT,
  [ContributoUnificato] CURRENCY
);
CREATE TABLE [PraticaDiritti] (
  [CodUtente] INT,
  [CodPratica] INT,
  [Visualizzazione] BIT DEFAULT 0
);
CREATE TABLE [PraticaParcella] (
  [CodPratica] INT,
  [MaggiorazioneConciliazione] REAL,
  [AumentoPiuParti] REAL,
  [AumentoAzioneClasse] REAL,
  [AumentoLibero] REAL,
  [AumentoFondatezza] REAL,
  [AumentoGrandeValore] DOUBLE,
  [RiduzioneQuestioniFatto] REAL,
  [RiduzioneArt96] REAL,
  [RiduzioneOstativa] REAL,
  [RiduzionePraticante] REAL,
  [RiduzioneLibera] REAL
);
CREATE TABLE [Privacy] (
  [CodUtente] INT,
  [DataProssimaRevisione] DATETIME
);
CREATE TABLE [ProcessoTelematico] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [NomeModuloPdfScelto] TEXT COLLATE NOCASE,
  [DataUltimaModifica] DATETIME,
  [Attestazione_InserisciImpronta] BIT DEFAULT 0,
  [AttestazioneGenerataByAgenda] BIT DEFAULT 0,
  [CodUtenteFirmatario] INT,
  [PecUfficioDestinazione] TEXT COLLATE NOCASE,
  [Descrizione] TEXT COLLATE NOCASE,
  [CodUtente] INT,
  [CodPratica] INT,
  [TipoAtto] SMALLINT,
  [DataCreazione] DATETIME
);
CREATE TABLE [ProcessoTelematicoAllegati] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [IdProcessoTelematico] INT,
  [Tipologia] TEXT COLLATE NOCASE,
  [NomeFile] TEXT COLLATE NOCASE,
  [NomeFileFirmato] TEXT COLLATE NOCASE,
  [Dimensione] INT,
  [DataInserimento] DATETIME,
  [AddToConformità] BIT DEFAULT 0,
  [TipoFirma] SMALLINT,
  [Descrizione] TEXT COLLATE NOCASE,
  [TipoDiFile] SMALLINT
);
CREATE TABLE [RegistriPEC] (
  [IdRegistro] INT,
  [IdFisso] SMALLINT,
  [Sigla] TEXT COLLATE NOCASE,
  [Nome] TEXT COLLATE NOCASE,
  [Descrizione] TEXT COLLATE NOCASE,
  [UrlWeb] TEXT COLLATE NOCASE
);
CREATE TABLE [RegistriPolisweb] (
  [CodRegistro] TEXT COLLATE NOCASE,
  [Descrizione] TEXT COLLATE NOCASE,
  [Urn] TEXT COLLATE NOCASE,
  [SettorePW] TINYINT,
  [Alias] TEXT COLLATE NOCASE
);
CREATE TABLE [Scadenza] (
  [ID_Scadenza] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodPratica] INT,
  [CodUtente] INT,
  [ID_VoceTariffario] INT,
  [DescrizioneScadenza] TEXT(255) COLLATE NOCASE,
  [DataScadenza] DATETIME,
  [OraScadenza] DATETIME,
  [Allarme] INT,
  [GiorniPrimaAllarme] INT,
  [Priorita] INT,
  [CodTipoScadenza] INT,
  [UfficioCompetente] TEXT(200) COLLATE NOCASE,
  [NoteScadenza] MEMO COLLATE NOCASE,
  [Stato] INT,
  [FlagAttivitaGratuita] BIT DEFAULT 0,
  [ID_AttivitaPredefinita] INT,
  [IDScadenzaPadre] INT,
  [DistanzaPadre] INT,
  [UnitaDistanzaPadre] TEXT(50) COLLATE NOCASE,
  [TempoPrescrizione] INT,
  [TipoTempoPrescizione] TEXT(10) COLLATE NOCASE,
  [CampoTesto1] TEXT(255) COLLATE NOCASE,
  [CampoTesto2] TEXT(255) COLLATE NOCASE,
  [CampoNumerico1] INT,
  [CampoNumerico2] DOUBLE,
  [IdEventoGoogle] TEXT(255) COLLATE NOCASE,
  [DataOraInsertDbPW] DATETIME,
  [DataOraScadenzaPW] DATETIME,
  [GiudicePW] TEXT(255) COLLATE NOCASE,
  [DescScadenzaPW] TEXT(255) COLLATE NOCASE,
  [UltimaAzionePW] INT,
  [AnnullataDalPW] BIT DEFAULT 0,
  [SettoreImportPW] TEXT(6) COLLATE NOCASE,
  [RegistroImportPW] TEXT(2) COLLATE NOCASE,
  [EnteImportPW] TEXT(13) COLLATE NOCASE,
  [TipoAnnullamento] INT,
  [Durata] DATETIME
);
CREATE TABLE [SettingsFatturazione] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [CodUtente] INT,
  [SettingsGenerici] BIT DEFAULT 0,
  [Attivo] BIT DEFAULT 0,
  [DataAttivazione] DATETIME,
  [DataDisattivazione] DATETIME,
  [CassaAvvocati] DOUBLE,
  [RitenutaAcconto] DOUBLE,
  [IVA] DOUBLE,
  [RegimeAgevolato] BIT DEFAULT 0,
  [TipoRegimeAgevolato] INT,
  [BolloRegimeAgevolato] DOUBLE,
  [SogliaApplicazioneBollo] DOUBLE,
  [CreatoAutomaticamente] BIT DEFAULT 0,
  [AutorizzazioneMarcaDaBollo] TEXT(255) COLLATE NOCASE,
  [fattelCodRegimeFiscale] TEXT(4) COLLATE NOCASE,
  [fattelArticoloRegFisc] TEXT(100) COLLATE NOCASE,
  [fattelCodTipoCassa] TEXT(4) COLLATE NOCASE,
  [fattelEnte] INT,
  [fattelIndirizzoPecSdi] TEXT(255) COLLATE NOCASE,
  [fattelProgressivoInvio] TEXT COLLATE NOCASE,
  [fattelModalitaProgressivoInvio] INT,
  [FlagFatturaElettronica] BIT DEFAULT 0
);
CREATE TABLE [SettorePratica] (
  [CodSettore] INT,
  [Descrizione] TEXT COLLATE NOCASE
);
CREATE TABLE [SpesePratica] (
  [CodPratica] INT,
  [Data] DATETIME,
  [DescrizioneStato] TEXT COLLATE NOCASE,
  [Parte] TEXT COLLATE NOCASE,
  [Beneficiario] TEXT COLLATE NOCASE,
  [TotaleMovimento] DOUBLE,
  [DataImportPW] DATETIME,
  [OraImportPW] DATETIME
);
CREATE TABLE [StatiPassiviPratica] (
  [CodPratica] INT,
  [Creditore] TEXT COLLATE NOCASE,
  [NumeroEtipoInsinuazione] TEXT COLLATE NOCASE,
  [DescrizioneCredito] TEXT COLLATE NOCASE,
  [StatoCredito] TEXT COLLATE NOCASE,
  [ImportoCredito] DOUBLE,
  [CapitaleCredito] DOUBLE,
  [DataDecorrenzaCredito] DATETIME,
  [DataImportPW] DATETIME,
  [OraImportPW] DATETIME
);
CREATE TABLE [StatoPratica] (
  [CodStatoPratica] INT,
  [StatoPratica] TEXT COLLATE NOCASE,
  [Rinvio] BIT DEFAULT 0
);
CREATE TABLE [StoricoAccessi] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Utente] TEXT COLLATE NOCASE,
  [DataAccesso] DATETIME,
  [DataUscita] DATETIME
);
CREATE TABLE [StoricoPwDocumenti] (
  [IdInterrogazione] INT,
  [OperazioneEffettuata] SMALLINT,
  [CodPratica] INT,
  [IdDocumentoAgenda] INT,
  [Descrizione] TEXT COLLATE NOCASE,
  [Data] DATETIME,
  [NomeFile] TEXT COLLATE NOCASE,
  [FlagPolisweb] SMALLINT,
  [IdDocumentoPolisweb] TEXT COLLATE NOCASE,
  [IdAllegatoPolisweb] TEXT COLLATE NOCASE,
  [Autore] TEXT COLLATE NOCASE,
  [OriginalePW] BIT DEFAULT 0,
  [Scaricato] BIT DEFAULT 0
);
CREATE TABLE [StoricoPwErrori] (
  [IdInterrogazione] INT,
  [ServizioInteressato] SMALLINT,
  [TestoErrore] TEXT COLLATE NOCASE,
  [ExceptionMessage] TEXT COLLATE NOCASE,
  [ExceptionStackTrace] TEXT COLLATE NOCASE,
  [ExceptionInnerMessage] TEXT COLLATE NOCASE,
  [DataOra] DATETIME,
  [CodPratica] INT
);
CREATE TABLE [StoricoPwEventi] (
  [IdInterrogazione] INT,
  [OperazioneEffettuata] SMALLINT,
  [CodPratica] INT,
  [IdEvento] INT,
  [Tipo] TEXT COLLATE NOCASE,
  [Descrizione] MEMO COLLATE NOCASE,
  [Data] DATETIME,
  [DataRegistrazione] DATETIME,
  [IdDocumento] TEXT COLLATE NOCASE,
  [AttorePrincipale] TEXT COLLATE NOCASE,
  [ConvenutoPrincipale] TEXT COLLATE NOCASE
);
CREATE TABLE [StoricoPwFascicoliInteressati] (
  [IdInterrogazione] INT,
  [CodPratica] INT,
  [NumeroRuolo] TEXT COLLATE NOCASE,
  [AnnoRuolo] INT,
  [SubProcedimento] TEXT COLLATE NOCASE,
  [OperazioneEffettuata] SMALLINT,
  [RifInterno] TEXT COLLATE NOCASE
);
CREATE TABLE [StoricoPwForo] (
  [IdInterrogazione] INT,
  [PostSincronizzazione] BIT DEFAULT 0,
  [OperazioneEffettuata] SMALLINT,
  [IdForo] INT,
  [CodPratica] INT,
  [Foro] TEXT COLLATE NOCASE,
  [Giudice] TEXT COLLATE NOCASE,
  [Sezione] TEXT COLLATE NOCASE,
  [NumeroRuolo] TEXT COLLATE NOCASE,
  [DescRuolo] TEXT COLLATE NOCASE,
  [DescMateria] TEXT COLLATE NOCASE,
  [DescOggetto] TEXT COLLATE NOCASE,
  [Grado] TEXT COLLATE NOCASE,
  [Rito] TEXT COLLATE NOCASE,
  [SubProcedimento] TEXT COLLATE NOCASE,
  [CodForo] INT
);
CREATE TABLE [StoricoPwInterrogazioni] (
  [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [DataInizio] DATETIME,
  [Stato] SMALLINT,
  [DurataMillisecondi] INT,
  [CodUtente] INT,
  [IdSincronizzazione] INT,
  [CodUtenteLoggato] INT,
  [Settore] TEXT COLLATE NOCASE,
  [Ente] TEXT COLLATE NOCASE,
  [Registro] TEXT COLLATE NOCASE,
  [Ruolo] TEXT COLLATE NOCASE
);
CREATE TABLE [StoricoPwParti] (
  [IdInterrogazione] INT,
  [PostSincronizzazione] BIT DEFAULT 0,
  [OperazioneEffettuata] SMALLINT,
  [CodUtente] INT,
  [CodPratica] INT,
  [Nome] TEXT COLLATE NOCASE,
  [CodiceFiscale] TEXT COLLATE NOCASE,
  [Piva] TEXT COLLATE NOCASE,
  [FlagEnte] BIT DEFAULT 0,
  [FlagSocieta] BIT DEFAULT 0,
  [CodTipoUtente] SMALLINT,
  [NaturaGiuridica] TEXT COLLATE NOCASE,
  [DataNascita] DATETIME,
  [RuoloSocietario] TEXT COLLATE NOCASE,
  [Insinuato] TEXT COLLATE NOCASE,
  [Indirizzo] TEXT COLLATE NOCASE,
  [Citta] TEXT COLLATE NOCASE,
  [Provincia] TEXT COLLATE NOCASE,
  [Cap] TEXT COLLATE NOCASE,
  [LuogoNascita] TEXT COLLATE NOCASE,
  [IndirizzoUfficio] TEXT COLLATE NOCASE,
  [CittaUfficio] TEXT COLLATE NOCASE,
  [ProvinciaUfficio] TEXT COLLATE NOCASE,
  [CapUfficio] TEXT COLLATE NOCASE,
  [Cognome] TEXT COLLATE NOCASE
);
CREATE TABLE [StoricoPwPratiche] (
  [IdInterrogazione] INT,
  [PostSincronizzazione] BIT DEFAULT 0,
  [OperazioneEffettuata] SMALLINT,
  [CodPratica] INT,
  [RifInterno] TEXT COLLATE NOCASE,
  [CodTipologia] SMALLINT,
  [CodSettore] SMALLINT,
  [CodAutorita] INT,
  [CodProcedimento] SMALLINT,
  [Valore] TEXT COLLATE NOCASE,
  [ValoreIndeterminato] SMALLINT,
  [ContributoUnificato] CURRENCY,
  [DataInizio] DATETIME,
  [DataUltimaUdienzaPW] DATETIME,
  [StatoPolisweb] TEXT COLLATE NOCASE,
  [CodTitolare] INT,
  [CodStatoPratica] SMALLINT,
  [Oggetto] TEXT COLLATE NOCASE,
  [NumeroSentenza] TEXT COLLATE NOCASE,
  [DepositoSentenza] DATETIME,
  [TipoSentenza] TEXT COLLATE NOCASE,
  [ProvvedimentoSentenza] TEXT COLLATE NOCASE,
  [EsitoSentenza] TEXT COLLATE NOCASE,
  [ImportoSentenza] DOUBLE,
  [Registro] TEXT COLLATE NOCASE
);
CREATE TABLE [StoricoPwScadenze] (
  [IdInterrogazione] INT,
  [PostSincronizzazione] BIT DEFAULT 0,
  [OperazioneEffettuata] SMALLINT,
  [CodPratica] INT,
  [CodUtente] INT,
  [IdScadenza] INT,
  [Allarme] TINYINT,
  [GiorniPrimaAllarme] SMALLINT,
  [DescrizioneScadenza] TEXT COLLATE NOCASE,
  [DataOraScadenza] DATETIME,
  [Priorita] SMALLINT,
  [CodTipoScadenza] SMALLINT,
  [Stato] SMALLINT,
  [UfficioCompetente] TEXT COLLATE NOCASE,
  [DataOraInsertDbPW] DATETIME,
  [GiudicePW] TEXT COLLATE NOCASE,
  [AnnullataDalPW] BIT DEFAULT 0,
  [NoteScadenza] TEXT COLLATE NOCASE
);
CREATE TABLE [StudioLegale] (
  [CodStudio] INTEGER PRIMARY KEY AUTOINCREMENT,
  [RagioneSociale] TEXT(255) COLLATE NOCASE,
  [Nome] TEXT(50) COLLATE NOCASE,
  [Cognome] TEXT(50) COLLATE NOCASE,
  [Titolo] TEXT(50) COLLATE NOCASE,
  [Indirizzo] TEXT(255) COLLATE NOCASE,
  [Citta] TEXT(100) COLLATE NOCASE,
  [Cap] TEXT(50) COLLATE NOCASE,
  [Provincia] TEXT(50) COLLATE NOCASE,
  [Tel] TEXT(50) COLLATE NOCASE,
  [Fax] TEXT(50) COLLATE NOCASE,
  [Cell] TEXT(50) COLLATE NOCASE,
  [Email] TEXT(50) COLLATE NOCASE,
  [PIva] TEXT(50) COLLATE NOCASE,
  [CodiceFiscale] TEXT(20) COLLATE NOCASE
);
CREATE TABLE [TipologiaAtto] (
  [IdTipologiaAtto] INT,
  [Descrizione] TEXT COLLATE NOCASE
);
CREATE TABLE [TipologiaPratica] (
  [Descrizione] TEXT COLLATE NOCASE,
  [CodTipologiaPratica] INT
);
CREATE TABLE [TipoUtente] (
  [CodTipoUtente] INT,
  [Descrizione] TEXT(50) COLLATE NOCASE,
  [PosizioneParte] BIT DEFAULT 0,
  [CodTipoUtenteLink] INT
);
CREATE TABLE [TutorialGuardati] (
  [CodUtente] INT,
  [IdTutorial] TEXT COLLATE NOCASE,
  [VersioneTutorial] SMALLINT
);
CREATE TABLE [Udienza] (
  [ID_Udienza] INTEGER PRIMARY KEY AUTOINCREMENT,
  [ID_Scadenza] INT,
  [DataProvenienza] DATETIME,
  [DataSuccessiva] DATETIME,
  [Adempimento] MEMO COLLATE NOCASE,
  [Note] MEMO COLLATE NOCASE,
  [Provvedimento] MEMO COLLATE NOCASE,
  [ID_ForoPratica] INT,
  [Autorita] TEXT(200) COLLATE NOCASE,
  [CampoTesto1] TEXT(255) COLLATE NOCASE,
  [CampoNumerico1] INT
);

-- Saved queries (Jet's stored queries): run by "EXECUTE <Name> arg, …"; the arguments take the body's
-- parameters in order of first appearance (or of a leading "PARAMETERS …;" clause).
CREATE TABLE [_SavedQueries] (
  [Name] TEXT PRIMARY KEY COLLATE NOCASE,
  [Sql] TEXT
);
INSERT INTO [_SavedQueries] VALUES ('INSERTP_TBL_LinkParti', 'INSERT INTO LinkParti (CodPratica, CodUtente, CodPosizProcessuale, CodTipoUtente, [Note], IntestatarioPratica) VALUES (@CodPratica, @CodUtente, @CodPosizProcessuale, @CodTipoUtente, @Note, @IntestatarioPratica)');
INSERT INTO [_SavedQueries] VALUES ('SELECTP_VAL_PraticaDescrizione', 'SELECT Pratica.CodPratica, Pratica.RifInterno, Pratica.Oggetto, (SELECT TOP 1 AnagraficaUtente.Cognome + '' '' + AnagraficaUtente.Nome FROM LinkParti INNER JOIN AnagraficaUtente ON LinkParti.CodUtente = AnagraficaUtente.CodUtente WHERE LinkParti.CodPratica = Pratica.CodPratica AND LinkParti.CodTipoUtente = 1 ORDER BY LinkParti.IntestatarioPratica DESC) AS Parte, (SELECT TOP 1 AnagraficaUtente.Cognome + '' '' + AnagraficaUtente.Nome FROM LinkParti INNER JOIN AnagraficaUtente ON LinkParti.CodUtente = AnagraficaUtente.CodUtente WHERE LinkParti.CodPratica = Pratica.CodPratica AND LinkParti.CodTipoUtente = 2) AS Controparte FROM Pratica WHERE Pratica.CodPratica = @CodPratica');

-- Reference rows read by the program's loaders.
INSERT INTO [Configurazione] ([key], [value]) VALUES ('ultimobackup', ''), ('FiltroCertificatiAttivo', 'False'),
  ('cassaAvvocati', '4'), ('iva', '22'), ('ritenutaAcconto', '20'), ('flagContribuenteMinimo', 'False'),
  ('bollo', '2'), ('sogliaContribuentiMinimi', '77,47');

INSERT INTO [StudioLegale] ([RagioneSociale]) VALUES ('');

INSERT INTO [DatiConfigPolisweb] ([CodUtente], [NomeParametro], [Valore], [Commento]) VALUES
  (0, 'TimeoutRequestPolisweb', '120000', 'Timeout in millisecondi delle richieste ai registri');

INSERT INTO [TipoUtente] VALUES (0, 'Personali', 0, 0), (1, 'Cliente', 1, 3), (2, 'Controparte', 1, 4),
  (3, 'Avvocato dello studio', 0, 1), (4, 'Avvocato di controparte', 0, 2), (5, 'Avvocato domiciliatario', 0, 1),
  (6, 'Collaboratore', 0, 0), (7, 'Ausiliario', 0, 0), (8, 'CTP', 0, 1), (9, 'Domiciliatario di controparte', 0, 2),
  (10, 'CTU', 0, 0), (11, 'Dominus', 0, 0), (12, 'Consulente di controparte', 0, 2), (13, 'Consulente di parte', 0, 1),
  (14, 'Altri', 0, 0), (15, 'Codifensore', 0, 1);

INSERT INTO [StatoPratica] VALUES (1, 'In corso', 0), (2, 'Rinviata', 1), (3, 'Sospesa', 0), (4, 'In decisione', 0),
  (5, 'Definita', 0), (6, 'Transatta', 0), (7, 'Archiviata', 0), (8, 'Chiusa', 0);

INSERT INTO [SettorePratica] VALUES (1, 'Amministrativo'), (2, 'Penale'), (3, 'Stragiudiziale'), (4, 'Civile'),
  (5, 'Tributario'), (6, 'Lavoro'), (7, 'Procedimenti speciali'), (8, 'Procedimenti esecutivi'), (9, 'Contabile'),
  (10, 'Internazionale'), (11, 'Previdenziale'), (12, 'Fallimentare'), (13, 'Mediazione'), (14, 'Negoziazione');

INSERT INTO [TipologiaPratica] ([CodTipologiaPratica], [Descrizione]) VALUES (1, 'Giudiziale'), (2, 'Stragiudiziale');

INSERT INTO [PosizioneProcessuale] ([CodPosizProcessuale], [Descrizione], [Default], [CodPolisweb]) VALUES
  (1, 'Attore principale', 1, 'AT'), (2, 'Attore', 1, 'AA'), (3, 'Intervenuto', 1, 'IN'), (4, 'Convenuto principale', 1, 'CO'),
  (5, 'Chiamato in causa', 1, 'CH'), (6, 'Convenuto', 1, 'CA'), (7, 'Ricorrente', 1, 'RI'), (8, 'Resistente', 1, 'RE'),
  (9, 'Appellante', 1, 'AP'), (10, 'Appellato', 1, 'AO'), (11, 'Debitore', 1, 'DE'), (12, 'Creditore', 1, 'CR'),
  (13, 'Creditore procedente', 1, 'CP');

INSERT INTO [Autorita] ([CodAutorita], [CodAutoritaFisso], [Descrizione]) VALUES (5, 5, 'Giudice di Pace'), (6, 6, 'Tribunale'),
  (7, 7, 'Corte d''Appello'), (8, 8, 'Corte di Cassazione civile'), (10, 10, 'Tribunale fallimentare'), (16, 16, 'Corte di Cassazione penale'),
  (21, 21, 'Tribunale del lavoro'), (23, 23, 'Corte d''Appello del lavoro'), (33, 33, 'Tribunale delle esecuzioni');

INSERT INTO [RegistriPEC] VALUES (1, 1, 'ReGIndE', 'Registro Generale degli Indirizzi Elettronici', 'Registro del Ministero della Giustizia', ''),
  (2, 2, 'INI-PEC', 'Indice Nazionale degli Indirizzi PEC', 'Imprese e professionisti', ''),
  (3, 3, 'IPA', 'Indice delle Pubbliche Amministrazioni', 'Pubbliche amministrazioni', ''),
  (4, 4, 'ANPR', 'Anagrafe Nazionale della Popolazione Residente', 'Domicili digitali', ''),
  (5, 5, '', 'Elenco PA', 'Elenco delle pubbliche amministrazioni', '');

INSERT INTO [RegistriPolisweb] ([CodRegistro], [Descrizione], [Urn], [SettorePW], [Alias]) VALUES
  ('CC', 'Contenzioso Civile', 'urn:CONS-CONTCIV', 1, ''), ('DL', 'Diritto del Lavoro', 'urn:CONS-LAV', 1, ''),
  ('VG', 'Volontaria Giurisdizione', 'urn:CONS-VOLGIU', 1, ''), ('PC', 'Procedure Concorsuali', 'urn:CONS-PROCON', 2, ''),
  ('EM', 'Esecuzioni Mobiliari', 'urn:CONS-ESEMOB', 2, ''), ('EI', 'Esecuzioni Immobiliari', 'urn:CONS-ESEIMM', 2, ''),
  ('GP', 'Procedimenti davanti al Giudice di Pace', 'urn:CONS-GDP', 3, ''), ('KC', 'Civile', 'urn:CONS-CASSCI', 4, ''),
  ('KP', 'Penale', 'urn:CONS-CASSPE', 4, '');

INSERT INTO [OrdiniAvvocati] ([Descrizione]) VALUES ('Ordine degli Avvocati di Milano'), ('Ordine degli Avvocati di Napoli'),
  ('Ordine degli Avvocati di Roma'), ('Ordine degli Avvocati di Torino');

-- The office's first lawyer, whom the start logs in on a fresh install.
INSERT INTO [AnagraficaUtente] ([CodUtente], [IdOrdineAvvocato], [Cognome], [Nome], [CodTipoUtente], [CodiceFiscale], [NaturaGiuridica], [Email])
  VALUES (1, 3, 'Rossi', 'Mario', 3, 'RSSMRA80A01H501U', 'PFI', 'agenda@localhost');

-- The program looks for a newer version at start (the general setting CheckVersione).
INSERT INTO [DatiConfigPolisweb] ([CodUtente], [NomeParametro], [Valore]) VALUES (0, 'CheckVersione', 'true');

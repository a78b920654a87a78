-- ============================================================================
-- GalriRo database schema 2.4.0 (SQLite)
-- Run by Database.CreateDatabase() as ONE Mono.Data.Sqlite command; the version
-- row ("2.4.0") is inserted by Database.Init() right after this script.
--
-- Both the Mono.Data.Sqlite repositories and the SQLite.Net repositories work on
-- this file; both store DateTime as text "yyyy-MM-dd HH:mm:ss.FFFFFFF" and bool as
-- 0/1.
--  * Amount columns are REAL: Mono binds DbType.Decimal as text, REAL affinity
--    turns it back into a number that GetFloat can read.
--  * Columns read with GetString are TEXT.
--  * Pflanzenschutzmittel, PflanzenschutzmittelKulturarten and
--    BuchungPflanzenschutzmittel are filled by inserts without a column list, so
--    their column order and count are fixed.
-- ============================================================================

-- ---------------------------------------------------------------- meta tables
-- SQLiteDBDescriptionRepository: SELECT/INSERT/UPDATE [DBDescription].[Version]
CREATE TABLE IF NOT EXISTS DBDescription (
    Version TEXT NOT NULL                       -- "2.4.0"
);

-- SQLiteLicenceRepository: "Select License From Activation" / Insert (License); value is Crypt.CryptString()
CREATE TABLE IF NOT EXISTS Activation (
    License TEXT
);

-- SQLiteSettingsRepository: Einstellungen(GeraeteNr, Server, PW, Port); one row; PW = Crypt.CryptString()
CREATE TABLE IF NOT EXISTS Einstellungen (
    GeraeteNr TEXT,                             -- device number = HTTP user name (GetString -> must be TEXT)
    Server    TEXT,                             -- host name / IP of the DAS server
    PW        TEXT,                             -- obfuscated password
    Port      INTEGER                           -- NULL is read as 32080
);

-- ------------------------------------------------------- master data (import)
-- SQLiteCulturesRepository + SQLite.Net class Kulturart [Table("Kulturarten")], Id->[Column("KulturartId")]
CREATE TABLE IF NOT EXISTS Kulturarten (
    KulturartId INTEGER PRIMARY KEY,
    Nummer      INTEGER NOT NULL DEFAULT 0,
    Bezeichnung TEXT    NOT NULL DEFAULT '',
    Einheit     TEXT    NOT NULL DEFAULT '<E>'
);

-- SQLiteIlksRepository / SQLitePCLSortenRepository, class Sorte [Table("Sorten")], Id->SorteId
CREATE TABLE IF NOT EXISTS Sorten (
    SorteId     INTEGER PRIMARY KEY,
    Nummer      INTEGER NOT NULL DEFAULT 0,
    Bezeichnung TEXT    NOT NULL DEFAULT '',
    KulturartId INTEGER NOT NULL DEFAULT 0      -- -> Kulturarten.KulturartId
);
CREATE INDEX IF NOT EXISTS IX_Sorten_KulturartId ON Sorten (KulturartId);

-- SQLitePlotsRepository / SQLitePCLParzellenRepository, class Parzelle [Table("Parzellen")], Id->ParzelleId
CREATE TABLE IF NOT EXISTS Parzellen (
    ParzelleId  INTEGER PRIMARY KEY,
    Nummer      INTEGER NOT NULL DEFAULT 0,
    Bezeichnung TEXT    NOT NULL DEFAULT '',
    Flaeche     REAL    NOT NULL DEFAULT 0      -- ha
);

-- SQLiteEmployeesRepository / SQLitePCLMitarbeiterRepository, class Mitarbeiter [Table("Mitarbeiter")], Id->MitarbeiterId
CREATE TABLE IF NOT EXISTS Mitarbeiter (
    MitarbeiterId INTEGER PRIMARY KEY,
    Nummer        INTEGER NOT NULL DEFAULT 0,   -- XML <MITARBEITERNR>
    Vorname       TEXT    NOT NULL DEFAULT '',
    Nachname      TEXT    NOT NULL DEFAULT ''
);

-- SQLiteMachinesRepository / SQLitePCLMaschinenRepository, class Maschine [Table("Maschinen")], Id->MaschineId
CREATE TABLE IF NOT EXISTS Maschinen (
    MaschineId  INTEGER PRIMARY KEY,
    Nummer      INTEGER NOT NULL DEFAULT 0,
    Bezeichnung TEXT    NOT NULL DEFAULT ''
);

-- SQLiteFertilizersRepository / SQLitePCLDuengemittelRepository, class Duengemittel [Table("Duengemittel")], Id->DuengemittelId
CREATE TABLE IF NOT EXISTS Duengemittel (
    DuengemittelId INTEGER PRIMARY KEY,
    Nummer         INTEGER NOT NULL DEFAULT 0,
    Bezeichnung    TEXT    NOT NULL DEFAULT ''
);

-- SQLiteIndicatorsRepository / SQLitePCLBenutzerindikationenRepository, class Benutzerindikation, Id->BenutzerindikationId
CREATE TABLE IF NOT EXISTS Benutzerindikationen (
    BenutzerindikationId INTEGER PRIMARY KEY,
    Nummer               INTEGER NOT NULL DEFAULT 0,
    Bezeichnung          TEXT    NOT NULL DEFAULT '',
    KulturartId          INTEGER NOT NULL DEFAULT 0,
    WartezeitInTagen     INTEGER NOT NULL DEFAULT 0,
    Schadorganismus      TEXT    NOT NULL DEFAULT '',
    Einheit              TEXT    NOT NULL DEFAULT '<E>',
    MengeProHa           REAL                   -- NULL read as 0
);
CREATE INDEX IF NOT EXISTS IX_Benutzerindikationen_KulturartId ON Benutzerindikationen (KulturartId);

-- SQLiteProtectorsRepository: "insert or replace into [Pflanzenschutzmittel] values(@id,@number,@title)"
-- -> exactly these 3 columns in this order. Selected as "Id, Nummer, Bezeichnung".
CREATE TABLE IF NOT EXISTS Pflanzenschutzmittel (
    Id          INTEGER PRIMARY KEY,
    Nummer      INTEGER NOT NULL DEFAULT 0,
    Bezeichnung TEXT    NOT NULL DEFAULT ''
);

-- SQLiteProtectorsCulturesRepository: "insert or replace into PflanzenschutzmittelKulturarten values(@psmid,@cultureid)"
-- -> exactly 2 columns in this order.
CREATE TABLE IF NOT EXISTS PflanzenschutzmittelKulturarten (
    PflanzenschutzmittelId INTEGER NOT NULL,
    KulturartId            INTEGER NOT NULL,
    PRIMARY KEY (PflanzenschutzmittelId, KulturartId)
);

-- SQLiteWorkProcessesRepository (class WorkProcess)
CREATE TABLE IF NOT EXISTS Arbeitsverfahren (
    ArbeitsverfahrenId INTEGER PRIMARY KEY,
    Nummer             INTEGER,
    Bezeichnung        TEXT,
    IstBodenmassnahme  BOOLEAN,
    IstPflanzenschutz  BOOLEAN,
    IstDuengung        BOOLEAN,
    IstBetriebsmittel  BOOLEAN,                 -- always written NULL
    IstKronhoehen      BOOLEAN,                 -- always written NULL
    IstNMinAnalyse     BOOLEAN,                 -- always written NULL
    IstBodenanalyse    BOOLEAN,                 -- always written NULL
    IstPflanzung       BOOLEAN                  -- always written NULL
);

-- SQLiteWorkProcessesEmployeesRepository
CREATE TABLE IF NOT EXISTS ArbeitsverfahrenMitarbeiter (
    ArbeitsverfahrenId INTEGER NOT NULL,
    MitarbeiterId      INTEGER NOT NULL,
    StundenProHa       REAL,
    PRIMARY KEY (ArbeitsverfahrenId, MitarbeiterId)   -- makes "Insert or Replace" replace
);

-- SQLiteWorkProcessesFertilizersRepository
CREATE TABLE IF NOT EXISTS ArbeitsverfahrenDuengemittel (
    ArbeitsverfahrenId INTEGER NOT NULL,
    DuengemittelId     INTEGER NOT NULL,
    MengeProHa         REAL,
    PRIMARY KEY (ArbeitsverfahrenId, DuengemittelId)
);

-- SQLiteWorkProcessesGroundActionsRepository
CREATE TABLE IF NOT EXISTS ArbeitsverfahrenBodenmassnahmen (
    ArbeitsverfahrenId INTEGER PRIMARY KEY,
    Arbeitsbreite      REAL,
    Arbeitstiefe       REAL
);

-- SQLiteWorkProcessesMachinesRepository (column list order: MaschineId, ArbeitsverfahrenId, StundenProHa)
CREATE TABLE IF NOT EXISTS ArbeitsverfahrenMaschinen (
    MaschineId         INTEGER NOT NULL,
    ArbeitsverfahrenId INTEGER NOT NULL,
    StundenProHa       REAL,
    PRIMARY KEY (ArbeitsverfahrenId, MaschineId)
);

-- ------------------------------------------------ sets / plantings (Saetze)
-- SQLiteSetsRepository (Mono) + class Satz [Table("Saetze")], [PrimaryKey] Id->SatzId
-- Negative SatzId = created on the device (SQLitePCLSaetzeRepository.SatzSpeichern, Export deletes SatzId < 0).
CREATE TABLE IF NOT EXISTS Saetze (
    SatzId      INTEGER PRIMARY KEY,
    ParzelleId  INTEGER  NOT NULL DEFAULT 0,
    Flaeche     REAL     NOT NULL DEFAULT 0,
    Bezeichnung TEXT     NOT NULL DEFAULT '',   -- "<Parzelle> - <Sorte> - <Kulturart>"
    Nummer      TEXT     NOT NULL DEFAULT '',   -- string! (GetString / DbType.String)
    Zeitstempel DATETIME NOT NULL,
    GueltigVon  DATETIME NOT NULL,              -- bound as DbType.Date
    SorteId     INTEGER  NOT NULL DEFAULT 0,
    Gesamtmenge REAL,                           -- NULL read as 0
    MengeProHa  REAL                            -- NULL read as 0
);

-- SQLitePCLPflanzungMitarbeiterRepository / SQLitePlantingsEmployeesRepository, class PflanzungMitarbeiter (no PK)
CREATE TABLE IF NOT EXISTS PflanzungMitarbeiter (
    SatzId        INTEGER NOT NULL,
    MitarbeiterId INTEGER NOT NULL,
    Stunden       REAL    NOT NULL DEFAULT 0
);
CREATE INDEX IF NOT EXISTS IX_PflanzungMitarbeiter_SatzId ON PflanzungMitarbeiter (SatzId);

-- SQLitePCLPflanzungMaschinenRepository / SQLitePlantingsMachinesRepository, class PflanzungMaschine (no PK)
CREATE TABLE IF NOT EXISTS PflanzungMaschinen (
    SatzId     INTEGER NOT NULL,
    MaschineId INTEGER NOT NULL,
    Stunden    REAL    NOT NULL DEFAULT 0
);
CREATE INDEX IF NOT EXISTS IX_PflanzungMaschinen_SatzId ON PflanzungMaschinen (SatzId);

-- ------------------------------------------------------------------ bookings
-- SQLiteBookingsRepository (INSERT OR REPLACE keyed on BuchungId) + class Buchung [Table("Buchungen")], Id->BuchungId
-- Negative BuchungId = created on the device (SQLitePCLKomplettBuchungenRepository).
CREATE TABLE IF NOT EXISTS Buchungen (
    BuchungId         INTEGER PRIMARY KEY,
    Flaeche           REAL     NOT NULL DEFAULT 0,
    Datum             DATETIME NOT NULL,        -- bound as DbType.Date by Mono
    IstBodenmassnahme BOOLEAN  NOT NULL DEFAULT 0,
    IstDuengung       BOOLEAN  NOT NULL DEFAULT 0,
    IstPflanzenschutz BOOLEAN  NOT NULL DEFAULT 0,
    IstErnte          BOOLEAN  NOT NULL DEFAULT 0,
    Zeitstempel       DATETIME NOT NULL,
    KulturartId       INTEGER  NOT NULL DEFAULT 0,
    ErnteJahr         INTEGER  NOT NULL DEFAULT 0,
    IstImportiert     BOOLEAN  NOT NULL DEFAULT 0   -- 1 = came from server, 0 = to be exported
);

-- SQLiteBookingsSetsRepository / SQLitePCLBuchungSaetzeRepository, class BuchungSatz
CREATE TABLE IF NOT EXISTS BuchungSaetze (
    BuchungId INTEGER NOT NULL,
    SatzId    INTEGER NOT NULL
);
CREATE INDEX IF NOT EXISTS IX_BuchungSaetze_BuchungId ON BuchungSaetze (BuchungId);
CREATE INDEX IF NOT EXISTS IX_BuchungSaetze_SatzId    ON BuchungSaetze (SatzId);

-- SQLiteBookingsEmployeesRepository / SQLitePCLBuchungMitarbeiterRepository, class BuchungMitarbeiter
CREATE TABLE IF NOT EXISTS BuchungMitarbeiter (
    BuchungId     INTEGER NOT NULL,
    MitarbeiterId INTEGER NOT NULL,
    Stunden       REAL    NOT NULL DEFAULT 0    -- bound as DbType.Decimal (text) -> REAL needed
);
CREATE INDEX IF NOT EXISTS IX_BuchungMitarbeiter_BuchungId ON BuchungMitarbeiter (BuchungId);

-- SQLiteBookingsMachinesRepository / SQLitePCLBuchungMaschinenRepository, class BuchungMaschine
CREATE TABLE IF NOT EXISTS BuchungMaschinen (
    BuchungId  INTEGER NOT NULL,
    MaschineId INTEGER NOT NULL,
    Stunden    REAL    NOT NULL DEFAULT 0
);
CREATE INDEX IF NOT EXISTS IX_BuchungMaschinen_BuchungId ON BuchungMaschinen (BuchungId);

-- SQLiteBookingsFertilizersRepository / SQLitePCLBuchungDuengemittelRepository, class BuchungDuengemittel
CREATE TABLE IF NOT EXISTS BuchungDuengemittel (
    BuchungId      INTEGER NOT NULL,
    DuengemittelId INTEGER NOT NULL,
    Gesamtmenge    REAL    NOT NULL DEFAULT 0,
    MengeProHa     REAL    NOT NULL DEFAULT 0
);
CREATE INDEX IF NOT EXISTS IX_BuchungDuengemittel_BuchungId ON BuchungDuengemittel (BuchungId);

-- SQLiteBookingsProtectorsRepository.InsertBookingProtector:
--   "insert or replace into [BuchungPflanzenschutzmittel] values(@BuchungId, @PflanzenschutzmittelId, @MengeProHa, @Gesamtmenge)"
-- -> exactly 4 columns in THIS order (MengeProHa before Gesamtmenge).
-- class BuchungPflanzenschutzmittel has no [Table] -> SQLite.Net uses the class name = this table name.
CREATE TABLE IF NOT EXISTS BuchungPflanzenschutzmittel (
    BuchungId              INTEGER NOT NULL,
    PflanzenschutzmittelId INTEGER NOT NULL,
    MengeProHa             REAL    NOT NULL DEFAULT 0,
    Gesamtmenge            REAL    NOT NULL DEFAULT 0
);
CREATE INDEX IF NOT EXISTS IX_BuchungPflanzenschutzmittel_BuchungId ON BuchungPflanzenschutzmittel (BuchungId);

-- SQLiteBookingsIndicatorsRepository / SQLitePCLBuchungBenutzerindikationenRepository, class BuchungBenutzerindikation
CREATE TABLE IF NOT EXISTS BuchungBenutzerindikationen (
    BuchungId            INTEGER NOT NULL,
    BenutzerindikationId INTEGER NOT NULL,
    Gesamtmenge          REAL    NOT NULL DEFAULT 0,
    MengeProHa           REAL    NOT NULL DEFAULT 0
);
CREATE INDEX IF NOT EXISTS IX_BuchungBenutzerindikationen_BuchungId ON BuchungBenutzerindikationen (BuchungId);

-- SQLiteBookingsGroundActionsRepository / SQLitePCLBuchungBodenmassnahmeRepository, class BuchungBodenmassnahme
-- (one row per booking expected: SQLite.Net Get<BuchungBodenmassnahme>(BuchungId) in Export)
CREATE TABLE IF NOT EXISTS BuchungBodenmassnahmen (
    BuchungId     INTEGER NOT NULL,
    Arbeitsbreite REAL    NOT NULL DEFAULT 0,   -- m
    Arbeitstiefe  REAL    NOT NULL DEFAULT 0    -- m
);
CREATE INDEX IF NOT EXISTS IX_BuchungBodenmassnahmen_BuchungId ON BuchungBodenmassnahmen (BuchungId);

-- class BuchungErnte [Table("BuchungErnten")]: ErnteId [PrimaryKey][AutoIncrement]; only SQLite.Net touches it.
-- Cleared with the other booking tables after an export.
CREATE TABLE IF NOT EXISTS BuchungErnten (
    ErnteId     INTEGER PRIMARY KEY AUTOINCREMENT,
    BuchungId   INTEGER NOT NULL,
    ErtragProHa REAL    NOT NULL DEFAULT 0      -- double in the class
);
CREATE INDEX IF NOT EXISTS IX_BuchungErnten_BuchungId ON BuchungErnten (BuchungId);

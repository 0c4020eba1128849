-- The database that the SQL Server stand-in (stubs/sqlserver) serves: the invoicing program's
-- tables and procedures as far as the add-on reads them, with sample data. Run as the postgres
-- superuser with psql in a new, empty database szamlamester.
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'szamlamester') THEN
    CREATE ROLE szamlamester LOGIN;
  END IF;
END $$;
ALTER ROLE szamlamester PASSWORD 'Szamla2026';

CREATE SCHEMA dbo;
SET search_path = dbo;
SET client_encoding = 'UTF8';

-- smallint stands for SQL Server tinyint: the stand-in sends every smallint column as tinyint.
CREATE TABLE "Partner" (
  code serial PRIMARY KEY,
  ugyfelkod char(10),
  nev char(64) NOT NULL,
  tip_vevo bool, tip_szall bool, tip_bizado bool, tip_bizvevo bool,
  email char(40),
  homepage char(128),
  aktiv bool NOT NULL,
  utsomod timestamp NOT NULL,
  irsz char(10),
  varos char(32),
  utca char(64),
  kedvezmeny numeric(4,2),
  kapcsnev varchar(64),
  kapcstel char(32),
  csoport int,
  fizmod smallint,
  adoszam char(32),
  cegjszam char(32),
  bankszamla char(32),
  nav_irsz varchar(100), nav_telepules varchar(100), nav_kozterulet_neve varchar(100),
  nav_kozterulet_jellege varchar(100), nav_hazszam varchar(100), nav_epulet varchar(100),
  nav_lepcsohaz varchar(100), nav_szint varchar(100), nav_ajto varchar(100), nav_kerulet varchar(100)
);

-- code is wider than char(20): NAV_KOZTERULET_JELLEGE has 22 characters.
CREATE TABLE "SystemPrefs" (code char(32) PRIMARY KEY, ertek varchar(254));

-- LINQ to SQL writes the original value of a non-null bit column as a literal: ("aktiv" = 1).
CREATE FUNCTION public.bool_eq_int(bool, int) RETURNS bool LANGUAGE sql IMMUTABLE
  AS 'SELECT $1 = ($2 <> 0)';
CREATE OPERATOR public.= (LEFTARG = bool, RIGHTARG = int, FUNCTION = public.bool_eq_int);

-- Invoice headers and lines. The sample rows below get codes 1, 2, 3, … in the order given.
CREATE TABLE bizfej (
  code serial PRIMARY KEY,
  bizszam char(32),
  kelt timestamp,
  teljdatum timestamp,
  fizhat timestamp,
  partner int REFERENCES "Partner"
);

CREATE TABLE biztet (
  code serial PRIMARY KEY,
  bizfej int REFERENCES bizfej,
  cikkcode int,
  cikkszam char(32),
  megnevezes varchar(64),
  mennyiseg numeric(19,4),
  megyseg char(10),
  egysegar numeric(19,4),
  kedvezmeny numeric(9,4),
  eladar numeric(19,4),
  afa numeric(5,0),
  ertek numeric(19,4),
  raktar int,
  beszar numeric(19,4),
  karton numeric(19,4),
  garancia int,
  egyebinfo varchar(127)
);

-- The record of invoices sent to the online invoice API.
CREATE TABLE "NavOnlineSzamla" (
  bizfej int PRIMARY KEY,
  szamlaszam varchar(32),
  tranzid varchar(50),
  allapot varchar(20),
  kuldve timestamp
);

-- The selection both procedures share: with datefilter the fulfilment date lies between the
-- two dates, else the invoice number lies between the two numbers; a null bound leaves that
-- side open.
CREATE FUNCTION navexport_selected(h bizfej, datefilter bool, datum1 timestamp, datum2 timestamp,
                         szla1 varchar, szla2 varchar) RETURNS bool LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN datefilter
    THEN (datum1 IS NULL OR h.teljdatum >= datum1) AND (datum2 IS NULL OR h.teljdatum <= datum2)
    ELSE (szla1 IS NULL OR h.bizszam >= szla1) AND (szla2 IS NULL OR h.bizszam <= szla2) END
$$;

CREATE FUNCTION sp_navexport_bizfej(datefilter bool, datum1 timestamp, datum2 timestamp,
                                    szla1 varchar, szla2 varchar, ev int)
RETURNS TABLE (code int, adoszam char(20), kelt timestamp, teljdatum timestamp, fizhat timestamp,
  partnernev varchar(64), bizszam char(32), partner int, nav_irsz varchar(100),
  nav_telepules varchar(100), nav_kozterulet_jellege varchar(100),
  nav_kozterulet_neve varchar(100), nav_hazszam varchar(100), nav_ajto varchar(100),
  nav_epulet varchar(100), nav_kerulet varchar(100), nav_lepcsohaz varchar(100),
  nav_szint varchar(100))
LANGUAGE sql STABLE AS $$
  SELECT h.code, p.adoszam::char(20), h.kelt, h.teljdatum, h.fizhat, rtrim(p.nev), h.bizszam,
    h.partner, p.nav_irsz, p.nav_telepules, p.nav_kozterulet_jellege, p.nav_kozterulet_neve, p.nav_hazszam,
    p.nav_ajto, p.nav_epulet, p.nav_kerulet, p.nav_lepcsohaz, p.nav_szint
  FROM dbo.bizfej h JOIN dbo."Partner" p ON p.code = h.partner
  WHERE dbo.navexport_selected(h, datefilter, datum1, datum2, szla1, szla2)
    AND (coalesce(ev, 0) = 0 OR extract(year FROM h.kelt) = ev)
  ORDER BY h.code
$$;

CREATE FUNCTION sp_navexport_biztet(datefilter bool, datum1 timestamp, datum2 timestamp,
                                    szla1 varchar, szla2 varchar)
RETURNS TABLE (code int, bizfej int, cikkcode int, cikkszam char(32), megnevezes varchar(64),
  mennyiseg numeric(19,4), megyseg char(10), egysegar numeric(19,4), kedvezmeny numeric(9,4),
  eladar numeric(19,4), afa numeric(5,0), ertek numeric(19,4), raktar int, beszar numeric(19,4),
  karton numeric(19,4), garancia int, egyebinfo varchar(127))
LANGUAGE sql STABLE AS $$
  SELECT t.code, t.bizfej, t.cikkcode, t.cikkszam, t.megnevezes, t.mennyiseg, t.megyseg,
    t.egysegar, t.kedvezmeny, t.eladar, t.afa, t.ertek, t.raktar, t.beszar, t.karton, t.garancia,
    t.egyebinfo
  FROM dbo.biztet t JOIN dbo.bizfej h ON h.code = t.bizfej
  WHERE dbo.navexport_selected(h, datefilter, datum1, datum2, szla1, szla2)
  ORDER BY t.code
$$;

INSERT INTO "Partner" (nev, tip_vevo, aktiv, utsomod, adoszam, nav_irsz, nav_telepules,
  nav_kozterulet_neve, nav_kozterulet_jellege, nav_hazszam) VALUES
  ('Minta Kereskedelmi Kft.', true, true, '2026-01-15 10:00:00', '12345678-2-42',
   '1051', 'Budapest', 'Fő', 'utca', '12'),
  ('Hiányos Cím Bt.', true, true, '2026-01-15 10:00:00', '87654321-2-13',
   NULL, 'Szeged', 'Kárász', NULL, '5'),
  ('Kovács János', true, true, '2026-01-15 10:00:00', NULL,
   '4025', 'Debrecen', 'Piac', 'utca', '3');

INSERT INTO bizfej (bizszam, kelt, teljdatum, fizhat, partner) VALUES
  ('SZ-2026-0001', '2026-11-02', '2026-11-02', '2026-11-10', 1),
  ('SZ-2026-0002', '2026-11-15', '2026-11-15', '2026-11-30', 2),
  ('SZ-2026-0003', '2026-12-01', '2026-12-01', '2026-12-08', 3),
  ('SZ-2025-0120', '2025-12-20', '2025-12-20', '2025-12-28', 1);

-- egysegar is the net unit price, eladar the price after the (zero) discount, ertek the net
-- line total.
INSERT INTO biztet (bizfej, cikkcode, cikkszam, megnevezes, mennyiseg, megyseg, egysegar,
  kedvezmeny, eladar, afa, ertek, raktar, garancia) VALUES
  (1, 101, 'IRSZ-01', 'Irodaszék', 2, 'db', 45000, 0, 45000, 27, 90000, 1, 12),
  (1, 102, 'KONYV-01', 'Szakkönyv', 3, 'db', 5990, 0, 5990, 5, 17970, 1, 0),
  (2, 201, 'SZOLG-01', 'Tanácsadás', 4, 'óra', 12500, 0, 12500, 27, 50000, 1, 0),
  (3, 301, 'PAPIR-01', 'Nyomtatópapír', 10, 'csomag', 1890, 0, 1890, 27, 18900, 1, 0),
  (3, 302, 'KENYER-01', 'Kenyér', 2, 'db', 650, 0, 650, 5, 1300, 1, 0),
  (4, 101, 'IRSZ-01', 'Irodaszék', 1, 'db', 45000, 0, 45000, 27, 45000, 1, 12);

INSERT INTO "SystemPrefs" (code, ertek) VALUES
  ('CEGNEV', 'Minta Számlázó Kft.'), ('CEGADO', '11111111-2-42'),
  ('NAV_IRSZ', '1111'), ('NAV_TELEPULES', 'Budapest'), ('NAV_KOZTERULET_NEVE', 'Bartók Béla'),
  ('NAV_KOZTERULET_JELLEGE', 'út'), ('NAV_HAZSZAM', '10'), ('NAV_KERULET', 'XI'),
  ('NAV_EPULET', ''), ('NAV_LEPCSOHAZ', ''), ('NAV_SZINT', ''), ('NAV_AJTO', ''),
  ('DEVIZANEM', 'HUF'), ('ROUND0', '0'), ('ROUND1', '1'), ('ROUND2', '2'), ('ROUND3', '3'),
  ('ROUNDAFA', '2'), ('NAV_LOGIN', 'szmteszt01'), ('NAV_PASSWORD', 'Teszt-Jelszo-2026'),
  ('NAV_ALAIROKULCS', 'ab-cdef-0123-4567-89ab-cdef0123ABCD'),
  ('NAV_CSEREKULCS', '3A1B5C7D9E2F4061');

GRANT USAGE ON SCHEMA dbo TO szamlamester;
GRANT SELECT, INSERT, UPDATE, DELETE ON ALL TABLES IN SCHEMA dbo TO szamlamester;
GRANT USAGE, SELECT, UPDATE ON ALL SEQUENCES IN SCHEMA dbo TO szamlamester;
GRANT EXECUTE ON ALL FUNCTIONS IN SCHEMA dbo TO szamlamester;

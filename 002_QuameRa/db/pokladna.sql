-- Schema of the restaurant database `pokladna`: the tables and columns that the server's SQL
-- (CCashFactory.cs) and the client's commands name. DECIMAL where the code reads GetDecimal,
-- SMALLINT where it reads GetInt16, INT where it reads GetInt32.
CREATE DATABASE IF NOT EXISTS pokladna CHARACTER SET utf8mb4;
USE pokladna;

CREATE TABLE IF NOT EXISTS lidi (
  id INT AUTO_INCREMENT PRIMARY KEY,
  jmeno VARCHAR(50) NOT NULL,
  heslo VARCHAR(32) NULL
);

CREATE TABLE IF NOT EXISTS den (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  zacatek DATETIME NULL,
  konec DATETIME NULL,
  createdby INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS typpol (
  id INT AUTO_INCREMENT PRIMARY KEY,
  nazev VARCHAR(50) NOT NULL,
  tisk SMALLINT NULL,
  tisk2 SMALLINT NULL
);

CREATE TABLE IF NOT EXISTS SazbaDPH (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  sazba DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS cenik (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Druh VARCHAR(100) NULL,
  Kod VARCHAR(20) NULL,
  Cena DECIMAL(12,4) NOT NULL DEFAULT 0,
  muzebytsleva SMALLINT NULL,
  nejprodavanejsi SMALLINT NULL,
  cena_person DECIMAL(12,4) NULL,
  typ INT NULL,
  sazbadph INT NULL,
  EAN VARCHAR(20) NULL,
  slozeni VARCHAR(100) NULL,
  active SMALLINT NOT NULL DEFAULT 1,
  deleted SMALLINT NOT NULL DEFAULT 0
);

-- Bills 0 and 1 are left out by the queries (id>1), so new bills start at 2.
CREATE TABLE IF NOT EXISTS ucet (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(100) NOT NULL,
  created DATETIME NULL,
  createdby INT NULL,
  placeno SMALLINT NOT NULL DEFAULT 0,
  sleva DECIMAL(12,4) NULL,
  personal SMALLINT NULL,
  staly SMALLINT NULL,
  idzakaznik INT NULL,
  idslevovakarta INT NULL,
  grpshow INT NULL,
  denid INT NULL,
  vydano SMALLINT NULL,
  registrovano SMALLINT NULL,
  closed DATETIME NULL
) AUTO_INCREMENT=2;

-- The client counts an ordered item as sent only when its new id is above 1, so these start at 2 too.
CREATE TABLE IF NOT EXISTS snop (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  idcenik INT NOT NULL,
  mnozstvi DECIMAL(12,4) NOT NULL DEFAULT 0,
  cena DECIMAL(12,4) NOT NULL DEFAULT 0,
  celkovacena DECIMAL(12,4) NOT NULL DEFAULT 0,
  cas DATETIME NULL,
  ucetid INT NOT NULL,
  placeno SMALLINT NOT NULL DEFAULT 0,
  storno SMALLINT NOT NULL DEFAULT 0,
  kdo INT NULL,
  denid INT NULL,
  vytisknout SMALLINT NULL,
  vytisknout2 SMALLINT NULL,
  akce SMALLINT NULL,
  extobj SMALLINT NULL
) AUTO_INCREMENT=2;

CREATE TABLE IF NOT EXISTS pda_commands (
  id INT AUTO_INCREMENT PRIMARY KEY,
  created DATETIME NULL,
  command TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS cary (
  id INT AUTO_INCREMENT PRIMARY KEY,
  cas DATETIME NULL,
  ucetid INT NOT NULL,
  txt VARCHAR(255) NULL,
  vytisknout SMALLINT NULL
);

#!/usr/bin/env python3
"""Makes the sample bases in the folder given (default: the current one), anew.

Stand-in data: Access bases are SQLite files here (see stubs/OleDb). Parametres.mdb lists the taxi
bases (table Taxis); each taxi base holds the tables the sync reads and writes, with for each one a
row that only the base has (flagged), and one that the service stand-in also has with a field that
differs (see service_data.xml).
"""
import os, sqlite3, sys

SCHEMA = """
CREATE TABLE Prescripteur (CodePrescripteur TEXT PRIMARY KEY, NomPrescripteur TEXT,
  Adresse1Prescripteur TEXT, Adresse2Prescripteur TEXT, CPPrescripteur TEXT, VillePrescripteur TEXT,
  TelPrescripteur TEXT, FaxPrescripteur TEXT, EmailPrescripteur TEXT, Flag TEXT DEFAULT '');
CREATE TABLE Organisme (CodeOrganisme TEXT PRIMARY KEY, NomOrganisme TEXT, AdresseOrganisme TEXT,
  Adresse2Organisme TEXT, CPOrganisme TEXT, VilleOrgnanisme TEXT, TelOrganisme TEXT, TeleCopie TEXT,
  Email TEXT, Flag TEXT DEFAULT '');
CREATE TABLE Complementaire (NumeroTeleDefaut TEXT PRIMARY KEY, CompNom TEXT, CompAdresse TEXT,
  CompAdresse2 TEXT, CompCP TEXT, CompVille TEXT, CompTel TEXT, Flag TEXT DEFAULT '');
CREATE TABLE "Assurés" ("CodeAssuré" INTEGER PRIMARY KEY AUTOINCREMENT, "N°SS" TEXT, "CodeCivilité" TEXT,
  "PrénomAssuré" TEXT, "NomAssuré" TEXT, NomUsage TEXT, Mail TEXT, "NuméroTélAssuré" TEXT, TelPortable TEXT,
  DateNaissance DATETIME, Etranger INTEGER DEFAULT 0, DateNaissEtr TEXT, JustifExo TEXT, NatureAssurance TEXT,
  Taux INTEGER, Datefindroits DATETIME, "RemarquesAssuré" TEXT, "AdresseAssuré" TEXT, "Adresse2Assuré" TEXT,
  "CPAssuré" TEXT, "VilleAssuré" TEXT, CodePrescripteur TEXT, CodeOrganisme TEXT, "CodeOrganismeSpéc" TEXT,
  "GrandRégime" TEXT, CaisseCAS TEXT, CentreCAS TEXT, Complementaire TEXT, TeleCopie TEXT, Flag TEXT DEFAULT '');
CREATE TABLE "Ayant Droit" ("CodeAssuré" INTEGER, NomAyantdroit TEXT, PrenomAyantdroit TEXT,
  DateNaissanceAyantdroit DATETIME, DteNaisAyantDroitEtranger TEXT, RangNais INTEGER,
  DateDroitsAyantdroit DATETIME, TauxAyantdroit INTEGER, LienPar TEXT, Flag TEXT DEFAULT '');

INSERT INTO Prescripteur VALUES ('750000001', 'LEROY Alain', '4 rue Monge', NULL, '75005', 'PARIS', '0143000001', NULL, 'leroy@example.fr', 'A');
INSERT INTO Prescripteur VALUES ('750000002', 'PETIT Claire', '8 avenue Foch', NULL, '75016', 'PARIS', '0140000002', NULL, NULL, '');
INSERT INTO Organisme VALUES ('011750000', 'CPAM DE PARIS', '21 rue Georges Auric', NULL, '75019', 'PARIS', '3646', NULL, NULL, 'A');
INSERT INTO Organisme VALUES ('021690000', 'MSA AIN RHONE', '15 avenue du Champ de Foire', NULL, '01000', 'BOURG EN BRESSE', '0474450000', NULL, NULL, '');
INSERT INTO Complementaire VALUES ('0800111111', 'MUTUELLE DU CENTRE', '1 place Jaude', NULL, '63000', 'CLERMONT FERRAND', '0473000000', 'A');
INSERT INTO Complementaire VALUES ('0800222222', 'MUTUELLE DES TAXIS', '5 rue Nationale', NULL, '59000', 'LILLE', '0320000000', '');
INSERT INTO "Assurés" ("CodeAssuré", "N°SS", "CodeCivilité", "PrénomAssuré", "NomAssuré", Mail, "NuméroTélAssuré",
  DateNaissance, JustifExo, NatureAssurance, Taux, Datefindroits, "AdresseAssuré", "CPAssuré", "VilleAssuré",
  CodePrescripteur, CodeOrganisme, Complementaire, Flag)
  VALUES (1, '180017500000101', '1', 'Paul', 'BERNARD', NULL, '0601010101', '1980-01-12 00:00:00', '4', '10', 100,
  '2027-12-31 00:00:00', '3 rue de Rennes', '75006', 'PARIS', '750000001', '011750000', '0800111111', 'A');
INSERT INTO "Assurés" ("CodeAssuré", "N°SS", "CodeCivilité", "PrénomAssuré", "NomAssuré", Mail, "NuméroTélAssuré",
  DateNaissance, JustifExo, NatureAssurance, Taux, Datefindroits, "AdresseAssuré", "CPAssuré", "VilleAssuré",
  CodePrescripteur, CodeOrganisme, Complementaire, Flag)
  VALUES (2, '275036900000202', '2', 'Marie', 'DUBOIS', 'marie.dubois@example.fr', '0602020202', '1975-03-08 00:00:00',
  '4', '10', 100, '2027-06-30 00:00:00', '10 quai Saint-Antoine', '69002', 'LYON', '750000002', '021690000', '0800222222', '');
INSERT INTO "Ayant Droit" VALUES (1, 'BERNARD', 'Lucie', '2010-06-15 00:00:00', NULL, 1, '2027-12-31 00:00:00', 100, 'Enfant', 'A');
INSERT INTO "Ayant Droit" VALUES (2, 'DUBOIS', 'Hugo', '2005-03-05 00:00:00', NULL, 1, '2027-06-30 00:00:00', 100, 'Enfant', '');
"""

folder = os.path.abspath(sys.argv[1] if len(sys.argv) > 1 else '.')
os.makedirs(folder, exist_ok=True)
bases = {'Taxi Martin': 'TaxiMartin.mdb', 'Taxi Durand': 'TaxiDurand.mdb'}
for name in ['Parametres.mdb'] + list(bases.values()):
    if os.path.exists(os.path.join(folder, name)):
        os.remove(os.path.join(folder, name))
with sqlite3.connect(os.path.join(folder, 'Parametres.mdb')) as db:
    db.execute('CREATE TABLE Taxis (NomTaxi TEXT, Chemin TEXT)')
    db.executemany('INSERT INTO Taxis VALUES (?, ?)', [(n, os.path.join(folder, f)) for n, f in bases.items()])
for file in bases.values():
    with sqlite3.connect(os.path.join(folder, file)) as db:
        db.executescript(SCHEMA)

-- Languages.db: user-interface translations; read by UC.Localization.SqliteTranslatorProvider.
-- Source is the English text as the code writes it ("<1>" marks a value); English needs no rows.
CREATE TABLE Languages (
  Code TEXT PRIMARY KEY,
  Name TEXT NOT NULL
);
CREATE TABLE Translations (
  Language TEXT NOT NULL REFERENCES Languages(Code),
  Source TEXT NOT NULL,
  Target TEXT NOT NULL,
  PRIMARY KEY (Language, Source)
);
INSERT INTO Languages VALUES ('en', 'English'), ('de', 'Deutsch'), ('nl', 'Nederlands');
INSERT INTO Translations VALUES
  ('de', 'Error', 'Fehler'),
  ('de', 'Could not login: <1>', 'Anmeldung fehlgeschlagen: <1>'),
  ('de', 'Configuration', 'Konfiguration'),
  ('de', 'Language', 'Sprache'),
  ('de', 'Customer feedback', 'Kundenfeedback'),
  ('de', 'Check connection', 'Verbindung prüfen'),
  ('de', 'Loaded', 'Geladen'),
  ('de', 'Search results', 'Suchergebnisse'),
  ('de', 'No results', 'Keine Ergebnisse'),
  ('de', 'That code is invalid.', 'Dieser Code ist ungültig.'),
  ('de', 'Delete', 'Löschen'),
  ('de', 'Save', 'Speichern'),
  ('de', 'Cancel', 'Abbrechen'),
  ('de', 'Login', 'Anmelden'),
  ('de', 'Password', 'Passwort'),
  ('de', 'Authorized', 'Autorisiert'),
  ('de', 'Not authorized', 'Nicht autorisiert'),
  ('de', 'Registered applications', 'Registrierte Anwendungen'),
  ('de', 'Welcome to <1>', 'Willkommen bei <1>'),
  ('nl', 'Error', 'Fout'),
  ('nl', 'Could not login: <1>', 'Aanmelden mislukt: <1>'),
  ('nl', 'Configuration', 'Configuratie'),
  ('nl', 'Language', 'Taal'),
  ('nl', 'Delete', 'Verwijderen'),
  ('nl', 'Save', 'Opslaan'),
  ('nl', 'Cancel', 'Annuleren');

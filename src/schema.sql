-- The agreements database; every table is created only where it is absent.
CREATE TABLE IF NOT EXISTS AgreementDefinitions (
    Id INTEGER PRIMARY KEY,
    Name TEXT NOT NULL,
    Codename TEXT NOT NULL,
    Text TEXT,
    DocumentUrl TEXT,
    DocumentUrlDescription TEXT,
    Type INTEGER NOT NULL,
    Rule INTEGER NOT NULL,
    GroupName TEXT,
    GroupCodename TEXT NOT NULL,
    ExternalId TEXT
);

CREATE TABLE IF NOT EXISTS AgreementDefinitionTranslations (
    DefinitionId INTEGER NOT NULL REFERENCES AgreementDefinitions (Id),
    Language TEXT NOT NULL,
    Name TEXT,
    Text TEXT,
    PRIMARY KEY (DefinitionId, Language)
);

CREATE TABLE IF NOT EXISTS UserAgreements (
    UserToken TEXT NOT NULL,
    DefinitionId INTEGER NOT NULL REFERENCES AgreementDefinitions (Id),
    Value INTEGER NOT NULL,
    LastChangeIp TEXT,
    LastChangeDate TEXT NOT NULL,
    PRIMARY KEY (UserToken, DefinitionId)
);

CREATE TABLE IF NOT EXISTS UserAgreementHistory (
    Id INTEGER PRIMARY KEY,
    UserToken TEXT NOT NULL,
    DefinitionId INTEGER NOT NULL REFERENCES AgreementDefinitions (Id),
    Value INTEGER NOT NULL,
    Ip TEXT,
    ChangeDate TEXT NOT NULL,
    Comment TEXT
);

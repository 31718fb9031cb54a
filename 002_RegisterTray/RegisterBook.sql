-- Az iktató adatbázis táblái, amelyeket a tálca program olvas.
-- Egyszerű T-SQL, amelyet az SQLite is végrehajt.
CREATE TABLE ContoUser (
    Id INT NOT NULL PRIMARY KEY,
    UserName NVARCHAR(50) NOT NULL,
    Password NVARCHAR(50) NOT NULL,
    FullName NVARCHAR(100) NOT NULL
);

CREATE TABLE RegistrarFile (
    Id INT NOT NULL PRIMARY KEY,
    FileNumber NVARCHAR(50) NOT NULL,
    Subject NVARCHAR(200) NULL
);

CREATE TABLE RegistrarTask (
    Id INT NOT NULL PRIMARY KEY,
    RegistrarFileId INT NOT NULL REFERENCES RegistrarFile (Id),
    UserId INT NOT NULL REFERENCES ContoUser (Id),
    Description NVARCHAR(200) NULL,
    Deadline DATETIME NOT NULL,
    IsDone BIT NOT NULL DEFAULT 0
);

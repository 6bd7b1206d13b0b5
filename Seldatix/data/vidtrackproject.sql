-- The list of the user's projects, kept once per user beside settings.xml.
CREATE TABLE projects (id INTEGER PRIMARY KEY AUTOINCREMENT, projectname TEXT, path TEXT, createdate DATETIME);

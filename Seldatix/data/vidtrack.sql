-- The template of a project file (*.tampdb). Start copies it for each new project.
-- Tables read and written by the managers in Seldatix/src.

CREATE TABLE account (ID INTEGER PRIMARY KEY AUTOINCREMENT, account_name TEXT, channelurl TEXT);
CREATE TABLE accountregion (id INTEGER PRIMARY KEY AUTOINCREMENT, accid INTEGER, regid INTEGER);
CREATE TABLE ChangeRegion (id INTEGER PRIMARY KEY AUTOINCREMENT, AccountID INTEGER, regionID INTEGER, datetime DATETIME);

-- Ids 86 and 87 stand for YouTube and Google worldwide in the program, so regions stay below them.
CREATE TABLE region (id INTEGER PRIMARY KEY AUTOINCREMENT, country_name TEXT, country_code TEXT, display_name TEXT);

-- videoid is the row id of a video in the keyword-tab store (table video), 0 while none is linked.
CREATE TABLE keyword (id INTEGER PRIMARY KEY AUTOINCREMENT, keyword TEXT, owner TEXT, videoid INTEGER DEFAULT 0, last_checkon DATE, parentid INTEGER DEFAULT 0);
CREATE TABLE keywordrank (keywordrankid INTEGER PRIMARY KEY AUTOINCREMENT, keywordid INTEGER, rankdate DATE, ytrank INTEGER DEFAULT 0, gorank INTEGER DEFAULT 0);
CREATE TABLE keywordregion (id INTEGER PRIMARY KEY AUTOINCREMENT, keywordrankid INTEGER, region INTEGER, rank INTEGER DEFAULT 0);

CREATE TABLE routechannel (ID INTEGER PRIMARY KEY AUTOINCREMENT, title TEXT, URL TEXT, target INTEGER);
CREATE TABLE relatedchannel (id INTEGER PRIMARY KEY AUTOINCREMENT, route_channelID INTEGER, title TEXT, url TEXT, checked BOOLEAN DEFAULT 0);

-- url is the channel id; one stats row per channel and day.
CREATE TABLE channel (id INTEGER PRIMARY KEY AUTOINCREMENT, url TEXT, title TEXT, publishat DATETIME, owner TEXT);
CREATE TABLE channelstats (id INTEGER PRIMARY KEY AUTOINCREMENT, channelid INTEGER, statdate DATE, views INTEGER, subscribers INTEGER, videos INTEGER);

-- The keyword-tab store (video) and the video-tab store (videotab); videoid is the YouTube id,
-- parentid the row id of the video a competitor is compared with (0 for a top-level video).
CREATE TABLE video (id INTEGER PRIMARY KEY AUTOINCREMENT, videoid TEXT, title TEXT, description TEXT, channeltitle TEXT, thumbnail TEXT, url TEXT, publishat DATETIME, owner TEXT, parentid INTEGER DEFAULT 0, addon DATE);
CREATE TABLE videostats (id INTEGER PRIMARY KEY AUTOINCREMENT, videoid INTEGER, statdate DATE, views INTEGER, likes INTEGER, dislikes INTEGER, favorites INTEGER, comments INTEGER);
CREATE TABLE videotab (id INTEGER PRIMARY KEY AUTOINCREMENT, videoid TEXT, title TEXT, description TEXT, channeltitle TEXT, thumbnail TEXT, url TEXT, publishat DATETIME, owner TEXT, parentid INTEGER DEFAULT 0, addon DATE);
CREATE TABLE videotabstats (id INTEGER PRIMARY KEY AUTOINCREMENT, videoid INTEGER, statdate DATE, views INTEGER, likes INTEGER, dislikes INTEGER, favorites INTEGER, comments INTEGER);

-- The regions of Youtuber.YTCountryCode.
INSERT INTO region (country_name, country_code, display_name) VALUES
('Argentina', 'AR', 'Argentina'),
('Australia', 'AU', 'Australia'),
('Belgium', 'BE', 'Belgium'),
('Brazil', 'BR', 'Brazil'),
('Canada', 'CA', 'Canada'),
('Chile', 'CL', 'Chile'),
('Colombia', 'CO', 'Colombia'),
('Czech_Republic', 'CZ', 'Czech Republic'),
('Egypt', 'EG', 'Egypt'),
('France', 'FR', 'France'),
('Germany', 'DE', 'Germany'),
('Great_Britain', 'GB', 'Great Britain'),
('Hong_Kong', 'HK', 'Hong Kong'),
('Hungary', 'HU', 'Hungary'),
('India', 'IN', 'India'),
('Ireland', 'IE', 'Ireland'),
('Israel', 'IL', 'Israel'),
('Italy', 'IT', 'Italy'),
('Japan', 'JP', 'Japan'),
('Jordan', 'JO', 'Jordan'),
('Malaysia', 'MY', 'Malaysia'),
('Mexico', 'MX', 'Mexico'),
('Netherlands', 'NL', 'Netherlands'),
('New_Zealand', 'NZ', 'New Zealand'),
('Peru', 'PE', 'Peru'),
('Philippines', 'PH', 'Philippines'),
('Poland', 'PL', 'Poland'),
('Russia', 'RU', 'Russia'),
('Saudi_Arabia', 'SA', 'Saudi Arabia'),
('Singapore', 'SG', 'Singapore'),
('South_Africa', 'ZA', 'South Africa'),
('South_Korea', 'KR', 'South Korea'),
('Spain', 'ES', 'Spain'),
('Sweden', 'SE', 'Sweden'),
('Taiwan', 'TW', 'Taiwan'),
('United_Arab_Emirates', 'AE', 'United Arab Emirates'),
('United_States', 'US', 'United States');

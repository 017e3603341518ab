-- 台风网站数据库（PostgreSQL）
CREATE TABLE WIKIDOCUMENT (
  KEYID text,
  SUBJECT text,
  TITLE text,
  CONTENT text,
  FTYPE integer,
  PRIMARY KEY (KEYID)
);
CREATE TABLE T_TYPHOON (
  TCIDX integer,
  TCNO text,
  CNAME text,
  ENAME text,
  PRIMARY KEY (TCIDX)
);
CREATE TABLE WINDTRACK (
  SOURCE integer,
  TCIDX integer,
  ISSUEDATE timestamp,
  LONGITUDE double precision,
  LATITUDE double precision,
  WIND double precision,
  WINDSCALE integer,
  TCLEVEL text,
  AIRPRESSURE double precision,
  MOVESPEED double precision,
  MOVEDIR text,
  TOCENTER double precision,
  PRIMARY KEY (SOURCE, TCIDX, ISSUEDATE)
);
CREATE TABLE WINDRADII (
  TCIDX integer,
  ISSUEDATE timestamp,
  SEVENRADII text,
  TENRADII text,
  TWELVERADII text,
  PRIMARY KEY (TCIDX, ISSUEDATE)
);
CREATE TABLE T_TYFORECAST (
  TCIDX integer,
  ISSUETYPE text,
  ISSUEDATE timestamp,
  FORECASTHOUR integer,
  LONGITUDE double precision,
  LATITUDE double precision,
  WIND double precision,
  AIRPRESSURE double precision,
  RADIUS double precision,
  PRIMARY KEY (TCIDX, ISSUETYPE, ISSUEDATE, FORECASTHOUR)
);
CREATE TABLE T_TYSCORESTAT (
  YEAR integer,
  ISSUETYPE text,
  FORECASTHOUR integer,
  SCORE double precision,
  PRIMARY KEY (YEAR, ISSUETYPE, FORECASTHOUR)
);
CREATE TABLE ECEPPOINT (
  TCIDX integer,
  MODEL text,
  MEMBER text,
  ISSUEDATE timestamp,
  FORECASTHOUR integer,
  LONGITUDE double precision,
  LATITUDE double precision,
  WIND double precision,
  AIRPRESSURE double precision,
  PRIMARY KEY (TCIDX, MODEL, MEMBER, ISSUEDATE, FORECASTHOUR)
);
CREATE TABLE T_TYFORECAST_GRID (
  XINDEX integer,
  YINDEX integer,
  ISSUEDATE timestamp,
  WIND double precision,
  RAIN double precision,
  PRIMARY KEY (XINDEX, YINDEX)
);
CREATE TABLE T_TYAFFECTSZ (
  TCIDX integer,
  TCNO text,
  CNAME text,
  STARTDATE timestamp,
  ENDDATE timestamp,
  DISTRICT text,
  PRIMARY KEY (TCIDX, DISTRICT)
);
CREATE TABLE T_FOREWARNSIGNAL (
  CITY text,
  SIGNALTYPE text,
  SIGNALLEVEL text,
  ISSUETIME timestamp,
  CANCELTIME timestamp,
  PRIMARY KEY (CITY, SIGNALTYPE, ISSUETIME)
);
CREATE TABLE T_TYDISASTERDOCUMENT (
  KEYID text,
  TCIDX integer,
  DOCUMENT_ORIGIN text,
  DISASTER_START timestamp,
  DISASTER_END timestamp,
  DOCUMENT_TITLE text,
  DOCUMENT_CONTENT text,
  DISASTER_TYPE text,
  DISASTER_LOCAL text,
  PRIMARY KEY (KEYID)
);
CREATE TABLE T_SWCM_TYPHOON_EFFECT (
  TCIDX integer,
  TCNO text,
  CNAME text,
  EFFECTDATE timestamp,
  DESCRIPTION text,
  PRIMARY KEY (TCIDX, EFFECTDATE)
);
CREATE TABLE T_TYLANDING (
  TCIDX integer,
  LANDTIME timestamp,
  LANDPLACE text,
  LONGITUDE double precision,
  LATITUDE double precision,
  WIND double precision,
  AIRPRESSURE double precision,
  PRIMARY KEY (TCIDX, LANDTIME)
);
CREATE TABLE TUSER (
  USERNAME text,
  PASSWORD text,
  UPRIVATE text,
  SYSPRIVATE text,
  GROUPNAME text,
  PRIMARY KEY (USERNAME)
);
CREATE TABLE T_TYSHORTMESSAGE (
  KEYID serial,
  MESSAGE text,
  GROUPID integer,
  ACCOUNT text,
  CREATTIME timestamp,
  PRIMARY KEY (KEYID)
);
CREATE TABLE T_SZMAXTEMP_FORECAST (
  TCNO text,
  OBTID text,
  ISSUETYPE text,
  ISSUEDATE timestamp,
  FORECASTDATE timestamp,
  MAXTEMP double precision,
  PRIMARY KEY (TCNO, OBTID, ISSUETYPE, ISSUEDATE, FORECASTDATE)
);
CREATE TABLE t_shape_haze_history_gd (
  DDATETIME timestamp,
  OBTID text,
  OBTNAME text,
  HAZEDAYS integer,
  PRIMARY KEY (DDATETIME, OBTID)
);
CREATE TABLE PAGEVIEW (
  FILEPATH text,
  CREATIME timestamp
);
CREATE TABLE T_OBTCODE_ZH (
  OBTID text,
  OBTNAME text,
  LONGITUDE double precision,
  LATITUDE double precision,
  PRIMARY KEY (OBTID)
);
CREATE TABLE T_LOCALOBTMIND (
  OBTID text,
  DDATETIME timestamp,
  T real,
  MAXT real,
  MINT real,
  MINV real,
  U real,
  WD2DF real,
  WD10DF real,
  WD10MAXDF real,
  WD3SMAXDF real,
  R01H real,
  R02H real,
  R03H real,
  R06H real,
  R12H real,
  R24H real,
  R48H real,
  R72H real,
  PRIMARY KEY (OBTID, DDATETIME)
);
INSERT INTO WIKIDOCUMENT(KEYID, SUBJECT, TITLE, CONTENT, FTYPE) VALUES ('settup', 'settup', 'settup', '{}', 2);

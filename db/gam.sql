CREATE SCHEMA IF NOT EXISTS gam;
CREATE TABLE IF NOT EXISTS gam.Repository (
	RepId integer NOT NULL PRIMARY KEY,
	RepGUID char(40) NOT NULL,
	RepName char(60) NOT NULL,
	RepDsc varchar(254) NULL,
	RepVer char(60) NOT NULL
);

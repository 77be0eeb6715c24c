-- The tables the supervisor reads and writes, in their plainest form, for a database in which the
-- web program has not created them yet, and the default node the supervisor needs to start.
-- Safe to run twice. Columns are those the web program's catalogue keeps (lowercase names).
CREATE SCHEMA IF NOT EXISTS "CalvanexCatalogue";
SET search_path TO "CalvanexCatalogue";

CREATE TABLE IF NOT EXISTS nodes (
    id uuid PRIMARY KEY,
    name text NOT NULL,
    port integer NOT NULL,
    proxyport integer,
    nodetype text,
    defaultnodeactivationnumber integer,
    defaultnodelastactivation timestamp,
    externalnodepath text,
    localnodedistributionlabel text,
    localnodequota integer,
    activatablenodeactivationkey text,
    params text,
    settings text,
    isdeleted boolean NOT NULL DEFAULT false
);

CREATE TABLE IF NOT EXISTS globalstorage (
    id serial PRIMARY KEY,
    key text,
    value text,
    nodeid uuid NOT NULL
);

CREATE TABLE IF NOT EXISTS securityevents (
    id serial PRIMARY KEY,
    timestamp timestamp NOT NULL,
    eventtype text,
    systemuserlogin text,
    ipaddress text,
    isprivate boolean NOT NULL,
    eventcontent text,
    nodeid uuid,
    sortorder integer NOT NULL
);

INSERT INTO nodes (id, name, port, nodetype)
SELECT '00000000-0000-0000-0000-000000000000', '(default)', 9001, 'Default'
WHERE NOT EXISTS (SELECT 1 FROM nodes WHERE id = '00000000-0000-0000-0000-000000000000');

CREATE SCHEMA IF NOT EXISTS "CalvanexEventStore";

CREATE TABLE IF NOT EXISTS "CalvanexEventStore".events (
    id serial PRIMARY KEY,
    createdby timestamp NOT NULL,
    content text NOT NULL,
    journal text NOT NULL
);

CREATE TABLE IF NOT EXISTS "CalvanexEventStore".offsets (
    id serial PRIMARY KEY,
    createdby timestamp NOT NULL,
    lastupdated timestamp,
    consumeridentity text NOT NULL,
    journal text NOT NULL,
    value integer NOT NULL
);

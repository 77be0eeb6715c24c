-- Tables the legacy program owns and the Exam service reads (only the columns it reads).
-- For tests and tries on a database of their own; the legacy program creates the real ones.
CREATE SCHEMA IF NOT EXISTS "CalvanexCatalogue";
CREATE TABLE IF NOT EXISTS "CalvanexCatalogue".nodes (
    id uuid PRIMARY KEY, name text NOT NULL, proxyport integer,
    activatablenodeactivationkey text, params text, settings text);
CREATE TABLE IF NOT EXISTS "CalvanexCatalogue".globalstorage (
    id serial PRIMARY KEY, key text, value text, nodeid uuid NOT NULL);
CREATE TABLE IF NOT EXISTS "CalvanexCatalogue".branches (
    uniqueid uuid PRIMARY KEY, name text, code text, filename text, type text,
    cataloguetype text, materialbrancharea text,
    usermaterialbranchcreatornodeid uuid, usermaterialbranchissharedglobally boolean);
CREATE TABLE IF NOT EXISTS "CalvanexCatalogue".branchareas (uniqueid uuid, area_name text);
CREATE TABLE IF NOT EXISTS "CalvanexCatalogue".materials (
    id integer PRIMARY KEY, code text, name text, filename text, isquestionnaire boolean,
    courseticketscount integer);
CREATE TABLE IF NOT EXISTS "CalvanexCatalogue".activematerialsonnodes (
    materialuniqueid uuid, concretematerialid integer, nodeid uuid, isturnedon boolean);

-- The node schema (one per node, named as the node).
CREATE SCHEMA IF NOT EXISTS "Calvanex";
CREATE TABLE IF NOT EXISTS "Calvanex".setting (id text PRIMARY KEY, value text, type text);
CREATE TABLE IF NOT EXISTS "Calvanex".examsettings (
    id integer PRIMARY KEY, examtimelimit integer, randomanswersorder boolean,
    allownavigatequestions boolean, responsibleforexam text,
    issimultaneousexamandpreparationallowed boolean, examtimerestriction text);
CREATE TABLE IF NOT EXISTS "Calvanex"."group" (
    id integer PRIMARY KEY, name text, allowexam boolean, allowexampreparation boolean,
    durationofexam integer, examsettingsid integer);
CREATE TABLE IF NOT EXISTS "Calvanex".profile (
    id integer PRIMARY KEY, name text, isactivationcoderequired boolean,
    ispreliminaryexamrequired boolean, examsettingsid integer);
CREATE TABLE IF NOT EXISTS "Calvanex".profilecourse (profileid integer, materialid uuid);
CREATE TABLE IF NOT EXISTS "Calvanex".additionalevent (id integer PRIMARY KEY, "type" text, jsonsettings text);
CREATE TABLE IF NOT EXISTS "Calvanex".additionalevent___profile (additionaleventid integer, profileid integer);
CREATE TABLE IF NOT EXISTS "Calvanex".additionaleventresults (
    concreteadditionalevent integer, concreteemployeeid uuid, jsonsettings text);

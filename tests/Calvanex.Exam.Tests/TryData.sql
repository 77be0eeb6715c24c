-- One node, one group with exam settings, one profile with one course (try.ecp).
INSERT INTO "CalvanexCatalogue".nodes (id, name, proxyport, params) VALUES
    ('00000000-0000-0000-0000-000000000000', 'Calvanex', NULL, '') ON CONFLICT DO NOTHING;
INSERT INTO "CalvanexCatalogue".branches VALUES
    ('11111111-1111-1111-1111-111111111111', 'Try course', 'T-1', 'try.ecp', 'MaterialBranch', 'Course', 'Охрана труда', NULL, false)
    ON CONFLICT DO NOTHING;
INSERT INTO "CalvanexCatalogue".branchareas VALUES ('11111111-1111-1111-1111-111111111111', 'Охрана труда');
INSERT INTO "CalvanexCatalogue".materials VALUES (1, 'T-1', 'Try course', 'try.ecp', false, 1) ON CONFLICT DO NOTHING;
INSERT INTO "CalvanexCatalogue".activematerialsonnodes VALUES
    ('11111111-1111-1111-1111-111111111111', 1, '00000000-0000-0000-0000-000000000000', true);
INSERT INTO "Calvanex".setting VALUES ('calvanex/lms-config-group/default', '1', 'int') ON CONFLICT DO NOTHING;
INSERT INTO "Calvanex".examsettings VALUES (1, 20, false, true, 'Examiner', true, 'TimeForTicket') ON CONFLICT DO NOTHING;
INSERT INTO "Calvanex"."group" VALUES (1, 'LMS', true, true, 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO "Calvanex".profile VALUES (7, 'Try profile', false, false, NULL) ON CONFLICT DO NOTHING;
INSERT INTO "Calvanex".profilecourse VALUES (7, '11111111-1111-1111-1111-111111111111');

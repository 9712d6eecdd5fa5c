-- BribeRix's rows in BrinoTor's schema (008_BrinoTor/App_Data/schema.sql, run first): the clients that sign their Bearer tokens
-- with these credentials (upper case), see README.
INSERT INTO APIKey (ClientName, Credential, Reserved) VALUES (N'briberix', 'A3D5C7E9-1B2F-4A6C-8E0D-9F1A2B3C4D5E', 0);

-- The app master settings row (environment, store search radius, the gateway's test login that
-- refunds in the TEST environment use); the apps read it and no job writes it.
INSERT INTO tbl_app_master_setting (EnvoirmentKeyValue, MilsDistance_For_StoreSearch, Testusername, Testpassword)
SELECT 'TEST', 25, 'allarel-test', 'allarel-test-pw' WHERE NOT EXISTS (SELECT 1 FROM tbl_app_master_setting);

-- The app master settings row (environment, store search radius); the apps read it and no job writes it.
INSERT INTO tbl_app_master_setting (EnvoirmentKeyValue, MilsDistance_For_StoreSearch)
SELECT 'TEST', 25 WHERE NOT EXISTS (SELECT 1 FROM tbl_app_master_setting);

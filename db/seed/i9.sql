-- The customer app's key pair (AppKey/AuthKey); the API checks it against tbl_appmaster.
INSERT INTO tbl_appmaster (App_Key, Auth_Key)
SELECT 'ALLAREL-CUSTOMER-APP', 'ALLAREL-CUSTOMER-AUTH'
WHERE NOT EXISTS (SELECT 1 FROM tbl_appmaster WHERE App_Key = 'ALLAREL-CUSTOMER-APP' AND Auth_Key = 'ALLAREL-CUSTOMER-AUTH');

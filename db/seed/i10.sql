-- The e-commerce website's key pair (AppKey/AuthKey); gift-card verify/redeem check it against tbl_appmaster.
INSERT INTO tbl_appmaster (App_Key, Auth_Key)
SELECT 'ALLAREL-WEBSITE-APP', 'ALLAREL-WEBSITE-AUTH'
WHERE NOT EXISTS (SELECT 1 FROM tbl_appmaster WHERE App_Key = 'ALLAREL-WEBSITE-APP' AND Auth_Key = 'ALLAREL-WEBSITE-AUTH');

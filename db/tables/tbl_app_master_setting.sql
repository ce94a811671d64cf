CREATE TABLE IF NOT EXISTS tbl_app_master_setting (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  EnvoirmentKeyValue varchar(20) NULL,
  Baseurl varchar(500) NULL,
  DevelopmentBasedUrl varchar(500) NULL,
  LocalPaymentKeyValue varchar(500) NULL,
  Testusername varchar(200) NULL,
  Testpassword varchar(200) NULL,
  TermsofService varchar(500) NULL,
  HelpFAQ varchar(500) NULL,
  PrivacyPolicy varchar(500) NULL,
  TermsofUse varchar(500) NULL,
  MilsDistance_For_StoreSearch int NULL DEFAULT 0
) ENGINE=InnoDB;

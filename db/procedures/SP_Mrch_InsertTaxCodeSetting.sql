DROP PROCEDURE IF EXISTS SP_Mrch_InsertTaxCodeSetting;
DELIMITER $$
CREATE PROCEDURE SP_Mrch_InsertTaxCodeSetting(IN TaxCode varchar(100), IN Percentage decimal(10,3), IN StoreID bigint, IN CategoryID int, IN TaxCodeID int)
BEGIN
  INSERT INTO tbl_taxcode_setting (StoreID, CategoryID, TaxCodeID, TaxCode, Percentage) VALUES (StoreID, CategoryID, TaxCodeID, TaxCode, Percentage);
END $$
DELIMITER ;

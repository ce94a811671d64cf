DROP PROCEDURE IF EXISTS SP_UpdateTaxCodeSetting;
DELIMITER $$
CREATE PROCEDURE SP_UpdateTaxCodeSetting(IN ID int, IN TaxCode varchar(100), IN Percentage decimal(10,3), IN StoreID bigint, IN CategoryID int, IN TaxCodeID int)
BEGIN
  UPDATE tbl_taxcode_setting s SET s.CategoryID = CategoryID, s.TaxCodeID = TaxCodeID, s.TaxCode = TaxCode, s.Percentage = Percentage
   WHERE s.ID = ID AND s.StoreID = StoreID;
END $$
DELIMITER ;

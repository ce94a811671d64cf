DROP PROCEDURE IF EXISTS SP_Mrch_UpdateTaxCodeSetting;
DELIMITER $$
CREATE PROCEDURE SP_Mrch_UpdateTaxCodeSetting(IN ID int, IN TaxCode varchar(100), IN Percentage decimal(10,3), IN StoreID int, IN CategoryID int, IN TaxCodeID int)
BEGIN
  -- change the tax code of a category setting of the store
  UPDATE tbl_taxcode_setting ts
     SET ts.TaxCode = TaxCode, ts.Percentage = Percentage, ts.CategoryID = CategoryID, ts.TaxCodeID = TaxCodeID
   WHERE ts.ID = ID AND ts.StoreID = StoreID;
END $$
DELIMITER ;

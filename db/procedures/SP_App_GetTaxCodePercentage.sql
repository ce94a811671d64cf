DROP PROCEDURE IF EXISTS SP_App_GetTaxCodePercentage;
DELIMITER $$
CREATE PROCEDURE SP_App_GetTaxCodePercentage(IN _storeID varchar(20), IN _catID varchar(20))
BEGIN
  -- the tax code the store applies to a category
  SELECT ts.Percentage, ts.TaxCode FROM tbl_taxcode_setting ts
   WHERE ts.StoreID = _storeID AND ts.CategoryID = _catID ORDER BY ts.ID DESC LIMIT 1;
END $$
DELIMITER ;

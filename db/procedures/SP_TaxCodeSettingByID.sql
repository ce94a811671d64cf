DROP PROCEDURE IF EXISTS SP_TaxCodeSettingByID;
DELIMITER $$
CREATE PROCEDURE SP_TaxCodeSettingByID(IN ID bigint)
BEGIN
  SELECT s.ID, s.CategoryID, s.StoreID, s.TaxCode, s.TaxCodeID, s.Percentage FROM tbl_taxcode_setting s WHERE s.ID = ID;
END $$
DELIMITER ;

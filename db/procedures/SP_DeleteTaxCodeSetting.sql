DROP PROCEDURE IF EXISTS SP_DeleteTaxCodeSetting;
DELIMITER $$
CREATE PROCEDURE SP_DeleteTaxCodeSetting(IN ID bigint)
BEGIN
  DELETE FROM tbl_taxcode_setting WHERE tbl_taxcode_setting.ID = ID;
END $$
DELIMITER ;

DROP PROCEDURE IF EXISTS GetTaxCodeByID;
DELIMITER $$
CREATE PROCEDURE GetTaxCodeByID(IN ID bigint)
BEGIN
  SELECT t.ID, t.TaxCode, t.Percentage, t.Description FROM tbl_taxcode_master t WHERE t.ID = ID;
END $$
DELIMITER ;

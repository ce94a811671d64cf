DROP PROCEDURE IF EXISTS DeleteTaxCode;
DELIMITER $$
CREATE PROCEDURE DeleteTaxCode(IN _action int, IN id bigint)
BEGIN
  -- 1 the category settings that use the tax code, 2 delete it
  IF _action = 1 THEN
    SELECT s.ID FROM tbl_taxcode_setting s WHERE s.TaxCodeID = id;
  ELSEIF _action = 2 THEN
    DELETE FROM tbl_taxcode_master WHERE tbl_taxcode_master.ID = id;
  END IF;
END $$
DELIMITER ;

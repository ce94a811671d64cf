DROP PROCEDURE IF EXISTS SP_Store_InsertTaxCode;
DELIMITER $$
CREATE PROCEDURE SP_Store_InsertTaxCode(
  IN TaxCode_1 varchar(100),
  IN Percentage_1 decimal(10,3),
  IN Description varchar(500),
  IN _storeID bigint,
  IN _action int,
  IN _id varchar(50)
)
BEGIN
  -- 1 insert (not when the store has the code already), 2 update, 5 list of the store
  IF _action = 1 THEN
    INSERT INTO tbl_taxcode_master (StoreID, TaxCode, Percentage, Description)
      SELECT _storeID, TaxCode_1, Percentage_1, Description FROM DUAL
      WHERE NOT EXISTS (SELECT 1 FROM tbl_taxcode_master t WHERE t.StoreID = _storeID AND t.TaxCode = TaxCode_1);
  ELSEIF _action = 2 THEN
    UPDATE tbl_taxcode_master t SET t.TaxCode = TaxCode_1, t.Percentage = Percentage_1, t.Description = Description WHERE t.ID = _id AND t.StoreID = _storeID;
    UPDATE tbl_taxcode_setting SET TaxCode = TaxCode_1, Percentage = Percentage_1 WHERE TaxCodeID = _id AND StoreID = _storeID;
  ELSEIF _action = 5 THEN
    SELECT t.ID, t.TaxCode, t.Percentage, t.Description FROM tbl_taxcode_master t WHERE t.StoreID = _storeID ORDER BY t.ID;
  END IF;
END $$
DELIMITER ;

DROP PROCEDURE IF EXISTS Sp_Insert_store_inv_update_temp_upc_list;
DELIMITER $$
CREATE PROCEDURE Sp_Insert_store_inv_update_temp_upc_list(
  IN _action int,
  IN _Upc_Code varchar(100),
  IN _StoreID varchar(50),
  IN _SlotNumber varchar(50)
)
BEGIN
  DECLARE _sid int DEFAULT CAST(IFNULL(NULLIF(_StoreID, ''), '0') AS SIGNED);
  -- 1: this UPC came in the upload run
  IF _action = 1 THEN
    INSERT INTO store_inv_update_temp_upc_list (storeid, SlotNumber, upc_code) VALUES (_sid, _SlotNumber, _Upc_Code);
  -- 2: the store's items that did not come in the upload run
  ELSEIF _action = 2 THEN
    SELECT DISTINCT psm.Upc_Code AS upc_code
      FROM tbl_product_store_master psm
     WHERE psm.StoreID = _sid AND IFNULL(psm.Upc_Code, '') <> ''
       AND NOT EXISTS (SELECT 1 FROM store_inv_update_temp_upc_list t
                        WHERE t.storeid = _sid AND t.SlotNumber <=> _SlotNumber AND t.upc_code = psm.Upc_Code);
  END IF;
END $$
DELIMITER ;

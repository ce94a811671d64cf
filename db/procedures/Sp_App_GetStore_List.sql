DROP PROCEDURE IF EXISTS Sp_App_GetStore_List;
DELIMITER $$
CREATE PROCEDURE Sp_App_GetStore_List(IN _action varchar(5), IN _storeID varchar(20))
BEGIN
  -- 2: 1 when the store has items on sale in the app, else 0
  IF _action = '2' THEN
    SELECT IF(EXISTS (SELECT 1 FROM tbl_product_store_master WHERE StoreID = _storeID AND Status = 1), 1, 0) AS returnval;
  END IF;
END $$
DELIMITER ;

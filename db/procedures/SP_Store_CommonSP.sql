DROP PROCEDURE IF EXISTS SP_Store_CommonSP;
DELIMITER $$
CREATE PROCEDURE SP_Store_CommonSP(IN _action int, IN _storeID int, IN _OrderNo decimal(20,0))
BEGIN
  -- 1 states, 2 categories, 3 the store's active virtual items, 4 payment terms
  IF _action = 1 THEN
    SELECT ID, Name FROM tbl_state_master ORDER BY Name;
  ELSEIF _action = 2 THEN
    SELECT CategoryID, Category_Name FROM tbl_category_master ORDER BY Category_Name;
  ELSEIF _action = 3 THEN
    SELECT Upc_Code, VirtualProductName FROM tbl_product_store_master
     WHERE StoreID = _storeID AND Is_VirtualItem = 1 AND Status = 1 ORDER BY VirtualProductName;
  ELSEIF _action = 4 THEN
    SELECT PaymentTermID, PaymentTermText FROM tbl_payment_term_master ORDER BY PaymentTermID;
  END IF;
END $$
DELIMITER ;

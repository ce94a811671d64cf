DROP PROCEDURE IF EXISTS SP_App_GetVirtualItems;
DELIMITER $$
CREATE PROCEDURE SP_App_GetVirtualItems(IN _storeID varchar(20), IN _size varchar(100), IN _itemCode varchar(100), IN _action int)
BEGIN
  IF _action = 1 THEN
    -- the virtual items (deposit, fee) the store adds to items of a size
    SELECT sd.Item_Code FROM tbl_sizedetails sd
     WHERE sd.StoreID = _storeID AND sd.Size = _size AND sd.Active_Status = 1;
  ELSEIF _action = 2 THEN
    -- a virtual item of the store
    SELECT psm.VirtualProductName, psm.Item_Qty, psm.ProductID, psm.CategoryID, psm.BrandID, psm.Upc_Code, psm.SalePrice, psm.RegularPrice,
           psm.Deposit_Amount, psm.Discount
      FROM tbl_product_store_master psm
     WHERE psm.StoreID = _storeID AND psm.Upc_Code = _itemCode AND psm.Is_VirtualItem = 1 AND psm.Status = 1
     LIMIT 1;
  END IF;
END $$
DELIMITER ;

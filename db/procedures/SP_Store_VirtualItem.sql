DROP PROCEDURE IF EXISTS SP_Store_VirtualItem;
DELIMITER $$
CREATE PROCEDURE SP_Store_VirtualItem(
  IN _action int,
  IN _StoreID bigint,
  IN _Item_Code varchar(100),
  IN _Size varchar(100),
  IN _Qty int,
  IN _CategoryID bigint,
  IN _ProductValue decimal(10,2),
  IN _ProductName varchar(500)
)
BEGIN
  -- Virtual items are store products with Is_VirtualItem = 1; their size assignments are in tbl_sizedetails.
  -- A 0 passed as a literal arrives as NULL (MySqlParameter(name, MySqlDbType) overload).
  -- 1 list, 2 assignments of an item (by code), 3 activate, 4 deactivate, 5 item with this code (of this id when _CategoryID <> 0),
  -- 6 add, 7 update by code, 8 assignments of the store, 9 size already assigned, 10 the item by code, 11 assign to a size, 12 remove an assignment
  IF _action = 1 THEN
    SELECT c.Category_Name, p.StoreID, p.ProductStoreID, p.VirtualProductName, p.Upc_Code, p.Item_Qty, p.CategoryID, p.Status, p.SalePrice
      FROM tbl_product_store_master p LEFT JOIN tbl_category_master c ON c.CategoryID = p.CategoryID
     WHERE p.StoreID = _StoreID AND p.Is_VirtualItem = 1 ORDER BY p.ProductStoreID;
  ELSEIF _action = 2 THEN
    SELECT s.ID FROM tbl_sizedetails s WHERE s.Item_Code = _Item_Code AND s.Active_Status = 1;
  ELSEIF _action = 3 THEN
    UPDATE tbl_product_store_master SET Status = 1 WHERE Upc_Code = _Item_Code AND Is_VirtualItem = 1;
  ELSEIF _action = 4 THEN
    UPDATE tbl_product_store_master SET Status = 0 WHERE Upc_Code = _Item_Code AND Is_VirtualItem = 1;
  ELSEIF _action = 5 THEN
    SELECT p.ProductStoreID FROM tbl_product_store_master p
     WHERE p.StoreID = _StoreID AND p.Upc_Code = _Item_Code AND p.Is_VirtualItem = 1 AND (IFNULL(_CategoryID, 0) = 0 OR p.ProductStoreID = _CategoryID);
  ELSEIF _action = 6 THEN
    INSERT INTO tbl_product_store_master (StoreID, ProductID, CategoryID, BrandID, Upc_Code, VirtualProductName, Item_Qty, SalePrice, RegularPrice, Is_VirtualItem, Status)
    VALUES (_StoreID, 0, _CategoryID, 0, _Item_Code, _ProductName, _Qty, _ProductValue, _ProductValue, 1, 1);
  ELSEIF _action = 7 THEN
    UPDATE tbl_product_store_master SET VirtualProductName = _ProductName, Item_Qty = _Qty, CategoryID = _CategoryID, SalePrice = _ProductValue, RegularPrice = _ProductValue
     WHERE StoreID = _StoreID AND Upc_Code = _Item_Code AND Is_VirtualItem = 1;
    UPDATE tbl_sizedetails SET VirtualProductName = _ProductName, Item_Qty = _Qty, CategoryID = _CategoryID, vmsaleprice = _ProductValue
     WHERE StoreID = _StoreID AND Item_Code = _Item_Code;
  ELSEIF _action = 8 THEN
    SELECT c.Category_Name, s.StoreID, s.ID, s.VirtualProductName, s.Size, s.Item_Code, s.Item_Qty, s.Item_Qty AS Qty, s.CategoryID, s.Active_Status, s.vmsaleprice
      FROM tbl_sizedetails s LEFT JOIN tbl_category_master c ON c.CategoryID = s.CategoryID
     WHERE s.StoreID = _StoreID ORDER BY s.ID;
  ELSEIF _action = 9 THEN
    SELECT s.ID FROM tbl_sizedetails s
     WHERE s.Size = _Size AND s.Active_Status = 1
       AND s.StoreID IN (SELECT p.StoreID FROM tbl_product_store_master p WHERE p.Upc_Code = _Item_Code AND p.Is_VirtualItem = 1);
  ELSEIF _action = 10 THEN
    SELECT c.Category_Name, p.StoreID, p.VirtualProductName, p.Upc_Code, p.Item_Qty, p.CategoryID, p.Status, p.SalePrice
      FROM tbl_product_store_master p LEFT JOIN tbl_category_master c ON c.CategoryID = p.CategoryID
     WHERE p.Upc_Code = _Item_Code AND p.Is_VirtualItem = 1 AND (IFNULL(_StoreID, 0) = 0 OR p.StoreID = _StoreID) LIMIT 1;
  ELSEIF _action = 11 THEN
    INSERT INTO tbl_sizedetails (StoreID, Item_Code, Size, VirtualProductName, Item_Qty, CategoryID, vmsaleprice, Active_Status)
    VALUES (_StoreID, _Item_Code, _Size, _ProductName, _Qty, _CategoryID, _ProductValue, 1);
  ELSEIF _action = 12 THEN
    DELETE FROM tbl_sizedetails WHERE ID = _Item_Code AND (IFNULL(_StoreID, 0) = 0 OR StoreID = _StoreID);
  END IF;
END $$
DELIMITER ;

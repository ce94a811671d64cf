DROP PROCEDURE IF EXISTS SP_Mrch_VirtualItem_Operation;
DELIMITER $$
CREATE PROCEDURE SP_Mrch_VirtualItem_Operation(
  IN _action varchar(10), IN _ID varchar(50), IN _Size varchar(100), IN _StoreID varchar(50), IN _Item_Code varchar(100),
  IN _Qty varchar(20), IN _Active_Status varchar(10), IN _CategoryID varchar(50), IN _BrandID varchar(50),
  IN _CategoryName varchar(200), IN _BrandName varchar(200), IN _ProductName varchar(500), IN _ProductValue varchar(50)
)
BEGIN
  -- the store's virtual items (deposits, fees) kept as store products marked virtual:
  -- 1 add, 2 update, 3 remove, 4 the store's list, 5 the store's item with this code (duplicate check)
  DECLARE _sid bigint DEFAULT CAST(IFNULL(NULLIF(_StoreID, ''), '0') AS UNSIGNED);
  DECLARE _pid bigint DEFAULT CAST(IFNULL(NULLIF(_ID, ''), '0') AS UNSIGNED);
  DECLARE _price decimal(10,2) DEFAULT CAST(IFNULL(NULLIF(REPLACE(REPLACE(_ProductValue, '$', ''), ',', ''), ''), '0') AS DECIMAL(10,2));
  IF _action = '1' THEN
    INSERT INTO tbl_product_store_master (StoreID, ProductID, CategoryID, BrandID, Upc_Code, VirtualProductName, Item_Qty,
                                          SalePrice, RegularPrice, Is_VirtualItem, Status)
    VALUES (_sid, 0, CAST(IFNULL(NULLIF(_CategoryID, ''), '0') AS UNSIGNED), CAST(IFNULL(NULLIF(_BrandID, ''), '0') AS UNSIGNED),
            _Item_Code, _ProductName, CAST(IFNULL(NULLIF(_Qty, ''), '0') AS SIGNED), _price, _price, 1, 1);
  ELSEIF _action = '2' THEN
    UPDATE tbl_product_store_master
       SET VirtualProductName = _ProductName, Upc_Code = IFNULL(NULLIF(_Item_Code, ''), Upc_Code),
           Item_Qty = CAST(IFNULL(NULLIF(_Qty, ''), '0') AS SIGNED),
           CategoryID = CAST(IFNULL(NULLIF(_CategoryID, ''), '0') AS UNSIGNED), SalePrice = _price, RegularPrice = _price
     WHERE ProductStoreID = _pid AND StoreID = _sid AND Is_VirtualItem = 1;
  ELSEIF _action = '3' THEN
    DELETE FROM tbl_product_store_master WHERE ProductStoreID = _pid AND StoreID = _sid AND Is_VirtualItem = 1;
  ELSEIF _action = '4' OR _action = '5' THEN
    SELECT p.ProductStoreID, c.Category_Name, p.StoreID, p.VirtualProductName, p.Upc_Code, p.Item_Qty, p.CategoryID, p.Status, p.SalePrice
      FROM tbl_product_store_master p LEFT JOIN tbl_category_master c ON c.CategoryID = p.CategoryID
     WHERE p.StoreID = _sid AND p.Is_VirtualItem = 1 AND (_action = '4' OR p.Upc_Code = _Item_Code)
     ORDER BY p.ProductStoreID DESC;
  END IF;
END $$
DELIMITER ;

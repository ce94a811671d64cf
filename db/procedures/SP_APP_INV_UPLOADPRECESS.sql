DROP PROCEDURE IF EXISTS SP_APP_INV_UPLOADPRECESS;
DELIMITER $$
CREATE PROCEDURE SP_APP_INV_UPLOADPRECESS(
  IN _action int,
  IN _storeid varchar(50),
  IN _itemCode varchar(100),
  IN _stockQty varchar(50),
  IN _SalePrice varchar(50),
  IN _strTemCatID varchar(50),
  IN _strTempBrandID varchar(50),
  IN _ProductID varchar(50),
  IN _Size varchar(100)
)
BEGIN
  DECLARE _sid int DEFAULT CAST(IFNULL(NULLIF(_storeid, ''), '0') AS SIGNED);
  -- 1: the catalogue product with this UPC
  IF _action = 1 THEN
    SELECT pm.CategoryID, pm.BrandID, pm.ProductID
      FROM tbl_product_master pm
     WHERE pm.Upc_Code = _itemCode
     ORDER BY pm.ProductID
     LIMIT 1;
  -- 2: the store already sells this UPC
  ELSEIF _action = 2 THEN
    SELECT psm.ProductStoreID, psm.ProductID
      FROM tbl_product_store_master psm
     WHERE psm.StoreID = _sid AND psm.Upc_Code = _itemCode;
  -- 3: new stock and price of the store's item
  ELSEIF _action = 3 THEN
    UPDATE tbl_product_store_master
       SET Item_Qty = CAST(IFNULL(NULLIF(_stockQty, ''), '0') AS SIGNED),
           SalePrice = CAST(IFNULL(NULLIF(_SalePrice, ''), '0') AS DECIMAL(10,2))
     WHERE StoreID = _sid AND Upc_Code = _itemCode;
  -- 4: the store starts selling the catalogue product
  ELSEIF _action = 4 THEN
    INSERT INTO tbl_product_store_master (StoreID, ProductID, CategoryID, BrandID, Upc_Code, Size, RegularPrice, SalePrice, Item_Qty, Status)
    VALUES (_sid, CAST(IFNULL(NULLIF(_ProductID, ''), '0') AS SIGNED), CAST(IFNULL(NULLIF(_strTemCatID, ''), '0') AS SIGNED),
            CAST(IFNULL(NULLIF(_strTempBrandID, ''), '0') AS SIGNED), _itemCode,
            IFNULL(NULLIF(_Size, ''), (SELECT pm.Size FROM tbl_product_master pm WHERE pm.ProductID = CAST(IFNULL(NULLIF(_ProductID, ''), '0') AS SIGNED))),
            CAST(IFNULL(NULLIF(_SalePrice, ''), '0') AS DECIMAL(10,2)), CAST(IFNULL(NULLIF(_SalePrice, ''), '0') AS DECIMAL(10,2)),
            CAST(IFNULL(NULLIF(_stockQty, ''), '0') AS SIGNED), 1);
  -- 5: the UPC already waits for approval as a new item of the store
  ELSEIF _action = 5 THEN
    SELECT ni.ProductID
      FROM tbl_product_master_newitems ni
     WHERE ni.StoreID = _sid AND ni.upc_code = _itemCode AND ni.Status = 1;
  -- 6: the store's whole stock is zero
  ELSEIF _action = 6 THEN
    UPDATE tbl_product_store_master SET Item_Qty = 0 WHERE StoreID = _sid;
  END IF;
END $$
DELIMITER ;

DROP PROCEDURE IF EXISTS SP_Store_GetAddedItemDetails;
DELIMITER $$
CREATE PROCEDURE SP_Store_GetAddedItemDetails(
  IN _action varchar(5),
  IN _storeID bigint,
  IN _catID varchar(20),
  IN _brandID varchar(20),
  IN _UPC_Code varchar(100),
  IN _offset varchar(20),
  IN _limit varchar(20)
)
BEGIN
  -- Catalogue products with the store's own row (price, qty, status) where it stocks them.
  -- 1 category + brand, 2 whole category, 3 by UPC, 4 category, stocked ones only, 6 category, products without a size.
  -- The page is cut in the application (ToPagedList), so every matching row is returned.
  SELECT IFNULL(CAST(psm.Is_Top_Pic AS SIGNED), 0) AS Is_Top_Pic, pm.ProductID, pm.CategoryID, pm.BrandID, c.Category_Name, b.BrandName,
         pm.Product_Name, pm.Upc_Code, pm.Description_Small, pm.Description_Detail, pm.Size, pm.ImagePath,
         psm.RegularPrice, psm.SalePrice, psm.Deposit_Amount, psm.Tax_Amount, psm.Item_Qty, psm.Discount, psm.ProductStoreID, psm.Status,
         IFNULL(CAST(psm.Is_VirtualItem AS SIGNED), 0) AS Is_VirtualItem
    FROM tbl_product_master pm
    LEFT JOIN tbl_product_store_master psm ON psm.ProductID = pm.ProductID AND psm.StoreID = _storeID
    LEFT JOIN tbl_category_master c ON c.CategoryID = pm.CategoryID
    LEFT JOIN tbl_brand_masterr b ON b.BrandID = pm.BrandID
   WHERE pm.Status = 1
     AND CASE _action
           WHEN '1' THEN pm.CategoryID = _catID AND pm.BrandID = _brandID
           WHEN '2' THEN pm.CategoryID = _catID
           WHEN '3' THEN pm.Upc_Code = _UPC_Code
           WHEN '4' THEN pm.CategoryID = _catID AND psm.ProductStoreID IS NOT NULL
           WHEN '6' THEN pm.CategoryID = _catID AND IFNULL(pm.Size, '') = ''
           ELSE 0 END
   ORDER BY pm.Product_Name;
END $$
DELIMITER ;

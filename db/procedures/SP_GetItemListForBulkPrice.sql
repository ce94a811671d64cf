DROP PROCEDURE IF EXISTS SP_GetItemListForBulkPrice;
DELIMITER $$
CREATE PROCEDURE SP_GetItemListForBulkPrice(IN ID bigint, IN StoreID bigint)
BEGIN
  -- The store's items of a category (ID); ID 0 = all its items.
  SELECT psm.Upc_Code, psm.BrandID, psm.CategoryID, pm.Size, psm.SalePrice, c.Category_Name, b.BrandName, psm.ProductStoreID, pm.Product_Name AS Item_Name
    FROM tbl_product_store_master psm
    JOIN tbl_product_master pm ON pm.ProductID = psm.ProductID
    LEFT JOIN tbl_category_master c ON c.CategoryID = psm.CategoryID
    LEFT JOIN tbl_brand_masterr b ON b.BrandID = psm.BrandID
   WHERE psm.StoreID = StoreID AND (ID = 0 OR psm.CategoryID = ID)
   ORDER BY pm.Product_Name;
END $$
DELIMITER ;

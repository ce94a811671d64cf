DROP PROCEDURE IF EXISTS SP_GEtItemForForBulkPrice;
DELIMITER $$
CREATE PROCEDURE SP_GEtItemForForBulkPrice(IN catID bigint, IN brandID bigint, IN IsNewItem int, IN store bigint)
BEGIN
  -- The store's items of a category and brand.
  SELECT psm.Upc_Code, psm.BrandID, psm.CategoryID, pm.Size, psm.SalePrice, c.Category_Name, b.BrandName, psm.ProductStoreID, pm.Product_Name AS Item_Name
    FROM tbl_product_store_master psm
    JOIN tbl_product_master pm ON pm.ProductID = psm.ProductID
    LEFT JOIN tbl_category_master c ON c.CategoryID = psm.CategoryID
    LEFT JOIN tbl_brand_masterr b ON b.BrandID = psm.BrandID
   WHERE psm.StoreID = store AND psm.CategoryID = catID AND psm.BrandID = brandID
   ORDER BY pm.Product_Name;
END $$
DELIMITER ;

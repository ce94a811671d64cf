DROP PROCEDURE IF EXISTS Sp_GetProduct_Size_For_Site;
DELIMITER $$
CREATE PROCEDURE Sp_GetProduct_Size_For_Site(IN _catid varchar(50), IN _brandid varchar(50), IN _storeid varchar(50), IN _action int)
BEGIN
  -- sizes of the store's items for sale in a category: 1 all brands, 2 one brand
  SELECT DISTINCT PM.Size
    FROM tbl_product_store_master SM
   INNER JOIN tbl_product_master PM ON PM.ProductID = SM.ProductID
   WHERE SM.StoreID = CAST(_storeid AS UNSIGNED) AND SM.CategoryID = CAST(_catid AS UNSIGNED)
     AND (_action <> 2 OR SM.BrandID = CAST(_brandid AS UNSIGNED))
     AND SM.Status = 1 AND SM.Item_Qty > 0 AND IFNULL(PM.Size, '') <> ''
   ORDER BY PM.Size;
END $$
DELIMITER ;
